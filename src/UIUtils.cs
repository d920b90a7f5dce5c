/*
 * Static WinForms helpers that resolve a property's display text with a fallback lookup, color
 * grid rows by index parity, filter key presses to numeric input, and load an image file into a
 * PictureBox. The key filters take a KeyPress event's args and refuse a key by setting Handled.
 * SetBoxImage reads the whole file into memory through GetMemoryStreamFromFile before decoding it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public partial class UIUtils
    {
        public static string EvaluateValue(object obj, string property)
        {
            if (obj == null || property.IsEmpty()) return string.Empty;
            // When the property has no value, DefTable.InnerEnumerate is queried with the object's
            // SettingName, and its EvaluateDefinition entry is returned. The empty-string prefix
            // turns a null SettingName into an empty key. With no result or no such entry, the
            // empty string in name is returned.
            if (obj.GetPropertyValue(property) == null)
            {
                string name = string.Empty;
                var kvs = StockManager.Dynamic.Family.DefTable.InnerEnumerate("SETTING", "Setting", "NAME", "" + obj.GetPropertyValue("SettingName"));
                if (kvs != null && kvs.ContainsKey("EvaluateDefinition"))
                {
                    return kvs["EvaluateDefinition"];
                }
                return name;
            }
            else
            {
                return obj.GetPropertyValue(property).ToString();
            }
        }

        public static void DataGridViewRowColor(DataGridView dgv, Color color1, Color color2)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Even indices get color1 and odd ones get color2, so row 0 gets color1 and row 1
                // gets color2. Rows added after this call keep their default color.
                if (row.Index % 2 == 0)
                    row.DefaultCellStyle.BackColor = color1;
                else
                    row.DefaultCellStyle.BackColor = color2;
            }
        }
        /// <summary>
        /// 检查输入的是不是整数
        /// </summary>
        /// <param name="e"></param>
        public static void CheckInputNumber(ref KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (char.IsDigit(c) || this_is_backspace(c))
                return;
            // Any key other than a digit or one passing this_is_backspace is swallowed, so signs
            // and decimal points are refused.
            e.Handled = true;
        }
        public static void CheckInputDouble(ref KeyPressEventArgs e, string text)
        {
            char c = e.KeyChar;
            if (char.IsDigit(c) || this_is_backspace(c))
                return;
            if (c == '.')
            {
                if (text != null)
                {
                    int index = text.IndexOf(".", StringComparison.Ordinal);
                    // A dot is refused when text already holds a single dot: for "3.1", IndexOf
                    // and LastIndexOf both give 1. With null text or no dot yet, the key passes.
                    if (index != -1 && index == text.LastIndexOf(".", StringComparison.Ordinal))//只有一个小数点了
                    {
                        e.Handled = true;
                        return;
                    }
                }
                return;
            }
            e.Handled = true;
        }
        public static void CheckInputNumberMinus(ref KeyPressEventArgs e, string text)
        {
            char c = e.KeyChar;
            if (char.IsDigit(c) || this_is_backspace(c))
                return;
            if (c == '-')
            {
                if (text != null)
                {
                    int index = text.IndexOf("-", StringComparison.Ordinal);
                    // Same test for the minus sign, for example "12-" refuses another '-'. The
                    // sign's position is not checked.
                    if (index != -1 && index == text.LastIndexOf("-", StringComparison.Ordinal))//只有一个减号
                    {
                        e.Handled = true;
                        return;
                    }
                }
                return;
            }
            e.Handled = true;
        }
        public static void CheckInput(ref KeyPressEventArgs e, string text, bool dot, bool minus, int maxLength = 10)
        {
            char c = e.KeyChar;
            // When dot is false, a '.' falls through the minus test to the final else and is
            // refused; the same happens to '-' when minus is false.
            if (!char.IsDigit(c) && !this_is_backspace(c))
            {
                if (dot && c == '.')
                {
                    if (text != null)
                    {
                        int index = text.IndexOf(".", StringComparison.Ordinal);
                        if (index != -1 && index == text.LastIndexOf(".", StringComparison.Ordinal))//只有一个小数点了
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else if (minus && c == '-')
                {
                    if (text != null)
                    {
                        int index = text.IndexOf("-", StringComparison.Ordinal);
                        if (index != -1 && index == text.LastIndexOf("-", StringComparison.Ordinal))//只有一个减号
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            // The length limit applies even after a sign test has passed. With the default 10 and
            // text "1234567890", typing 5 sets Handled. Only backspace still passes, and a
            // maxLength of zero or less turns the limit off.
            if (maxLength > 0 && text.IsNotEmpty() && !this_is_backspace(c))
            {
                if (text.Length >= maxLength)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="picBox"></param>
        /// <param name="fileName"></param>
        public static void SetBoxImage(PictureBox picBox, string fileName)
        {
            MemoryStream ms = GetMemoryStreamFromFile(fileName);
            if (ms == null) return;
            // A missing or unreadable file returns early and leaves the PictureBox unchanged.
            // MakeTransparent makes every pure white pixel transparent.
            Bitmap btImg = new Bitmap(ms);
            ms.Close();
            ms.Dispose();
            if (btImg != null) btImg.MakeTransparent(Color.White);
            picBox.Image = btImg;
        }

        private static MemoryStream GetMemoryStreamFromFile(string filePath)
        {
            if (File.Exists(filePath) == false) return null;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    MemoryStream ms = new MemoryStream();
                    // Setting the length first sizes the internal buffer so fs.Read can fill
                    // GetBuffer directly. Position stays at 0, so the Bitmap reads from the start.
                    // Any exception is swallowed and becomes a null result.
                    ms.SetLength(fs.Length);
                    fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                    ms.Flush();
                    fs.Close();
                    return ms;
                }
            }
            catch (Exception ex)
            {
                ;
            }
            return null;
        }
    }
}
