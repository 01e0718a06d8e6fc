/*
 * Static helpers: recursive folder deletion, a background setter that needs the sender to be a
 * Button (otherwise the cast throws), and two user32 imports.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace UpdateLibrary
{
    public static class Util
    {
        /// <summary>
        /// 删除文件夹及其中的全部文件
        /// </summary>
        public static void DeleteFolderAndFiles(String path)
        {
            // Recursive delete; it throws DirectoryNotFoundException when path is absent and
            // IOException or UnauthorizedAccessException when an entry can't be removed.
            Directory.Delete(path, true);
        }

        /// <summary>
        /// 设置按钮的背景图片
        /// </summary>
        public static void SetButtonBackImage(object sender, Image image)
        {
            ((Button)sender).BackgroundImage = image;
        }

        //拖动无边框窗体
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int wMsg, int wParam, int lParam);
    }
}
