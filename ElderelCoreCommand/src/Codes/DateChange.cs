/*
 * Formats and normalizes DateTime values with the "yyyy-MM-dd HH:mm:ss" pattern, the text form the
 * record tables store.
 */
using System;

namespace Elderel.Core.Command.Codes
{
    public static class DateChange
    {
        /// <summary>
        /// 转换日期格式
        /// </summary>
        /// <param name="date">日期</param>
        /// <returns>转换后的日期</returns>
        public static string GetDate(DateTime date)
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss}", date);
        }

        /// <summary>
        /// 转换日期格式
        /// </summary>
        /// <param name="date">日期</param>
        /// <returns>转换后的日期</returns>
        public static DateTime GetDateTime(DateTime date)
        {
            // The round trip through text drops fractions of a second, so 10:15:30.750 becomes
            // 10:15:30, and the result is parsed with the current culture.
            return DateTime.Parse( date.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
