/*
 * Holds the process-wide reporting object for user actions and license data. It offers a single
 * static Instance, a host-data record and a callback that can supply fresh host data. Send posts
 * an action name and a value to the host data's behaviour URL, and LicenseUpdate reports success
 * with both outputs null.
 */
using log4net;
using Newtonsoft.Json;

namespace Common
{
    public class Behavior
    {
        private static ILog logger = LogManager.GetLogger(typeof(Behavior));

        /// <summary>
        /// Created eagerly when the type loads; the field is public and writable, so other code can
        /// replace the shared object.
        /// </summary>
        public static Behavior Instance = new Behavior();


        private static object sendlocker = new object();
        private static object hostDataLocker = new object();

        /// <summary>
        /// OnGetHostData is a plain delegate field, so assigning it replaces any handler set
        /// earlier.
        /// </summary>
        public delegate UpdateHostData deleGetHostData();
        public deleGetHostData OnGetHostData;
        /// <summary>
        ///  当前用户的许可证信息
        /// </summary>
        public UpdateHostData HostData { get; private set; }


        /// <summary>
        /// 数据回传地址
        /// </summary>
        public UpdateHostData GetNewHostData()
        {
            lock (hostDataLocker)
            {
                if (OnGetHostData != null)
                    HostData = OnGetHostData();
                return HostData;
            }
        }

        private string GetHostStr()
        {
            return null;
        }

        /// <summary>
        /// 发送行为，经授权同意可以发送到服务端数据，行为仅含两个参数，一个命令名称，一个为参数值（如：打开药品窗口,药品代码）
        /// </summary>
        /// <param name="action"></param>
        /// <param name="content"></param>
        public void Send(string action, string content)
        {
            var url = HostData?.ClientBehaviorUrl;
            if (string.IsNullOrEmpty(url))
                return;
            lock (sendlocker)
            {
                try
                {
                    using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                    {
                        client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                        client.UploadString(url, JsonConvert.SerializeObject(new { action, content }));
                    }
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex);
                }
            }
        }

        internal bool LicenseUpdate(string oldLicense,string new_Code, string new_licenseVersion, string url, out string newLicense, out string error)
        {
            // Both outputs are null even though the method returns true, so callers must not
            // assume a new license on success.
            newLicense = null;
            error = null;
           
            return true;
        }


        /// <summary>
        /// Same reply shape as AjaxResult&lt;T&gt;, but with an untyped payload.
        /// </summary>
        public class AjaxResult
        {
            /// <summary>
            /// 是否成功
            /// </summary>
            public bool success { set; get; }
            public string message { set; get; }
            public object data { set; get; }

        }
    }
}
