/*
 * Holds named color schemes for DataGridView controls and applies one by parsing its hex strings
 * into the grid's header, row, alternating-row, selection and grid-line styles. ApplyTheme passes
 * a chosen entry to StyleGrid. ApplyDefaultTheme builds a fixed entry that is not in
 * DataGridViewThemeList. GetThemeList returns names only: its first four match the list entries
 * and its fifth matches the default entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System;
using System.Drawing;
namespace Common
{
    public partial class DataGridViewSkinHelper
    {
        /// <summary>
        /// Colors are 0x-prefixed hex RGB strings read by ToColor. No entry here sets selection
        /// colors or a header border style, so StyleGrid leaves those grid settings unchanged.
        /// </summary>
        public static List<DataGridViewSkinEntry> DataGridViewThemeList = new List<DataGridViewSkinEntry>
        {
            new DataGridViewSkinEntry { Name = "Black", GridLineColor = "0x000000", HeaderBackColor="0x404040", HeaderForeColor="0xFFFFFF", RowBackColor1 = "0x262626", RowForeColor1 = "0xFFFFFF", RowBackColor2 = "0x404040", RowForeColor2 = "0xFFFFFF"},
            new DataGridViewSkinEntry { Name = "Blue(Support only office 2007)", GridLineColor = "0xC6DDF2", HeaderBackColor="0xBFDFFE", HeaderForeColor="0x000000", RowBackColor1 = "0xE5F3FE", RowForeColor1 = "0x000000", RowBackColor2 = "0xF5FCFF", RowForeColor2 = "0x000000"},
            new DataGridViewSkinEntry { Name = "Silver(Support only office 2007)", GridLineColor = "0xC6C6C6", HeaderBackColor="0xBDBDBD", HeaderForeColor="0x000000", RowBackColor1 = "0xF5F5F5", RowForeColor1 = "0x000000", RowBackColor2 = "0xFFFFFF", RowForeColor2 = "0x000000"},
            new DataGridViewSkinEntry { Name = "Green(Support only office 2007)", GridLineColor = "0xBDDCC9", HeaderBackColor="0xA6D4B6", HeaderForeColor="0x000000", RowBackColor1 = "0xDCEFE4", RowForeColor1 = "0x000000", RowBackColor2 = "0xECF7EC", RowForeColor2 = "0x000000"}
        };
        /// <summary>
        /// 返回皮肤列表
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetThemeList()
        {
            // The names are literals, not read from DataGridViewThemeList, so renaming an entry
            // must be repeated here.
            ArrayList themeArray = new ArrayList();
            themeArray.Add("Black");
            themeArray.Add("Blue(Support only office 2007)");
            themeArray.Add("Silver(Support only office 2007)");
            themeArray.Add("Green(Support only office 2007)");
            themeArray.Add("WPF(Needs .Net Framework 4.0)");
            return themeArray;
        }
        /// <summary>
        /// 应用皮肤
        /// </summary>
        /// <param name="dgv">DataGridView名</param>
        /// <param name="skin">皮肤名</param>
        public static void ApplyTheme(DataGridView dgv, DataGridViewSkinEntry skin)
        {
            StyleGrid(skin, dgv);
        }
        /// <summary>
        /// 应用默认皮肤
        /// </summary>
        /// <param name="dgv">DataGridView名</param>
        public static void ApplyDefaultTheme(DataGridView dgv)
        {
            DataGridViewSkinEntry entry = new DataGridViewSkinEntry { Name = "WPF(Needs .Net Framework 4.0)", GridLineColor = "0x404242", HeaderBackColor = "0x475256", HeaderForeColor = "0xFFFFFF", RowBackColor1 = "0x414847", RowForeColor1 = "0xFFFFFF", RowBackColor2 = "0x4B5558", RowForeColor2 = "0xFFFFFF" };
            StyleGrid(entry, dgv);
        }

        /// <summary>
        /// 按皮肤设置表头、行、交替行、选中行和网格线颜色
        /// </summary>
        public static void StyleGrid(DataGridViewSkinEntry skin, DataGridView dgv)
        {
            // Without this, the grid draws column headers in the system visual style and ignores
            // the header colors set below.
            dgv.EnableHeadersVisualStyles = false;
            // Custom (the enum's zero, left by entries that set none) is refused by the grid.
            if (skin.HeaderBorderStyle != DataGridViewHeaderBorderStyle.Custom)
                dgv.ColumnHeadersBorderStyle = skin.HeaderBorderStyle;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = ToColor(skin.HeaderBackColor);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = ToColor(skin.HeaderForeColor);
            dgv.RowsDefaultCellStyle.BackColor = ToColor(skin.RowBackColor1);
            dgv.RowsDefaultCellStyle.ForeColor = ToColor(skin.RowForeColor1);
            dgv.AlternatingRowsDefaultCellStyle.BackColor = ToColor(skin.RowBackColor2);
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = ToColor(skin.RowForeColor2);
            // Selection colors change only when the entry supplies them; a null or empty value
            // keeps whatever selection colors the grid already had.
            if (!string.IsNullOrEmpty(skin.RowSelectionBackColor))
                dgv.RowsDefaultCellStyle.SelectionBackColor = ToColor(skin.RowSelectionBackColor);
            if (!string.IsNullOrEmpty(skin.RowSelectionForeColor))
                dgv.RowsDefaultCellStyle.SelectionForeColor = ToColor(skin.RowSelectionForeColor);
            dgv.GridColor = ToColor(skin.GridLineColor);
        }

        private static Color ToColor(string hex)
        {
            // Convert.ToInt32 with base 16 accepts the 0x prefix, and Color.FromArgb(int) takes
            // alpha from the top byte, which is zero for six digits. The outer call forces alpha
            // to 255, so 0x404040 becomes 0x00404040 and then opaque 0xFF404040. A non-hex string
            // makes the parse throw.
            return Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(hex, 16)));
        }
    }
}
