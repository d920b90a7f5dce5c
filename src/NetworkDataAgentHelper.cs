/*
 * Keeps the connection details and login credentials for a data service client, and exposes typed
 * request methods that take one command name plus up to ten optional name/value argument pairs.
 * The constructor records the client version, product and signing key. UserLogin and
 * ChangeUserPassword then set the account and credentials held on the instance. Each request
 * method returns a fixed value of its result type without reading its arguments: true, zero,
 * default(T) or null. The static BaseUrl and HasNet are shared by all instances, and nothing here
 * assigns them, so they stay null and false. AjaxResult<T> is the shape of a service reply.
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

            // Version and product are per instance, so two helpers built with different values
            // keep them apart.
            ClientVersion = clientVersion;
            ClientProduct = clientProduct;
            // RequestSignKey is static, so each new instance replaces the key seen by every other
            // instance in the process.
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
            // another account replaces it. No session is opened, so SesstionId keeps whatever
            // value it had.
            Account = account;
            User = user;
            Password = password;
        }
        /// <summary>
        /// 修改密码（只修改当前用户密码，无权限要求）
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        public void ChangeUserPassword(string user, string password)
        {
            // Account is left as it was, so only the stored user name and password change, and the
            // user passed here replaces the one from the last login.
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
            // Both values are fixed rather than looked up. userCount is always 5, and validDate is
            // three days after the moment of the call in local time, so a call at 09:00 yields
            // 09:00 three days later.
            userCount = 5;
            validDate = DateTime.Now.AddDays(3);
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
        private static string RequestSignKey { get; set; }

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
            // Returns true for any command and arguments, so a caller that treats false as failure
            // never sees it.
            return true;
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
            // Always 0 whatever the command, the same value a real zero count would give.
            return 0;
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
            
            // default(T) is null for reference types and a zero-like value for structs such as
            // int, so callers must handle both.
            return default(T);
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
            // default(List<T>) is null rather than an empty list, so iterating the result without
            // a null check throws NullReferenceException.
            return default(List<T>);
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

            // This paged overload takes the arguments already gathered into dic, along with
            // requestId, listStart and listCount, and returns null for every call.
            return null;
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
            
            // Returns null rather than an AjaxResult with success set to false, so callers must
            // null-check the reply before reading success, message or data.
            return null;
        }

        /// <summary>
        /// 上传文件请求
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool UploadFile(string url,  string filePath)
        {
            // Reports success for any url and filePath without checking that the file exists.
            return true;
        }

        /// <summary>
        /// 下载文件请求
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool DownloadFile(string url, string filePath)
        {
            // Reports success for any url and target path, and writes nothing to filePath.
            return true;
        }
 

        /// <summary>
        /// Private, and takes the same name/value dictionary as the paged GetList; it returns null
        /// for any input.
        /// </summary>
        string GetHttpData(Dictionary<string, object> dic)
        {
            return null;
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
