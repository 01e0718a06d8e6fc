namespace Elderel.Controller
{
    /// <summary>
    /// 字号，XXSmall 到 XXLarge 对应HTML字号1到7
    /// </summary>
    public enum FontSize
    {
        Normal,
        XXSmall,
        XSmall,
        Small,
        Medium,
        Large,
        XLarge,
        XXLarge
    }
}
