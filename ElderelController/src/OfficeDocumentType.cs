/*
 * Alias names share a value, so WORD equals Word and PPT equals PowerPoint.
 */
namespace Elderel.Controller
{
    /// <summary>
    /// Office文档类型。同一类型的两个名称取同一个值
    /// </summary>
    public enum OfficeDocumentType
    {
        Word = 0,
        WORD = Word,
        Excel = 1,
        PowerPoint = 2,
        PPT = PowerPoint
    }
}
