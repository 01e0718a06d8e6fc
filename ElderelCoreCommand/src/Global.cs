/*
 * Provides a process-wide singleton that reads the configured UI culture from the application
 * settings and falls back to zh-CN on any failure. It also has a static helper that doubles single
 * quotes, so the other command classes can place values inside quoted SQL literals that they build
 * with string.Format.
 */
using System;
using System.Globalization;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 全局标量
    /// </summary>
    public class Global
    {

        #region 单例模式
        private static Global fInstance;
        public static Global Instance
        {
            get
            {
                return fInstance;
            }
        }

        /// <summary>
        /// The static constructor runs once before the type is first used, so Instance is already
        /// set when any caller reads it.
        /// </summary>
        static Global()
        {
            if (fInstance == null)
            {
                fInstance = new Global();
            }
        }
        #endregion

        #region 系统设置

        /// <summary>
        /// 获取语言 zh-CN zh-CHT en-US en-UK
        /// </summary>
        /// <returns></returns>
        public CultureInfo GetLanguage()
        {
            try
            {
                // A missing setting or an unknown culture name makes this block throw, which sends
                // control to the zh-CN fallback below.
                string _localLanguage = AppSetUtility.Instance().GetValue("Language");
                CultureInfo _cultureInfo = new CultureInfo(_localLanguage);
                return _cultureInfo;
            }
            catch
            {
                CultureInfo _cultureInfo = new CultureInfo("zh-CN");
                return _cultureInfo;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        internal static string EscapeSql(string value)
        {
            // Example: O'Brien becomes O''Brien, which SQL reads back as the original text; a null
            // value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

    }
}
