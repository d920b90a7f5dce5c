/*
 * Wraps a text box, a browse button and a hidden clear label into one control whose value the host
 * fills in. The button only forwards its click through OnBrowserClick, so the host opens its own
 * picker and then calls SetValue to put display text and an optional hidden value into the box.
 * GetValue reads that hidden value back from the box's Tag and falls back to converting the
 * visible text. Every text change, including a clear from the label, is passed on through
 * OnKeywordChanged.
 */
namespace Common
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void deleBrowserClick(object sender, EventArgs e);

    public delegate void deleOnKeywordChanged(object sender, EventArgs e);

    public partial class ucTextboxBrowser : UserControl
    {
        private bool isReadonly;
        private IContainer components;
        private Button button1;
        private Label label1;
        public TextBoxEx textBox;

        public ucTextboxBrowser()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Routes through button1_Click, so OnBrowserClick handlers receive a null sender and null
        /// event args from this path.
        /// </summary>
        private void RaiseBrowserClick(object _s, EventArgs _e)
        {
            this.button1_Click(null, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.OnBrowserClick != null)
            {
                this.OnBrowserClick(sender, e);
            }
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so OnKeywordChanged fires as well. Tag is cleared
        /// too, so a later GetValue converts the empty text.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            this.textBox.Tag = null;
            this.textBox.Text = "";
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            if (this.OnKeywordChanged != null)
            {
                this.OnKeywordChanged(sender, e);
            }
        }

        /// <summary>
        /// Only Ctrl+V paste is swallowed while IsReadonly is true. Other input is governed by the
        /// inner box's own ReadOnly flag.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Control && (e.KeyCode == Keys.V)) && this.isReadonly)
            {
                e.Handled = true;
            }
        }

        private void ucTextboxBrowser_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A non-null Tag wins and is cast directly, outside the try, so a Tag of another type
        /// throws InvalidCastException to the caller. With no Tag the text is converted instead:
        /// Text "42" with T int gives 42, while "abc" falls back to default(T), which is 0.
        /// </summary>
        public T GetValue<T>()
        {
            object value = this.textBox.Tag;
            T tag = (value == null) ? default(T) : (T) value;
            if (value == null)
            {
                try
                {
                    tag = (T) Convert.ChangeType(this.textBox.Text, typeof(T));
                }
                catch
                {
                    tag = default(T);
                }
            }
            return tag;
        }

        /// <summary>
        /// Passing no value clears any earlier Tag, which makes GetValue convert the text instead.
        /// </summary>
        public void SetValue(string text, object value = null)
        {
            this.textBox.Text = text;
            this.textBox.Tag = value;
        }

        public Image Icon
        {
            get
            {
                return this.button1.Image;
            }
            set
            {
                this.button1.Image = value;
            }
        }

        /// <summary>
        /// Keeps the field used by the paste check and the inner box's ReadOnly flag in step.
        /// InitializeComponent already makes the box read-only while the field starts as false, so
        /// the two differ until this setter runs.
        /// </summary>
        public bool IsReadonly
        {
            get
            {
                return this.isReadonly;
            }
            set
            {
                this.isReadonly = value;
                this.textBox.ReadOnly = this.isReadonly;
            }
        }

        public bool IsShowClose
        {
            get
            {
                return this.label1.Visible;
            }
            set
            {
                this.label1.Visible = value;
            }
        }

        public override string Text
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                this.textBox.Text = value;
            }
        }

        public string EmptyTextTip
        {
            get
            {
                return this.textBox.EmptyTextTip;
            }
            set
            {
                this.textBox.EmptyTextTip = value;
            }
        }

        public event deleBrowserClick OnBrowserClick;

        public event deleOnKeywordChanged OnKeywordChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTextboxBrowser));
            this.textBox = new TextBoxEx();
            this.button1 = new Button();
            this.label1 = new Label();
            base.SuspendLayout();
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox.EmptyTextTip = null;
            this.textBox.EmptyTextTipColor = Color.Silver;
            this.textBox.EmptyTextTipFont = null;
            this.textBox.Location = new Point(3, 3);
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new Size(0x56, 0x15);
            this.textBox.TabIndex = 0;
            this.textBox.TextChanged += new EventHandler(this.TextBox1_TextChanged);
            this.textBox.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.BackgroundImageLayout = ImageLayout.None;
            this.button1.Image = (Image) resources.GetObject("button1.Image");
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(0x5d, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x18, 0x18);
            this.button1.TabIndex = 1;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Cursor = Cursors.Hand;
            this.label1.ImageAlign = ContentAlignment.TopCenter;
            this.label1.Location = new Point(0x49, 7);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(15, 0, 5, 0);
            this.label1.Size = new Size(0x2f, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "                  ";
            this.label1.Visible = false;
            this.label1.Click += new EventHandler(this.label1_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox);
            base.Controls.Add(this.button1);
            this.Font = new Font("宋体", 9f);
            base.Name = "ucTextboxBrowser";
            base.Size = new Size(0x72, 0x23);
            base.Load += new EventHandler(this.ucTextboxBrowser_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
