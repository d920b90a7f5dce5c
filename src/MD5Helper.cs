/*
 * Computes MD5 digests of UTF-8 text or of a file's bytes and hands the digest bytes to the
 * ToSHA1String formatter. A new MD5 instance is created on every call, and no state is shared.
 */
using System.Text;
using System.Security.Cryptography;
using System.IO;

using System.Runtime.CompilerServices;
namespace Common
{
    public class MD5Helper
    {
        /// <summary>
        /// 获取 32位MD5值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMD5Hash32FromStr(string str)
        {
            return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str)).ToSHA1String();
        }
        /// <summary>
        /// 获取16位MD5码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMD5Hash16FromStr(string str)
        {
            // Computes the same digest as the 32-character method but passes 4 and 12 to the
            // formatter, and returns its result unchanged.
            return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str)).ToSHA1String(4, 12);
        }
        /// <summary>
        /// 获取文件的32位MD5码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMD5Hash32FromFile(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            // A missing file returns an empty string instead of throwing; a null path still throws
            // from FileInfo.
            if (!file.Exists) return string.Empty;

            using (FileStream fs = file.OpenRead())
            {
                byte[] data = MD5.Create().ComputeHash(fs);
                fs.Close();
                return data.ToSHA1String();
            }
        }
    }
}
