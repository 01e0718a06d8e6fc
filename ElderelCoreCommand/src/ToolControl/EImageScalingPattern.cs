namespace ToolControl
{
    /// <summary>
    /// 图片缩放方式
    /// </summary>
    public enum EImageScalingPattern
    {
        /// <summary>
        /// 宽与高
        /// </summary>
        HW,
        /// <summary>
        /// 以宽为缩放参考
        /// </summary>
        W,
        /// <summary>
        /// 以高为缩放参考
        /// </summary>
        H,
        /// <summary>
        /// 截取
        /// </summary>
        Cut,
        /// <summary>
        /// 拉帧(使用背景颜色)
        /// </summary>
        Filling,
        /// <summary>
        /// 缩略
        /// </summary>
        Digest,
        /// <summary>
        /// 按比例
        /// </summary>
        Proportional
    }
}
