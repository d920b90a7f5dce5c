/*
 * A TabControl subclass whose CreateParams override returns null in place of the base window
 * creation parameters.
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
               
                return null;
            }
        }
    }
}
