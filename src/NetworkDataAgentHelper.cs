/*
 * Keeps the connection details and login credentials for a data service client, and exposes typed
 * request methods that take one command name plus up to ten optional name/value argument pairs.
 * The constructor records the server address, client version, product and signing key. Each
 * request puts the command, its arguments, the login and the client data into one JSON body,
 * posts it to BaseUrl signed with an MD5 of body and key, and returns the reply's data. The static
 * BaseUrl and HasNet are shared by all instances; HasNet tells whether the server last answered.
 * AjaxResult<T> is the shape of a service reply.
 */
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using log4net;
using System.Security.Cryptography;

namespace Common
{
    /// <summary>
    /// 网络数据代理 Http帮助类
    /// </summary>
    public class NetworkDataAgentHelper
    {
        /// <summary>
        /// One logger shared by every instance, named after this class so log4net configuration can
        /// filter its output by type.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(NetworkDataAgentHelper));

        /// <summary>
        /// 构造函数，包括服务器地址、客户端版本、客户端名称和请求签名密钥
        /// </summary>
        /// <param name="serverAddress"></param>
        /// <param name="clientVersion"></param>
        /// <param name="clientProduct"></param>
        /// <param name="requestSignKey"></param>
        public NetworkDataAgentHelper(string serverAddress, string clientVersion, string clientProduct, string requestSignKey)
        {
            BaseUrl = serverAddress;
            // Version, product and signing key are per instance, so two helpers built with
            // different values keep them apart.
            ClientVersion = clientVersion;
            ClientProduct = clientProduct;
            RequestSignKey = requestSignKey;

        }

        /// <summary>
        /// 请求的帐套
        /// </summary>
        public string Account { get; private set; }

        /// <summary>
        /// 接口服务器地址，如：http://localhost:8080/api.aspx
        /// 还可以更上层地如：http://localhost:8080/api-1.0.aspx
        /// </summary>
        public static string BaseUrl { get; private set; }
        /// <summary>
        /// 已连接网络
        /// </summary>
        public static bool HasNet { get; private set; }


        /// <summary>
        /// 用户登录（如果有会话ID，就直接保留会话ID）
        /// </summary>
        /// <returns></returns>
        public void UserLogin(string account, string user, string password)
        {
            // Account is set only here: it is null until the first login, and a later login with
            // another account replaces it. An existing session id is kept.
            Account = account;
            User = user;
            Password = password;
            if (string.IsNullOrEmpty(SesstionId))
                SesstionId = GetObject<string>("UserLogin");
        }
        /// <summary>
        /// 修改密码（只修改当前用户密码，无权限要求）
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        public void ChangeUserPassword(string user, string password)
        {
            // Account is left as it was; the stored user name and password change once the server
            // has accepted them.
            if (!GetBool("ChangeUserPassword", "newUser", user, "newPassword", password))
                throw new Exception("修改密码失败");
            User = user;
            Password = password;

        }

        /// <summary>
        /// 按账户检测用户数量
        /// </summary>
        /// <param name="userCount"></param>
        /// <param name="validDate"></param>
        public void AccountInfo(out int userCount, out DateTime validDate)
        {
            var info = GetObject<Dictionary<string, object>>("AccountInfo");
            if (info == null)
                throw new Exception("获取账户信息失败");
            userCount = Convert.ToInt32(info["userCount"]);
            validDate = Convert.ToDateTime(info["validDate"]);
        }

        /// <summary>
        /// 登录用户账户
        /// </summary>
        private string User { get; set; }
        /// <summary>
        /// 登录用户密码
        /// </summary>
        private string Password { get; set; }
        /// <summary>
        /// 当前会话编号
        /// </summary>
        public string SesstionId { get; private set; }
        /// <summary>
        /// 客户端 客户端名称
        /// </summary>
        private string ClientProduct { get; set; }
        /// <summary>
        /// 客户端 客户端版本号
        /// </summary>
        private string ClientVersion { get; set; }
        /// <summary>
        ///  请求签名密钥【平台端提供key 服务站点不记 以防修改数据】
        /// </summary>
        private string RequestSignKey { get; set; }

