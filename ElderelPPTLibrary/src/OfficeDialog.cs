using Elderel.Controller;

namespace Elderel.PPTLibrary
{
    /// <summary>
    /// PPT 的 Office 文档对话框：与 Excel 的对话框是同一个，按 component.DocumentType 选取和转换 PowerPoint 文档
    /// </summary>
    public class OfficeDialog : Elderel.ExcelLibrary.OfficeDialog
    {
        public OfficeDialog(OfficeComponent component)
            : base(component)
        {
        }
    }
}
