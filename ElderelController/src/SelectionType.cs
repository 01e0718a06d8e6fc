/*
 * Document selection kinds, valued None 0, Text 1 and Control 2.
 */
namespace Elderel.Controller
{
    /// <summary>
    /// 文档选择类型
    /// </summary>
    public enum SelectionType
    {
        None,
        Text,
        Control
    }
}
