namespace Elderel.Controller
{
    /// <summary>
    /// 切换特效类型
    /// </summary>
    public enum ESchemeEffectType
    {
        /// <summary>
        /// 淡入
        /// </summary>
        FadeIn
    }
}
