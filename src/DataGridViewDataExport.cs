/*
 * Writes the contents of a DataGridView to a new .xlsx file chosen by the user, using NPOI. Header
 * texts become sheet row 0, and each grid row i becomes sheet row i + 1, all as text. Success and
 * failure are both reported with a message box, never by a return value or an exception.
 */
using Common.Properties;
using NPOI.HPSF;
using NPOI.SS.UserModel;
using NPOI.XSSF.Model;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Common
{
    public class DataGridViewDataExport
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DataToExcel(DataGridView m_DataView, string fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = @"导出excel文件",
                Filter = @"excel文件|*.xlsx",
                FileName = (fileName == @"") ? DateTime.Now.ToDefaultForm() : fileName
            };//设置文件类型

            // Cancelling the dialog returns without creating a workbook or a file.
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

            try
            {

                //导出到Excel
                XSSFWorkbook workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("Sheet1");//第一个sheet

                //写入标题
                IRow headerRow = sheet.CreateRow(0);
                for (int i = 0; i < m_DataView.ColumnCount; i++)
                {
                    headerRow.CreateCell(i).SetCellValue(m_DataView.Columns[i].HeaderText);
                }

                //写入数值
                for (int i = 0; i < m_DataView.RowCount; i++)
                {
                    IRow dataRow = sheet.CreateRow(i + 1);
                    for (int j = 0; j < m_DataView.Columns.Count; j++)
                    {
                        // Null cells are skipped, leaving no cell in the sheet. Every other value
                        // is written as its ToString text, so numbers and dates arrive as strings.
                        if (m_DataView.Rows[i].Cells[j].Value == null) continue;
                        dataRow.CreateCell(j).SetCellValue(m_DataView.Rows[i].Cells[j].Value.ToString());
                    }
                }

                // FileMode.Create overwrites an existing file with the same name.
                using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(fs);
                }
                MessageBox.Show(@"导出完成！", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception error)
            {
                MessageBox.Show(@"导出失败:" + error.Message, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