        /// <summary>
        /// 对请求进行处理包括加密
        /// </summary>
        /// <param name=""></param>
        /// <returns></returns>
        public bool GetBool(string command,
            string arg1Name = null, object arg1Value = null,
            string arg2Name = null, object arg2Value = null,
            string arg3Name = null, object arg3Value = null,
            string arg4Name = null, object arg4Value = null,
            string arg5Name = null, object arg5Value = null,
            string arg6Name = null, object arg6Value = null,
            string arg7Name = null, object arg7Value = null,
            string arg8Name = null, object arg8Value = null,
            string arg9Name = null, object arg9Value = null,
            string arg10Name = null, object arg10Value = null
)
        {
            return GetObject<bool>(command,
                arg1Name, arg1Value, arg2Name, arg2Value, arg3Name, arg3Value, arg4Name, arg4Value, arg5Name, arg5Value,
                arg6Name, arg6Value, arg7Name, arg7Value, arg8Name, arg8Value, arg9Name, arg9Value, arg10Name, arg10Value);
        }


        /// <summary>
        /// 对请求进行处理包括加密
        /// </summary>
        /// <param name=""></param>
        /// <returns></returns>
        public ulong GetULong(string command,
          string arg1Name = null, object arg1Value = null,
          string arg2Name = null, object arg2Value = null,
          string arg3Name = null, object arg3Value = null,
          string arg4Name = null, object arg4Value = null,
          string arg5Name = null, object arg5Value = null,
          string arg6Name = null, object arg6Value = null,
          string arg7Name = null, object arg7Value = null,
          string arg8Name = null, object arg8Value = null,
          string arg9Name = null, object arg9Value = null,
          string arg10Name = null, object arg10Value = null
)
        {
            return GetObject<ulong>(command,
                arg1Name, arg1Value, arg2Name, arg2Value, arg3Name, arg3Value, arg4Name, arg4Value, arg5Name, arg5Value,
                arg6Name, arg6Value, arg7Name, arg7Value, arg8Name, arg8Value, arg9Name, arg9Value, arg10Name, arg10Value);
        }

        /// <summary>
        /// 对请求进行处理包括加密
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetObject<T>(string command,
           string arg1Name = null, object arg1Value = null,
           string arg2Name = null, object arg2Value = null,
           string arg3Name = null, object arg3Value = null,
           string arg4Name = null, object arg4Value = null,
           string arg5Name = null, object arg5Value = null,
           string arg6Name = null, object arg6Value = null,
           string arg7Name = null, object arg7Value = null,
           string arg8Name = null, object arg8Value = null,
           string arg9Name = null, object arg9Value = null,
           string arg10Name = null, object arg10Value = null
)
        {
            // A failed request gives default(T): null for reference types, zero for numbers.
            var reply = HttpPost<T>(BaseUrl, ToDictionary(command,
                arg1Name, arg1Value, arg2Name, arg2Value, arg3Name, arg3Value, arg4Name, arg4Value, arg5Name, arg5Value,
                arg6Name, arg6Value, arg7Name, arg7Value, arg8Name, arg8Value, arg9Name, arg9Value, arg10Name, arg10Value));
            return reply.success ? reply.data : default(T);
        }
  
