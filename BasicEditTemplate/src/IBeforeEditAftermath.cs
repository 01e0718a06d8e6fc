namespace BasicEditTemplate
{
    /// <summary>
    /// 对图片进行改造前时，获取其前提操作的“之后”的处理操作
    /// </summary>
    public interface IBeforeEditAftermath
    {
        /// <summary>
        /// 编写对图片改造之后的操作
        /// </summary>
        /// <param name="targetPath">要编辑图片的目标路径</param>
        /// <param name="fileName">目标路径中已经存在于将编辑目标的原生相同的文件名</param>
        void Aftermath(string targetPath, string fileName);
    }
}
