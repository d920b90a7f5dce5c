/*
 * Static helpers that add client details to a caller-supplied string dictionary and hand the same
 * instance back, so calls can be chained on one dictionary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using log4net;

namespace Common
{
    internal class ClientInfo
    {
        static Dictionary<string, string> dicClientInfo;
      

        public static Dictionary<string ,string> GetUpanInfo(Dictionary<string, string> dic, string upanCode)
        {
           
            // Dictionary.Add throws ArgumentException if up_code is already present, and a null
            // dic throws NullReferenceException.
            dic.Add("up_code", upanCode);
            return dic;

        }

        public static Dictionary<string ,string> GetDogInfo(Dictionary<string, string> dic)
        {
          

            return dic;
        }
        

        /// <summary>
        /// 得到硬件加密锁信息 U盘信息 电脑信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string ,string> GetClientInfo(Dictionary<string, string> dic)
        {
            return dic;
        }
    }
}
