/*
 * Downloads, verifies and launches update packages through a separate updater executable in the
 * startup folder. GetNewHostData loads host data from a list of hosts. An instance built from that
 * data downloads the client or server package through DownloadFile, compares its size and MD5 with
 * the host data, and on a match starts the updater in mode 1 (client) or 2 (server).
 * DownloadUpdatePro replaces the updater itself, and a marker file lets IsUpdateProDownloading
 * report that replacement in progress.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Common
{
    public class UpdateHelper
    {
        /// <summary>
        /// Per-product download folder under ApplicationData; the updater and the packages land
        /// here before use.
        /// </summary>
        private static string TEMP_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SchematicsViewer\\cache" + LocalSettingHelper.ProductName);
        private static string UPDATE_PRO_EXE = Path.Combine(Application.StartupPath, "updata.exe");
        /// <summary>
        /// The mere existence of this file means an updater download is running; its content is
        /// empty.
        /// </summary>
        private static string UPDATE_PRO_DOWNLOADING_LOCKER = Path.Combine(Application.StartupPath, ".DownloadingUpdatePro");

        private UpdateHostData _HostData;
        private string _UpgradePackageFile;

        public static Version GetUpdateProVersion()
        {
            if (File.Exists(UPDATE_PRO_EXE))
            {
                try
                {
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(UPDATE_PRO_EXE);
                    // The product build part fills the revision slot and build is fixed at 0, so
                    // product version 2.3.7 gives 2.3.0.7. A missing file or unreadable version
                    // info gives null.
                    return new Version(fileVersionInfo.ProductMajorPart, fileVersionInfo.ProductMinorPart, 0, fileVersionInfo.ProductBuildPart);
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }
        public static bool IsUpdateProDownloading()
        {
            return System.IO.File.Exists(UPDATE_PRO_DOWNLOADING_LOCKER);
        }
        public static UpdateHostData GetNewHostData(List<string> hosts, out List<string> newHosts)
        {
            UpdateHostData result = null;
            newHosts = null;
            try
            {
                if (hosts != null)
                {
                    // Every host is queried even after one answers, and only the first non-null
                    // result is kept. An exception ends the loop, but the result found so far is
                    // still returned; newHosts stays null if none answered.
                    foreach (string host in hosts)
                    {
                        UpdateHostData current = UpdateHostData.LoadFromHost(host, new int[]{ 0, 1, 2});
                        if (result == null)
                        {
                            result = current;
                        }
                    }
                }
                if (result != null)
                {
                    newHosts = result.Hosts;
                }
            }
            catch { }
            return result;
        }
        private static string GetValueFromDictionary(Dictionary<string, object> dict, string key, string defaultValue = null)
        {
            object result;
            // Returns defaultValue when the dictionary is null, the key is missing or the value is
            // null.
            if (dict != null && dict.TryGetValue(key, out result) && result != null)
            {
                return result.ToString();
            }
            return defaultValue;
        }

        public UpdateHelper(UpdateHostData hostData)
        {
            this._HostData = hostData;
            // The package path comes from ClientUnit alone and is used by both the client and
            // server downloads. It stays null without host data or a ClientUnit.
            if (hostData != null && hostData.ClientUnit != null)
            {
                UpdateHostDataUnit unit = hostData.ClientUnit;
                this._UpgradePackageFile = Path.Combine(TEMP_PATH, unit.FileName);
            }
        }
        public bool DownloadUpdatePro()
        {
            try
            {
                // The marker is written before the download starts, and the finally block removes
                // it whether the replacement succeeded or not.
                File.WriteAllText(UPDATE_PRO_DOWNLOADING_LOCKER, string.Empty);
                this.DownloadFile(this._HostData.UpdateProUrl, Path.Combine(TEMP_PATH, "updata.exe"), null);
                // The old updater is removed only after the new copy is fully downloaded.
                // File.Delete does nothing when the file is absent, so a first install also works.
                File.Delete(UPDATE_PRO_EXE);
                File.Move(Path.Combine(TEMP_PATH, "updata.exe"), UPDATE_PRO_EXE);
                return true;
            }
            catch
            {
            }
            finally
            {
                File.Delete(UPDATE_PRO_DOWNLOADING_LOCKER);
            }
            return false;
        }
        public bool DownloadClientPackage(out string error, System.Windows.Forms.ProgressBar proBar = null)
        {
            error = null;
            try
            {
                UpdateHostDataUnit clientUnit = this._HostData.ClientUnit;
                if (clientUnit == null)
                {
                    error = "获取更新包失败";
                    return false;
                }
                this.DownloadFile(clientUnit.FileUrl, this._UpgradePackageFile, proBar);
            }
            catch
            {
                error = "下载程序包失败";
                return false;
            }

            // A separate try keeps verification errors apart from download errors, so each gets
            // its own message.
            try
            {
                UpdateHostDataUnit clientUnit = this._HostData.ClientUnit;
                FileInfo fileInfo = new FileInfo(this._UpgradePackageFile);
                int num = (int)fileInfo.Length;
                string md5 = MD5Helper.GetMD5HashFromFile(this._UpgradePackageFile);
                // Both values must match exactly: the length is cast to int, and the MD5 text is
                // compared case-sensitively, so FileHash must use the same form that MD5Helper
                // returns.
                if (clientUnit.FileSize != num || clientUnit.FileHash != md5)
                {
                    error = "程序包下载不完整";
                    return false;
                }
            }
            catch
            {
                error = "检查程序包下载失败";
                return false;
            }
            return this.ExecuteClientPackage(out error);
        }
        public bool ExecuteClientPackage(out string error)
        {
            error = null;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = UPDATE_PRO_EXE;
                // Arguments are the mode, the unit's Para and the package path, with the last two
                // quoted; for Para P and path F the line reads 1 "P" "F". The method returns once
                // the process starts and does not wait for it.
                process.StartInfo.Arguments = string.Format("1 \"{0}\" \"{1}\"", this._HostData.ClientUnit.Para, this._UpgradePackageFile);
                process.Start();
                return true;
            }
            catch
            {
                error = "升级失败，请先彻底关闭应用程序然后重试";
            }
            return false;
        }
        public bool DownloadServerPackage(out string error, System.Windows.Forms.ProgressBar proBar = null)
        {
            error = null;
            try
            {
                UpdateHostDataUnit serverUnit = this._HostData.ServerUnit;
                if (serverUnit == null)
                {
                    error = "获取更新包失败";
                    return false;
                }
                this.DownloadFile(serverUnit.FileUrl, this._UpgradePackageFile, proBar);
            }
            catch
            {
                error = "下载程序包失败";
                return false;
            }
            try
            {
                UpdateHostDataUnit serverUnit = this._HostData.ServerUnit;
                FileInfo fileInfo = new FileInfo(this._UpgradePackageFile);
                int num = (int)fileInfo.Length;
                string md5 = MD5Helper.GetMD5HashFromFile(this._UpgradePackageFile);
                if (serverUnit.FileSize != num || serverUnit.FileHash != md5)
                {
                    error = "程序包下载不完整";
                    return false;
                }
            }
            catch
            {
                error = "检查程序包下载失败";
                return false;
            }
            return this.ExecuteServerPackage(out error);
        }
        public bool ExecuteServerPackage(out string error)
        {
            error = null;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = UPDATE_PRO_EXE;
                process.StartInfo.Arguments = string.Format("2 \"{0}\" \"{1}\"", this._HostData.ServerUnit.Para, this._UpgradePackageFile);
                process.Start();
                return true;
            }
            catch
            {
                error = "升级失败，请先彻底关闭应用程序然后重试";
            }
            return false;
        }

        private void DownloadFile(string sourceUrl, string savePath, System.Windows.Forms.ProgressBar proBar = null)
        {
            if (!Directory.Exists(Path.GetDirectoryName(savePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            }
            FileDownloader fileDownloader = new FileDownloader();
            fileDownloader.SavePath = savePath;
            // When DownloadCertificateFile is set, the URL is followed by the DownloadIPs list
            // repeated DownloadRetry times. For example, retry 2 with IPs a and b gives URL, a, b,
            // a, b.
            bool flag = this._HostData.DownloadCertificateFile != null;
            if (flag)
            {
                fileDownloader.AppendDownloader(sourceUrl);
                for (int i = 0; i < this._HostData.DownloadRetry; i++)
                {
                    foreach (string current in this._HostData.DownloadIPs)
                    {
                        fileDownloader.AppendDownloader(current);
                    }
                }
                fileDownloader.StartAllDownloaderSync();
            }
            else
            {
                fileDownloader.AppendDownloader(sourceUrl);
                fileDownloader.StartAllDownloaderSync();
            }
            Action<long, long> action = delegate (long downloadedBytes, long totalSize)
            {
                if (proBar != null)
                {
                    if (proBar.Minimum < 0 || proBar.Maximum <= 0)
                    {
                        proBar.Minimum = 0;
                        proBar.Maximum = 100;
                    }
                    // Scales bytes into the bar's range, so 512 of 2048 bytes in a 0–100 range
                    // gives 25. A negative Minimum or a Maximum of zero or less is reset to 0–100
                    // first.
                    proBar.Value = (int)((long)proBar.Minimum + (long)(proBar.Maximum - proBar.Minimum) * downloadedBytes / totalSize);
                }
            };
            long lastTicks = DateTime.Now.Ticks;
            // Polls about every 200 ms (two 100 ms sleeps) and exits only when IsDone is true, so
            // this method blocks for the whole download. Progress is drawn only once TotalSize is
            // above zero.
            while (true)
            {
                System.Threading.Thread.Sleep(100);
                long totalSize = fileDownloader.TotalSize;
                long downloadedBytes = fileDownloader.DownloadedBytes;
                if (totalSize > 0L && lastTicks < DateTime.Now.Ticks)
                {
                    if (proBar != null)
                    {
                        Action method = delegate
                        {
                            action(downloadedBytes, totalSize);
                        };
                        try
                        {
                            // Reflection reaches InvokeRequired and Invoke so the update runs on
                            // the bar's UI thread when polling happens on another thread. If
                            // reflection fails, the bar is updated directly.
                            if (proBar.GetType().GetProperty("InvokeRequired").GetValue(proBar, null).ToString().EqualsIgnoreCase("true"))
                            {
                                proBar.GetType().GetMethod("Invoke", new Type[]{ typeof(Delegate)}).Invoke(proBar, new object[]{ method });
                            }
                            else
                            {
                                action(downloadedBytes, totalSize);
                            }
                        }
                        catch
                        {
                            action(downloadedBytes, totalSize);
                        }
                    }
                    else
                    {
                        action(downloadedBytes, totalSize);
                    }
                }
                System.Threading.Thread.Sleep(100);
                if (fileDownloader.IsDone)
                {
                    break;
                }
            }
        }
    }
}
