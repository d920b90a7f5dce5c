/*
 * A DataGridView subclass that numbers its rows in the row headers and lets the user drag a row
 * with the left button and drop it on another row to move it there. InitializeComponent wires the
 * handlers; GetRowFromPoint maps a screen point to a row index.
 */
using System.Windows.Forms;
using Drawing = System.Drawing;
using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// DataGridView 拖拽重列排序扩展类
    /// </summary>
    public class DataGridViewDropEx : DataGridView
    {
        private int selectionIdx;
        /// <summary>
        /// Designer container; nothing is added to it here.
        /// </summary>
        private IContainer components;


        /// <summary>
        /// 拖拽重列排序扩展类
        /// </summary>
        public DataGridViewDropEx()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 自动显示序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            for (int i = e.RowIndex; i < Rows.Count; i++)
            {
                Rows[i].HeaderCell.Value = (i + 1).ToString();
            }
        }


        /// <summary>
        /// Moves the dragged row to the row under the drop point and renumbers the rows between.
        /// </summary>
        private void DataGridView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            int rowIndex = GetRowFromPoint(e.X, e.Y);
            if (rowIndex < 0 || selectionIdx < 0 || selectionIdx >= Rows.Count || rowIndex == selectionIdx || Rows[rowIndex].IsNewRow)
            {
                return;
            }
            DataGridViewRow row = Rows[selectionIdx];
            Rows.Remove(row);
            Rows.Insert(rowIndex, row);
            DataGridView_RowsAdded(this, new DataGridViewRowsAddedEventArgs(System.Math.Min(selectionIdx, rowIndex), 1));
            ClearSelection();
            Rows[rowIndex].Selected = true;
            selectionIdx = rowIndex;
        }

        private void DataGridView_CellMouseMove(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !Rows[e.RowIndex].IsNewRow)
            {
                selectionIdx = e.RowIndex;
                DoDragDrop(Rows[e.RowIndex], DragDropEffects.Move);
            }
        }

        private void DataGridView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
           

            // Move is allowed for any dragged data, whatever its format or source.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;

        }

        /// <summary>
        /// 获取鼠标拖拽指向的行号
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int GetRowFromPoint(int x, int y)
        {
            // x and y are screen coordinates, as drag events give them; -1 when no row is there.
            Drawing.Point point = PointToClient(new Drawing.Point(x, y));
            return HitTest(point.X, point.Y).RowIndex;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
  
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AllowDrop = true;
            RowsAdded += DataGridView_RowsAdded;
            CellMouseMove += DataGridView_CellMouseMove;
            DragEnter += DataGridView_DragEnter;
            DragDrop += DataGridView_DragDrop;
        }


        #endregion
    }
}
