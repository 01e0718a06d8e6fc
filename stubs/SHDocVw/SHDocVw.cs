// Stand-in for SHDocVw, the COM type library of Internet Explorer's browser control, which is
// not on this machine. It declares only the interface and enumerations the editor uses; nothing
// implements IWebBrowser2 here, so WebBrowser.ActiveXInstance never casts to it.
namespace SHDocVw
{
    /// <summary>
    /// 浏览器控件接口
    /// </summary>
    public interface IWebBrowser2
    {
        void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut);
    }

    /// <summary>
    /// 浏览器命令
    /// </summary>
    public enum OLECMDID
    {
        OLECMDID_OPTICAL_ZOOM
    }

    /// <summary>
    /// 浏览器命令执行方式
    /// </summary>
    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DONTPROMPTUSER
    }
}
