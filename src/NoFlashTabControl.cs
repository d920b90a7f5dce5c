/*
 * A TabControl subclass that paints double-buffered (WS_EX_COMPOSITED) so its pages do not flash.
 */
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 没有闪烁的Tab的控件
    /// </summary>
    public class NoFlashTabControl : TabControl
    {
        public NoFlashTabControl() : base() { }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }
    }
}
