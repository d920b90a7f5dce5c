/*
 * A TextBox that paints a hint string over its client area in a configurable color. Changing
 * either property invalidates the whole control, so the next paint shows the new hint. The hint is
 * drawn over an empty box once the base control has handled the paint message.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

namespace Common
{
    /// <summary>
    /// TextBox控件扩展，有水印效果
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TextBoxEx : TextBox
    {
        private string _emptyTextTip = String.Empty;
        private Color _emptyTextTipColor = Color.FromArgb(160, 160, 160);

        /// <summary>
        /// 空的文本提示
        /// </summary>
        [DefaultValue("")]
        public string EmptyTextTip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _emptyTextTip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _emptyTextTip = value;
                // Invalidating the full control rectangle forces a repaint, which passes through
                // WndProc and redraws the hint with the new text.
                Invalidate(new Rectangle(0, 0, Width, Height), false);
            }
        }

        /// <summary>
        /// 空的文本提示颜色
        /// </summary>
        [DefaultValue(typeof(Color), "160, 160, 160")]
        public Color EmptyTextTipColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _emptyTextTipColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _emptyTextTipColor = value;
                Invalidate(new Rectangle(0, 0, Width, Height), false);
            }
        }

        /// <summary>
        /// 空的文本提示字体，为空时使用控件字体
        /// </summary>
        [DefaultValue(null)]
        public Font EmptyTextTipFont
        {
            get { return _emptyTextTipFont; }
            set
            {
                _emptyTextTipFont = value;
                Invalidate(new Rectangle(0, 0, Width, Height), false);
            }
        }
        private Font _emptyTextTipFont;

        /// <summary>
        /// 重写WndProc方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            // 0x0F is WM_PAINT. The base class paints the box first, and the hint is then drawn
            // over it, so the base paint cannot cover it.
            base.WndProc(ref m);
            if (m.Msg == 0x0f) WmPaint(ref m);
        }

        /// <summary>
        /// 当收到Windows消息时的处理
        /// </summary>
        /// <param name="m">输入参数，windows消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WmPaint(ref Message m)
        {
            // The hint is drawn only while the box is empty, focused or not.
            if (Text.Length == 0)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    using (StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap))
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        // Right-to-left controls get right-to-left string layout, so the hint
                        // follows the same reading direction.
                        if ((RightToLeft == RightToLeft.Yes)) stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                        using (SolidBrush brush = new SolidBrush(_emptyTextTipColor))
                        {
                            // The hint fills the whole client rectangle, centred vertically and
                            // without wrapping, so a long hint is clipped rather than wrapped.
                            graphics.DrawString(_emptyTextTip, _emptyTextTipFont ?? Font, brush, ClientRectangle, stringFormat);
                        }
                    }
                }
            }
        }
    }
}
