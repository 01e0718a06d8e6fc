namespace Elderel.Controller
{
    /// <summary>
    /// 右键菜单显示判断：选中元素的ID含有 IDTag 时显示修改菜单
    /// </summary>
    public interface IMenuShowing
    {
        /// <summary>
        /// 标识前缀
        /// </summary>
        string IDTag { get; }
    }
}
