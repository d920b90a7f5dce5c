/*
 * Owner-drawn combo box that paints each item's image beside its text and overpaints a light gray
 * "×" on the closed drop-down button. WndProc lets WM_PAINT run normally, then WmPaint looks up
 * the button rectangle in dict by window handle. The first closed paint for a handle only fetches
 * and stores that rectangle through GetComboBoxInfo, and later paints draw the mark inside it.
 * OnDrawItem expects every entry in Items to be a CommboxExItem and ImageList to be set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 扩展属性的ComboBox
    /// </summary>
    public class CommboxEx : ComboBox
    {

        #region 成员
        private ImageList imgs = null;
        private bool init = false;//是否已经初始化
        private IntPtr hwnd;//当前窗口句柄
        private NativeCombo nativeCombo;//当前窗口
        /// <summary>
        /// Holds one rectangle per handle value. It is filled on the first closed paint and reused
        /// on every later paint.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, Rectangle> dict = null;//矩形区域记录
        //用win32的方法取出下拉列表的信息
        [DllImport("user32")]
        private static extern int GetComboBoxInfo(IntPtr hwnd, out COMBOBOXINFO comboInfo);

        //用来保存下拉列表的信息的结构体
        [StructLayout(LayoutKind.Sequential)]
        private struct COMBOBOXINFO
        {
            /// <summary>
            /// Must hold the struct's size before the call, or Windows rejects the request.
            /// </summary>
            public int cbSize;
            public RECT rcItem;//文本编辑框
            public RECT rcButton;//下拉按钮
            public int stateButton;
            public IntPtr hwndCombo;//自已的句柄。
            public IntPtr hwndItem;//文本编辑框句柄
            public IntPtr hwndList;//下拉列表框的句柄
        }

        //用于保存下拉列表的范围。
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        #region 自定义提示文本
        private string _emptyTextTip = "";
        private Color _emptyTextTipColor = Color.DarkGray;

        #endregion

        #endregion

        #region 事件定义
        public EventHandler OnDeleteButtonClick = null;
        #endregion

        public CommboxEx()
        {

        }
        /// <summary>
        /// ImageList
        /// </summary>
        public ImageList ImageList
        {
            // OnDrawItem reads each item's image from here by its ImageIndex. If this is null, the
            // lookup throws and only backgrounds are drawn.
            get { return imgs; }
            set { imgs = value; }
        }

        /// <summary>
        /// 从新绘制下拉列表组件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            string txt;//文本
            Color color;//文本颜色
            Image img;//图片

            try
            {
                // The background is drawn first, so the selection highlight still shows when a
                // later step throws. That happens for index -1, for an item that is not a
                // CommboxExItem, or for a bad image index.
                e.DrawBackground();
                //取出值
                txt = ((CommboxExItem)this.Items[e.Index]).Text;
                color = ((CommboxExItem)this.Items[e.Index]).ForeColor;
                // The image is drawn 24x24, one pixel in from the left and centred vertically: a
                // 30-pixel row puts it at top+3. The text starts at left+28 and is centred on the
                // font height.
                img = this.imgs.Images[((CommboxExItem)this.Items[e.Index]).ImageIndex];

                //绘制图片
                e.Graphics.DrawImage(img, e.Bounds.Left + 1, e.Bounds.Top + (e.Bounds.Height - 24) / 2, 24, 24);
                //绘制文本
                using (Brush brush = new SolidBrush(color))
                    e.Graphics.DrawString(txt, this.Font, brush, e.Bounds.Left + 28, e.Bounds.Top + (e.Bounds.Height - this.Font.Height) / 2);//画出该区域上的文本
            }
            catch { }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The combo's own window reports its mouse presses to nativeCombo_MouseDown.
            hwnd = this.Handle;
            nativeCombo = new NativeCombo();
            nativeCombo.AssignHandle(hwnd);
            nativeCombo.MouseDown += nativeCombo_MouseDown;
            init = true;
            // A tip set before the handle existed is sent now.
            if (!string.IsNullOrEmpty(_emptyTextTip))
                NativeMethods.SendMessage(hwnd, NativeMethods.CB_SETCUEBANNER, IntPtr.Zero, _emptyTextTip);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }

        #region 自定义提示文本
        [DefaultValue("")]
        public string EmptyTextTip
        {
            get
            {
                return _emptyTextTip;
            }
            set
            {
                _emptyTextTip = value;
                // Before the control is created, the value is only stored; OnHandleCreated sends it.
                if (this.Created)
                {
                    NativeMethods.SendMessage(this.Handle, NativeMethods.CB_SETCUEBANNER, IntPtr.Zero, value);
                }
            }
        }
        [DefaultValue(typeof(Color), "DarkGray")]
        public Color EmptyTextTipColor
        {
            get
            {
                return _emptyTextTipColor;
            }
            set
            {
                _emptyTextTipColor = value;
            }
        }
        #endregion

        #region 添加清空按钮
        /// <summary>
        /// 清空按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nativeCombo_MouseDown(object sender, MouseEventArgs e)
        {
            Rectangle button;
            if (dict != null && dict.TryGetValue(hwnd.ToInt32(), out button) && button.Contains(e.Location) && OnDeleteButtonClick != null)
            {
                OnDeleteButtonClick(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// 写消息重构
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Base processing runs first, so the native combo is painted before the mark is drawn
            // over it.
            if (m.Msg == 0x000f)//0x000f:WM_PAINT//绘制下拉框
            {
                WmPaint(ref m);
            }
        }

        /// <summary>
        /// 写消息重绘
        /// </summary>
        /// <param name="m"></param>
        private void WmPaint(ref Message m)
        {
            // No mark is drawn while the list is open or the control is hidden.
            if (this.Visible && !DroppedDown)
            {
                base.WndProc(ref m);
                Graphics g = Graphics.FromHwnd(m.HWnd);//创建0x000f也就是wm_paint，消息传递的图形对象
                if (dict == null)
                {
                    dict = new System.Collections.Generic.Dictionary<int, Rectangle>();
                }
                int key = m.HWnd.ToInt32();//当前控件的句柄（不是手柄，是句柄）
                if (dict.ContainsKey(key))
                {
                    // The mark is centred using the font height as its width. For a button at left
                    // 100 that is 17 wide with a 12-pixel font: 100 + (17-12)/2 = 102.
                    using (Brush brush = new SolidBrush(Color.FromArgb(230, 230, 230)))
                        g.DrawString("×", this.Font, brush, dict[key].Left + (dict[key].Width - this.Font.Height) / 2, dict[key].Top + 3);//与绘制下拉框同理，根据记录的矩形，绘制字符串“×”
                }
                else
                {
                    Rectangle r = new Rectangle();
                    COMBOBOXINFO cbInfo = new COMBOBOXINFO();
                    // On this first paint for the handle, only the rectangle is recorded and no
                    // mark is drawn.
                    cbInfo.cbSize = Marshal.SizeOf(cbInfo);
                    int result = GetComboBoxInfo(m.HWnd, out cbInfo);
                    Marshal.ThrowExceptionForHR(result);
                    // rcButton is converted from left/top/right/bottom edges into a Rectangle
                    // location and size.
                    r.Location = new System.Drawing.Point(cbInfo.rcButton.left, cbInfo.rcButton.top);
                    r.Size = new System.Drawing.Size(cbInfo.rcButton.right - cbInfo.rcButton.left,
                    cbInfo.rcButton.bottom - cbInfo.rcButton.top);
                    lock (this.dict)
                    {
                        this.dict.Add(key, r);
                    }
                }

                g.Dispose();//释放内存
                // Result 1 marks the paint message as handled.
                m.Result = (IntPtr)1; //告诉系统，消息已经处理了，可以不调用后续默认方法了
            }
        }
        #endregion


    }
}
