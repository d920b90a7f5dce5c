using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using System.Security.Cryptography;
using System.Windows.Forms;
using System.Diagnostics;
using Common.Forms;
using IWshRuntimeLibrary;
using System.Management;
using System.Linq;
using Newtonsoft.Json;


namespace Common
{
	/// <summary>
	/// Static helpers with no shared state between calls.
	/// </summary>
	public class Utils
	{
        public static string NewId()
        {
            // Format "N" gives 32 lowercase hex digits with no hyphens.
            var ret = Guid.NewGuid().ToString("N");
            ret = ret.Replace("/", "_");
            ret = ret.Replace("+", "-");
            return ret;
        }

        public static string UrlEncode(string str)
        {
            return WebUtility.UrlEncode(str);
        }

		/// <summary>
		/// 深度拷贝
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static T DeepCopy<T>(T obj)
		{
			// Only what Json.NET writes and reads back is copied, so members it skips, such as
			// non-public fields, come back at their defaults. A null input returns null.
			string json = JsonConvert.SerializeObject(obj);  //把对象序列化为JSON
			return JsonConvert.DeserializeObject<T>(json);   //从JSON反序列化出新对象
		}

		/// <summary>
		/// 检查文件操作系统位数
		/// </summary>
		/// <param name="fileName"></param>
		public static void CheckFileByOSBit(string fileName)
		{
		}

		/// <summary>
		/// 通过CMD获取OS位数
		/// 不推荐使用CMD，建议使用EntLib来获取
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static string GetCMDSetValue(string key)
		{
			// Runs the text as a command in a hidden cmd.exe and returns everything the shell
			// printed, including the echoed command line. Callers must search the output rather
			// than parse it whole.
			Process cmd = new Process();
			cmd.StartInfo.FileName = "cmd.exe";
			cmd.StartInfo.RedirectStandardInput = true;
			cmd.StartInfo.RedirectStandardOutput = true;
			cmd.StartInfo.CreateNoWindow = true;
			cmd.StartInfo.UseShellExecute = false;
			cmd.Start();
			cmd.StandardInput.WriteLine(key);
			cmd.StandardInput.AutoFlush = true;
			Thread.Sleep(200);
			// ReadToEnd below only returns once the shell exits, so "exit" must be written before
			// it.
			cmd.StandardInput.WriteLine("exit");
			string result = cmd.StandardOutput.ReadToEnd();
			cmd.WaitForExit();
			cmd.Close();
			return result;
		}

		/// <summary>
		/// 获取OS位数
		/// </summary>
		/// <returns></returns>
		public static int GetOSBitFromCMD()
		{
			string osType = Utils.GetCMDSetValue("Wmic OS get OSArchitecture");
			// The default is 64. A "32" anywhere in the output wins, because it is checked last.
			int result = 64;
			if (osType.Contains("64"))
				result = 64;
			if (osType.Contains("32"))
				result = 32;
			return result;
		}

		/// <summary>
		/// 获取web返回code
        /// 返回如下：
        /// 200表示页面运行正常  
        /// 302表示页面跳转  
        /// 404表示页面未找到  
        /// 503表示服务不可用 
        /// 如果失败返回Unavailable
        /// 如果超时返回TimeOut
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
        public static string GetWebStatusCode(string url, string method = "POST", int timeout = 5000)
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse httpResponse = null;
            try
            {
                webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.Method = method;
                webRequest.Timeout = timeout;//时间影响效率，不用httpwr.Connect或者 httpwr.ConnectAsync，使用HttpWebRequest本身方法 
                // GetResponse throws for error statuses, so only codes it accepts, such as 200,
                // reach the return. All others end in one of the catch blocks.
                httpResponse = (HttpWebResponse)webRequest.GetResponse();
                return ((int)httpResponse.StatusCode).ToString();
            }
            catch (WebException webEx)
            {
                // Only a timeout is told apart. DNS failures, refused connections and error
                // statuses all give "Unavailable".
                if (webEx.Status == WebExceptionStatus.Timeout)
                    return "TimeOut";
                return "Unavailable";
            }
            catch
            {
                return "Unavailable";
            }
            finally
            {
                // Closing the response frees its connection. Abort also cancels anything still
                // pending on the request.
                if (null != httpResponse)
                    httpResponse.Close();
                if (null != webRequest)
                    webRequest.Abort();
            }
        }

		/// <summary>
		/// 获取异常完整信息
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static string GetExceptionFullMessage(Exception ex)
		{
			// Messages are joined outermost first, each followed by "|". "A" alone gives "A|", and
			// "A" wrapping "B" gives "A|B|".
			if (ex == null)
				return "";
			else
				return ex.Message + "|" + GetExceptionFullMessage(ex.InnerException);
		}

