// Plain stand-in for Microsoft.Office.Interop.PowerPoint. PowerPoint is not on this machine:
// creating the application throws the COM error of an unregistered class, as it does on a
// machine without Office. Only the members OfficeConvert uses are here.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout
    {
        ppLayoutBlank
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsHTML
    }

    public interface Application
    {
        Presentations Presentations { get; }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            throw OfficeNotInstalled.Error("PowerPoint");
        }

        public Presentations Presentations
        {
            get { return null; }
        }
    }

    public interface Presentations
    {
        Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow);
    }

    public interface Presentation
    {
        Slides Slides { get; }
        void SaveAs(string fileName, PpSaveAsFileType fileType, MsoTriState option);
        void Close();
    }

    public interface Slides
    {
        int Count { get; }
        Slide Add(int index, PpSlideLayout layout);
    }

    public interface _Slide
    {
        Shapes Shapes { get; }
    }

    public interface Slide : _Slide
    {
    }

    public interface Shapes
    {
        Shape AddTextEffect(MsoPresetTextEffect effect, string text, string fontName, float fontSize,
            MsoTriState bold, MsoTriState italic, float left, float top);
    }

    public interface Shape
    {
    }
}
