using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Win32API封装类
	/// </summary>
	public class Win32
	{
		/// <summary>
		/// 水平 从左向右滑动打开
		/// </summary>
		public const Int32 AW_HOR_POSITIVE = 0X00000001;
		/// <summary>
		/// 水平 从右向左滑动打开
		/// </summary>
		public const Int32 AW_HOR_NEGATIVE = 0X00000002;
		/// <summary>
		/// 垂直  从上向下滑动打开
		/// </summary>
		public const Int32 AW_VER_POSITIVE = 0X00000004;
		/// <summary>
		/// 垂直  从下向上滑动打开
		/// </summary>
		public const Int32 AW_VER_NEGATIVE = 0X00000008;
		/// <summary>
		/// 从中间向四周滑动打开
		/// </summary>
		public const Int32 AW_CENTER = 0X00000010;
		/// <summary>
		/// 向里滑动关闭
		/// </summary>
		public const Int32 AW_HIDE = 0X00010000;
		/// <summary>
		/// 向外滑动打开
		/// </summary>
		public const Int32 AW_ACTIVATE = 0X00020000;
		/// <summary>
		/// 滑动效果   
		/// </summary>
		public const Int32 AW_SLIDE = 0X00040000;
		/// <summary>
		/// 淡入淡出效果
		/// </summary>
		public const Int32 AW_BLEND = 0X00080000;

		/// <summary>
		/// 窗口淡入淡出效果
		/// </summary>
		/// <param name="hwnd">窗口句柄</param>
		/// <param name="dwTime">该参数指定特效的持续时间，以毫秒为单位。通常t情况下，用特效的默认持续时间为200毫秒</param>
		/// <param name="dwFlags">特效类型</param>
		/// <returns>当函数成功时返回true,失败时返回false.若要获得更详细的错误信息,请调用GetLastError()函数</returns>
		[DllImport("user32.dll", EntryPoint = "AnimateWindow", CharSet = CharSet.Auto)]
		public static extern bool AnimateWindow(IntPtr hwnd, Int32 dwTime, Int32 dwFlags);
	}
}
