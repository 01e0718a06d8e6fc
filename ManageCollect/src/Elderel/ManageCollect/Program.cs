/*
 * Entry point: sets up visual styles, prepares the database before any form opens, then runs
 * ManageCollectMain as the main window until it closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Elderel.SqliteData;

namespace Elderel.ManageCollect
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 数据库在上一级的 data 目录；没有时按发布的表结构创建
            SqliteAccessBlock.CreateDatabase(Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName, "data"));
            Application.Run(new ManageCollectMain());
        }
    }
}
