// Plain stand-in for Microsoft.Office.Interop.Word. Word is not on this machine: creating the
// application throws the COM error of an unregistered class, as it does on a machine without
// Office. Only the members OfficeConvert uses are here.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatHTML
    }

    public class ApplicationClass
    {
        public ApplicationClass()
        {
            throw OfficeNotInstalled.Error("Word");
        }

        public Documents Documents
        {
            get { return null; }
        }
    }

    public interface Documents
    {
    }

    public interface Document
    {
        MsoEncoding SaveEncoding { get; set; }
    }
}
