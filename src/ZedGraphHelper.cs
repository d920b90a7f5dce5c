/*
 * Draws line, bar or pie charts from a DataTable on one ZedGraphControl. The constructor hides
 * titles, applies SetStyle's fixed axis and legend styling, enables point-value tooltips and
 * repaints. The line and bar methods call Clear first, so each replaces what was drawn before. The
 * pie method does not, so its slices join any curves already on the pane unless Clear was called
 * first. Each draw ends with AxisChange, Invalidate and Refresh, so scales follow the new data and
 * the control repaints at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZedGraph;
using System.Data;

namespace Common
{
    public class ZedGraphHelper
    {
        /// <summary>
        /// The control passed in is used by every method and must not be null.
        /// </summary>
        public ZedGraphHelper(ZedGraphControl _ZedGraphControl)
        {
            this.ZedGraphControl = _ZedGraphControl;

            ZedGraphControl.GraphPane.Title.IsVisible = false;
            ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            ZedGraphControl.GraphPane.Legend.IsVisible = false;
            ZedGraphControl.GraphPane.XAxis.IsVisible = true;

            // SetStyle sets the legend visible again, so the legend shows after construction even
            // though it was hidden just above.
            SetStyle();

            // Hovering a point then shows its value in a tooltip.
            ZedGraphControl.IsShowPointValues = true;

            ZedGraphControl.AxisChange();
            ZedGraphControl.Invalidate();
            ZedGraphControl.Refresh();
        }

        private ZedGraphControl _ZedGraphControl = null;
        private ZedGraphControl ZedGraphControl
        {
            get { return _ZedGraphControl; }
            set { _ZedGraphControl = value; }
        }

        /// <summary>
        /// Ten colours: pie slices take them in row order and wrap, while line and bar series pick
        /// one at random unless barColors names their column.
        /// </summary>
        private Color[] ColorArray = new Color[] 
                         { 
                                                              Color.PowderBlue,
                      Color.LightSkyBlue,
                      Color.SteelBlue,
                      Color.IndianRed,
                      Color.MediumTurquoise,
                      Color.PaleVioletRed,
                      Color.CadetBlue,
                      Color.ForestGreen,
                         Color.SandyBrown,
                         Color.OliveDrab
                         };

        /// <summary>
        /// Removes curves, value and total texts and axis titles but keeps the axis type and text
        /// labels until the next draw sets them.
        /// </summary>
        public void Clear()
        {
            // Axis type and text labels stay in place; the next line or bar draw overwrites them.
            ZedGraphControl.GraphPane.CurveList.Clear();
            // GraphObjList holds the bar value texts and the pie total, so both are removed here.
            ZedGraphControl.GraphPane.GraphObjList.Clear();
            ZedGraphControl.AxisChange();
            ZedGraphControl.Invalidate();
            // The pie total is also stored in the X axis title text, which is emptied here.
            ZedGraphControl.GraphPane.XAxis.Title.Text = "";
            ZedGraphControl.GraphPane.X2Axis.Title.Text = "";
        }

        /// <summary>
        /// Each column from index 1 on becomes one series named after the column, and column 0 is
        /// never plotted. The label column is therefore expected at index 0, since any other text
        /// column would reach double.Parse and throw FormatException.
        /// </summary>
        public void AxisChangeForLine(DataTable dt, string columnForXAxisLabel, Dictionary<string, Color> barColors)
        {
            Clear();

            string[] textLabels = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
                textLabels[i] = dt.Rows[i][columnForXAxisLabel] as string;

            // With x passed as null below, points sit at ordinal positions and the text axis
            // labels them in row order.
            ZedGraphControl.GraphPane.XAxis.Type = AxisType.Text;
            ZedGraphControl.GraphPane.XAxis.Scale.TextLabels = textLabels;

            // Tics are turned inward here, overriding SetStyle's outward setting, and the change
            // persists for later draws.
            ZedGraphControl.GraphPane.XAxis.MinorTic.IsInside = true;
            ZedGraphControl.GraphPane.YAxis.MinorTic.IsInside = true;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsInside = true;
            ZedGraphControl.GraphPane.YAxis.MajorTic.IsInside = true;

            for (int di = 1; di < dt.Columns.Count; di++)
            {
                double[] g1y = new double[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var value = dt.Rows[i][di].ToString();
                    // An empty cell, which DBNull renders as "", is skipped and keeps the array's
                    // 0, so values "3", "", "5" plot as 3, 0, 5.
                    if (string.IsNullOrEmpty(value)) continue;
                    // Parsing uses the current culture, so "1,5" reads differently under different
                    // cultures; text that is not a number throws.
                    g1y[i] = double.Parse(value);
                }

                // barColors must not be null. A random palette colour is kept only when barColors
                // has no entry for the column name, so two unnamed series can share a colour.
                Color graphColor = GetRandomColor();
                if (barColors.ContainsKey(dt.Columns[di].ColumnName))
                {
                    graphColor = barColors[dt.Columns[di].ColumnName];
                }

                var lc1 = ZedGraphControl.GraphPane.AddCurve(dt.Columns[di].ColumnName, null, g1y, graphColor);
                lc1.Line.Width = 1.5f;
                lc1.Line.IsAntiAlias = true;
                lc1.Symbol.Type = SymbolType.None;
            }

            // Every line or bar draw moves the control to (0, 55) within its parent.
            ZedGraphControl.Location = new Point(0, 55);
            ZedGraphControl.IsShowHScrollBar = true;
            ZedGraphControl.IsShowVScrollBar = false;
            ZedGraphControl.AxisChange();
            ZedGraphControl.Invalidate();
            ZedGraphControl.Refresh();
        }

        /// <summary>
        /// Reads the table the same way as AxisChangeForLine: column 0 gives the labels and each
        /// later column becomes one bar series.
        /// </summary>
        public void AxisChangeForBar(DataTable dt, string columnForXAxisLabel, bool isShowValue, Dictionary<string, Color> barColors)
        {
            Clear();

            string[] textLabels = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
                textLabels[i] = dt.Rows[i][columnForXAxisLabel] as string;

            ZedGraphControl.GraphPane.XAxis.Type = AxisType.Text;
            ZedGraphControl.GraphPane.XAxis.Scale.TextLabels = textLabels;

            ZedGraphControl.GraphPane.XAxis.MinorTic.IsInside = true;
            ZedGraphControl.GraphPane.YAxis.MinorTic.IsInside = true;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsInside = true;
            ZedGraphControl.GraphPane.YAxis.MajorTic.IsInside = true;

            for (int di = 1; di < dt.Columns.Count; di++)
            {
                double[] g1y = new double[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var value = dt.Rows[i][di].ToString();
                    if (string.IsNullOrEmpty(value)) continue;
                    g1y[i] = double.Parse(value);
                }

                Color graphColor = GetRandomColor();
                if (barColors.ContainsKey(dt.Columns[di].ColumnName))
                {
                    graphColor = barColors[dt.Columns[di].ColumnName];
                }

                BarItem bar = ZedGraphControl.GraphPane.AddBar(dt.Columns[di].ColumnName, null, g1y, graphColor);
                bar.Bar.Fill.Type = FillType.Solid;
                // The fill is a gradient from white to the series colour at a 360 degree angle.
                bar.Bar.Fill = new Fill(Color.White, graphColor, 360f);
            }

            // A curve's Label is its legend entry; the values go into texts above the bars.
            if (isShowValue)
            {
                // CreateBarLabels adds one text object per bar, formatted with "G", to
                // GraphObjList. It has to run after every bar is added, and its texts vanish on
                // the next Clear.
                BarItem.CreateBarLabels(ZedGraphControl.GraphPane, false, "G");
            }

            ZedGraphControl.Location = new Point(0, 55);
            ZedGraphControl.IsShowHScrollBar = true;
            ZedGraphControl.IsShowVScrollBar = false;
            ZedGraphControl.AxisChange();
            ZedGraphControl.Invalidate();
            ZedGraphControl.Refresh();
        }

        /// <summary>
        /// A null or empty table draws nothing and returns without error, while a missing label or
        /// value column throws ArgumentException.
        /// </summary>
        public void AxisChangeForPie(DataTable dt, string columnForLabel, string columnForValue, string totalFormat)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }

            if (dt.Columns.Contains(columnForLabel) == false)
            {
                throw new ArgumentException("标签字段名错误，" + columnForLabel);
            }

            if (dt.Columns.Contains(columnForValue) == false)
            {
                throw new ArgumentException("值字段名错误，" + columnForValue);
            }

            // The value column's type must be exactly decimal, so an int or double column is
            // rejected even though it is numeric.
            if (dt.Columns[columnForValue].DataType != typeof(decimal))
            {
                throw new ArgumentException("值字段的类型必须为数值型，" + columnForValue);
            }

            ZedGraphControl.IsShowHScrollBar = false;
            ZedGraphControl.IsShowVScrollBar = false;

            decimal totalAmount = 0;

            decimal totalCount = 0;
            // A first pass sums the values so each slice label can show its share; a DBNull value
            // makes Convert.ToDecimal throw.
            foreach (DataRow row in dt.Rows)
                totalCount += Convert.ToDecimal(row[columnForValue]);
            int i = 0;

            foreach (DataRow row in dt.Rows)
            {
                // For values 30 and 10 the total is 40, so labels read "A: 75.00%" and "B:
                // 25.00%". A total of 0 gives double division by zero, which produces a
                // non-numeric percentage rather than an exception.
                var value = (double)Convert.ToDecimal(row[columnForValue]);
                var label = row[columnForLabel] as string;

                // Each slice takes the palette colour for its row index, wrapping after ten, with
                // a Gainsboro gradient at 45 degrees and no displacement.
                PieItem item = ZedGraphControl.GraphPane.AddPieSlice(value,
                    ColorArray[i % ColorArray.Length], Color.Gainsboro, 45F, 0.0,
                    label + ": " + (value * 100 / (double)totalCount).ToString("F2") + "%"
                    );

                // totalAmount ends equal to totalCount, and it is the figure shown as the total.
                totalAmount += Convert.ToDecimal(row[columnForValue]);
                i++;
            }

            // The total is formatted with totalFormat, parsed back and reformatted with N0. For
            // example, 1234.5 with "F2" becomes "1234.50", then 1234.5, then 1,235 with the
            // current culture's separator. A totalFormat whose output double.Parse rejects throws
            // here.
            ZedGraphControl.GraphPane.XAxis.Title.Text = double.Parse(totalAmount.ToString(totalFormat)).ToString("N0");
            ZedGraphControl.GraphPane.XAxis.Title.FontSpec.FontColor = Color.FromArgb(64, 64, 64);
            ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = 15;
            ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Fill.Type = FillType.None;
            ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Border.IsVisible = false;
            // A pie-only pane draws no axis title (and a bar beside the slices would stop them
            // drawing), so the total is drawn as text at the top of the chart in the title's font.
            TextObj total = new TextObj(ZedGraphControl.GraphPane.XAxis.Title.Text, 0.5, 0, CoordType.ChartFraction, AlignH.Center, AlignV.Top);
            // Cloning keeps the text's font separate from the axis title's.
            total.FontSpec = ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Clone();
            ZedGraphControl.GraphPane.GraphObjList.Add(total);

            ZedGraphControl.AxisChange();
            ZedGraphControl.Invalidate();
            ZedGraphControl.Refresh();
        }

        /// <summary>
        /// Runs only from the constructor, so axis changes made by the draw methods stay in place
        /// for later draws.
        /// </summary>
        private void SetStyle()
        {
            ZedGraphControl.GraphPane.Chart.Fill = new Fill(Color.White);

            ZedGraphControl.GraphPane.Fill = new Fill();
            ZedGraphControl.GraphPane.Fill.IsVisible = false;

            ZedGraphControl.GraphPane.Legend.Position = LegendPos.InsideBotLeft;
            ZedGraphControl.GraphPane.Legend.FontSpec.Size = 12;
            ZedGraphControl.GraphPane.Legend.FontSpec.Family = "Arial Unicode MS";
            ZedGraphControl.GraphPane.Legend.Fill = new Fill(Color.White, Color.White, 0F);
            ZedGraphControl.GraphPane.Legend.Border = new Border(Color.Gainsboro, 1);
            ZedGraphControl.GraphPane.Legend.IsVisible = true;


            ZedGraphControl.GraphPane.XAxis.MajorTic.IsAllTics = false;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsBetweenLabels = false;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsInside = false;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsOutside = true;
            ZedGraphControl.GraphPane.XAxis.MajorTic.IsOpposite = false;
            ZedGraphControl.GraphPane.XAxis.MajorTic.PenWidth = 1.0F;
            ZedGraphControl.GraphPane.XAxis.MajorTic.Color = Color.Tan;
            ZedGraphControl.GraphPane.XAxis.MajorTic.Size = 3.0F;

            ZedGraphControl.GraphPane.XAxis.MinorTic.IsAllTics = false;
            ZedGraphControl.GraphPane.XAxis.MinorTic.IsInside = false;
            ZedGraphControl.GraphPane.XAxis.MinorTic.IsOpposite = false;
            ZedGraphControl.GraphPane.XAxis.MinorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.XAxis.MinorTic.IsOutside = true;
            ZedGraphControl.GraphPane.XAxis.MinorTic.PenWidth = 1.0F;
            ZedGraphControl.GraphPane.XAxis.MinorTic.Color = Color.Magenta;

            ZedGraphControl.GraphPane.XAxis.Scale.IsLabelsInside = false;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Angle = 0;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Family = "宋体";
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.FontColor = Color.Blue;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.IsBold = false;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.IsUnderline = false;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.IsItalic = false;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Fill.IsVisible = false;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.StringAlignment = StringAlignment.Center;
            ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = 12F;
            ZedGraphControl.GraphPane.XAxis.Scale.Format = "F2";
            ZedGraphControl.GraphPane.XAxis.Scale.MagAuto = true;
            // Assigning a step or Min fixes that value instead of letting ZedGraph compute it, and
            // a MajorStep of 1 gives one text label per category.
            ZedGraphControl.GraphPane.XAxis.Scale.MajorStep = 1.0;
            ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = true;
            ZedGraphControl.GraphPane.XAxis.Scale.Min = 0;
            ZedGraphControl.GraphPane.XAxis.Scale.MinorStep = 0.5;
            ZedGraphControl.GraphPane.XAxis.Scale.Align = AlignP.Inside;
            ZedGraphControl.GraphPane.XAxis.Scale.AlignH = AlignH.Left;
            ZedGraphControl.GraphPane.XAxis.Scale.Format = "F2";

            // A shared size of 5 points for the Y axis and top X axis major tics.
            float y2size = 5;

            ZedGraphControl.GraphPane.YAxis.MajorTic.IsInside = false;
            ZedGraphControl.GraphPane.YAxis.MajorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.YAxis.MajorTic.IsOutside = true;
            ZedGraphControl.GraphPane.YAxis.MajorTic.Color = Color.Tan;
            ZedGraphControl.GraphPane.YAxis.MajorTic.PenWidth = 1.0F;
            ZedGraphControl.GraphPane.YAxis.MajorTic.Size = y2size;
            ZedGraphControl.GraphPane.YAxis.MinorTic.IsInside = false;
            ZedGraphControl.GraphPane.YAxis.MinorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.YAxis.MinorTic.IsOutside = true;
            ZedGraphControl.GraphPane.YAxis.MinorTic.Color = Color.Magenta;
            ZedGraphControl.GraphPane.YAxis.MinorTic.PenWidth = 1.0F;

            ZedGraphControl.GraphPane.YAxis.Scale.Min = 0;
            // Fixed steps of 10 from 0 with an automatic maximum, so data peaking at 47 gets tics
            // at 0, 10, 20, 30 and 40 up to the computed top.
            ZedGraphControl.GraphPane.YAxis.Scale.MajorStep = 10;
            ZedGraphControl.GraphPane.YAxis.Scale.MinorStep = 10;
            ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = true;
            // With MinAuto off, 0 stays the bottom of the Y axis even when values are negative.
            ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;


            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsAllTics = false;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsBetweenLabels = false;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsInside = true;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsOutside = false;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.IsOpposite = false;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.PenWidth = 1.0F;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.Color = Color.Teal;
            ZedGraphControl.GraphPane.X2Axis.MajorTic.Size = y2size;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.IsAllTics = false;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.IsInside = false;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.IsOpposite = false;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.IsCrossInside = false;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.IsOutside = true;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.PenWidth = 1.0F;
            ZedGraphControl.GraphPane.X2Axis.MinorTic.Color = Color.Magenta;

            // Shows the top X axis with teal inward major tics; Clear empties its title text.
            ZedGraphControl.GraphPane.X2Axis.IsVisible = true;
            ZedGraphControl.GraphPane.X2Axis.Scale.MajorStep = 1.0;
            ZedGraphControl.GraphPane.X2Axis.Scale.MinorStep = 0.5;

            ZedGraphControl.GraphPane.X2Axis.Title.FontSpec.Fill.IsVisible = false;
            ZedGraphControl.GraphPane.X2Axis.Title.FontSpec.Border.IsVisible = false;
            ZedGraphControl.GraphPane.X2Axis.Title.FontSpec.FontColor = Color.DarkViolet;
        }

        /// <summary>
        /// One generator for all picks, so series coloured in quick succession still differ.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// Picks uniformly among the ten palette colours from the shared generator, so colours can
        /// repeat between series.
        /// </summary>
        private Color GetRandomColor()
        {
            return ColorArray[random.Next(ColorArray.Length)];
        }
    }
}
