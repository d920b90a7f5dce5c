/*
 * A second paging bar that holds record count, page size and current page, and redraws itself
 * through SetUI. Each navigation handler sets PageIndex, whose setter clamps the value to between
 * 1 and PageCount, and then calls SetUI. SetUI rewrites the summary label and the page box, shows
 * or hides the navigation and number buttons around the current page, and raises PageIndexChanged
 * with the index, size and page count. PageCount is recomputed from RecordCount and PageSize on
 * every read rather than stored.
 */
namespace Common
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [DefaultProperty("RecordCount"), DefaultEvent("PageIndexChanged"), Description("WinForm下的分页控件"), ToolboxBitmap(typeof(WinFormPager), "Resources.Bitmap.pager")]
    public partial class WinFormPager1 : UserControl
    {
        private int _PageCount;
        private int _PageIndex;
        private int _PageSize;
        private int _RecordCount;
        private IContainer components;
        private Button btnFirst;
        private Button btnGoPage;
        private Button btnLast;
        private Button btnMiddleA;
        private Button btnMiddleB;
        private Button btnMiddleC;
        private Button btnMoreNext;
        private Button btnMorePre;
        private Button btnNext;
        private Button btnPre;
        private ComboBox cmbPageIndex;
        private ComboBox cmbPageSize;
        private FlowLayoutPanel flowLayoutPanel1;
        private ImageList imglstPager;
        private Label label2;
        private Label label3;
        private Label labTotal;

        public WinFormPager1()
        {
            this.InitializeComponent();
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            this.PageIndex = 1;
            this.SetUI();
        }

        /// <summary>
        /// Text that does not parse is ignored. Numbers out of range are clamped by the setter, so
        /// 99 with 5 pages goes to page 5, and 0 goes to page 1.
        /// </summary>
        private void btnGoPage_Click(object sender, EventArgs e)
        {
            int result = 0;
            if (int.TryParse(this.cmbPageIndex.Text, out result))
            {
                this.PageIndex = result;
                this.SetUI();
            }
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            this.PageIndex = this.PageCount;
            this.SetUI();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.PageIndex < this.PageCount)
            {
                this.PageIndex++;
                this.SetUI();
            }
        }

        /// <summary>
        /// On page 1 the decrement yields 0, which the setter turns back into 1, so SetUI still
        /// runs and raises PageIndexChanged for the same page.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            if (this.PageIndex > 0)
            {
                this.PageIndex--;
                this.SetUI();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Works on its parameter copy, so the field is not changed. For example, 101 records at 10
        /// per page give (101 + 9) / 10 = 11 pages, and a page size of 0 counts as 10.
        /// </summary>
        protected int GetPageCount(int recordCount, int pageSize)
        {
            pageSize = (pageSize <= 0) ? 10 : pageSize;
            return ((recordCount + pageSize) - 1) / pageSize;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WinFormPager1));
            this.labTotal = new Label();
            this.imglstPager = new ImageList(this.components);
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnPre = new Button();
            this.btnFirst = new Button();
            this.btnMorePre = new Button();
            this.btnMiddleA = new Button();
            this.btnMiddleB = new Button();
            this.btnMiddleC = new Button();
            this.btnMoreNext = new Button();
            this.btnLast = new Button();
            this.label2 = new Label();
            this.cmbPageIndex = new ComboBox();
            this.label3 = new Label();
            this.btnGoPage = new Button();
            this.cmbPageSize = new ComboBox();
            this.btnNext = new Button();
            this.flowLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.labTotal.AutoSize = true;
            this.labTotal.Location = new Point(0x2c, 8);
            this.labTotal.Margin = new System.Windows.Forms.Padding(0x18, 5, 8, 0);
            this.labTotal.Name = "labTotal";
            this.labTotal.Padding = new System.Windows.Forms.Padding(15, 25, 0, 0);
            this.labTotal.Size = new Size(0xba, 0x26);
            this.labTotal.TabIndex = 2;
            this.labTotal.Text = "总共 条记录 页  第 页 每页   条";
            this.imglstPager.ImageStream = (ImageListStreamer) resources.GetObject("imglstPager.ImageStream");
            this.imglstPager.TransparentColor = Color.Transparent;
            this.imglstPager.Images.SetKeyName(0, "btnFirst.png");
            this.imglstPager.Images.SetKeyName(1, "btnLast.png");
            this.imglstPager.Images.SetKeyName(2, "btnNext.png");
            this.imglstPager.Images.SetKeyName(3, "btnPrevious.png");
            this.flowLayoutPanel1.Controls.Add(this.labTotal);
            this.flowLayoutPanel1.Controls.Add(this.btnPre);
            this.flowLayoutPanel1.Controls.Add(this.btnFirst);
            this.flowLayoutPanel1.Controls.Add(this.btnMorePre);
            this.flowLayoutPanel1.Controls.Add(this.btnMiddleA);
            this.flowLayoutPanel1.Controls.Add(this.btnMiddleB);
            this.flowLayoutPanel1.Controls.Add(this.btnMiddleC);
            this.flowLayoutPanel1.Controls.Add(this.btnMoreNext);
            this.flowLayoutPanel1.Controls.Add(this.btnNext);
            this.flowLayoutPanel1.Controls.Add(this.btnLast);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.cmbPageIndex);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.btnGoPage);
            this.flowLayoutPanel1.Controls.Add(this.cmbPageSize);
            this.flowLayoutPanel1.Dock = DockStyle.Top;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0x10);
            this.flowLayoutPanel1.Size = new Size(0x3fc, 0x30);
            this.flowLayoutPanel1.TabIndex = 3;
            this.btnPre.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnPre.BackgroundImage = (Image) resources.GetObject("btnPre.BackgroundImage");
            this.btnPre.BackgroundImageLayout = ImageLayout.None;
            this.btnPre.FlatAppearance.BorderSize = 0;
            this.btnPre.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnPre.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnPre.FlatStyle = FlatStyle.Flat;
            this.btnPre.Location = new Point(0xf8, 3);
            this.btnPre.Margin = new System.Windows.Forms.Padding(10, 0x18, 3, 0);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new Size(30, 0x20);
            this.btnPre.TabIndex = 9;
            this.btnPre.UseVisualStyleBackColor = false;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            this.btnFirst.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnFirst.BackgroundImage = (Image) resources.GetObject("btnFirst.BackgroundImage");
            this.btnFirst.BackgroundImageLayout = ImageLayout.None;
            this.btnFirst.FlatAppearance.BorderSize = 0;
            this.btnFirst.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnFirst.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnFirst.FlatStyle = FlatStyle.Flat;
            this.btnFirst.Location = new Point(0x124, 3);
            this.btnFirst.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(30, 0x20);
            this.btnFirst.TabIndex = 8;
            this.btnFirst.UseVisualStyleBackColor = false;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            this.btnMorePre.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnMorePre.BackgroundImage = (Image) resources.GetObject("btnMorePre.BackgroundImage");
            this.btnMorePre.BackgroundImageLayout = ImageLayout.None;
            this.btnMorePre.FlatAppearance.BorderSize = 0;
            this.btnMorePre.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMorePre.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMorePre.FlatStyle = FlatStyle.Flat;
            this.btnMorePre.Location = new Point(0x150, 3);
            this.btnMorePre.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnMorePre.Name = "btnMorePre";
            this.btnMorePre.Size = new Size(30, 0x20);
            this.btnMorePre.TabIndex = 12;
            this.btnMorePre.UseVisualStyleBackColor = false;
            this.btnMiddleA.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnMiddleA.BackgroundImageLayout = ImageLayout.None;
            this.btnMiddleA.FlatAppearance.BorderSize = 0;
            this.btnMiddleA.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleA.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleA.FlatStyle = FlatStyle.Flat;
            this.btnMiddleA.Location = new Point(0x17c, 3);
            this.btnMiddleA.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnMiddleA.Name = "btnMiddleA";
            this.btnMiddleA.Size = new Size(30, 0x20);
            this.btnMiddleA.TabIndex = 9;
            this.btnMiddleA.UseVisualStyleBackColor = false;
            this.btnMiddleB.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnMiddleB.BackgroundImageLayout = ImageLayout.None;
            this.btnMiddleB.FlatAppearance.BorderSize = 0;
            this.btnMiddleB.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleB.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleB.FlatStyle = FlatStyle.Flat;
            this.btnMiddleB.Location = new Point(0x1a8, 3);
            this.btnMiddleB.Margin = new System.Windows.Forms.Padding(5, 0x18, 3, 0);
            this.btnMiddleB.Name = "btnMiddleB";
            this.btnMiddleB.Size = new Size(30, 0x20);
            this.btnMiddleB.TabIndex = 10;
            this.btnMiddleB.UseVisualStyleBackColor = false;
            this.btnMiddleC.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnMiddleC.BackgroundImageLayout = ImageLayout.None;
            this.btnMiddleC.FlatAppearance.BorderSize = 0;
            this.btnMiddleC.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleC.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMiddleC.FlatStyle = FlatStyle.Flat;
            this.btnMiddleC.Location = new Point(0x1d4, 3);
            this.btnMiddleC.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnMiddleC.Name = "btnMiddleC";
            this.btnMiddleC.Size = new Size(30, 0x20);
            this.btnMiddleC.TabIndex = 11;
            this.btnMiddleC.UseVisualStyleBackColor = false;
            this.btnMoreNext.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnMoreNext.BackgroundImage = (Image) resources.GetObject("btnMoreNext.BackgroundImage");
            this.btnMoreNext.BackgroundImageLayout = ImageLayout.None;
            this.btnMoreNext.FlatAppearance.BorderSize = 0;
            this.btnMoreNext.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMoreNext.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnMoreNext.FlatStyle = FlatStyle.Flat;
            this.btnMoreNext.Location = new Point(0x200, 3);
            this.btnMoreNext.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnMoreNext.Name = "btnMoreNext";
            this.btnMoreNext.Size = new Size(30, 0x20);
            this.btnMoreNext.TabIndex = 10;
            this.btnMoreNext.UseVisualStyleBackColor = false;
            this.btnLast.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnLast.BackgroundImage = (Image) resources.GetObject("btnLast.BackgroundImage");
            this.btnLast.BackgroundImageLayout = ImageLayout.None;
            this.btnLast.FlatAppearance.BorderSize = 0;
            this.btnLast.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnLast.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnLast.FlatStyle = FlatStyle.Flat;
            this.btnLast.Location = new Point(0x232, 3);
            this.btnLast.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(30, 0x20);
            this.btnLast.TabIndex = 11;
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x25a, 8);
            this.label2.Margin = new System.Windows.Forms.Padding(0x18, 5, 8, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(15, 25, 0, 0);
            this.label2.Size = new Size(0x41, 0x26);
            this.label2.TabIndex = 13;
            this.label2.Text = "当前第     页";
            this.cmbPageIndex.FormattingEnabled = true;
            this.cmbPageIndex.Location = new Point(0x2ab, 0x11);
            this.cmbPageIndex.Name = "cmbPageIndex";
            this.cmbPageIndex.Size = new Size(90, 20);
            this.cmbPageIndex.TabIndex = 11;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x2e7, 8);
            this.label3.Margin = new System.Windows.Forms.Padding(0x18, 5, 8, 0);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(0x19, 25, 0, 0);
            this.label3.Size = new Size(0x4d, 0x26);
            this.label3.TabIndex = 14;
            this.label3.Text = "(每页      条)";
            this.btnGoPage.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnGoPage.BackgroundImageLayout = ImageLayout.None;
            this.btnGoPage.FlatAppearance.BorderSize = 0;
            this.btnGoPage.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnGoPage.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnGoPage.FlatStyle = FlatStyle.Flat;
            this.btnGoPage.Location = new Point(0x344, 3);
            this.btnGoPage.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnGoPage.Name = "btnGoPage";
            this.btnGoPage.Size = new Size(46, 0x20);
            this.btnGoPage.TabIndex = 15;
            this.btnGoPage.Text = "GO";
            this.btnGoPage.UseVisualStyleBackColor = false;
            this.btnGoPage.Click += new System.EventHandler(this.btnGoPage_Click);
            this.cmbPageSize.FormattingEnabled = true;
            this.cmbPageSize.Location = new Point(0x276, 0x11);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new Size(0x4b, 20);
            this.cmbPageSize.TabIndex = 0x10;
            this.btnNext.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnNext.BackgroundImage = (Image) resources.GetObject("btnNext.BackgroundImage");
            this.btnNext.BackgroundImageLayout = ImageLayout.None;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnNext.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Location = new Point(0x20e, 3);
            this.btnNext.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(30, 0x20);
            this.btnNext.TabIndex = 12;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.flowLayoutPanel1);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "WinFormPager1";
            base.Size = new Size(0x3fc, 0x60);
            base.Load += new System.EventHandler(this.WinFormPager_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            base.ResumeLayout(false);
        }

        private void SetUI()
        {
            this.labTotal.Text = "总共" + this.RecordCount + "条数据" + this.PageCount + "页";
            this.cmbPageIndex.Text = this.PageIndex.ToString();
            this.btnPre.Visible = this.PageIndex - 1 > 0;
            this.btnFirst.Visible = this.PageIndex > 1;
            // The extra-page buttons appear only when there is room on that side: with 10 pages,
            // btnMorePre shows from page 5 on, and btnMoreNext shows up to page 6.
            this.btnMorePre.Visible = this.PageIndex > 4;
            int pageIndex = this.PageIndex;
            this.btnMiddleA.Visible = true;
            this.btnMiddleA.Text = this.PageIndex.ToString();
            try
            {
                // A number button shows only while its number is below the last page. With 10
                // pages on page 8, B shows 9, while C, which would show 10, stays hidden.
                this.btnMiddleB.Visible = (pageIndex + 1) < this.PageCount;
                this.btnMiddleB.Text = (pageIndex + 1).ToString();
            }
            catch
            {
            }
            try
            {
                this.btnMiddleC.Visible = (pageIndex + 2) < this.PageCount;
                this.btnMiddleC.Text = (pageIndex + 2).ToString();
            }
            catch
            {
            }
            this.btnMoreNext.Visible = pageIndex <= (this.PageCount - 4);
            this.btnLast.Visible = pageIndex != this.PageCount;
            this.btnNext.Visible = pageIndex != this.PageCount;
            if (this.PageIndexChanged != null)
            {
                this.PageIndexChanged(this.PageIndex, this.PageSize, this.PageCount);
            }
        }

        private void WinFormPager_Load(object sender, EventArgs e)
        {
            // The items are boxed ints, which is what allows the direct (int) cast in the handler
            // below.
            this.cmbPageSize.Items.AddRange(new object[] { 5, 10, 50, 100, 200, 500 });
            // The default size is selected after the handler is attached, so this first selection
            // sets PageSize to 10 and runs SetUI, which fills the labels and raises
            // PageIndexChanged.
            this.cmbPageSize.SelectedIndexChanged += delegate (object _s, EventArgs _e) {
                this.PageSize = (int) this.cmbPageSize.SelectedItem;
                this.SetUI();
            };
            this.cmbPageSize.SelectedItem = this.cmbPageSize.Items[1];
        }

        private int PageCount
        {
            get
            {
                return this.GetPageCount(this.RecordCount, this.PageSize);
            }
        }

        [Category("自定义属性"), Description("当前显示的页数"), DefaultValue(1)]
        public int PageIndex
        {
            get
            {
                // The getter stores its clamped value. If RecordCount has never been set,
                // PageCount is 0, so this returns 0.
                this._PageIndex = (this._PageIndex <= 0) ? 1 : this._PageIndex;
                if (this._PageIndex > this.PageCount)
                {
                    this._PageIndex = this.PageCount;
                }
                return this._PageIndex;
            }
            set
            {
                this._PageIndex = (value <= 0) ? 1 : value;
                if (this._PageIndex > this.PageCount)
                {
                    this._PageIndex = this.PageCount;
                }
            }
        }

        [DefaultValue(10), Description("每页显示的记录数"), Category("自定义属性")]
        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                this._PageSize = (value <= 0) ? 10 : value;
            }
        }

        [Description("要分页的总记录数"), Category("自定义属性")]
        public int RecordCount
        {
            get
            {
                return this._RecordCount;
            }
            set
            {
                // Zero or negative becomes 1, so once RecordCount is assigned, PageCount is at
                // least 1.
                this._RecordCount = (value <= 0) ? 1 : value;
            }
        }

        [Description("更改页面索引事件"), Category("自定义事件")]
        public event EventHandler PageIndexChanged;

        public delegate void EventHandler(int pageIndex, int pageSize, int pageCount);
    }
}
