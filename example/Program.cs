// A small host program of the Common library: it creates the local database with the shipped
// schema, points the library at the product's server, and shows the library's controls with data.
// Usage: mono Example.exe [server address, default http://127.0.0.1:8765]
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Common;
using Common.Forms;
using ZedGraph;

namespace Example
{
    /// <summary>
    /// The form builds all its controls in its constructor and keeps no state but the grid.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The grid is a field, not a local, because the export button's handler reads it after the
        /// constructor has returned. Turning AllowUserToAddRows off leaves no empty new-row line at
        /// the bottom.
        /// </summary>
        private readonly DataGridViewDropEx grid = new DataGridViewDropEx { Dock = DockStyle.Fill, AllowUserToAddRows = false };

        public MainForm()
        {
            Text = "Common 示例";
            Size = new Size(1180, 760);
            // The font is set on the form so that child controls without a font of their own
            // inherit it.
            Font = new Font("WenQuanYi Micro Hei", 9f);

            var tools = new ToolStripEx();
            tools.Items.Add("关于", null, (s, e) => new frmAbout().ShowDialog(this));
            tools.Items.Add("导出表格", null, (s, e) => new DataGridViewDataExport().DataToExcel(grid, ""));
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 130 };
            var range = new ucTimeRange { RangeName = "本月" };
            var browser = new ucTextboxBrowser { Width = 160, EmptyTextTip = "选择客户" };
            browser.SetValue("上海分店", 12);
            // OwnerDrawFixed with ItemHeight 26 makes every item a 26-pixel row. The numbers 0 and
            // 1 given to the items match the order in which the two swatches are added to the
            // image list.
            var combo = new CommboxEx { DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 26, Width = 150, ImageList = new ImageList() };
            combo.ImageList.Images.Add(Swatch(Color.SteelBlue));
            combo.ImageList.Images.Add(Swatch(Color.IndianRed));
            combo.Items.Add(new CommboxExItem("蓝色方案", 0));
            combo.Items.Add(new CommboxExItem("红色方案", 1));
            // SelectedIndex is set only after the items exist, because index 0 on an empty list
            // throws.
            combo.SelectedIndex = 0;
            var search = new TextBoxEx { Width = 150, EmptyTextTip = "输入关键字搜索" };
            var badge = new RoundLabel { Text = "12", BackColor = Color.OrangeRed, ForeColor = Color.White, Size = new Size(28, 28), TextAlign = ContentAlignment.MiddleCenter };
            var loading = new ucLoading { Size = new Size(160, 40) };
            loading.ChangeText("正在加载数据…");
            top.Controls.AddRange(new Control[] { range, browser, combo, search, badge, loading });

            // One table feeds the grid rows and also, through a copy made by Chart, the bar chart.
            var table = Sales();
            grid.Columns.Add("Name", "名称");
            grid.Columns.Add("Qty", "数量");
            grid.Columns.Add(new DataGridViewProgressBarColumn { HeaderText = "完成率", Width = 160 });
            // Row values go in by position, so they must follow the column order: name, quantity,
            // then the progress column.
            foreach (DataRow row in table.Rows)
                grid.Rows.Add(row["月份"], row["销量"], row["完成率"]);
            DataGridViewSkinHelper.ApplyTheme(grid, DataGridViewSkinHelper.DataGridViewThemeList[1]);

            // 128 records at 10 a page make 12 full pages and a 13th page holding 8. The counts
            // are set directly here.
            var pager = new WinFormPager { Dock = DockStyle.Bottom, RecordCount = 128, PageSize = 10, PagerText = "共{recordCount}条记录" };
            var pager1 = new WinFormPager1 { Dock = DockStyle.Bottom, RecordCount = 128, PageSize = 10 };

