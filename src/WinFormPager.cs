/*
 * Pages a record list by keeping a record count, a page size and a current page, shown as a
 * summary label, a page-size list, a page list and first, previous, next and last buttons. The
 * page count is derived on demand from record count and page size, and the current page is clamped
 * to it on every read and write. Navigation works through the page list: the buttons change its
 * selection, its change handler stores PageIndex and raises PageChanged, and SetPagerButtons then
 * refreshes the labels and the enabled buttons. Load builds both lists; after that the page
 * list is rebuilt when the page size changes, and RecordCount rebuilds it and the labels without
 * raising PageChanged.
 */
namespace Common
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void PageChangedHandle(object sender, EventArgs e);

    [DefaultProperty("RecordCount"), DefaultEvent("PageIndexChanged"), Description("WinForm下的分页控件"), ToolboxBitmap(typeof(WinFormPager), "Resources.Bitmap.pager")]
    public partial class WinFormPager : UserControl
    {
        /// <summary>
        /// Holds the summary template; SetPagerText shows it with the record count substituted.
        /// </summary>
        private string _PagerText = "共 {recordCount} 条记录 ";
        private int _PageIndex;
        private int _PageSize = 100;
        private int _RecordCount;
        private IContainer components;
        private Button btnFirst;
        private Button btnLast;
        private Button btnNext;
        private Button btnPrevious;
        private ComboBox cmbPageIndex;
        private ComboBox cmbPageSize;
        private FlowLayoutPanel flowLayoutPanel1;
        private ImageList imglstPager;
        private Label labCurrentIndex;
        private Label labYe;
        private Label labZhuanDao;
        private Label lblPager;

        public WinFormPager()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting SelectedIndex runs cmbPageIndex_SelectedIndexChanged, which stores PageIndex and
        /// raises PageChanged once. The other three buttons follow the same pattern.
        /// </summary>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            if (this.cmbPageIndex.SelectedIndex != 0)
            {
                this.cmbPageIndex.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The last item's index is the page count minus one, because SetPagerIndexItems fills the
        /// list with "1" up to the page count.
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
        {
            int lastIndex = this.cmbPageIndex.Items.Count - 1;
            if (this.cmbPageIndex.SelectedIndex != lastIndex)
            {
                this.cmbPageIndex.SelectedIndex = lastIndex;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            int index = this.cmbPageIndex.SelectedIndex;
            if (index < (this.cmbPageIndex.Items.Count - 1))
            {
                this.cmbPageIndex.SelectedIndex = index + 1;
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            int index = this.cmbPageIndex.SelectedIndex;
            if (index > 0)
            {
                this.cmbPageIndex.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// Items are the strings "1" to the page count, so the parse gives the one-based page
        /// number. PageIndex's setter clamps it and refreshes the buttons before PageChanged goes
        /// out.
        /// </summary>
        private void cmbPageIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PageIndex = int.Parse(this.cmbPageIndex.SelectedItem.ToString());
            this.CustomEvent(sender, e);
        }

        /// <summary>
        /// PageChanged goes out before the page list is rebuilt, so a handler sees the new PageSize
        /// while the list still holds the old page numbers. PageIndex itself is clamped to the new
        /// count whenever it is read.
        /// </summary>
        private void cmbPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PageSize = int.Parse(this.cmbPageSize.SelectedItem.ToString());
            this.CustomEvent(sender, e);
            this.SetPagerIndexItems();
        }

        /// <summary>
        /// Subscribers run before the buttons are refreshed, so a handler that changes RecordCount
        /// affects the enabled states set right after.
        /// </summary>
        private void CustomEvent(object sender, EventArgs e)
        {
            if (this.PageChanged != null)
            {
                this.PageChanged(sender, e);
            }
            this.SetPagerButtons();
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
        /// Uses ceiling division: 25 records at 10 per page gives (25 + 9) / 10 = 3 pages, and 0
        /// records give 0 pages. A page size of 0 or less is written back into the field as 10.
        /// </summary>
        protected int GetPageCount()
        {
            this._PageSize = (this._PageSize <= 0) ? 10 : this._PageSize;
            return ((this._RecordCount + this._PageSize) - 1) / this._PageSize;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WinFormPager));
            this.lblPager = new Label();
            this.btnFirst = new Button();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnLast = new Button();
            this.imglstPager = new ImageList(this.components);
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.cmbPageIndex = new ComboBox();
            this.cmbPageSize = new ComboBox();
            this.labCurrentIndex = new Label();
            this.labZhuanDao = new Label();
            this.labYe = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.lblPager.AutoSize = true;
            this.lblPager.Location = new Point(0xaf, 5);
            this.lblPager.Margin = new System.Windows.Forms.Padding(0x19, 5, 8, 0);
            this.lblPager.Name = "lblPager";
            this.lblPager.Padding = new System.Windows.Forms.Padding(15, 25, 0, 0);
            this.lblPager.Size = new Size(0x21, 0x26);
            this.lblPager.TabIndex = 2;
            this.lblPager.Text = " 共  条记录";
            this.btnFirst.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnFirst.BackgroundImage = (Image) resources.GetObject("btnFirst.BackgroundImage");
            this.btnFirst.BackgroundImageLayout = ImageLayout.None;
            this.btnFirst.FlatAppearance.BorderSize = 0;
            this.btnFirst.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnFirst.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnFirst.FlatStyle = FlatStyle.Flat;
            this.btnFirst.Location = new Point(0x138, 4);
            this.btnFirst.Margin = new System.Windows.Forms.Padding(10, 0x18, 3, 0);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(30, 0x20);
            this.btnFirst.TabIndex = 8;
            this.btnFirst.UseVisualStyleBackColor = false;
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            this.btnPrevious.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnPrevious.BackgroundImage = (Image) resources.GetObject("btnPrevious.BackgroundImage");
            this.btnPrevious.BackgroundImageLayout = ImageLayout.None;
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnPrevious.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnPrevious.FlatStyle = FlatStyle.Flat;
            this.btnPrevious.Location = new Point(0x164, 4);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(40, 0x20);
            this.btnPrevious.TabIndex = 9;
            this.btnPrevious.Text = "上一页";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnNext.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnNext.BackgroundImage = (Image) resources.GetObject("btnNext.BackgroundImage");
            this.btnNext.BackgroundImageLayout = ImageLayout.None;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnNext.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Location = new Point(0x190, 4);
            this.btnNext.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(40, 0x20);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "下一页";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnLast.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnLast.BackgroundImage = (Image) resources.GetObject("btnLast.BackgroundImage");
            this.btnLast.BackgroundImageLayout = ImageLayout.None;
            this.btnLast.FlatAppearance.BorderSize = 0;
            this.btnLast.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnLast.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnLast.FlatStyle = FlatStyle.Flat;
            this.btnLast.Location = new Point(0x1bc, 4);
            this.btnLast.Margin = new System.Windows.Forms.Padding(2, 0x18, 3, 0);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(30, 0x20);
            this.btnLast.TabIndex = 11;
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            this.imglstPager.ImageStream = (ImageListStreamer) resources.GetObject("imglstPager.ImageStream");
            this.imglstPager.TransparentColor = Color.Transparent;
            this.imglstPager.Images.SetKeyName(0, "btnFirst.png");
            this.imglstPager.Images.SetKeyName(1, "btnLast.png");
            this.imglstPager.Images.SetKeyName(2, "btnNext.png");
            this.imglstPager.Images.SetKeyName(3, "btnPrevious.png");
            this.flowLayoutPanel1.Controls.Add(this.lblPager);
            this.flowLayoutPanel1.Controls.Add(this.cmbPageSize);
            this.flowLayoutPanel1.Controls.Add(this.labYe);
            this.flowLayoutPanel1.Controls.Add(this.labCurrentIndex);
            this.flowLayoutPanel1.Controls.Add(this.btnFirst);
            this.flowLayoutPanel1.Controls.Add(this.btnPrevious);
            this.flowLayoutPanel1.Controls.Add(this.btnNext);
            this.flowLayoutPanel1.Controls.Add(this.btnLast);
            this.flowLayoutPanel1.Controls.Add(this.cmbPageIndex);
            this.flowLayoutPanel1.Controls.Add(this.labZhuanDao);
            this.flowLayoutPanel1.Dock = DockStyle.Top;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0x10);
            this.flowLayoutPanel1.Size = new Size(0x450, 0x2f);
            this.flowLayoutPanel1.TabIndex = 3;
            this.cmbPageIndex.FormattingEnabled = true;
            this.cmbPageIndex.Location = new Point(510, 0x136);
            this.cmbPageIndex.Name = "cmbPageIndex";
            this.cmbPageIndex.Size = new Size(90, 20);
            this.cmbPageIndex.TabIndex = 11;
            this.cmbPageIndex.SelectedIndexChanged += new EventHandler(this.cmbPageIndex_SelectedIndexChanged);
            this.cmbPageSize.FormattingEnabled = true;
            this.cmbPageSize.Location = new Point(0x38, 0x136);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new Size(0x4b, 20);
            this.cmbPageSize.TabIndex = 12;
            this.cmbPageSize.SelectedIndexChanged += new EventHandler(this.cmbPageSize_SelectedIndexChanged);
            this.labCurrentIndex.AutoSize = true;
            this.labCurrentIndex.Location = new Point(0xe3, 5);
            this.labCurrentIndex.Margin = new System.Windows.Forms.Padding(0x18, 5, 8, 0);
            this.labCurrentIndex.Name = "labCurrentIndex";
            this.labCurrentIndex.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.labCurrentIndex.Size = new Size(0x35, 0x26);
            this.labCurrentIndex.TabIndex = 13;
            this.labCurrentIndex.Text = "第  页";
            this.labZhuanDao.AutoSize = true;
            this.labZhuanDao.Location = new Point(0x1e8, 5);
            this.labZhuanDao.Margin = new System.Windows.Forms.Padding(10, 5, 8, 0);
            this.labZhuanDao.Name = "labZhuanDao";
            this.labZhuanDao.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.labZhuanDao.Size = new Size(0x31, 0x26);
            this.labZhuanDao.TabIndex = 14;
            this.labZhuanDao.Text = "转到第  页";
            this.labYe.AutoSize = true;
            this.labYe.Location = new Point(0x91, 5);
            this.labYe.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.labYe.Name = "labYe";
            this.labYe.Size = new Size(0x1a, 0x26);
            this.labYe.TabIndex = 15;
            this.labYe.Text = "条/页";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.flowLayoutPanel1);
            this.Font = new Font("宋体", 9f);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "WinFormPager";
            base.Size = new Size(0x450, 0x5e);
            base.Load += new EventHandler(this.WinFormPager_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            base.ResumeLayout(false);
        }

        protected void SetPagerButtons()
        {
            this.labYe.Text = "条/" + this.GetPageCount() + "页";
            this.labCurrentIndex.Text = "第" + this.PageIndex + "页";
            try
            {
                // Assigning SelectedIndex fires the page list's change handler when the index
                // differs. The catch takes only the out-of-range error raised when the list has
                // fewer items than the page number, as happens before SetPagerIndexItems has run.
                this.cmbPageIndex.SelectedIndex = this.PageIndex - 1;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            // With one page or fewer and IsHidePagerOnOnePage set, the whole bar is hidden,
            // including the record summary.
            if ((this.GetPageCount() <= 1) && this.IsHidePagerOnOnePage)
            {
                this.flowLayoutPanel1.Visible = false;
            }
            else
            {
                this.flowLayoutPanel1.Visible = true;
                // With 5 pages, page 3 enables all four buttons, page 1 disables first and
                // previous, and page 5 disables next and last. A single page falls through to the
                // last branch, which disables all four.
                if ((this.PageIndex < this.GetPageCount()) && (this.PageIndex > 1))
                {
                    this.btnFirst.Enabled = true;
                    this.btnLast.Enabled = true;
                    this.btnNext.Enabled = true;
                    this.btnPrevious.Enabled = true;
                }
                else if ((this.PageIndex == 1) && (this.PageIndex < this.GetPageCount()))
                {
                    this.btnFirst.Enabled = false;
                    this.btnLast.Enabled = true;
                    this.btnNext.Enabled = true;
                    this.btnPrevious.Enabled = false;
                }
                else if ((this.PageIndex > 1) && (this.PageIndex == this.GetPageCount()))
                {
                    this.btnFirst.Enabled = true;
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                    this.btnPrevious.Enabled = true;
                }
                else
                {
                    this.btnFirst.Enabled = false;
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                    this.btnPrevious.Enabled = false;
                }
            }
        }

        protected void SetPagerIndexItems()
        {
            try
            {
                // Because the catch is empty, any failure while rebuilding leaves the list only
                // partly filled.
                this.cmbPageIndex.Items.Clear();
                int pageCount = this.GetPageCount();
                string[] pages = new string[pageCount];
                for (int i = 0; i < pageCount; i++)
                {
                    pages[i] = (i + 1).ToString();
                }
                this.cmbPageIndex.Items.AddRange(pages);
                this.cmbPageIndex.Text = this.PageIndex.ToString();
            }
            catch
            {
            }
        }

        protected void SetPagerSizeItems()
        {
            try
            {
                this.cmbPageSize.Items.Clear();
                string[] pageSizes = new string[] { "5", "10", "20", "50", "100", "150", "200", "500" };
                this.cmbPageSize.Items.AddRange(pageSizes);
                this.cmbPageSize.Text = this.PageSize.ToString();
            }
            catch
            {
            }
        }

        private void SetPagerText()
        {
            // The template is kept, so a later record count is shown through the same
            // {recordCount} placeholder. A null PagerText makes Replace throw
            // NullReferenceException.
            this.lblPager.Text = this._PagerText.Replace("{recordCount}", this._RecordCount.ToString());
        }

        /// <summary>
        /// The size list and the page list are filled before SetPagerButtons, which selects the
        /// current page in the page list.
        /// </summary>
        private void WinFormPager_Load(object sender, EventArgs e)
        {
            this.SetPagerSizeItems();
            this.SetPagerIndexItems();
            this.SetPagerButtons();
        }

        [DefaultValue("共 {recordCount} 条记录 "), Description("汇总显示内容"), Category("自定义属性")]
        public string PagerText
        {
            get
            {
                return this._PagerText;
            }
            set
            {
                this._PagerText = value;
                this.SetPagerText();
            }
        }

        [Category("自定义属性"), Description("当前显示的页数"), DefaultValue(1)]
        public int PageIndex
        {
            get
            {
                // The getter writes the clamped value back. If RecordCount has never been set, the
                // page count is 0, so a stored 1 becomes 0 here.
                this._PageIndex = (this._PageIndex <= 0) ? 1 : this._PageIndex;
                if (this._PageIndex > this.GetPageCount())
                {
                    this._PageIndex = this.GetPageCount();
                }
                return this._PageIndex;
            }
            set
            {
                this._PageIndex = (value <= 0) ? 1 : value;
                if (this._PageIndex > this.GetPageCount())
                {
                    this._PageIndex = this.GetPageCount();
                }
                this.SetPagerButtons();
            }
        }

        [DefaultValue(100), Category("自定义属性"), Description("每页显示的记录数")]
        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                // Zero or negative becomes 100, the size the field starts with.
                this._PageSize = (value <= 0) ? 100 : value;
            }
        }

        [Category("自定义属性"), Description("要分页的总记录数")]
        public int RecordCount
        {
            get
            {
                return this._RecordCount;
            }
            set
            {
                // Zero or negative becomes 1, so once RecordCount is set there is always at least
                // one page. The summary, the page list and the buttons follow the new count; the
                // page list is rebuilt with its handler detached, so no PageChanged is raised.
                this._RecordCount = (value <= 0) ? 1 : value;
                this.SetPagerText();
                this.cmbPageIndex.SelectedIndexChanged -= new EventHandler(this.cmbPageIndex_SelectedIndexChanged);
                this.SetPagerIndexItems();
                this.cmbPageIndex.SelectedIndexChanged += new EventHandler(this.cmbPageIndex_SelectedIndexChanged);
                this.SetPagerButtons();
            }
        }

        [Category("自定义属性"), Description("仅1页时是否显示分页")]
        public bool IsHidePagerOnOnePage { get; set; }

        [Category("自定义事件"), Description("更改页面索引事件")]
        public event PageChangedHandle PageChanged;
    }
}
