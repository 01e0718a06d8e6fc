/*
 * Makes a string usable as a file name by replacing each listed character with '%' and its
 * character code in hex; for example ':' becomes "%3A".
 */
using System;

namespace Elderel.ControllerLibrary.WeiboCollect
{
    public class CharFilter
    {
        /// <summary>
        /// 将非法的文件系统字符转化为'%' + ASCII的字符串
        /// </summary>
        public static string FileName(string name)
        {
            string filters = @"\/:*?""<>|：？”";
            foreach (var item in filters)
            {
                name = name.Replace(item.ToString(), '%' + string.Format("{0:X2}", (int)item));
            }
            return name;
        }
    }
}
