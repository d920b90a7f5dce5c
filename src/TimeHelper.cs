/*
 * Computes dates relative to the current local time: a day offset, and the first or last day of a
 * month or year shifted by count months or years. Month and year results fall at midnight.
 */
using System;

namespace Common
{
    public class TimeHelper
    {
        /// <summary>
        /// 获取前后日期
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime GetDateByDays(int count = 0)
        {
            // Keeps the current time of day; a negative count goes back in time.
            return DateTime.Now.AddDays(count);
        }

        /// <summary>
        /// 获取当前月的开始
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime GetMonthStart(int count = 0)
        {
            // Starting from the first of the month means AddMonths never has to clamp the day,
            // whatever count is.
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(count);
        }

        /// <summary>
        /// 获取当月的结束时间
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime GetMonthEnd(int count = 0)
        {
            // Adds one month plus count to the first of the month, then steps back one day onto
            // the last day of the target month. For February with count 0, the first of March
            // minus one day gives the 28th, or the 29th in a leap year.
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1 + count).AddDays(-1);
        }

        /// <summary>
        /// 获取年份的开始
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime GetYearStart(int count = 0)
        {
            return new DateTime(DateTime.Now.Year, 1, 1).AddYears(count);
        }

        /// <summary>
        /// 获取年份的结束
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime GetYearEnd(int count = 0)
        {
            // Takes the last day of the current year, then shifts it by count years; that day
            // exists in every year, so AddYears never clamps here.
            return new DateTime(DateTime.Now.Year + 1, 1, 1).AddDays(-1).AddYears(count);
        }
    }
}
