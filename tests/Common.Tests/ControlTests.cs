using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Xunit;
using ZedGraph;

namespace Common.Tests
{
    /// <summary>Shows a control on a form, as a host program would, and clicks its buttons by name.</summary>
    internal static class UI
    {
        public static Form Show(Control control)
        {
            var form = new Form { Width = 900, Height = 300 };
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Click(Control owner, string name)
        {
            ((Button)owner.Controls.Find(name, true)[0]).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Repaints the control and copies what the screen shows of it.</summary>
        public static Bitmap Capture(Control control)
        {
            control.Refresh();
            Application.DoEvents();
            var bmp = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
            return bmp;
        }
    }

    public class ControlTests
    {
        [Fact]
        public void Skins_ColourHeadersRowsAndGrid()
        {
            var dgv = new DataGridView { ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single };
            DataGridViewSkinHelper.ApplyTheme(dgv, DataGridViewSkinHelper.DataGridViewThemeList[0]);
            Assert.False(dgv.EnableHeadersVisualStyles);
            // The shipped entries set no border style (Custom), which .NET Framework refuses: it stays.
            Assert.Equal(DataGridViewHeaderBorderStyle.Single, dgv.ColumnHeadersBorderStyle);
            Assert.Equal(Color.FromArgb(0x40, 0x40, 0x40), dgv.ColumnHeadersDefaultCellStyle.BackColor);
            Assert.Equal(Color.FromArgb(0x26, 0x26, 0x26), dgv.RowsDefaultCellStyle.BackColor);
            Assert.Equal(Color.FromArgb(0x40, 0x40, 0x40), dgv.AlternatingRowsDefaultCellStyle.BackColor);
            Assert.Equal(Color.FromArgb(0, 0, 0), dgv.GridColor);
            DataGridViewSkinHelper.ApplyDefaultTheme(dgv);
            Assert.Equal(Color.FromArgb(0x47, 0x52, 0x56), dgv.ColumnHeadersDefaultCellStyle.BackColor);
            DataGridViewSkinHelper.StyleGrid(new DataGridViewSkinEntry { HeaderBorderStyle = DataGridViewHeaderBorderStyle.Raised }, dgv);
            Assert.Equal(DataGridViewHeaderBorderStyle.Raised, dgv.ColumnHeadersBorderStyle);
        }

        [Fact]
        public void UcTimeRange_OptionsGiveTheirRanges()
        {
            var range = new ucTimeRange();
            using (var form = UI.Show(range))
            {
                int changes = 0;
                DateTime seenStart = DateTime.MinValue;
                range.OnTimeRangeChanged += (s, e) => { changes++; seenStart = range.TimeStart; };
                range.RangeName = "昨天";
                Assert.Equal(DateTime.Now.Date.AddDays(-1), range.TimeStart);
                range.RangeName = "本年";
                Assert.Equal(new DateTime(DateTime.Now.Year, 12, 31), range.TimeEnd);

                var year = (ComboBox)range.Controls.Find("cmbYear", true)[0];
                var month = (ComboBox)range.Controls.Find("cmbMonth", true)[0];
                Assert.Equal(11, year.Items.Count);
                Assert.Equal(DateTime.Now.Year.ToString(), year.Text);
                month.SelectedItem = "11";
                month.SelectedItem = "12";
                Assert.True(changes > 0);
                range.RangeName = "月份";
                Assert.Equal(new DateTime(DateTime.Now.Year, 12, 1), range.TimeStart);
                Assert.Equal(new DateTime(DateTime.Now.Year, 12, 31), range.TimeEnd);

                // The lists and the search button raise the range of what is shown.
                range.RangeName = "年份";
                year.SelectedIndex = 0;
                Assert.Equal(new DateTime(DateTime.Now.Year - 10, 1, 1), seenStart);
                range.RangeName = "月份";
                month.SelectedItem = "2";
                Assert.Equal(new DateTime(DateTime.Now.Year - 10, 2, 1), seenStart);
                range.RangeName = "自定义";
                ((DateTimePicker)range.Controls.Find("dtpStart", true)[0]).Value = new DateTime(2020, 5, 6);
                UI.Click(range, "btnSearch");
                Assert.Equal(new DateTime(2020, 5, 6), seenStart);
            }
        }

        [Fact]
        public void WinFormPager_NavigatesAndRaisesPageChanged()
        {
            var pager = new WinFormPager { RecordCount = 95, PageSize = 10 };
            using (var form = UI.Show(pager))
            {
                int raised = 0;
                pager.PageChanged += (s, e) => raised++;
                UI.Click(pager, "btnNext");
                Assert.Equal(2, pager.PageIndex);
                UI.Click(pager, "btnLast");
                Assert.Equal(10, pager.PageIndex);
                UI.Click(pager, "btnPrevious");
                Assert.Equal(9, pager.PageIndex);
                UI.Click(pager, "btnFirst");
                Assert.Equal(1, pager.PageIndex);
                Assert.Equal(4, raised);
                pager.PageIndex = 50;
                Assert.Equal(10, pager.PageIndex);
                // A new count after Load rebuilds the page list and the labels.
                pager.RecordCount = 250;
                Assert.Equal("条/25页", pager.Controls.Find("labYe", true)[0].Text);
                Assert.Equal(25, ((ComboBox)pager.Controls.Find("cmbPageIndex", true)[0]).Items.Count);
                UI.Click(pager, "btnLast");
                Assert.Equal(25, pager.PageIndex);
            }
            // Left at their declared defaults, the summary and the page size still apply.
            var plain = new WinFormPager { RecordCount = 250 };
            using (var form = UI.Show(plain))
            {
                Assert.Equal("共 250 条记录 ", plain.Controls.Find("lblPager", true)[0].Text);
                Assert.Equal("条/3页", plain.Controls.Find("labYe", true)[0].Text);
                plain.RecordCount = 420;
                Assert.Equal("共 420 条记录 ", plain.Controls.Find("lblPager", true)[0].Text);
            }
        }

        [Fact]
        public void RoundLabel_DrawsItsBorderWhereverItSits()
        {
            var label = new RoundLabel { Location = new Point(60, 40), Size = new Size(40, 30), BackColor = Color.White };
            using (var form = UI.Show(label))
            using (var bmp = UI.Capture(label))
                Assert.Equal(Color.OrangeRed.ToArgb(), bmp.GetPixel(20, 2).ToArgb());
        }

        [Fact]
        public void WinFormPager1_NavigatesAndReportsIndexSizeCount()
        {
            var pager = new WinFormPager1 { RecordCount = 128, PageSize = 10 };
            var seen = new List<int[]>();
            pager.PageIndexChanged += (i, s, c) => seen.Add(new[] { i, s, c });
            using (var form = UI.Show(pager))
            {
                Assert.Equal(new[] { 1, 10, 13 }, seen[0]);
                Assert.Equal("总共128条数据13页", pager.Controls.Find("labTotal", true)[0].Text);
                UI.Click(pager, "btnLast");
                Assert.Equal(new[] { 13, 10, 13 }, seen[seen.Count - 1]);
                UI.Click(pager, "btnFirst");
                Assert.Equal(new[] { 1, 10, 13 }, seen[seen.Count - 1]);
                pager.PageIndex = 0;
                Assert.Equal(1, pager.PageIndex);
            }
        }

        [Fact]
        public void UcTextboxBrowser_ValueComesFromTagElseText()
        {
            var box = new ucTextboxBrowser();
            box.SetValue("客户A", 42);
            Assert.Equal(42, box.GetValue<int>());
            box.SetValue("17");
            Assert.Equal(17, box.GetValue<int>());
            box.SetValue("abc");
            Assert.Equal(0, box.GetValue<int>());
            box.SetValue("广州供应商", 99);
            var clear = box.Controls.Find("label1", true)[0];
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(clear, new object[] { EventArgs.Empty });
            Assert.Equal(0, box.GetValue<int>());
        }

        [Fact]
        public void TextBoxEx_ShowsItsHintOnlyWhileEmpty()
        {
            var box = new TextBoxEx { Width = 200, EmptyTextTip = "请输入关键字", EmptyTextTipColor = Color.Red };
            using (var form = UI.Show(box))
            {
                Func<int> redPixels = () =>
                {
                    using (var bmp = UI.Capture(box))
                        return Enumerable.Range(0, bmp.Width * bmp.Height).Count(i => { var c = bmp.GetPixel(i % bmp.Width, i / bmp.Width); return c.R > 200 && c.G < 80 && c.B < 80; });
                };
                Assert.True(redPixels() > 10);
                box.Text = "abc";
                Assert.Equal(0, redPixels());
            }
        }

        [Fact]
        public void ZedGraphHelper_DrawsCurvesAndRejectsUnknownColumn()
        {
            var dt = new DataTable();
            dt.Columns.Add("Month", typeof(string));
            dt.Columns.Add("Sales", typeof(double));
            dt.Columns.Add("Cost", typeof(double));
            dt.Rows.Add("1月", 10.0, 4.0);
            dt.Rows.Add("2月", 12.0, 5.0);
            var zed = new ZedGraphControl { Width = 400, Height = 300 };
            var helper = new ZedGraphHelper(zed);
            helper.AxisChangeForLine(dt, "Month", new Dictionary<string, Color> { { "Sales", Color.Red } });
            Assert.Equal(2, zed.GraphPane.CurveList.Count);
            Assert.Equal(Color.Red, zed.GraphPane.CurveList["Sales"].Color);
            Assert.ThrowsAny<ArgumentException>(() => helper.AxisChangeForBar(dt, "NoSuch", false, new Dictionary<string, Color>()));
            helper.AxisChangeForBar(dt, "Month", true, new Dictionary<string, Color>());
            Assert.Equal(2, zed.GraphPane.CurveList.Count);
            Assert.Equal(new[] { "10", "12", "4", "5" }, zed.GraphPane.GraphObjList.OfType<TextObj>().Select(t => t.Text).OrderBy(t => t, StringComparer.Ordinal));
            helper.AxisChangeForBar(dt, "Month", false, new Dictionary<string, Color>());
            Assert.Empty(zed.GraphPane.GraphObjList);
            Assert.Throws<ArgumentException>(() => helper.AxisChangeForPie(dt, "Month", "Sales", "F2"));
            var pie = new DataTable();
            pie.Columns.Add("Month", typeof(string));
            pie.Columns.Add("Sales", typeof(decimal));
            pie.Rows.Add("1月", 10m);
            pie.Rows.Add("2月", 12m);
            helper.Clear();
            helper.AxisChangeForPie(pie, "Month", "Sales", "F2");
            Assert.Contains(zed.GraphPane.CurveList, c => c is PieItem && c.Label.Text == "1月: 45.45%");
            Assert.Equal("22", Assert.Single(zed.GraphPane.GraphObjList.OfType<TextObj>()).Text);
            // The slices are drawn: the chart's middle column is not left white.
            using (var image = (Bitmap)zed.GraphPane.GetImage())
            {
                var rect = zed.GraphPane.Chart.Rect;
                Assert.NotEqual(Color.White.ToArgb(), image.GetPixel((int)(rect.X + rect.Width / 2), (int)(rect.Y + rect.Height * 0.35)).ToArgb());
            }
        }
    }
}
