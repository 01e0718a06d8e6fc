/*
 * Joins any number of path parts with Path.Combine, skipping null parts. It works from the right,
 * so the last part is combined first and each earlier part is put in front of the result.
 */
using System.IO;

namespace EBUploadCommon.Usual
{
    /// <summary>
    /// Path.Combine 的简单调用方法
    /// </summary>
    public class FilePathCombine
    {

        /// <summary>
        /// Path.Combine 的简单调用方法
        /// </summary>
        /// <param name="paras">字符串</param>
        /// <returns></returns>
        public static string Combine(params string[] paras)
        {
            // A null array or no arguments give an empty string.
            if (paras == null || paras.Length < 1) return string.Empty;

            return InnerCombine(paras, 0);
        }

        /// <summary>
        /// 递归调用 Path.Combine
        /// </summary>
        /// <param name="paras">字符串</param>
        /// <param name="i">开始索引</param>
        /// <returns></returns>
        private static string InnerCombine(string[] paras, int i)
        {
            if (i >= paras.Length) return string.Empty;

            // The last element is returned as is, or as empty if null, so a trailing null adds no
            // separator: Combine("a", null) gives "a".
            if (i == paras.Length - 1)
            {
                if (paras[i] != null)
                {
                    return paras[i];
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                if (paras[i] != null)
                {
                    // Path.Combine drops everything before a rooted second argument, so a rooted
                    // later part discards the parts in front of it.
                    return Path.Combine(paras[i], InnerCombine(paras, i + 1));
                }
                else
                {
                    // Null parts in the middle are skipped.
                    return InnerCombine(paras, i + 1);
                }
            }
        }
    }
}
