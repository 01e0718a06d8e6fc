// Plain stand-in for the Office shared interop assembly (office.dll, Microsoft.Office.Core).
// Office is not on this machine; only the members OfficeConvert uses are here.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue,
        msoFalse
    }

    public enum MsoPresetTextEffect
    {
        msoTextEffect27
    }

    public enum MsoEncoding
    {
        msoEncodingUTF8
    }

    /// <summary>
    /// What creating an Office application object gives on a machine without Office.
    /// </summary>
    public static class OfficeNotInstalled
    {
        public static System.Runtime.InteropServices.COMException Error(string application)
        {
            // REGDB_E_CLASSNOTREG: the COM class of the application is not registered.
            return new System.Runtime.InteropServices.COMException(application + " is not installed on this machine.", unchecked((int)0x80040154));
        }
    }
}
