/*
 * Zips a folder's whole tree with SharpZipLib's FastZip into a file placed beside that folder.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ZipPack
{
    /// <summary>
    /// 用 SharpZipLib 生成 zip 发布包
    /// </summary>
    public class ZipPackRes : IZipPack
    {
        public void Pack(string packPath, string packName, string password)
        {
            // Trimming turns "out/pack/" into "out/pack", so the parent taken next is "out".
            string folder = Path.GetFullPath(packPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A rooted packName replaces that parent in Path.Combine.
            string zipFile = Path.Combine(Path.GetDirectoryName(folder), packName);
            FastZip zip = new FastZip();
            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            zip.CreateZip(zipFile, folder, true, null);
        }
    }
}
