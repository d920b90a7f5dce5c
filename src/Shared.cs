/*
 * Shared pieces of the licence code: the default database, the decryption of stored codes and
 * the decoding of hidden brand ids.
 */
namespace Common
{
    public class SharedHelper
    {
        /// <summary>
        /// The library's default database (BaseHelper.GetFullPath(null)).
        /// </summary>
        public static SQLiteHelper DbHelper = new SQLiteHelper(null, null);
    }

    public class SharedProvider
    {
        /// <summary>
        /// Decrypts a stored registration code. The key belongs to the product and is not part of
        /// this library, so no code decrypts here: each gives "", which parses to no licence.
        /// </summary>
        public static string DecryptBySelfKey(string content)
        {
            return string.Empty;
        }
    }

    public class SharedMethods
    {
        /// <summary>
        /// Hidden values are not decoded here: the text comes back as given.
        /// </summary>
        public static object DecryptBase64(string content)
        {
            return content;
        }
    }
}
