namespace ZipPack
{
    /// <summary>
    /// 发布包压缩
    /// </summary>
    public interface IZipPack
    {
        /// <summary>
        /// 将目录 packPath 下的全部内容压缩为加密码的 zip 包
        /// </summary>
        /// <param name="packPath">要打包的目录</param>
        /// <param name="packName">包文件名；不带目录时放在 packPath 的上级目录中</param>
        /// <param name="password">解压密码，为空时不加密</param>
        void Pack(string packPath, string packName, string password);
    }
}
