namespace Elderel.Controls.Editor
{
    partial class EditorForm
    {
        
    }
}
