namespace Elderel.Controller
{
    /// <summary>
    /// 编辑器组件：对话框与控制器之间传递的组件设置
    /// </summary>
    public interface IEditorComponent
    {
    }
}
