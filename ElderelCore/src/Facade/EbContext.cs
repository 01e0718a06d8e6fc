/*
 * Builds a connection string for data\DataBase.db3 under the application base directory.
 */
using System;

namespace Elderel.Core.Facade
{
    /// <summary>
    /// 应用程序级别的静态变量
    /// </summary>
    public static class EbContext
    {
        public static string ConnStr = "data source=" + AppDomain.CurrentDomain.BaseDirectory + "data" + "\\DataBase.db3";
    }
}
