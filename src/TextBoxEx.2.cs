using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace Common
{
    [ToolboxBitmap(typeof(TextBox))]
    public class TextBoxEx : TextBox
    {
        private string _emptyTextTip = string.Empty;
        [DefaultValue("")]
        public string EmptyTextTip
        {
            get { return this._emptyTextTip; }
            set
            {
                this._emptyTextTip = value;
                this.Invalidate();
            }
        }
        private Color _emptyTextTipColor = Color.DarkGray;
        [DefaultValue(typeof(Color), "DarkGray")]
        public Color EmptyTextTipColor
        {
            get { return this._emptyTextTipColor; }
            set { this._emptyTextTipColor = value; this.Invalidate(); }
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0F:
                    this.WmPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        private void WmPaint(ref Message m)
        {
            base.WndProc(ref m);
            if ((this.Text == string.Empty) && (!this.Focused) && this.EmptyTextTip != string.Empty)
            {
                using (Graphics g = Graphics.FromHwnd(m.HWnd))
                {
                    TextFormatFlags flag = TextFormatFlags.Default;
                    switch (base.TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            flag |= TextFormatFlags.HorizontalCenter;
                            break;
                        case HorizontalAlignment.Right:
                            flag |= TextFormatFlags.Right;
                            break;
                    }
                    flag |= TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                    Rectangle rect = new Rectangle(0, 0, Width - 1, Height);
                    TextRenderer.DrawText(g, this.EmptyTextTip, Font, rect, EmptyTextTipColor, flag);
                }
            }
        }
    }
}
