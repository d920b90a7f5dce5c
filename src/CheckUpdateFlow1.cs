/*
 * The About dialog's update check: asks Behavior for fresh host data and tells the user whether
 * the server offers a newer client version than the one running.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    public class CheckUpdateFlow1
    {
        public static CheckUpdateFlow1 Instance = new CheckUpdateFlow1();

        /// <summary>
        /// 服务器地址（行为数据中的 ServerAddress）
        /// </summary>
        public string ServerUrl
        {
            get { return Behavior.Instance.HostData?.ServerAddress; }
        }

        /// <summary>
        /// 检查更新并提示用户，返回提示内容
        /// </summary>
        public string Update(string action)
        {
            var hostData = Behavior.Instance.GetNewHostData();
            string message;
            Version latest;
            if (hostData == null || !Version.TryParse(hostData.ClientVersion, out latest))
                message = "无法获取更新信息";
            else if (latest > new Version(Utils.SimpleVersion(Application.ProductVersion)))
                message = "发现新版本 " + hostData.ClientVersion + "，下载地址：" + hostData.ClientPackageUrl;
            else
                message = "当前已是最新版本";
            MessageBox.Show(message, "检查更新");
            return message;
        }
    }
}
