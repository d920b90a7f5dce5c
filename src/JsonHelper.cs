/*
 * JSON conversions through Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Common
{
    public class JsonHelper
    {
        public static string ObjectToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON text null gives default(T). A null string makes Newtonsoft throw
        /// ArgumentNullException.
        /// </summary>
        public static T JSONToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
