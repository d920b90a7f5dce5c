/*
 * Lets a user pick a reporting period from preset options and exposes it as TimeStart and TimeEnd.
 * Every option button shares rdo_CheckedChanged, which computes both bounds at the moment an
 * option becomes checked. That handler also enables the year and month lists or the two date
 * pickers only for the options that read them. The search button and the year and month lists
 * work the range out again for the checked option before they raise OnTimeRangeChanged, so a
 * handler sees the bounds of what is shown. The Show properties hide individual options.
 */
namespace Common
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ucTimeRange : UserControl
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private string rangeName;
        private RadioButton rdoBennian;
        private RadioButton rdoBenyue;
        private RadioButton rdoHouNian;
        private RadioButton rdoJinTian;
        private RadioButton rdoMingNian;
        private RadioButton rdoMonth;
        private RadioButton rdoQuanBu;
        private RadioButton rdoQuNian;
        private RadioButton rdoShangYue;
        private RadioButton rdoYear;
        private RadioButton rdoZidingyi;
        private RadioButton rdoZuoTian;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;
        private Button btnSearch;
        private ComboBox cmbMonth;
        private ComboBox cmbYear;
        /// <summary>
        /// This is a plain public delegate field rather than an event, so outside code can
        /// overwrite it with = as well as add to it with +=. It is null until a handler is
        /// attached, which is why every raise checks for null first.
        /// </summary>
        public EventHandler OnTimeRangeChanged;

        public ucTimeRange()
        {
            this.InitializeComponent();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            foreach (Control control in this.flowLayoutPanel1.Controls)
            {
                RadioButton button = control as RadioButton;
                if (button != null && button.Checked)
                {
                    this.rdo_CheckedChanged(button, e);
                }
            }
            if (this.OnTimeRangeChanged != null)
            {
                this.OnTimeRangeChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises OnTimeRangeChanged through the search handler, with the year list as sender and
        /// fresh empty args.
        /// </summary>
        private void cmbYear_SelectedIndexChanged(object _s, EventArgs _e)
        {
            this.btnSearch_Click(this.cmbYear, new EventArgs());
        }

        private void cmbMonth_SelectedIndexChanged(object _s, EventArgs _e)
        {
            this.btnSearch_Click(this.cmbMonth, new EventArgs());
        }

        /// <summary>
        /// Runs both for the button being unchecked and for the one being checked. The pickers and
        /// lists are therefore disabled on every call, and only the checked branch re-enables the
        /// ones it reads. The branches are separate ifs, but each compares against a different
        /// button, so at most one applies.
        /// </summary>
        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            this.dtpEnd.Enabled = false;
            this.dtpStart.Enabled = false;
            this.cmbYear.Enabled = false;
            this.cmbMonth.Enabled = false;
            RadioButton button = (RadioButton) sender;
            if (button.Checked)
            {
                if (button == this.rdoJinTian)
                {
                    this.TimeStart = DateTime.Now.Date;
                    this.TimeEnd = DateTime.Now.Date;
                }
                if (button == this.rdoZuoTian)
                {
                    this.TimeStart = DateTime.Now.Date.AddDays(-1.0);
                    this.TimeEnd = DateTime.Now.Date.AddDays(-1.0);
                }
                // Moving back Day-1 days lands on the first of the month: on day 15, AddDays(-14)
                // gives day 1. Adding a month and then subtracting a day gives the last day of the
                // current month, whether it has 28, 30 or 31 days.
                if (button == this.rdoBenyue)
                {
                    this.TimeStart = DateTime.Now.AddDays(1 - DateTime.Now.Day).Date;
                    this.TimeEnd = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(1).AddDays(-1.0).Date;
                }
                // Start is the first of this month moved back one month, and end is the day before
                // the first of this month, so the range is the whole previous month. In the first
                // month of a year, AddMonths(-1) moves into the last month of the previous year.
                if (button == this.rdoShangYue)
                {
                    this.TimeStart = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(-1).Date;
                    this.TimeEnd = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddDays(-1.0).Date;
                }
                // End is the day before next year's first day, which is the last day of the
                // current year at midnight.
                if (button == this.rdoBennian)
                {
                    this.TimeStart = new DateTime(DateTime.Now.Year, 1, 1);
                    this.TimeEnd = new DateTime(DateTime.Now.Year + 1, 1, 1).AddDays(-1.0);
                }
                if (button == this.rdoQuNian)
                {
                    this.TimeStart = new DateTime(DateTime.Now.Year - 1, 1, 1);
                    this.TimeEnd = new DateTime(DateTime.Now.Year, 1, 1).AddDays(-1.0);
                }
                // Covers the year two years ahead; rdoMingNian below covers the year just after
                // the current one.
                if (button == this.rdoHouNian)
                {
                    this.TimeStart = new DateTime(DateTime.Now.Year + 2, 1, 1);
                    this.TimeEnd = new DateTime(DateTime.Now.Year + 3, 1, 1).AddDays(-1.0);
                }
                if (button == this.rdoMingNian)
                {
                    this.TimeStart = new DateTime(DateTime.Now.Year + 1, 1, 1);
                    this.TimeEnd = new DateTime(DateTime.Now.Year + 2, 1, 1).AddDays(-1.0);
                }
                // int.Parse throws FormatException if the year list holds empty or non-numeric
                // text. The list receives no items in InitializeComponent.
                if (button == this.rdoYear)
                {
                    this.TimeStart = new DateTime(int.Parse(this.cmbYear.Text), 1, 1);
                    this.TimeEnd = new DateTime(int.Parse(this.cmbYear.Text) + 1, 1, 1).AddDays(-1.0);
                    this.cmbYear.Enabled = true;
                }
                if (button == this.rdoMonth)
                {
                    this.TimeStart = new DateTime(int.Parse(this.cmbYear.Text), int.Parse(this.cmbMonth.Text), 1);
                    // Month 12 is handled separately because month + 1 would be 13, which the
                    // DateTime constructor rejects. For month 5, the other branch takes day 1 of
                    // month 6 minus one day, which is the last day of month 5.
                    if (this.cmbMonth.Text == "12")
                    {
                        this.TimeEnd = new DateTime(int.Parse(this.cmbYear.Text) + 1, 1, 1).AddDays(-1.0);
                    }
                    else
                    {
                        this.TimeEnd = new DateTime(int.Parse(this.cmbYear.Text), int.Parse(this.cmbMonth.Text) + 1, 1).AddDays(-1.0);
                    }
                    this.cmbYear.Enabled = true;
                    this.cmbMonth.Enabled = true;
                }
                // Both bounds become default(DateTime), i.e. DateTime.MinValue. This is the same
                // value both properties hold before any option has been checked.
                if (button == this.rdoQuanBu)
                {
                    this.TimeStart = new DateTime();
                    this.TimeEnd = new DateTime();
                }
                // Picker values are copied when this option is checked or searched, and they keep
                // their time-of-day part. Every other option produces bounds at midnight.
                if (button == this.rdoZidingyi)
                {
                    this.dtpEnd.Enabled = true;
                    this.dtpStart.Enabled = true;
                    this.TimeStart = this.dtpStart.Value;
                    this.TimeEnd = this.dtpEnd.Value;
                }
            }
        }

        private void ucTimeRange_Load(object sender, EventArgs e)
        {
            int first = this.MinDate.HasValue ? this.MinDate.Value.Year : DateTime.Now.Year - 10;
            int last = this.MaxDate.HasValue ? this.MaxDate.Value.Year : DateTime.Now.Year;
            this.cmbYear.Items.Clear();
            for (int year = first; year <= last; year++)
            {
                this.cmbYear.Items.Add(year.ToString());
            }
            this.cmbMonth.Items.Clear();
            for (int month = 1; month <= 12; month++)
            {
                this.cmbMonth.Items.Add(month.ToString());
            }
            this.cmbYear.Text = DateTime.Now.Year.ToString();
            this.cmbMonth.Text = DateTime.Now.Month.ToString();
        }

        /// <summary>
        /// 选中文字与 RangeName 相同的选项
        /// </summary>
        private void showtimerange()
        {
            foreach (Control control in this.flowLayoutPanel1.Controls)
            {
                RadioButton button = control as RadioButton;
                if (button != null && button.Text == this.rangeName)
                {
                    button.Checked = true;
                }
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
        /// The two date pickers and the year and month lists sit directly on the control below the
        /// option row, outside the flow panel, so hiding options does not move them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTimeRange));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.rdoJinTian = new RadioButton();
            this.rdoZuoTian = new RadioButton();
            this.rdoBenyue = new RadioButton();
            this.rdoShangYue = new RadioButton();
            this.rdoBennian = new RadioButton();
            this.rdoQuNian = new RadioButton();
            this.rdoMingNian = new RadioButton();
            this.rdoHouNian = new RadioButton();
            this.rdoQuanBu = new RadioButton();
            this.rdoZidingyi = new RadioButton();
            this.dtpStart = new DateTimePicker();
            this.dtpEnd = new DateTimePicker();
            this.btnSearch = new Button();
            this.rdoYear = new RadioButton();
            this.rdoMonth = new RadioButton();
            this.cmbYear = new ComboBox();
            this.cmbMonth = new ComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.flowLayoutPanel1.Controls.Add(this.rdoJinTian);
            this.flowLayoutPanel1.Controls.Add(this.rdoZuoTian);
            this.flowLayoutPanel1.Controls.Add(this.rdoBenyue);
            this.flowLayoutPanel1.Controls.Add(this.rdoShangYue);
            this.flowLayoutPanel1.Controls.Add(this.rdoBennian);
            this.flowLayoutPanel1.Controls.Add(this.rdoQuNian);
            this.flowLayoutPanel1.Controls.Add(this.rdoMingNian);
            this.flowLayoutPanel1.Controls.Add(this.rdoHouNian);
            this.flowLayoutPanel1.Controls.Add(this.rdoYear);
            this.flowLayoutPanel1.Controls.Add(this.rdoMonth);
            this.flowLayoutPanel1.Controls.Add(this.rdoQuanBu);
            this.flowLayoutPanel1.Controls.Add(this.rdoZidingyi);
            this.flowLayoutPanel1.Controls.Add(this.btnSearch);
            this.flowLayoutPanel1.Dock = DockStyle.Top;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.flowLayoutPanel1.Size = new Size(0x260, 0x19);
            this.flowLayoutPanel1.TabIndex = 0;
            this.rdoJinTian.AutoSize = true;
            this.rdoJinTian.Location = new Point(3, 3);
            this.rdoJinTian.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.rdoJinTian.Name = "rdoJinTian";
            this.rdoJinTian.Size = new Size(0x2d, 0x10);
            this.rdoJinTian.TabIndex = 3;
            this.rdoJinTian.Text = "今天";
            this.rdoJinTian.UseVisualStyleBackColor = true;
            this.rdoJinTian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoZuoTian.AutoSize = true;
            this.rdoZuoTian.Location = new Point(0x33, 3);
            this.rdoZuoTian.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoZuoTian.Name = "rdoZuoTian";
            this.rdoZuoTian.Size = new Size(0x2d, 0x10);
            this.rdoZuoTian.TabIndex = 4;
            this.rdoZuoTian.Text = "昨天";
            this.rdoZuoTian.UseVisualStyleBackColor = true;
            this.rdoZuoTian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoBenyue.AutoSize = true;
            this.rdoBenyue.Location = new Point(0x63, 3);
            this.rdoBenyue.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoBenyue.Name = "rdoBenyue";
            this.rdoBenyue.Size = new Size(0x2d, 0x10);
            this.rdoBenyue.TabIndex = 5;
            this.rdoBenyue.Text = "本月";
            this.rdoBenyue.UseVisualStyleBackColor = true;
            this.rdoBenyue.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoShangYue.AutoSize = true;
            this.rdoShangYue.Location = new Point(0x93, 3);
            this.rdoShangYue.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoShangYue.Name = "rdoShangYue";
            this.rdoShangYue.Size = new Size(0x2d, 0x10);
            this.rdoShangYue.TabIndex = 6;
            this.rdoShangYue.Text = "上月";
            this.rdoShangYue.UseVisualStyleBackColor = true;
            this.rdoShangYue.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoBennian.AutoSize = true;
            this.rdoBennian.Location = new Point(0xc3, 3);
            this.rdoBennian.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoBennian.Name = "rdoBennian";
            this.rdoBennian.Size = new Size(0x2d, 0x10);
            this.rdoBennian.TabIndex = 7;
            this.rdoBennian.Text = "本年";
            this.rdoBennian.UseVisualStyleBackColor = true;
            this.rdoBennian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoQuNian.AutoSize = true;
            this.rdoQuNian.Location = new Point(0xf3, 3);
            this.rdoQuNian.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoQuNian.Name = "rdoQuNian";
            this.rdoQuNian.Size = new Size(0x2d, 0x10);
            this.rdoQuNian.TabIndex = 8;
            this.rdoQuNian.Text = "去年";
            this.rdoQuNian.UseVisualStyleBackColor = true;
            this.rdoQuNian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoMingNian.AutoSize = true;
            this.rdoMingNian.Location = new Point(0x123, 3);
            this.rdoMingNian.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoMingNian.Name = "rdoMingNian";
            this.rdoMingNian.Size = new Size(0x2d, 0x10);
            this.rdoMingNian.TabIndex = 9;
            this.rdoMingNian.Text = "明年";
            this.rdoMingNian.UseVisualStyleBackColor = true;
            this.rdoMingNian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoHouNian.AutoSize = true;
            this.rdoHouNian.Location = new Point(0x153, 3);
            this.rdoHouNian.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoHouNian.Name = "rdoHouNian";
            this.rdoHouNian.Size = new Size(0x2d, 0x10);
            this.rdoHouNian.TabIndex = 10;
            this.rdoHouNian.Text = "后年";
            this.rdoHouNian.UseVisualStyleBackColor = true;
            this.rdoHouNian.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoYear.AutoSize = true;
            this.rdoYear.Location = new Point(0x183, 3);
            this.rdoYear.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoYear.Name = "rdoYear";
            this.rdoYear.Size = new Size(0x26, 0x10);
            this.rdoYear.TabIndex = 14;
            this.rdoYear.Text = "年份";
            this.rdoYear.UseVisualStyleBackColor = true;
            this.rdoYear.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoMonth.AutoSize = true;
            this.rdoMonth.Location = new Point(0x1a9, 3);
            this.rdoMonth.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoMonth.Name = "rdoMonth";
            this.rdoMonth.Size = new Size(0x26, 0x10);
            this.rdoMonth.TabIndex = 15;
            this.rdoMonth.Text = "月份";
            this.rdoMonth.UseVisualStyleBackColor = true;
            this.rdoMonth.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoQuanBu.AutoSize = true;
            this.rdoQuanBu.Location = new Point(0x1cf, 3);
            this.rdoQuanBu.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoQuanBu.Name = "rdoQuanBu";
            this.rdoQuanBu.Size = new Size(0x2d, 0x10);
            this.rdoQuanBu.TabIndex = 11;
            this.rdoQuanBu.Text = "全部";
            this.rdoQuanBu.UseVisualStyleBackColor = true;
            this.rdoQuanBu.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoZidingyi.AutoSize = true;
            this.rdoZidingyi.Location = new Point(0x1ff, 3);
            this.rdoZidingyi.Margin = new System.Windows.Forms.Padding(18, 3, 1, 3);
            this.rdoZidingyi.Name = "rdoZidingyi";
            this.rdoZidingyi.Size = new Size(0x2d, 0x10);
            this.rdoZidingyi.TabIndex = 12;
            this.rdoZidingyi.Text = "自定义";
            this.rdoZidingyi.UseVisualStyleBackColor = true;
            this.rdoZidingyi.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.dtpStart.CustomFormat = "yyyy--MM--dd";
            this.dtpStart.Font = new Font("微软雅黑", 9f);
            this.dtpStart.Format = DateTimePickerFormat.Custom;
            this.dtpStart.Location = new Point(0x12, 0x1f);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new Size(0x9d, 0x17);
            this.dtpStart.TabIndex = 3;
            this.dtpEnd.CustomFormat = "yyyy--MM--dd";
            this.dtpEnd.Font = new Font("微软雅黑", 9f);
            this.dtpEnd.Format = DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new Point(0xe5, 0x1f);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new Size(0x9d, 0x17);
            this.dtpEnd.TabIndex = 4;
            this.btnSearch.BackColor = Color.FromArgb(0x55, 0x83, 0xca);
            this.btnSearch.BackgroundImageLayout = ImageLayout.None;
            this.btnSearch.Cursor = Cursors.Hand;
            this.btnSearch.FlatAppearance.BorderColor = Color.SeaGreen;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatAppearance.MouseDownBackColor = Color.SeaGreen;
            this.btnSearch.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x55, 0x91, 0xe8);
            this.btnSearch.FlatStyle = FlatStyle.Flat;
            this.btnSearch.Font = new Font("微软雅黑", 9f);
            this.btnSearch.ForeColor = Color.White;
            this.btnSearch.Image = (Image) resources.GetObject("btnSearch.Image");
            this.btnSearch.Location = new Point(0x22b, 3);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(0x2a, 0x16);
            this.btnSearch.TabIndex = 13;
            this.btnSearch.Text = " 查询";
            this.btnSearch.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.cmbYear.BackColor = Color.White;
            this.cmbYear.Font = new Font("微软雅黑", 9f);
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new Point(0x112, 0x1f);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new Size(0x2a, 0x17);
            this.cmbYear.TabIndex = 15;
            this.cmbYear.SelectedIndexChanged += new EventHandler(this.cmbYear_SelectedIndexChanged);
            this.cmbMonth.BackColor = Color.White;
            this.cmbMonth.Font = new Font("微软雅黑", 9f);
            this.cmbMonth.FormattingEnabled = true;
            this.cmbMonth.Location = new Point(0x144, 0x1f);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new Size(40, 0x17);
            this.cmbMonth.TabIndex = 0x10;
            this.cmbMonth.SelectedIndexChanged += new EventHandler(this.cmbMonth_SelectedIndexChanged);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cmbMonth);
            base.Controls.Add(this.cmbYear);
            base.Controls.Add(this.dtpEnd);
            base.Controls.Add(this.dtpStart);
            base.Controls.Add(this.flowLayoutPanel1);
            this.Font = new Font("微软雅黑", 9f);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "ucTimeRange";
            base.Size = new Size(0x260, 80);
            base.Load += new EventHandler(this.ucTimeRange_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            base.ResumeLayout(false);
        }

        public DateTime? MaxDate { get; set; }

        public DateTime? MinDate { get; set; }

        public string RangeName
        {
            get
            {
                return this.rangeName;
            }
            set
            {
                this.rangeName = value;
                this.showtimerange();
            }
        }

        /// <summary>
        /// Both bounds hold the last values computed by rdo_CheckedChanged, and hosts can also
        /// assign them directly without touching the option buttons.
        /// </summary>
        public DateTime TimeEnd { get; set; }

        public DateTime TimeStart { get; set; }

        public bool ShowJinTian
        {
            get
            {
                return this.rdoJinTian.Visible;
            }
            set
            {
                this.rdoJinTian.Visible = value;
            }
        }

        public bool ShowZuoTian
        {
            get
            {
                return this.rdoZuoTian.Visible;
            }
            set
            {
                this.rdoZuoTian.Visible = value;
            }
        }

        public bool ShowShangYue
        {
            get
            {
                return this.rdoShangYue.Visible;
            }
            set
            {
                this.rdoShangYue.Visible = value;
            }
        }

        /// <summary>
        /// Toggles the option that covers the current calendar month.
        /// </summary>
        public bool ShowYueFen
        {
            get
            {
                return this.rdoBenyue.Visible;
            }
            set
            {
                this.rdoBenyue.Visible = value;
            }
        }

        public bool ShowQuNian
        {
            get
            {
                return this.rdoQuNian.Visible;
            }
            set
            {
                this.rdoQuNian.Visible = value;
            }
        }

        public bool ShowMingNian
        {
            get
            {
                return this.rdoMingNian.Visible;
            }
            set
            {
                this.rdoMingNian.Visible = value;
            }
        }

        public bool ShowHouNian
        {
            get
            {
                return this.rdoHouNian.Visible;
            }
            set
            {
                this.rdoHouNian.Visible = value;
            }
        }

        /// <summary>
        /// Toggles the option that covers the current calendar year.
        /// </summary>
        public bool ShowNianFen
        {
            get
            {
                return this.rdoBennian.Visible;
            }
            set
            {
                this.rdoBennian.Visible = value;
            }
        }

        public bool ShowQuanbu
        {
            get
            {
                return this.rdoQuanBu.Visible;
            }
            set
            {
                this.rdoQuanBu.Visible = value;
            }
        }

        public bool ShowZidingyi
        {
            get
            {
                return this.rdoZidingyi.Visible;
            }
            set
            {
                this.rdoZidingyi.Visible = value;
            }
        }
    }
}
