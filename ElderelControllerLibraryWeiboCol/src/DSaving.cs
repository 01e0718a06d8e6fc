namespace Elderel.ControllerLibrary.WeiboCollect
{
    /// <summary>
    /// 定义采集后的保存的代理
    /// </summary>
    public delegate void DSaving(params object[] param);
}
