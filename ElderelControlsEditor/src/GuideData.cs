/*
 * Creates a single instance lazily on the first GetInstance call and formats byte counts as B, KB
 * or MB text.
 */
using System;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 模板信息中的文件大小文字
    /// </summary>
    public class GuideData
    {
        private static GuideData _Instance = null;

        private GuideData()
        { }

        public static GuideData GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new GuideData();
            }
            return _Instance;
        }

        /// <summary>
        /// 字节数转为带单位的文字，保留一位小数，例如 500 → "500 B"，2048 → "2.0 KB"，3145728 → "3.0 MB"
        /// </summary>
        public string ChangeFilesLength(long length)
        {
            // Values below 1024, including zero and negatives, print as whole numbers, e.g. 1023 →
            // "1023 B".
            if (length < 1024)
            {
                return length + " B";
            }
            if (length < 1024 * 1024)
            {
                // Formatting "0.0" uses the current culture's decimal separator, e.g. 1536 → "1.5
                // KB" or "1,5 KB".
                return (length / 1024.0).ToString("0.0") + " KB";
            }
            // MB is the largest unit, so 5 GB (5368709120 bytes) prints as "5120.0 MB".
            return (length / 1024.0 / 1024.0).ToString("0.0") + " MB";
        }
    }
}
