namespace Elderel._3DImage
{
    /// <summary>
    /// Values are fixed at 0, 1 and 2, so casts from stored integers stay valid.
    /// </summary>
    public enum flashType
    {
        /// <summary>
        /// 城墙
        /// </summary>
        Qiang=0,
        /// <summary>
        /// 金字塔
        /// </summary>
        JinZiTa = 1,
        /// <summary>
        /// 地球
        /// </summary>
        DiQiu = 2 
    }
}