            var chart = new ZedGraphControl { Dock = DockStyle.Fill };
            new ZedGraphHelper(chart).AxisChangeForBar(Chart(table), "月份", true, new Dictionary<string, Color> { { "销量", Color.SteelBlue } });
            var tree = new TreeView { Dock = DockStyle.Fill };
            var root = tree.Nodes.Add("root", "全部门店");
            foreach (var city in new[] { "上海", "北京" })
            {
                // The node returned for the city becomes the parent of its two store nodes.
                var cityNode = TreeViewHelper.GetOrCreateChildrenNode(root, city, city, null, city);
                TreeViewHelper.GetOrCreateChildrenNode(cityNode, city + "1", city + "一店", null, 1);
                TreeViewHelper.GetOrCreateChildrenNode(cityNode, city + "2", city + "二店", null, 2);
            }
            tree.ExpandAll();
            var tabs = new NoFlashTabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add("图表");
            tabs.TabPages.Add("门店");
            tabs.TabPages[0].Controls.Add(chart);
            tabs.TabPages[1].Controls.Add(tree);

            var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 520 };
            split.Panel1.Controls.Add(grid);
            split.Panel2.Controls.Add(tabs);
            // Docking is laid out from the last-added control back to the first. The tool strip
            // takes the top edge, the filter panel goes under it, pager takes the bottom with
            // pager1 above it, and split, added first, fills what is left.
            Controls.Add(split);
            Controls.Add(pager1);
            Controls.Add(pager);
            Controls.Add(top);
            Controls.Add(tools);
        }

        /// <summary>
        /// Makes a 16 by 16 bitmap of one colour for the combo's image list. The Graphics is
        /// disposed, and the bitmap is handed on to the list.
        /// </summary>
        private static Bitmap Swatch(Color color)
        {
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp)) g.Clear(color);
            return bmp;
        }

        /// <summary>
        /// Six months of sample sales. 完成率 is the quantity times 100 over 170, the largest
        /// quantity, using integer division: 120 gives 12000 / 170 = 70, and 170 gives 100.
        /// </summary>
        private static DataTable Sales()
        {
            var dt = new DataTable();
            dt.Columns.Add("月份");
            dt.Columns.Add("销量", typeof(int));
            dt.Columns.Add("完成率", typeof(int));
            int[] qty = { 120, 95, 140, 160, 130, 170 };
            for (int i = 0; i < qty.Length; i++)
                dt.Rows.Add((i + 1) + "月", qty[i], qty[i] * 100 / 170);
            return dt;
        }

        /// <summary>
        /// Copies only the month and sales columns. The copy's 销量 column has no type, so it stores
        /// the counts as text.
        /// </summary>
        private static DataTable Chart(DataTable sales)
        {
            var dt = new DataTable();
            dt.Columns.Add("月份");
            dt.Columns.Add("销量");
            foreach (DataRow row in sales.Rows) dt.Rows.Add(row["月份"], row["销量"]);
            return dt;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs, the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // The first argument, if given, is the server's base address, and the host data
            // request appends /hostdata to it.
            string server = args.Length > 0 ? args[0] : "http://127.0.0.1:8765";
            // What a host program sets: the database file with the library's schema, the product
            // data, and where the server is.
            BaseProvider.DatabasCreate(null, "", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")));
            // These settings are assigned before any form is built.
            Common.Properties.Settings.Default.ProductName = "示例产品";
            Common.Properties.Settings.Default.Manufacturer = "示例公司";
            Common.Entity.CrockClientApplication.Default.OfficialWebsiteUrl = server;
            HttpHelper.Encoding = Encoding.UTF8;
            // The delegate is assigned before GetNewHostData is called on the next line. It
            // fetches server + /hostdata and returns the response's Data.
            Behavior.Instance.OnGetHostData = () => new HttpHelper().HttpGet<UpdateHostData>(server + "/hostdata").Data;
            Behavior.Instance.GetNewHostData();
            Behavior.Instance.Send("启动", "Example");

            // This must run before the first control is created, so it comes before new
            // MainForm().
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
