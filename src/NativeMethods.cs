/*
 * user32 calls that CommboxEx makes.
 */
using System;
using System.Runtime.InteropServices;

namespace Common
{
    internal static class NativeMethods
    {
        public const int CB_SETCUEBANNER = 0x1703;

        /// <summary>
        /// CharSet.Unicode marshals lParam as UTF-16, and CB_SETCUEBANNER requires UTF-16 for its
        /// cue banner text.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
    }
}
