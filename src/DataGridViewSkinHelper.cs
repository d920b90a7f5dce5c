using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
namespace Common
{
    public class DataGridViewSkinEntry
    {
        public string Name { get; set; }
        public string HeaderForeColor { get; set; }
        public string HeaderBackColor { get; set; }
        public string RowForeColor { get; set; }
        public string RowBackColor { get; set; }
        public string RowForeColor2 { get; set; }
        public string RowBackColor2 { get; set; }
        public string GridLineColor { get; set; }
    }
    public partial class DataGridViewSkinHelper
    {
        public static List<DataGridViewSkinEntry> DataGridViewThemeList = new List<DataGridViewSkinEntry>
        {
            new DataGridViewSkinEntry { Name = "Black", GridLineColor = "0x000000", HeaderBackColor="0x404040", HeaderForeColor="0xFFFFFF", RowBackColor = "0x262626", RowForeColor = "0xFFFFFF", RowBackColor2 = "0x404040", RowForeColor2 = "0xFFFFFF"},
            new DataGridViewSkinEntry { Name = "Blue(Support only office 2007)", GridLineColor = "0xC6DDF2", HeaderBackColor="0xBFDFFE", HeaderForeColor="0x000000", RowBackColor = "0xE5F3FE", RowForeColor = "0x000000", RowBackColor2 = "0xF5FCFF", RowForeColor2 = "0x000000"},
            new DataGridViewSkinEntry { Name = "Silver(Support only office 2007)", GridLineColor = "0xC6C6C6", HeaderBackColor="0xBDBDBD", HeaderForeColor="0x000000", RowBackColor = "0xF5F5F5", RowForeColor = "0x000000", RowBackColor2 = "0xFFFFFF", RowForeColor2 = "0x000000"},
            new DataGridViewSkinEntry { Name = "Green(Support only office 2007)", GridLineColor = "0xBDDCC9", HeaderBackColor="0xA6D4B6", HeaderForeColor="0x000000", RowBackColor = "0xDCEFE4", RowForeColor = "0x000000", RowBackColor2 = "0xECF7EC", RowForeColor2 = "0x000000"}
        };
        /// <summary>
        /// 返回皮肤列表
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetThemeList()
        {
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
            DataGridViewSkinEntry entry = new DataGridViewSkinEntry { Name = "WPF(Needs .Net Framework 4.0)", GridLineColor = "0x404242", HeaderBackColor = "0x475256", HeaderForeColor = "0xFFFFFF", RowBackColor = "0x414847", RowForeColor = "0xFFFFFF", RowBackColor2 = "0x4B5558", RowForeColor2 = "0xFFFFFF" };
            StyleGrid(entry, dgv);
        }
    }
}
