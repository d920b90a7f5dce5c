/*
 * NativeWindow subclass that raises MouseDown when the left button is pressed in its window.
 */
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 一个窗口
    /// </summary>
    public class NativeCombo : NativeWindow
    {
        public event MouseEventHandler MouseDown = null;//绘制工具列表

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0201 && MouseDown != null) //WM_LBUTTONDOWN
            {
                int lParam = m.LParam.ToInt32();
                MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, (short)(lParam & 0xFFFF), (short)(lParam >> 16), 0));
            }
            base.WndProc(ref m);
        }
    }
}
