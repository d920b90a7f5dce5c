/*
 * Extension methods that the library's classes call on dates, objects and digests.
 */
using System;
using System.Text;

namespace Common
{
    public static class Extensions
    {
        /// <summary>
        /// 默认文件名格式的时间
        /// </summary>
        public static string ToDefaultForm(this DateTime time)
        {
            return time.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 转为字符串，null 为空字符串
        /// </summary>
        public static string ToStr(this object value)
        {
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// 转为整数（如 ExecuteScalar 的结果）
        /// </summary>
        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// 字节数组转小写十六进制
        /// </summary>
        public static string ToSHA1String(this byte[] bytes)
        {
            return bytes.ToSHA1String(0, bytes.Length);
        }

        /// <summary>
        /// 第 start 到 end-1 个字节转小写十六进制
        /// </summary>
        public static string ToSHA1String(this byte[] bytes, int start, int end)
        {
            var sb = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
