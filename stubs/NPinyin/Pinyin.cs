/*
 * Stand-in for the NPinyin library (not served by NuGet here): Pinyin.GetInitials, the upper-case
 * pinyin initial of each level-1 GB2312 Chinese character, found from its code; other characters
 * are kept as they are.
 */
using System.Text;

namespace NPinyin
{
    public static class Pinyin
    {
        // First GB2312 code (high byte * 256 + low byte) of each initial, in the order of Initials.
        private static readonly int[] Starts = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481 };
        private const string Initials = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private const int End = 55289;

        public static string GetInitials(string text)
        {
            var gb = Encoding.GetEncoding(936);
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                byte[] bytes = gb.GetBytes(c.ToString());
                int code = bytes.Length == 2 ? bytes[0] * 256 + bytes[1] : 0;
                char initial = c;
                for (int i = Starts.Length - 1; i >= 0 && code >= Starts[0] && code <= End; i--)
                {
                    if (code >= Starts[i]) { initial = Initials[i]; break; }
                }
                sb.Append(initial);
            }
            return sb.ToString();
        }
    }
}
