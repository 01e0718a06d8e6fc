// Plain stand-in for Microsoft.Office.Interop.Excel. Excel is not on this machine: creating the
// application throws the COM error of an unregistered class, as it does on a machine without
// Office. Only the members OfficeConvert uses are here.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlHtml
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive
    }

    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            throw OfficeNotInstalled.Error("Excel");
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return null; }
        }

        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        Workbook Open(string filename, params object[] options);
        void Close();
    }

    public interface Workbook
    {
        void SaveAs(object filename, object fileFormat, object password, object writeProtect, object option,
            object backup, XlSaveAsAccessMode accessMode, params object[] options);
        void Close(object saveChanges, params object[] options);
    }
}
