/*
 * A DataGridView subclass with private handlers for row numbering, mouse movement, drag entry and
 * drop, plus a helper that maps a point to a row index. The constructor attaches none of these
 * handlers, so the grid acts as a plain DataGridView unless they are wired to its events.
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
        }
        /// <summary>
        /// 自动显示序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
          
        }


        /// <summary>
        /// The body is empty, so a drop leaves the row order unchanged.
        /// </summary>
        private void DataGridView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
          

        }

        private void DataGridView_CellMouseMove(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
         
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
           
            // Returns 0, the first row's index, for any point, including points over empty space.
            return 0;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {

        }
  
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
         
        }


        #endregion
    }
}
