/*
 * Probes a URL's HTTP status and reports every outcome as a string. It also creates or looks for
 * shortcuts in the current user's desktop folder, with creation going through the Windows Script
 * Host COM object.
 */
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
	public partial class Utils
	{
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
            // Declared outside try so finally can release whichever of them was created.
            HttpWebRequest webRequest = null;
            HttpWebResponse httpResponse = null;
            try
            {
                webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.Method = method;
                // A bodiless POST still announces its empty body, as .NET Framework does by itself.
                if (method == "POST")
                    webRequest.ContentLength = 0;
                // Timeout is in milliseconds and bounds the wait in GetResponse; it is 5000 by
                // default.
                webRequest.Timeout = timeout;//时间影响效率，不用httpwr.Connect或者 httpwr.ConnectAsync，使用HttpWebRequest本身方法 
                httpResponse = (HttpWebResponse)webRequest.GetResponse();
                // Casting the status enum to int gives its number as text, e.g. HttpStatusCode.OK
                // becomes "200"; error statuses do not arrive here because GetResponse throws a
                // WebException for them.
                return ((int)httpResponse.StatusCode).ToString();
            }
            catch (WebException webEx)
            {
                // A timeout gives "TimeOut" and an error status its code, such as "404". DNS
                // failures and refused connections give "Unavailable".
                if (webEx.Status == WebExceptionStatus.Timeout)
                    return "TimeOut";
                // Assigning the error response here lets finally close it too.
                httpResponse = webEx.Response as HttpWebResponse;
                if (httpResponse != null)
                    return ((int)httpResponse.StatusCode).ToString();
                return "Unavailable";
            }
            catch
            {
                // Other failures also give "Unavailable", such as a malformed URL or a non-HTTP
                // scheme failing the cast.
                return "Unavailable";
            }
            finally
            {
                // Closing the response releases its connection, and the request is then aborted on
                // every exit path.
                if (null != httpResponse)
                    httpResponse.Close();
                if (null != webRequest)
                    webRequest.Abort();
            }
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
            try
            {
                // The shortcut is named after the target file, so d:\aa\aa.exe gives aa.lnk on the
                // desktop.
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
                    // Null or empty optional values leave the shortcut's own default for that
                    // property.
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
                // Returns true also when a same-named shortcut already exists; that shortcut is
                // neither replaced nor checked against filePath.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, whether from COM, IO or a bad path, gives false and the exception
                // is dropped.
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
			// Only files directly in the desktop folder are listed, and each full path is tested
			// as a substring, so "aa" matches aa.lnk, aab.txt or any path whose folder part
			// contains "aa".
			foreach (var o in array)
			{
				if (o.Contains(shortcutName)) return true;
			}
			return false;
		}

    }
}
