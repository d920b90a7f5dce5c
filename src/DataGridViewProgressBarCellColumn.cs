/*
 * A custom DataGridView cell that carries a progress-bar color, and a column type with no members
 * of its own. The color comes from the second constructor; the parameterless one leaves it as
 * Color.Empty.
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
        }
    }



    /// <summary>
    /// Adds nothing to DataGridViewColumn, so its CellTemplate stays null unless a
    /// DataGridViewProgressBarCell is assigned to it.
    /// </summary>
    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
    }
}
