using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
namespace Common
{
    public partial class DataGridViewDataExport
    {
        public void DataToExcel(DataGridView m_DataView, string fileName)
        {
            if (m_DataView.Rows.Count < 1) return;
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Microsoft Office Excel 工作表 (*.xls)|*.xls|所有文件 (*.*)|*.*";
            fileDialog.FileName = fileName;
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Common.Language.CommonString_zh", typeof(Common.DataGridViewDataExport).Assembly);

            switch (fileDialog.ShowDialog())
            {
                case DialogResult.OK:
                    if (fileDialog.FileName.IndexOf(":") < 0) return; //被点了取消 
                    Excel.Application xlApp = new Excel.Application();
                    xlApp.DisplayAlerts = false;
                    if (xlApp == null)
                    {
                        MessageBox.Show(rm.GetString("xlApplicationIsNull"));
                        return;
                    }
                    Excel.Workbooks workbooks = xlApp.Workbooks;
                    Excel.Workbook workbook = workbooks.Add(System.Reflection.Missing.Value);
                    Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];//取得sheet1
                    Excel.Range range;

                    Hashtable html = new Hashtable();
                    int count = 0;
                    for (int j = 0; j < m_DataView.Columns.Count; j++)
                    {
                        if (!m_DataView.Columns[j].Visible) continue;
                        if (m_DataView.Columns[j].Name.ToLower() != "XXXXXXXXXXXXXXXXXXXX".ToLower())
                        {
                            worksheet.Cells[1, count + 1] = m_DataView.Columns[j].HeaderText.ToString();
                            range = (Excel.Range)worksheet.Cells[1, count + 1];
                            range = (Excel.Range)xlApp.Cells[1, count + 1];
                            range.Interior.ColorIndex = 15;
                            range.Font.Bold = true;
                            count++;
                        }
                    }
                    try
                    {
                        for (int i = 0; i < m_DataView.Rows.Count; i++)
                        {
                            count = 0;
                            for (int j = 0; j < m_DataView.Columns.Count; j++)
                            {
                                if (!m_DataView.Columns[j].Visible) continue;
                                if (m_DataView.Columns[j].Name.ToLower() != "XXXXXXXXXXXXXXXXXXXX".ToLower())
                                {
                                    worksheet.Cells[i + 2, count + 1] = Convert.ToString(m_DataView.Rows[i].Cells[j].Value).Trim();
                                    count++;
                                    if (!html.ContainsKey(i))
                                    {
                                        html[i + 2] = m_DataView.Rows[i].Cells[j].Selected;
                                    }
                                }
                            }
                        }
                        //循环放置颜色 
                        foreach (DictionaryEntry d in html)
                        {
                            if ((int)d.Key % 2 == 0)
                                range = (Excel.Range)worksheet.Rows[(int)d.Key, System.Reflection.Missing.Value];
                            count = 0;
                            for (int j = 0; j < m_DataView.Columns.Count; j++)
                            {
                                if (!m_DataView.Columns[j].Visible) continue;
                                if (m_DataView.Columns[j].Name.ToLower() != "XXXXXXXXXXXXXXXXXXXX".ToLower())
                                {
                                    range = (Excel.Range)xlApp.Cells[(int)d.Key - 1, count + 1];
                                    range.Interior.ColorIndex = 15;
                                    count++;
                                }
                            }
                        }
                        workbook.Saved = true;
                        workbook.SaveCopyAs(fileDialog.FileName);
                        range = (Excel.Range)worksheet.Columns[1, System.Reflection.Missing.Value];
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(rm.GetString("exportFailed") + ex.Message);
                    }
                    finally
                    {
                        xlApp.Columns.EntireColumn.AutoFit();
                        xlApp.Visible = true;
                        releaseObject(worksheet);
                        releaseObject(workbook);
                        releaseObject(workbooks);
                        releaseObject(xlApp);
                    }
                    break;
                case DialogResult.Cancel:
                    return;
            }
        }
    }
}
