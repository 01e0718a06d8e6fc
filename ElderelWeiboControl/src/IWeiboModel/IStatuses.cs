namespace Elderel.ControllerLibrary.WeiboControl.IWeiboModel
{
    /// <summary>
    /// 一组微博
    /// </summary>
    public interface IStatuses
    {
        /// <summary>
        /// 这组微博的XML，只有根元素，没有XML声明
        /// </summary>
        string XMLCommon { get; }
    }
}
