namespace Elderel.Controller
{
    /// <summary>
    /// 组件过滤选择器：编辑器按配置的过滤列表筛选组件时使用的集合
    /// </summary>
    public interface IFliterSelector
    {
    }
}