        /// <summary>
        /// 对请求进行处理包括加密
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<T> GetList<T>(string command,
           string arg1Name = null, object arg1Value = null,
           string arg2Name = null, object arg2Value = null,
           string arg3Name = null, object arg3Value = null,
           string arg4Name = null, object arg4Value = null,
           string arg5Name = null, object arg5Value = null,
           string arg6Name = null, object arg6Value = null,
           string arg7Name = null, object arg7Value = null,
           string arg8Name = null, object arg8Value = null,
           string arg9Name = null, object arg9Value = null,
           string arg10Name = null, object arg10Value = null
)
        {
            // Pages of 1000 are fetched until a shorter one arrives; a failed request gives null.
            var dic = ToDictionary(command,
                arg1Name, arg1Value, arg2Name, arg2Value, arg3Name, arg3Value, arg4Name, arg4Value, arg5Name, arg5Value,
                arg6Name, arg6Value, arg7Name, arg7Value, arg8Name, arg8Value, arg9Name, arg9Value, arg10Name, arg10Value);
            var requestId = Guid.NewGuid().ToString("N");
            var list = new List<T>();
            while (true)
            {
                var page = GetList<T>(command, dic, requestId, list.Count, 1000);
                if (page == null)
                    return null;
                list.AddRange(page);
                if (page.Count < 1000)
                    return list;
            }
        }



        /// <summary>
        /// 对请求进行处理包括加密
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private List<T> GetList<T>(string command,
            Dictionary<string, object> dic,
            string requestId,
            int listStart,
            int listCount
)
        {
            dic["requestId"] = requestId;
            dic["listStart"] = listStart;
            dic["listCount"] = listCount;
            var reply = HttpPost<List<T>>(BaseUrl, dic);
            return reply.success ? reply.data : null;
        }

        /// <summary>
        /// 请求服务
        /// </summary>
        /// <param name="json"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public AjaxResult<T> HttpPost<T>(string url,
            Dictionary<string, object> dic
)
        {
            // A failure comes back as an AjaxResult with success false and the reason in message:
            // the server's, read with null data as default(T), or the exception's.
            try
            {
                var body = GetHttpData(dic);
                var sign = MD5Helper.GetMD5Hash32FromStr(body + RequestSignKey);
                using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                {
                    client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    var text = client.UploadString(url + (url.Contains("?") ? "&" : "?") + "sign=" + sign, body);
                    HasNet = true;
                    return JsonConvert.DeserializeObject<AjaxResult<T>>(text, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                }
            }
            catch (Exception ex)
            {
                if (ex is System.Net.WebException)
                    HasNet = ((System.Net.WebException)ex).Response != null;
                logger.Error(ex);
                return new AjaxResult<T> { success = false, message = ex.Message };
            }
        }

        /// <summary>
        /// 上传文件请求
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool UploadFile(string url,  string filePath)
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    var text = System.Text.Encoding.UTF8.GetString(client.UploadFile(new Uri(new Uri(BaseUrl), url), filePath));
                    return JsonConvert.DeserializeObject<AjaxResult<bool>>(text).success;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 下载文件请求
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool DownloadFile(string url, string filePath)
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    client.DownloadFile(new Uri(new Uri(BaseUrl), url), filePath);
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }
 

        /// <summary>
        /// The request body: the name/value dictionary with the login and client data, as JSON.
        /// </summary>
        string GetHttpData(Dictionary<string, object> dic)
        {
            dic["account"] = Account;
            dic["user"] = User;
            dic["password"] = Password;
            dic["sessionId"] = SesstionId;
            dic["clientVersion"] = ClientVersion;
            dic["clientProduct"] = ClientProduct;
            return JsonConvert.SerializeObject(dic);
        }

        private static Dictionary<string, object> ToDictionary(string command, params object[] pairs)
        {
            var dic = new Dictionary<string, object> { { "command", command } };
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (pairs[i] != null)
                    dic[(string)pairs[i]] = pairs[i + 1];
            }
            return dic;
        }
    
    }



    /// <summary>
    /// Generic reply envelope. Newtonsoft.Json writes these lowercase property names as spelled, so
    /// they appear as the JSON keys.
    /// </summary>
    public class AjaxResult<T>  
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool success { set; get; }
        /// <summary>
        /// message and data are independent of success; nothing here ties a null payload to a
        /// failed reply.
        /// </summary>
        public string message { set; get; }
        /// <summary>
        /// When a reply omits data and T is a value type, deserialization leaves it at default(T).
        /// </summary>
        public T data { set; get; }
        /// <summary>
        /// 结果运行时间
        /// </summary>
        public int times { set; get; }
    }



}