		/// <summary>
		/// 获取文件的MD5Hash值
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static string GetFileMD5(string filePath)
		{
			// FileShare.Read means opening fails if another process already holds the file open
			// for writing.
			FileStream filestream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			MD5 md5 = MD5.Create();
			byte[] md5hash = md5.ComputeHash(filestream);
			filestream.Close();
			// BitConverter gives pairs such as "AB-CD-…". With the dashes removed, the result is
			// 32 uppercase hex digits.
			return BitConverter.ToString(md5hash).Replace("-", string.Empty);
		}

        /// <summary>
        /// 创建快捷方式（具体的属性请参考MSDN:http://msdn.microsoft.com/zh-cn/library/ahzk7t14(vs.84).aspx）
        /// </summary>
        /// <param name="filePath">可执行文件的全路径如：d:\aa\aa.exe</param>
        /// <param name="startArguments">运行此可执行程序的参数</param>
        /// <param name="description">为快捷方式添加一些描述</param>
        /// <param name="hotKey">快捷键以供用户打开快捷方式时使用的快捷键</param>
        /// <param name="windowStyle">窗体大小，1：普通窗口3：最大化窗口 7：最小化窗口</param>
        /// <param name="iconLocation">快捷方式的图标位置地址如：d:\aa\myinco.ico，如果為空取原ICON</param>
        public static bool CreateDeskTopLink(string filePath, string startArguments, string description, string hotKey, int windowStyle, string iconLocation)
        {
            // Returns true when a shortcut of that name already exists, without checking or
            // changing its target. Any COM or file error returns false.
            try
            {
                // The shortcut is named after the executable, so d:\aa\aa.exe gives aa.lnk on the
                // current user's desktop.
                string shortcutName = Path.GetFileNameWithoutExtension(filePath);

                //获取用户的桌面文件夹
                var desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                //获得桌面快捷方式所在的文件夹
                var htDesktop = desktopFolder + @"\";

                //判断桌面上有没有同名的快捷方式，如果没有则创建一个
                if (!System.IO.File.Exists(htDesktop + shortcutName + ".lnk"))
                {
                    //创建WshShell实例
                    WshShell shell = new WshShell();
                    //调用CreateShortcut来创建快捷方式
                    IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(htDesktop + shortcutName + ".lnk");
                    //设置快捷方式的目标所在的位置(源程序完整路径)
                    shortcut.TargetPath = filePath;
                    if (!string.IsNullOrEmpty(startArguments))
                    {
                        //运行此可执行程序的参数
                        shortcut.Arguments = startArguments;
                    }
                    if (!string.IsNullOrEmpty(description))
                    {
                        //为快捷方式添加一些描述
                        shortcut.Description = description;
                    }
                    if (!string.IsNullOrEmpty(hotKey))
                    {
                        //快捷键以供用户打开快捷方式时使用的快捷键
                        shortcut.Hotkey = hotKey;
                    }
                    if (!string.IsNullOrEmpty(iconLocation))
                    {
                        //把快捷方式的图标设置为想要的图标
                        shortcut.IconLocation = iconLocation;
                    }
                    //要运行的程序的工作目录
                    shortcut.WorkingDirectory = Application.StartupPath;
                    //窗体的状态，允许值：1：普通窗口 3：最大化窗口 7：最小化窗口
                    shortcut.WindowStyle = windowStyle;
                    //把设置好的快捷方式保存到磁盘上
                    shortcut.Save();
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

		/// <summary>
		/// 判断桌面上是否存在可执行文件的快捷方式
		/// </summary>
		/// <param name="shortcutName">可执行的文件名</param>
		/// <returns></returns>
		public static bool ExsitDesktopShortcut(string shortcutName)
		{
			//获取用户的桌面文件夹
			var desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			//判断桌面上是否存在可执行文件的快捷方式
			var array = Directory.GetFiles(desktopFolder);
			// Matches any desktop file whose full path contains the name, case-sensitively and not
			// only .lnk files. "aa" therefore also matches "aaa.txt".
			foreach (var o in array)
			{
				if (o.Contains(shortcutName)) return true;
			}
			return false;
		}

		/// <summary>
		/// 反格式化字节；如：1K==>1024
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static long UnFormatBytes(string str)
		{
			// The last character is the unit, and every occurrence of it is blanked before
			// parsing. long.Parse accepts the trailing space, so "2K" gives 2 * 1024 = 2048. Only
			// uppercase single letters are units, and an empty string throws.
			char unit = str[str.Length - 1];
			long bytes = long.Parse(str.Replace(unit, ' '));
			double result;

			switch (unit)
			{
				case 'Y':
					result = bytes * Math.Pow(1024, 8);
					break;
				case 'Z':
					result = bytes * Math.Pow(1024, 7);
					break;
				case 'E':
					result = bytes * Math.Pow(1024, 6);
					break;
				case 'P':
					result = bytes * Math.Pow(1024, 5);
					break;
				case 'T':
					result = bytes * Math.Pow(1024, 4);
					break;
				case 'G':
					result = bytes * Math.Pow(1024, 3);
					break;
				case 'M':
					result = bytes * Math.Pow(1024, 2);
					break;
				case 'K':
					result = bytes * Math.Pow(1024, 1);
					break;
				default:
					result = bytes * Math.Pow(1024, 0);
					break;
			}
            // Results are exact only while the product fits in a long, that is below 8E. Any
            // positive count with Z or Y is beyond that range.
            return (long)Math.Ceiling(result);
		}

		/// <summary>
		/// 格式化字节；如：1024==>1kb
		/// </summary>
		/// <param name="bytes"></param>
		/// <param name="precision"></param>
		/// <returns></returns>
		public static string FormatBytes(long bytes, string precision = "#.##")
		{
			double unit = 1024;
			string[] formatUnits = { "B", "K", "M", "G", "T", "P", "E", "Z", "Y" };
			// The index is floor(log base 1024 of bytes). 1536 gives index 1 and "1.5K". Zero and
			// negatives use index 0. A long never gets past index 6, so Z and Y are never reached.
			int index = bytes > 0 ? (int)Math.Floor(Math.Log(bytes) / Math.Log(unit)) : 0;
			return (bytes / Math.Pow(unit, index)).ToString(precision) + formatUnits[index];
		}

		/// <summary>
		/// 判断某文件夹下某个文件是否正在被占用
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static bool FileIsUsing(string fileName)
		{
			bool result = false;

			FileStream stream = null;
			try
			{
				// FileShare.None fails while any other handle is open. Every exception, including
				// a missing file or denied access, is reported as in use.
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
			}
			catch
			{
				//只要有异常，那就是说明文件已经被占用了
				result = true;
			}
			finally
			{
				if (null != stream)
					stream.Close();
			}

			return result;
		}

        public static string SimpleVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
                return "0.0.0.0";
            if (version.StartsWith("v"))
                version = version.Substring(1);
            var arryOfVerson = version.Split('.');
            // Counts non-empty segments, so "1.2" gives 2 and "1..2" also gives 2.
            int dotCount = 0;
            foreach (var c in arryOfVerson)
            {
                if (!string.IsNullOrEmpty(c))
                    dotCount++;
            }
            const char Dot = '.';
            switch (dotCount)
            {
                case 1:
                    {
                        if (arryOfVerson[0].Length == 2)
                            return arryOfVerson[0].Substring(0, 1) + Dot + 0 + Dot + 0 + Dot + arryOfVerson[0].Substring(1, 1);
                        if (arryOfVerson[0].Length == 3)
                            return arryOfVerson[0].Substring(0, 1) + Dot + 0 + Dot + arryOfVerson[0].Substring(1, 1) + Dot + arryOfVerson[0].Substring(2, 1);
                        if (arryOfVerson[0].Length == 4)
                            return arryOfVerson[0].Substring(0, 1) + Dot + arryOfVerson[0].Substring(1, 1) + Dot + arryOfVerson[0].Substring(2, 1) + Dot + arryOfVerson[0].Substring(3, 1);
                        return version;
                    }
                case 2:
                    {
                        if (arryOfVerson[1].Length == 1)
                            return arryOfVerson[1] + Dot + arryOfVerson[0] + Dot + 0 + Dot + 0;
                        if (arryOfVerson[1].Length == 2)
                            return arryOfVerson[1].Substring(0, 1) + Dot + arryOfVerson[0] + Dot + 0 + Dot + 0;
                        return version;
                    }
                case 3:
                    {
                        if (arryOfVerson[1].Length == 1)
                            return arryOfVerson[0] + Dot + 0 + Dot + arryOfVerson[1] + Dot + arryOfVerson[2];
                        if (arryOfVerson[1].Length == 2)
                            return arryOfVerson[0] + Dot + arryOfVerson[1].Substring(0, 1) + Dot + arryOfVerson[1].Substring(1, 1) + Dot + arryOfVerson[2];
                        if (arryOfVerson[1].Length == 3)
                            return arryOfVerson[0] + Dot + arryOfVerson[1].Substring(0, 1) + Dot + arryOfVerson[1].Substring(1, 1) + Dot + arryOfVerson[1].Substring(2, 1) + arryOfVerson[2];
                        return version;
                    }
                default:
                    return version;
            }
        }

		/// <summary>
		/// 获取汉字拼音首字母
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public static string GetChineseSpell(string strText)
		{
			int len = strText.Length;
			string myStr = "";
			for (int i = 0; i < len; i++)
			{
				int a = strText[i];
				// Characters below 255 are copied as they are. Every other character is looked up
				// on its own by getSpell.
				if ((0 <= a && a < 255))
					myStr += strText[i];
				else
					myStr = myStr + "" + getSpell(strText[i].ToString());
			}
			return myStr;
		}

		/// <summary>
		/// 获取汉字拼音首字母
		/// </summary>
		/// <param name="cnChar"></param>
		/// <returns></returns>
		public static string getSpell(string cnChar)
		{
			// Depends on Encoding.Default, the system ANSI code page, encoding the character as
			// two bytes. Under a single-byte code page every character is one byte and comes back
			// unchanged.
			byte[] arrCN = Encoding.Default.GetBytes(cnChar);
			if (arrCN.Length > 1)
			{
				int area = (short)arrCN[0];
				int pos = (short)arrCN[1];
				// The first byte is the high byte of the code. A code in the band [areacode[i],
				// areacode[i+1]) maps to letter 'A' + i, and the last band ends at 55290. Two
				// equal neighbouring entries leave that letter's band empty. Codes outside every
				// band give "*".
				int code = (area << 8) + pos;
				int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
				for (int i = 0; i < 26; i++)
				{
					int max = 55290;
					if (i != 25) max = areacode[i + 1];
					if (areacode[i] <= code && code < max)
					{
						return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
					}
				}
				return "*";
			}
			else return cnChar;
		}
        
        /// <summary>
		/// 自动重启程序
		/// </summary>
		public static void Restart()
		{
            // In interactive mode the new instance starts and this process is killed at once, so
            // no finally blocks or shutdown handlers run. Otherwise the new process is handed to
            // ProcessJobTracker and this one keeps running.
            if(System.Environment.UserInteractive)
            {
			    Process.Start(Application.ExecutablePath);
			    Process.GetCurrentProcess().Kill();
            }
            else
            {
                var processStartInfo = new ProcessStartInfo() { FileName = Application.ExecutablePath };
                ProcessJobTracker.AddProcess(Process.Start(processStartInfo));
            }
        }

		/// <summary>
		/// 检查是否运行在用户的Temp目录下，升级有可能隐藏在temp目录下运行
		/// </summary>
		/// <returns></returns>
		public static bool IsRunInTempPath()
		{
			var appPath = AppDomain.CurrentDomain.BaseDirectory;
			var allUserPath =
				Environment.GetFolderPath(Environment.SpecialFolder.Windows) +
				Environment.GetEnvironmentVariable("USERPROFILE");
			return appPath.Contains(allUserPath);
		}

		//==============格式化成中文大写金额=================
		/// <summary>
		/// 将数字转换为大写金额
		/// </summary>
		/// <param name="strAmount">小写金额</param>
		/// <returns>大写金额</returns>
		public static string MoneyToUpper(string strAmount)
		{
			decimal num;
			try
			{
				// Text that Convert.ToDecimal cannot read, in the current culture, returns null.
				num = Convert.ToDecimal(strAmount);
			}
			catch (Exception ex)
			{
				return null;
			}
			string digit = "零壹贰叁肆伍陆柒捌玖";
			string unit = "万仟佰拾亿仟佰拾万仟佰拾元角分";
			string unit1 = "万仟佰拾";
			string str = "";
			int y = 1; //用来定位当前位的单位

			//如果输入的数字大于等于万亿极，则为特大金额不作处理，直接返回，

			if (num >= 1000000000000000) return strAmount;
			//若为整数则不保留小数点
			if (num % 1 == 0)
				unit = "万仟佰拾亿仟佰拾万仟佰拾元";

			for (int i = unit.Length - 1; i >= 0; --i)
			{
				y = i - unit.Length + 16; //unit=f0000000元， 百亿为第0位，所以数学i-f0000000

				if (num >= Convert.ToDecimal(Math.Pow(10, y))) //大于或等于当前单位
				{
					int z = Convert.ToInt16(num / Convert.ToDecimal(Math.Pow(10, y))); //将数字剥离出来转换为等于当前的数除10的y次方
					str += digit.Substring(z, 1) + unit.Substring(i, 1); //在串中补入字符，第z位，第i个单位
					num = (num - z * Convert.ToDecimal(Math.Pow(10, y))) * 10; //保留余数，减去当前单位的数值，将剩余的数值乘10，得到下个单位的数值如918，to,9180
					str = str.Replace("零零", "零"); //将零连续的字符变为零
					str = str.Replace("零仟", "零");
					str = str.Replace("零佰", "零");
					str = str.Replace("零拾", "零");
				}
				else
				{
					if (i > 11) str = str + unit1.Substring(i - 12, 1).Replace("拾", "零");
					str = str.Replace("亿万", "亿"); //将数字大于万倍时，进位为亿，加上单位变为亿万，改为亿
				}
			}
			return str;
		}

        #region 日期格式转换
        /// <summary>
        /// 根据日期条件获取日期指定格式
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="range"></param>
        /// <param name="defaultDate"></param>
        /// <returns></returns>
        public static DateTime GetDateWithRange(DateTime startDate, string range, DateTime defaultDate)
        {
            switch (range)
            {
                case "today": return startDate.Date;
                case "yesterday": return startDate.AddDays(-1).Date;
                // Weeks start on Monday. (DayOfWeek + 6) % 7 is the number of days since Monday:
                // Sunday gives 6 and Wednesday gives 2. "lastweek" steps back 7 more days. Month
                // and year starts are returned at midnight.
                case "thisweek": return startDate.AddDays(-(((int)startDate.DayOfWeek + 6) % 7)).Date;
                case "lastweek": return startDate.AddDays(-7 - (((int)startDate.DayOfWeek + 6) % 7)).Date;
                case "thismonth": return new DateTime(startDate.Year, startDate.Month, 1);
                case "lastmonth": return new DateTime(startDate.AddMonths(-1).Year, startDate.AddMonths(-1).Month, 1);
                case "thisyear": return new DateTime(startDate.Year, 1, 1);
                case "lastyear": return new DateTime(startDate.Year - 1, 1, 1);
                // Unknown strings, including null, fall through to defaultDate.
                default: return defaultDate;
            }
        }
        #endregion

        /// <summary>
        /// 域名转换IP
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public static string GetIpAddressByDns(string domainName)
        {
            // Takes a host name or IP literal, not a URL, and throws if the name cannot be
            // resolved. With several IPv4 addresses the last one wins. With none, the method
            // returns "".
            var addresses = Dns.GetHostAddresses(domainName);
            IPAddress ipa = null;
            for (int i = 0; i < addresses.Length; i++)
            {
                if (addresses[i].AddressFamily == AddressFamily.InterNetwork)
                    ipa = addresses[i];
            }

            if (ipa == null)
                return "";

            var IP = ipa.ToString();
            var httpIndex = domainName.IndexOf("http://");
            if (httpIndex > -1)
            {
                domainName = domainName.Substring(httpIndex).Substring(7);
            }
            var endIndex = domainName.IndexOf("/");
            if (endIndex > -1)
            {
                domainName = domainName.Substring(7, endIndex - 7);
            }
            return $"{IP}|{domainName}";
        }

        /// <summary>
        /// 去掉List中的重复项
        /// </summary>
        /// <param name="listIN"></param>
        /// <returns></returns>
        public static List<string> GetDistinctList(List<string> listIN)
        {
            // Keeps the first occurrence of each item in input order, so ["b","a","b"] gives
            // ["b","a"]. A null list throws.
            var listOUT = new List<string>();
            foreach (var item in listIN)
            {
                if (!listOUT.Contains(item))
                    listOUT.Add(item);
            }
            return listOUT;
        }

        /// <summary>
        /// BASE64字符串转成图片
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static Image ImageFromBase64(string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return null;
            var bs = Convert.FromBase64String(base64);
            // GDI+ reads from the source stream for the bitmap's whole life, so ms must stay open.
            // The caller owns the returned image. Invalid base64 throws FormatException.
            var ms = new MemoryStream(bs);
            var bmap = new Bitmap(ms);
            return bmap;
        }

        //根据图片生成BASE64字符串
        public static string ImageToBase64(string fileFullName,ImageFormat imageFormat)
        {
            string base64String =null;
            using (Image image = Image.FromFile(fileFullName))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The image is re-encoded in imageFormat, so the result can differ from the
                    // file's own bytes. Leaving the outer using releases the lock that
                    // Image.FromFile holds on the file.
                    image.Save(ms, imageFormat);
                    byte[] arr = new byte[ms.Length];
                    ms.Position = 0;
                    ms.Read(arr, 0, (int)ms.Length);
                    ms.Close();
                    base64String =  Convert.ToBase64String(arr);
                }
            }
            return base64String;
        }
    }
}
