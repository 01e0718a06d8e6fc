namespace Elderel.ControllerLibrary.WeiboControl.IWeiboModel
{
    /// <summary>
    /// 接收微博API结果的控件
    /// </summary>
    public interface IBindControl
    {
        /// <summary>
        /// 传递到WeiboAPI的参数，如 count=3
        /// </summary>
        string Param { get; set; }

        /// <summary>
        /// 绑定API返回的结果
        /// </summary>
        void BindInfo<T>(T o);
    }
}
