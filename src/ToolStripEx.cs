/*
 * Tool strip that answers every WM_NCHITTEST itself and passes all other messages to the base
 * handler.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 工具组件的重构
    /// </summary>
    public class ToolStripEx : ToolStrip
    {
        /// <summary>
        /// 添加消息重构
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //判断消息处理是否在拖拽区域
            if (m.Msg == 132)
            {
                // Returns HTCLIENT, so the whole strip is treated as client area without default
                // hit-testing.
                m.Result = (IntPtr)(0x1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
