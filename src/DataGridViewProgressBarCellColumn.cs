/*
 * A DataGridView cell that paints its value (any number, rounded to 0-100) as a bar in its
 * progress-bar color with the percentage over it, and a column that uses it as its template. The
 * color comes from the second constructor; the parameterless one leaves it as Color.Empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public class DataGridViewProgressBarCell : DataGridViewCell
    {

        /// <summary>
        /// Protected, so subclasses can read or change the fill color after construction.
        /// </summary>
        protected Color ProgressBarColor;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataGridViewProgressBarCell()
            : base()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="progressBarColor"></param>
        public DataGridViewProgressBarCell(Color progressBarColor) : base() { this.ProgressBarColor = progressBarColor; }

        /// <summary>
        /// 派生自原有的paint类
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            double number;
            double.TryParse(System.Convert.ToString(value), out number);
            int percent = (int)System.Math.Max(0, System.Math.Min(100, System.Math.Round(number, System.MidpointRounding.AwayFromZero)));
            using (var back = new SolidBrush(cellStyle.BackColor))
            {
                graphics.FillRectangle(back, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            var bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (cellBounds.Width - 5) * percent / 100, cellBounds.Height - 5);
            using (var brush = new SolidBrush(ProgressBarColor))
            {
                graphics.FillRectangle(brush, bar);
            }
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, cellBounds, cellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// The grid formats every value before painting; the percentage is shown as text.
        /// </summary>
        public override System.Type FormattedValueType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// The grid makes its cells by cloning the column's template, so the color goes along.
        /// </summary>
        public override object Clone()
        {
            var cell = (DataGridViewProgressBarCell)base.Clone();
            cell.ProgressBarColor = ProgressBarColor;
            return cell;
        }
    }



    /// <summary>
    /// Its cells are DataGridViewProgressBarCell, green unless another template is assigned.
    /// </summary>
    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        public DataGridViewProgressBarColumn() : base(new DataGridViewProgressBarCell(Color.YellowGreen)) { }
    }
}
