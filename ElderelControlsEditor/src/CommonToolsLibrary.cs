/*
 * Static helpers that turn strings or integers into enum values with a fallback, and that cut a
 * directory prefix out of a path or join path parts.
 */
using System;
using System.IO;

namespace Elderel.Controls.Editor
{
    public static class CommonToolsLibrary
    {
        #region Method
        #region Enum
        /// <summary>
        /// string 转 Enum
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T ConvertToEnum<T>(string value, T defaultValue)
        {
            // IsDefined with a string matches member names exactly, so "text" does not match a
            // member named Text and the default is returned.
            if (Enum.IsDefined(typeof(T), value))
            {
                return (T)Enum.Parse(typeof(T), value);
            }
            return defaultValue;
        }
        /// <summary>
        /// 整数 转 Enum
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T ConvertToEnum<T>(int value, T defaultValue)
        {
            // A value that is not a declared member, such as 99, gives defaultValue.
            if (Enum.IsDefined(typeof(T), value))
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            return defaultValue;
        }
        #endregion

        #region Path
        /// <summary>
        /// 去除目录中的共同部分
        /// </summary>
        /// <param name="path"></param>
        /// <param name="move"></param>
        /// <returns></returns>
        public static string RemovePath(string path, string move)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(move))
            {
                return path;
            }
            // Cuts everything up to and including the first occurrence of move, wherever it
            // appears. Example: path C:\App\page\a.html with move C:\App gives \page\a.html,
            // keeping the leading backslash.
            if (path.IndexOf(move) >= 0)
            {
                return path.Substring(path.IndexOf(move) + move.Length);
            }
            else
            {
                return path;
            }
        }
        /// <summary>
        /// 组合文件路径
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string CombinePath(params string[] args)
        {
            // Folds the parts left to right through the two-argument overload; passing no parts
            // gives an empty string.
            if (args == null || args.Length < 1)
            {
                return "";
            }
            string prev = args[0];
            for (int i = 1; i < args.Length; i++)
            {
                prev = CombinePath(prev, args[i]);
            }
            return prev;
        }

        public static string CombinePath(string prev, string next)
        {
            if (prev == null) return next;
            if (next == null) return prev;
            // Path.Combine drops prev when next is rooted, so one leading backslash is removed:
            // C:\App plus \page\a.html gives C:\App\page\a.html. Null parts are passed over
            // instead of combined.
            if (next.StartsWith(@"\"))
            {
                next = next.Substring(1);
            }
            return Path.Combine(prev, next);
        }
        #endregion

        #endregion
    }
}
