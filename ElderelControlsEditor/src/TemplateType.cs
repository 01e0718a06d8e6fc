/*
 * Template kinds for a scene; HTML is 0, the default.
 */
namespace Elderel.Controls.Editor
{
    public enum TemplateType
    {
        HTML,
        IMAGE
    }
}
