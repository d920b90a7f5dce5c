/*
 * Static helpers shared across the client: random strings and IDs, truncation and URL escaping,
 * JSON deep copies, file hashing and lock checks, byte-size text, version trimming, pinyin
 * initials, amounts in Chinese capitals, image loading, resizing and Base64, barcodes, DNS and
 * HTTP probes, and Unix time. Calls share no state except the Random used for random strings. Many
 * I/O helpers swallow exceptions and signal failure through null, false, an empty string or an
 * exception message. Money conversion runs from the public MoneyToUpper (parse, strip sign)
 * through AmountToUpper (build tables) to the private MoneyToUpper (assemble text).
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 基础公用函数
    /// </summary>
    public partial class Utils
    {
        /// <summary>
        /// 新建UUID
        /// </summary>
        /// <returns></returns>
        public static string NewId()
        {
            // Guid.ToString() with no format gives the 36-character lowercase hexadecimal form
            // with hyphens.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A single Random is shared by every call, so strings generated in quick succession do not
        /// repeat the way separately created instances seeded from the same clock tick would.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// 生成随机字符串
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string GetRandomString(int length)
        {
            string result = string.Empty;
            // A zero or negative length skips the loop and returns an empty string.
            for (int i = 0; i < length; i++)
            {
                // n falls in 0..51. Values below 26 pick an uppercase letter and the rest pick a
                // lowercase one, so the result holds letters only. For example, n = 3 gives 'D' (3
                // + 65) and n = 30 gives 'e' (30 - 26 + 97).
                int n = random.Next() % 52;

                if (n < 26)
                {
                    result += Convert.ToString((char)(n + 65));
                }
                else
                {
                    result += Convert.ToString((char)(n - 26 + 97));
                }
            }

            return result;
        }

        /// <summary>
        /// 将中文转换成首字母
        /// </summary>
        /// <param name="chineseText"></param>
        /// <returns></returns>
        public static string GetPinyinFirst(string chineseText)
        {
            // Delegates entirely to NPinyin, so how non-Chinese characters come out is decided by
            // that library.
            return NPinyin.Pinyin.GetInitials(chineseText);
        }

        /// <summary>
        /// 截取字符串(一个汉字当作两个字符来处理)
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="length">长度</param>
        /// <param name="ellipsisStr">结尾符号</param>
        /// <param name="isSaveEndString">是否保留最后字符</param>
        /// <returns></returns>
        public static string SubString(string str, int length, string ellipsisStr = "...", bool isSaveEndString = false)
        {
            string temp = str;
            string tempResult = String.Empty;
            int count = 0;
            // Walks the characters left to right and stops once the width budget in length is used
            // up. A string whose total width stays below length is copied whole. str must not be
            // null, because its Length is read here.
            for (int i = 0; i < temp.Length; i++)
            {
                // A character's width is 2 when Encoding.Default (the ANSI code page) produces two
                // bytes for it and 1 otherwise.
                byte[] btNum = Encoding.Default.GetBytes(temp.Substring(i, 1));
                if (btNum.Length == 2)
                {
                    count += 2;
                }
                else
                {
                    count++;
                }

                // If the width lands exactly on length, this character is kept. If it lands one
                // past, the character would not fit and is left out. Either way the loop ends, and
                // since widths grow by at most 2, one of these two cases is always hit before
                // overshooting further.
                if (length == count)
                {
                    tempResult += temp.Substring(i, 1);
                    break;
                }
                else if (length == count - 1)
                {
                    break;
                }
                else
                {
                    tempResult += temp.Substring(i, 1);
                }
            }

            // The ellipsis is added only when something was cut off, so a string that fits comes
            // back unchanged.
            if (tempResult != temp)
            {
                tempResult += ellipsisStr;
            }

            // The original last character is appended after the ellipsis whether or not the text
            // was shortened. This path needs a non-empty str, because an empty one has no index
            // Length - 1.
            if (isSaveEndString)
            {
                tempResult += str[str.Length - 1];
            }

            return tempResult;
        }

        /// <summary>
        /// URL转义字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UrlEncode(string str)
        {
            // After encoding, characters in this list keep their percent escapes in lowercase hex,
            // and every other escape is forced to uppercase.
            var s = ",!*'()-._~$&+/:;=?@"; // .urlEncode会额外处理的字符
            // WebUtility.UrlEncode decides which characters are escaped and turns spaces into '+'.
            // The loop below only changes the letter case of the resulting %XX sequences.
            str = WebUtility.UrlEncode(str);
            foreach (Match match in Regex.Matches(str, @"%([0-9A-F]{2})", RegexOptions.IgnoreCase))
            {
                // The two hex digits are parsed back into a character so it can be looked up in s.
                // For example, "a/b" encodes to "a%2Fb"; '/' is in s, so the result is "a%2fb".
                // Replace rewrites every occurrence of the same escape at once, so a repeated
                // match just reapplies the same case.
                if (s.IndexOf(Convert.ToChar(Convert.ToInt32(match.Groups[1].Value, 16))) != -1)
                {
                    str = str.Replace(match.Value, match.Value.ToLower());
                }
                else
                {
                    str = str.Replace(match.Value, match.Value.ToUpper());
                }
            }

            return str;
        }

        /// <summary>
        /// 复制数据到新对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj)
        {
            // Copies by serialising obj to JSON and reading it back as T. Only what Json.NET
            // serialises is carried over, and the copy is always an instance of the declared type
            // T rather than of obj's runtime type.
            T returnObj = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(obj));
            return returnObj;
        }

        /// <summary>
        /// 根据系统检查文件名后缀需要是x86还是x64
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static void CheckFileByOSBit(string fileName)
        {
            // Copies fileName to a sibling name that carries an _x86 or _x64 suffix, chosen from
            // the processor AddressWidth reported by WMI. Every exception is caught and discarded,
            // whether it comes from WMI, from a name without a dot or from file I/O, so the caller
            // gets no signal of success or failure.
            try
            {
                // 原始文件路径和名称
                string sourceFileName = fileName;
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT AddressWidth FROM Win32_Processor");
                ManagementObjectCollection mobjs = searcher.Get();

                if (mobjs.Count > 0)
                {
                    int systemType;
                    string type;
                    ManagementObject mo = null;
                    // Only the first processor returned is read; the loop exists just to take one
                    // item from the collection.
                    foreach (ManagementObject tempMO in mobjs)
                    {
                        mo = tempMO;
                        break;
                    }

                    // 系统位数
                    systemType = Convert.ToInt32(mo.Properties["AddressWidth"].Value);
                    // Any width other than 32 or 64 falls back to the _x86 suffix.
                    if (32 == systemType) // 32位操作系统
                    {
                        type = "_x86";
                    }
                    else if (64 == systemType) // 64位操作系统
                    {
                        type = "_x64";
                    }
                    else
                    {
                        type = "_x86";
                    }

                    // 原始路径
                    string fromName = fileName;

                    // 根据CPU类型生成新的名称
                    fileName = fileName.Substring(0, fileName.IndexOf("."));
                    // The suffix goes in front of the first dot anywhere in the string. For
                    // example, C:\app\lib.dll becomes C:\app\lib_x64.dll on a 64-bit width, but a
                    // dot earlier in the path moves the insertion point there.
                    string toName = fileName + type + sourceFileName.Substring(sourceFileName.IndexOf("."));

                    // Nothing happens when the source file is missing. An existing target is
                    // deleted first because FileInfo.CopyTo without overwrite throws when the
                    // target already exists.
                    if (File.Exists(fromName))
                    {
                        // 检查目标文件是否已存在,存在则先删除
                        if (File.Exists(toName))
                        {
                            File.Delete(toName);
                        }

                        // 复制文件到目标路径
                        FileInfo file = new FileInfo(fromName);
                        file.CopyTo(toName);

                        // 删除原始文件
                        if (fromName != sourceFileName)
                        {
                            File.Delete(fromName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string temp = ex.Message;
            }
        }

        /// <summary>
        /// 根据命令获取返回值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetCMDSetValue(string key)
        {
            using (Process p = new Process())
            {
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = @"cmd.exe";
                // The command text follows /c, so cmd runs key as one command line and exits when
                // it finishes.
                p.StartInfo.Arguments = "/c" + key;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;

                p.Start();
                // Both streams are redirected, so both are read to the end before WaitForExit.
                // This lets the child process finish writing.
                string strOutput = p.StandardOutput.ReadToEnd();
                string strError = p.StandardError.ReadToEnd();

                p.WaitForExit();
                p.Close();

                // Returns only the text after the last \r\n\r\n in standard output, or the whole
                // output when it has no blank line. Standard error is read but never reaches the
                // caller.
                if (strOutput.LastIndexOf("\r\n\r\n") != -1)
                {
                    return strOutput.Substring(strOutput.LastIndexOf("\r\n\r\n") + 4);
                }
                else
                {
                    return strOutput;
                }
            }
        }

        /// <summary>
        /// 获取系统位数
        /// </summary>
        /// <returns></returns>
        public static int GetOSBitFromCMD()
        {
            int result = 0;
            // Any output containing "64" counts as 64-bit. Everything else, including empty
            // output, is reported as 32.
            string osBit = GetCMDSetValue(@"echo %processor_architecture%");
            if (osBit.IndexOf("64") != -1)
            {
                result = 64;
            }
            else
            {
                result = 32;
            }

            return result;
        }

        /// <summary>
        /// 获取异常信息全量
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetExceptionFullMessage(Exception ex)
        {
            // Produces Message followed by ",Source" when Source is set, for example "Timeout
            // expired,System.Data", then the same for each inner exception, joined with ",". A
            // null exception gives an empty string.
            string result = string.Empty;

            while (ex != null)
            {
                // 异常日志
                if (string.IsNullOrEmpty(result))
                {
                    result = ex.Message ?? string.Empty;
                }
                else
                {
                    result += @"," + ex.Message ?? string.Empty;
                }
                if (!string.IsNullOrEmpty(ex.Source))
                {
                    if (string.IsNullOrEmpty(result))
                    {
                        result += ex.Source;
                    }
                    else
                    {
                        result += @"," + ex.Source;
                    }
                }
                ex = ex.InnerException;
            }

            return result;
        }

        /// <summary>
        /// 获得MD5值
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileMD5(string filePath)
        {
            // Hashes the file's full contents and returns 32 lowercase hex characters, with the
            // hyphens from BitConverter removed. A null or empty path returns an empty string,
            // while a missing or unopenable file throws to the caller.
            string result = string.Empty;

            if (!string.IsNullOrEmpty(filePath))
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                // The file is opened for reading only, while others may read or write it, and
                // the stream is disposed right after hashing, so the file is released before
                // returning.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    md5.ComputeHash(fs);
                    result = BitConverter.ToString(md5.Hash);
                    result = result.Replace("-", string.Empty).ToLower();
                }
            }

            return result;
        }

        /// <summary>
        /// 字符串转整形
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static long UnFormatBytes(string str)
        {
            // Parses text such as "1.5 MB" into a byte count. Scanning from the end, trailing
            // spaces are skipped and the last digit marks where the number ends. Everything up to
            // and including that digit becomes numberText, and the rest names the unit. Example:
            // "1.5 MB" lowers to "1.5 mb", giving numberText = "1.5" and unitText = " mb", so 1.5 *
            // 1024 * 1024 = 1572864.
            long result = 0;
            string numberText = "kb";
            str = str.ToLower();
            for (int i = str.Length; i > 0; i--)
            {
                char cc = str[i - 1];
                if (cc == ' ')
                {
                    continue;
                }
                if ((cc >= '0' && cc <= '9'))
                {
                    numberText = str.Substring(0, i);
                    break;
                }
            }

            string unitText = str.Replace(numberText, "");
            double resultTemp = Convert.ToDouble(numberText);
            // Units are checked by substring in the order kb, mb, gb, tb. Text with none of them
            // is taken as bytes, and the product is truncated toward zero by the cast to long.
            if (unitText.Contains("kb"))
            {
                resultTemp = resultTemp * 1024;
            }
            else if (unitText.Contains("mb"))
            {
                resultTemp = resultTemp * 1024 * 1024;
            }
            else if (unitText.Contains("gb"))
            {
                resultTemp = resultTemp * 1024 * 1024 * 1024;
            }
            else if (unitText.Contains("tb"))
            {
                resultTemp = resultTemp * 1024 * 1024 * 1024 * 1024;
            }
            result = (long)resultTemp;
            return result;
        }

        /// <summary>
        /// 整形转字符
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static string FormatBytes(long bytes, string precision = "#.##")
        {
            // Each pass divides the integer count by 1024 and sets doubleBytes to the previous
            // count over 1024, then the unit is picked by the number of passes. For 1500, one pass
            // gives 1500 / 1024 ≈ 1.46, printed "1.46 Kb". For 1048576, two passes give 1024 /
            // 1024 = 1, printed "1 MB". Below 1024 no pass runs and the value prints with unit B.
            string[] units = { "B", "Kb", "MB", "GB", "TB" };
            double doubleBytes = bytes;
            int i;
            for (i = 0; i < units.Length && bytes >= 1024; i++, bytes /= 1024)
                doubleBytes = bytes / 1024.0;
            return String.Format("{0:" + precision + "} {1}", doubleBytes, units[i]);
        }

        /// <summary>
        /// 判断文件是否被占用
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool FileIsUsing(string fileName)
        {
            // A missing file reports false. Otherwise the file is opened for writing and closed at
            // once. Any failure reports true, whether it comes from a lock held by another
            // process, missing write permission or a read-only attribute.
            if (!File.Exists(fileName))
            {
                //"文件不存在！";
                return false;
            }
            try
            {
                FileStream st = File.OpenWrite(fileName);
                st.Close();
                //"文件可以访问！";
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 版本号简单处理
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string SimpleVersion(string version)
        {
            // Keeps the leading run of digits and dots and cuts at the first other character.
            // "1.2.3-beta" gives "1.2.3" and "2.0 (build)" gives "2.0", while "v1.2" gives an
            // empty string because it starts with a letter. Null or empty input returns an empty
            // string.
            if (string.IsNullOrEmpty(version))
            {
                return string.Empty;
            }

            var index = 0;
            for (index = 0; index < version.Length; index++)
            {
                char temp = version[index];
                if ((temp < '0' || temp > '9') && temp != '.')
                {
                    break;
                }
            }

            return version.Substring(0, index);
        }

        /// <summary>
        /// 获取汉字拼音
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string GetChineseSpell(string strText)
        {
            // Builds an uppercase initials string from the CJK characters in strText only, keeping
            // their order. Letters, digits and punctuation are skipped, so "张三abc" yields two
            // characters. Each character's letter comes from getSpell.
            if (string.IsNullOrEmpty(strText))
            {
                return string.Empty;
            }

            // 匹配到所有的中文
            MatchCollection mc = Regex.Matches(strText, @"[\u4e00-\u9fa5]");
            if (mc == null)
            {
                return string.Empty;
            }

            string pinyin = string.Empty;
            foreach (Match m in mc)
            {
                // For a matched character getSpell always returns at least one character, so
                // taking [0] keeps exactly one letter per character.
                pinyin += getSpell(m.Value)[0];
            }

            return pinyin.ToUpper();
        }

        /// <summary>
        /// 把单个汉字转换成拼音
        /// </summary>
        /// <param name="cnChar">单个汉字</param>
        /// <returns>单个大写拼音</returns>
        public static string getSpell(string cnChar)
        {
            // Encoding.Default is the system ANSI code page, so whether a character encodes to two
            // bytes, and which bytes it gets, depends on the machine's locale.
            byte[] bytesCN = System.Text.Encoding.Default.GetBytes(cnChar);
            if (bytesCN.Length > 1) //如果双字节，作为汉字处理
            {
                // The first two bytes are combined into one integer and compared against ascending
                // ranges, each of which returns one letter. A value that falls in no range,
                // including the gaps between ranges, returns "?".
                int bytesAscii = bytesCN[0] * 256 + bytesCN[1];

                if (bytesAscii >= 45217 && bytesAscii <= 45252)
                    return "A";
                else if (bytesAscii >= 45253 && bytesAscii <= 45760)
                    return "B";
                else if (bytesAscii >= 45761 && bytesAscii <= 46317)
                    return "C";
                else if (bytesAscii >= 46318 && bytesAscii <= 46825)
                    return "D";
                else if (bytesAscii >= 46826 && bytesAscii <= 47009)
                    return "E";
                else if (bytesAscii >= 47010 && bytesAscii <= 47296)
                    return "F";
                else if (bytesAscii >= 47297 && bytesAscii <= 47613)
                    return "G";
                else if (bytesAscii >= 47614 && bytesAscii <= 48118)
                    return "H";
                else if (bytesAscii >= 48119 && bytesAscii <= 49061)
                    return "J";
                else if (bytesAscii >= 49062 && bytesAscii <= 49323)
                    return "K";
                else if (bytesAscii >= 49324 && bytesAscii <= 49895)
                    return "L";
                else if (bytesAscii >= 49896 && bytesAscii <= 50370)
                    return "M";
                else if (bytesAscii >= 50371 && bytesAscii <= 50613)
                    return "N";
                else if (bytesAscii >= 50614 && bytesAscii <= 50621)
                    return "O";
                else if (bytesAscii >= 50622 && bytesAscii <= 50905)
                    return "P";
                else if (bytesAscii >= 50906 && bytesAscii <= 51386)
                    return "Q";
                else if (bytesAscii >= 51387 && bytesAscii <= 51445)
                    return "R";
                else if (bytesAscii >= 51446 && bytesAscii <= 52217)
                    return "S";
                else if (bytesAscii >= 52218 && bytesAscii <= 52697)
                    return "T";
                else if (bytesAscii >= 52698 && bytesAscii <= 52979)
                    return "W";
                else if (bytesAscii >= 52980 && bytesAscii <= 53688)
                    return "X";
                else if (bytesAscii >= 53689 && bytesAscii <= 54480)
                    return "Y";
                else if (bytesAscii >= 54481 && bytesAscii <= 55289)
                    return "Z";
                else
                    return ("?");
            }
            else //如果单字节，则返回大写字母
            {
                string asciiCode = "abcdefghijklmnopqrstuvwxyz0123456789";
                int position = asciiCode.IndexOf(cnChar);
                if (position >= 0)
                {
                    return asciiCode.Substring(position, 1).ToUpper();
                }
                else
                {
                    return cnChar.ToUpper();
                }
            }
        }

        /// <summary>
        /// 重启
        /// </summary>
        public static void Restart()
        {
            // The path is read before Application.Exit, which closes the application's forms and
            // ends their message loops. The new instance is started afterwards, so the old process
            // may still be finishing while the new one starts.
            string path = Application.ExecutablePath; // 当前可执行程序路径
            Application.Exit();
            Process.Start(path);
        }

        /// <summary>
        /// 当前是运行日志是否在TEMP里
        /// </summary>
        /// <returns>1：临时路径 0：正常路径</returns>
        public static bool IsRunInTempPath()
        {
            // Returns true when the application's base directory contains the temp path as a
            // substring. The comparison is ordinal and case-sensitive, so both paths must share
            // casing to match.
            bool result = false;
            var tempPath = Path.GetTempPath();
            if (AppDomain.CurrentDomain.BaseDirectory.Contains(tempPath))
            {
                result = true;
            }

            return result;
        }

        #region 人民币转大写

        /// <summary>
        /// 人民币转大写
        /// </summary>
        /// <param name="strAmount"></param>
        /// <returns></returns>
        public static string MoneyToUpper(string strAmount)
        {
            decimal amount;
            string amountStr;
            string negative;

            // Parses with decimal.TryParse under the current culture, and text that does not parse
            // returns an empty string. A negative amount is made positive and prefixed with 负, so
            // "-12.5" converts "12.5" and puts 负 in front.
            if (decimal.TryParse(strAmount, out amount))
            {
                if (amount < 0)
                {
                    amountStr = (-amount).ToString();
                    negative = "负";
                }
                else
                {
                    amountStr = amount.ToString();
                    negative = string.Empty;
                }

                return negative + AmountToUpper(amountStr);

            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Assembles the capital-numeral text. A zero amount returns zero[0] followed by 整.
        /// Otherwise the integer part is converted in groups of four digits from the right: each
        /// non-zero digit is followed by a position unit from unitArray row 0, and each non-empty
        /// group by a group unit from row 1. beforePoint closes the integer part. Fraction digits
        /// follow with units from row 3, and afterPoint closes a non-zero second digit.
        /// </summary>
        private static string MoneyToUpper(string smallChar, decimal qty,
             string beforePoint, string afterPoint, string[] zero,
             string[,] unitArray)
        {
            if (qty == 0)
            {
                return string.Format(@"{0}整", zero[0]);
            }
            const int groupLength = 4;
            var result = string.Empty;

            // chNum[d] is the numeral for digit d: index 0 is zero[1], and indices 1 to 9 come
            // from smallChar, so smallChar must hold at least ten characters.
            var chNum = new[] { zero[1], smallChar[1].ToString(), smallChar[2].ToString(), smallChar[3].ToString(), smallChar[4].ToString(), smallChar[5].ToString(), smallChar[6].ToString(), smallChar[7].ToString(), smallChar[8].ToString(), smallChar[9].ToString() };

            //有无小数的判断
            var intLength = (int)qty;
            // intLength holds the truncated integer part; the (int) cast above throws
            // OverflowException outside the int range. floatStr is the fractional remainder
            // printed as text, so 12.34 leaves "0.34".
            var intStr = Convert.ToString(intLength);
            var floatStr = Convert.ToString(qty - intLength);

            // Subtracting 2 skips the "0." prefix, so "0.34" gives 2 fraction digits. A whole
            // amount prints as "0" (length 1), gets -1, and skips the fraction block.
            var floatLength = (floatStr.Length >= 2)
                              ? floatStr.Length - 2
                              : -1;

            //整数部分
            if (intLength != 0)
            {
                // This is the number of four-digit groups, rounded up: a seven-digit integer part
                // gives ceil(7 / 4) = 2 groups, processed from the lowest group upward.
                var intLengthQty = (int)Math.Ceiling((decimal)intStr.Length / groupLength); //获得段数
                for (var i = 1; i <= intLengthQty; i++)
                {
                    var charUQty = intStr.Length % groupLength;  //针对每一段进行计算，获得余数

                    var charULength = charUQty;
                    // Every group below the highest is read as four digits. The highest group uses
                    // charUQty, or four when that is zero.
                    if (i != intLengthQty || charUQty == 0)
                    {
                        charULength = groupLength;
                    }

                    // Dividing each round feeds the next round's remainder in charUQty.
                    intLength = intLength / groupLength; //再算一轮需要的除数

                    string currResult = string.Empty;
                    // Digits are taken from the right end of intStr (j = 1 is the rightmost) and
                    // each one is prepended, so currResult reads left to right. Zero digits get no
                    // position unit: zeros at the end of the group are not read, and a run of zeros
                    // before a non-zero digit reads as one zero numeral.
                    for (var j = 1; j <= charULength; j++) //按余数循环，以免零值无法表示
                    {
                        var tempStr = intStr.Substring(intStr.Length - j, 1);
                        var tempInt = int.Parse(tempStr);
                        if (tempInt != 0)
                        {
                            currResult = chNum[tempInt] + unitArray[0, j - 1] + currResult;
                        }
                        else if (currResult != string.Empty && !currResult.StartsWith(zero[1]))
                        {
                            currResult = chNum[tempInt] + currResult;
                        }
                    }

                    // A group with a non-zero digit takes the row 1 group unit at index i - 1. An
                    // all-zero group adds nothing, or one zero numeral when lower groups were read
                    // and do not already start with it.
                    if (currResult != string.Empty)
                    {
                        currResult = currResult + unitArray[1, i - 1];
                    }
                    else if (result != string.Empty && !result.StartsWith(zero[1]))
                    {
                        currResult = zero[1];
                    }

                    // The digits just consumed are cut from the end of intStr, so the next group
                    // reads the next digits to the left. The finished group is prepended to
                    // result.
                    intStr = intStr.Substring(0, intStr.Length - charULength);
                    result = currResult + result;
                }

                result = result + beforePoint;
            }

            //--小数部分
            if (floatLength > 0)
            {
                // Reads fraction digits from floatStr starting after "0.". Digit i uses the unit
                // at row 3, column i - 1, and zero digits add only the zero numeral, none when
                // nothing precedes them. Zeros at the end are not read, and afterPoint closes only
                // a non-zero second digit.
                for (var i = 1; i <= floatLength; i++)
                {
                    var tempStr = floatStr.Substring(i + 1, 1);
                    var tempInt = int.Parse(tempStr);
                    if (tempInt != 0)
                    {
                        result += chNum[tempInt] + unitArray[3, i - 1];
                    }
                    else if (result != string.Empty)
                    {
                        result += chNum[tempInt];
                    }
                }

                result = result.TrimEnd(zero[1][0]);
                if (floatLength > 1 && floatStr[3] != '0')
                    result = result + afterPoint;
            }

            return result;
        }

        /// <summary>
        /// Reparses the already-formatted amount and returns an empty string if that fails. It then
        /// sets up the numeral and unit tables passed to the private MoneyToUpper.
        /// </summary>
        private static string AmountToUpper(string amount)
        {
            decimal amountDecimal = 0;
            if (decimal.TryParse(amount, out amountDecimal) == false)
            {
                return "";
            }

            const string smallChar = "零壹贰叁肆伍陆柒捌玖";

            const string beforePoint = "圆"; //整数部分用  "元"  分割 ，如果不喜欢还可以用 百佰 万 亿人民币 美元
            const string afterPoint = "分"; // 小数部分结尾

            // Row 0 holds the unit placed after a digit according to its position in a group. Row
            // 1 holds the units placed after whole groups, row 2 a filler that the assembly does
            // not read, and row 3 the units after fraction digits. Cells left unset stay null,
            // and concatenating them adds nothing.
            var unitArray = new string[4, 4];
            unitArray[0, 0] = "";   //一
            unitArray[0, 1] = "拾"; //十                   
            unitArray[0, 2] = "佰"; //百
            unitArray[0, 3] = "仟"; //千  
            unitArray[1, 0] = "";   //个
            unitArray[1, 1] = "万"; //万
            unitArray[1, 2] = "亿"; //亿
            unitArray[1, 3] = "万亿"; //万亿
            unitArray[2, 0] = "零"; //万间小节内的 补“零”

            unitArray[3, 0] = "角"; //小数位
            unitArray[3, 1] = "";   //分由 afterPoint 补上
            unitArray[3, 2] = "";   //精确到分
            unitArray[3, 3] = "";   //精确到分

            // Index 0 is used only for a zero amount, giving 元整. Index 1 is the zero numeral
            // written for zero digits.
            var numberArray = new[] { "元", "零", };


            var upperAmountStr = MoneyToUpper(smallChar, amountDecimal, beforePoint, afterPoint, numberArray, unitArray);

            return upperAmountStr;
        }

        #endregion

        /// <summary>
        /// 获取使用时间范围
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static DateTime GetDateWithRange(DateTime startDate, string range, DateTime defaultDate)
        {
            // Returns the start of a lookback window ending at startDate. "day" gives startDate
            // itself, "threeday" three days earlier, "week" seven days earlier and "month" one
            // calendar month earlier via AddMonths. Null, empty or any other text, including a
            // different casing, returns defaultDate.
            DateTime result = defaultDate;
            // 范围
            if (!string.IsNullOrEmpty(range))
            {
                switch (range)
                {
                    case "day":
                        result = startDate;
                        break;

                    case "threeday":
                        result = startDate.AddDays(-3);
                        break;

                    case "week":
                        result = startDate.AddDays(-7);
                        break;

                    case "month":
                        result = startDate.AddMonths(-1);
                        break;
                }
            }

            return result;
        }

        #region 域名解析

        /// <summary>
        /// 获取IP地址根据域名
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public static string GetIpAddressByDns(string domainName)
        {
            // Resolves the name and returns the first address in the order Dns.GetHostAddresses
            // gives, which may be IPv4 or IPv6. A null or empty name, or a lookup with no
            // addresses, gives an empty string. A failed lookup returns the exception message, so
            // the result is not always an address.
            string returnResult = string.Empty;
            if (!string.IsNullOrEmpty(domainName))
            {
                try
                {
                    //取得DNS  
                    IPAddress[] IPs = Dns.GetHostAddresses(domainName);
                    foreach (IPAddress ip in IPs)
                    {
                        // 成功获取到IP则返回
                        returnResult = ip.ToString();
                        break;
                    }
                }
                catch (Exception ex)
                {
                    returnResult = ex.Message;
                }
            }

            return returnResult;
        }
        #endregion

        #region 去重复函数
        /// <summary>
        /// 去重复函数
        /// </summary>
        /// <param name="listIN"></param>
        /// <returns></returns>
        public static List<string> GetDistinctList(List<string> listIN)
        {
            // Trims every entry before de-duplicating, so " a" and "a" collapse into "a"; the
            // comparison is case-sensitive. The order comes from enumerating a HashSet, which is
            // not promised to follow the input order. A null list or a null entry throws.
            return GetDistinctListHelper(listIN).ToList();
        }

        private static HashSet<string> GetDistinctListHelper(List<string> listIn)
        {
            HashSet<string> listDistinct = new HashSet<string>();
            listIn.ForEach(aString =>
            {
                listDistinct.Add(aString.Trim());
            });

            return listDistinct;
        }
        #endregion

        #region Base64转图片
        /// <summary>
        /// 从Base64到图片
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static Image ImageFromBase64(string base64)
        {
            // Invalid Base64, or bytes that are not an image, are caught and give null. The
            // MemoryStream is left open because GDI+ requires the stream behind an Image from
            // Image.FromStream to stay alive as long as the image.
            Image returnResult = null;
            if (!string.IsNullOrEmpty(base64))
            {
                try
                {
                    byte[] buf = Convert.FromBase64String(base64);
                    returnResult = Image.FromStream(new MemoryStream(buf));
                }
                catch (Exception ex)
                {
                    string temp = ex.Message;
                }
            }

            return returnResult;
        }
        #endregion

        #region 图片转Base64
        /// <summary>
        /// 图片转Base64
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="imageFormat"></param>
        /// <returns></returns>
        public static string ImageToBase64(string fileFullName, ImageFormat imageFormat)
        {
            // Loading into a Bitmap inside using releases the file lock held by the Bitmap once
            // the Base64 text is built, and the encoding itself goes through the Image overload. A
            // missing file, a null format or a load failure gives an empty string.
            string returnResult = string.Empty;
            if (!string.IsNullOrEmpty(fileFullName) && File.Exists(fileFullName) && imageFormat != null)
            {
                try
                {
                    using (var img = new Bitmap(fileFullName))
                    {
                        returnResult = ImageToBase64(img, imageFormat);
                    }
                }
                catch (Exception ex)
                {
                    string temp = ex.Message;
                }
            }

            return returnResult;
        }

        /// <summary>
        /// 图片转Base64
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageFormat"></param>
        /// <returns></returns>
        public static string ImageToBase64(Image image, ImageFormat imageFormat)
        {
            // Saves the image into a memory stream in imageFormat and returns the stream's bytes
            // as Base64. A null argument or a save failure gives an empty string.
            string returnResult = string.Empty;
            if (image != null && imageFormat != null)
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        image.Save(ms, imageFormat);
                        byte[] buf = ms.ToArray();
                        returnResult = Convert.ToBase64String(buf);
                    }
                }
                catch (Exception ex)
                {
                    string temp = ex.Message;
                }
            }

            return returnResult;
        }
        #endregion

        #region 按照高宽生成图片
        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">生成缩略图的方式GWT.H、W、CUT</param>    
        public static Image ImageToThumbnail(string originalImagePath, int width, int height, string mode)
        {
            // Sizes a new white-filled bitmap from width, height and mode, then draws the source
            // into it. "HW" stretches to exactly width × height. "W" keeps width and derives
            // height from the aspect ratio, and "H" does the reverse. "CUT" keeps the target size
            // and crops the source, centred, to the target's aspect ratio. Any other mode behaves
            // like "HW". Failures return null, and a returned image is the caller's to dispose.
            Image returnResult = null;
            try
            {
                Image originalImage = Image.FromFile(originalImagePath);
                int towidth = width;
                int toheight = height;
                int x = 0;
                int y = 0;
                int ow = originalImage.Width;
                int oh = originalImage.Height;
                switch (mode)
                {
                    case "HW"://指定高宽缩放（可能变形）            
                        break;
                    case "W"://指定宽，高按比例                    
                        // Integer arithmetic truncates: an 800 × 600 source with width 200 gives
                        // 600 * 200 / 800 = 150.
                        toheight = originalImage.Height * width / originalImage.Width;
                        break;
                    case "H"://指定高，宽按比例
                        towidth = originalImage.Width * height / originalImage.Height;
                        break;
                    case "CUT"://指定高宽裁减（不变形）                
                        // When the source is relatively wider than the target, the full height is
                        // kept and a centred strip is cut from the width. For an 800 × 600 source
                        // and a 200 × 200 target, ow = 600 * 200 / 200 = 600 and x = (800 - 600) /
                        // 2 = 100. Otherwise the full width is kept and the strip is centred
                        // vertically.
                        if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                        {
                            oh = originalImage.Height;
                            ow = originalImage.Height * towidth / toheight;
                            y = 0;
                            x = (originalImage.Width - ow) / 2;
                        }
                        else
                        {
                            ow = originalImage.Width;
                            oh = originalImage.Width * height / towidth;
                            x = 0;
                            y = (originalImage.Height - oh) / 2;
                        }
                        break;
                    default:
                        break;
                }

                Image bitmap = new Bitmap(towidth, toheight);
                Graphics g = Graphics.FromImage(bitmap);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(Color.FromArgb(255, 255, 255));
                // The source rectangle (x, y, ow, oh) is scaled into the whole target, so with
                // "CUT" only the cropped region appears.
                g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight),
                    new Rectangle(x, y, ow, oh),
                    GraphicsUnit.Pixel);

                returnResult = bitmap;

                g.Dispose();
                // Image.FromFile keeps the source file locked until this Dispose.
                originalImage.Dispose();
            }
            catch (System.Exception ex)
            {
                string temp = ex.Message;
            }

            return returnResult;
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="thumbnailPath">缩略图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">生成缩略图的方式GWT.H、W、CUT</param>       
        public static bool ImageToThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            // Sizes and draws exactly as the Image-returning overload does, but writes the result
            // to thumbnailPath. It returns true only when saving succeeds, and every failure,
            // including one before drawing, gives false.
            bool returnResult = false;
            try
            {
                Image originalImage = Image.FromFile(originalImagePath);
                int towidth = width;
                int toheight = height;
                int x = 0;
                int y = 0;
                int ow = originalImage.Width;
                int oh = originalImage.Height;
                switch (mode)
                {
                    case "HW"://指定高宽缩放（可能变形）            
                        break;
                    case "W"://指定宽，高按比例                    
                        toheight = originalImage.Height * width / originalImage.Width;
                        break;
                    case "H"://指定高，宽按比例
                        towidth = originalImage.Width * height / originalImage.Height;
                        break;
                    case "CUT"://指定高宽裁减（不变形）                
                        if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                        {
                            oh = originalImage.Height;
                            ow = originalImage.Height * towidth / toheight;
                            y = 0;
                            x = (originalImage.Width - ow) / 2;
                        }
                        else
                        {
                            ow = originalImage.Width;
                            oh = originalImage.Width * height / towidth;
                            x = 0;
                            y = (originalImage.Height - oh) / 2;
                        }
                        break;
                    default:
                        break;
                }

                Image bitmap = new Bitmap(towidth, toheight);
                Graphics g = Graphics.FromImage(bitmap);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(Color.FromArgb(255, 255, 255));
                g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight),
                    new Rectangle(x, y, ow, oh),
                    GraphicsUnit.Pixel);
                try
                {
                    // The folder of the path, with either separator, is created when missing. A
                    // path with no folder makes DirectoryInfo throw, which the inner catch turns
                    // into false.
                    string path = Path.GetDirectoryName(thumbnailPath);
                    DirectoryInfo di = new DirectoryInfo(path);
                    if (!di.Exists)
                    {
                        di.Create();
                    }

                    // An existing file at the target is deleted before saving, so the thumbnail
                    // replaces it.
                    if (File.Exists(thumbnailPath))
                    {
                        File.Delete(thumbnailPath);
                    }

                    bitmap.Save(thumbnailPath);
                    returnResult = true;
                }
                catch (System.Exception e)
                {
                    string temp = e.Message;
                }
                finally
                {
                    // Runs whether saving succeeded or failed, releasing the source file lock and
                    // the GDI+ objects.
                    originalImage.Dispose();
                    bitmap.Dispose();
                    g.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string temp = ex.Message;
            }

            return returnResult;
        }
        #endregion

        #region 按照高宽生成图片
        /// <summary>
        /// 按照高宽生成图片
        /// </summary>
        /// <param name="b">图片</param>
        /// <param name="destHeight">高度</param>
        /// <param name="destWidth">宽度</param>
        /// <returns></returns>
        public static Bitmap ImageResize(Bitmap b, int destHeight, int destWidth)
        {
            // Stretches the whole of b onto a destWidth × destHeight bitmap with a transparent
            // background and high-quality resampling, ignoring the aspect ratio. Note that the
            // parameters come height before width. b is not disposed, and the returned bitmap
            // belongs to the caller.
            int sourWidth = b.Width;
            int sourHeight = b.Height;

            Bitmap outBmp = new Bitmap(destWidth, destHeight);
            using (Graphics g = System.Drawing.Graphics.FromImage(outBmp))
            {
                g.Clear(Color.Transparent);

                // 设置画布的描绘质量
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                g.DrawImage(b, new Rectangle(0, 0, destWidth, destHeight), new Rectangle(0, 0, sourWidth, sourHeight), GraphicsUnit.Pixel);
            }

            return outBmp;
        }
        #endregion

        #region 通过URL读取图片
        /// <summary>
        /// 通过URL读取图片
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Image ImageFromUrl(string url)
        {
            // Downloads with a GET and a 2000 millisecond timeout and decodes the body as an
            // image. An empty URL, a timeout, an HTTP error or undecodable data gives null.
            Image returnResult = null;
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    // 创建网络请求
                    WebRequest request = WebRequest.Create(url);

                    // 设置网络请求超时时间
                    request.Timeout = 2000;

                    // 设置网络请求方式
                    request.Method = "GET";
                    var response = request.GetResponse();
                    if (response != null)
                    {
                        using (var stream = response.GetResponseStream())
                        {
                            if (stream != null)
                            {
                                // The image keeps reading its stream, so it gets a copy that
                                // outlives the response.
                                var buffer = new MemoryStream();
                                stream.CopyTo(buffer);
                                returnResult = Image.FromStream(buffer);
                            }
                        }

                        response.Close();
                    }
                }
                catch (Exception ex)
                {
                    string temp = ex.Message;
                }
            }

            return returnResult;
        }
        #endregion

        /// <summary>
        /// 格式化时间
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string DateTimeFormat(DateTime datetime, string format = "yyyy-MM-dd HH:mm:ss")
        {
            // format follows DateTime format strings. The default gives 24-hour text with seconds,
            // and culture-dependent parts use the current culture.
            return datetime.ToString(format);
        }

        /// <summary>
        /// 生成一个条形码
        /// </summary>
        /// <param name="type"></param>
        /// <param name="content"></param>
        /// <param name="contentAlignment"></param>
        /// <param name="showLabel"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="bgColor"></param>
        /// <param name="foreColor"></param>
        /// <param name="labFont"></param>
        /// <returns></returns>
        public static Image CreateBarCode(BarcodeLib.TYPE type, string content, AlignmentPositions contentAlignment, bool showLabel, int width, int height, Color bgColor, Color foreColor, Font labFont)
        {
            // Configures a BarcodeLib Barcode with the given size, colours, label font and
            // alignment. Encode(type, content) then renders it, and the image is read back from
            // BarcodeImage. Empty content returns null, and any exception thrown while encoding is
            // caught and also gives null.
            if (!string.IsNullOrEmpty(content))
            {
                try
                {
                    Barcode barcode = new Barcode
                    {
                        BarcodeImage = new Bitmap(width, height),
                        Height = height,
                        Width = width,
                        RawData = null,
                        StandardizedRawData = null,
                        IncludeLabel = showLabel,
                        Alignment = contentAlignment,
                        BackColor = bgColor,
                        ForeColor = foreColor,
                        Encoded_Value = content,
                        Encoding_Name = "",
                        LabelFont = labFont,
                        LabelPosition = LabelPositions.BOTTOMCENTER,
                        Text = "",
                        RotateFlipType = RotateFlipType.RotateNoneFlipNone,
                        BarWidth = 1
                    };

                    barcode.Encode(type, content);

                    return barcode.BarcodeImage;
                }
                catch (Exception ex)
                {
                    string temp = "错误信息：" + ex.Message;
                }
            }

            return null;
        }

        /// <summary>
        /// DateTimeToUnixTime
        /// </summary>
        /// <param name="dateTime">dateTime</param>
        /// <returns>结果</returns>
        public static int DateTimeToUnixTime(DateTime dateTime)
        {
            // ToUniversalTime runs first, so local and unspecified times are shifted to UTC. The
            // fixed tick offset is then subtracted and the difference divided by 10,000,000 ticks
            // per second, truncating any fraction of a second. The cast to int limits results to
            // the 32-bit range.
            return (int)((dateTime.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
        }

        /// <summary>
        /// DateTimeFromUnixTime
        /// </summary>
        /// <param name="time">time</param>
        /// <returns>结果</returns>
        public static DateTime DateTimeFromUnixTime(int time)
        {
            // Reverses DateTimeToUnixTime. The seconds are widened to long before multiplying by
            // 10,000,000 so the tick count cannot overflow int, and the UTC result is converted to
            // local time.
            return new DateTime(621355968000000000 + ((long)time * 10000000), DateTimeKind.Utc).ToLocalTime();
        }
    }
}
