namespace Elderel.Controller
{
    /// <summary>
    /// 特效时间方式
    /// </summary>
    public enum EffectTime
    {
        /// <summary>
        /// 按间隔切换
        /// </summary>
        Interval
    }
}
