// Stand-in for mshtml, the COM interop library of Internet Explorer's HTML engine, which is not
// on this machine and which no package registry serves. It declares, as plain C# interfaces,
// only the types and members the project's files use. Nothing here implements them: under Mono
// WebBrowser.Document is null and HtmlElement.DomElement never casts to these interfaces, so the
// code that works on the page through them is compiled and followed, not run.
using System.Collections;

namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLElementCollection all { get; }
        IHTMLElement body { get; }
        FramesCollection frames { get; }
        IHTMLSelectionObject selection { get; }
        string readyState { get; }
        string charset { get; set; }
        string designMode { get; set; }
        bool execCommand(string cmdID, bool showUI, object value);
        bool queryCommandSupported(string cmdID);
        bool queryCommandEnabled(string cmdID);
        bool queryCommandState(string cmdID);
        object queryCommandValue(string cmdID);
    }

    public interface HTMLDocument : IHTMLDocument2
    {
        IHTMLElement getElementById(string v);
        IHTMLElementCollection getElementsByTagName(string v);
    }

    /// <summary>
    /// This is an interface in this stub, whereas mshtml declares HTMLDocumentClass as a class, so
    /// it cannot be created with new here.
    /// </summary>
    public interface HTMLDocumentClass : HTMLDocument { }

    public interface DispHTMLDocument : HTMLDocument { }

    public interface IHTMLElement
    {
        string id { get; set; }
        string tagName { get; }
        IHTMLElement parentElement { get; }
        IHTMLStyle style { get; }
        object children { get; }
        string innerHTML { get; set; }
        string innerText { get; set; }
        string outerHTML { get; set; }
        int offsetLeft { get; }
        int offsetTop { get; }
        int offsetWidth { get; }
        int offsetHeight { get; }
        object getAttribute(string strAttributeName, int lFlags = 0);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
        bool removeAttribute(string strAttributeName, int lFlags = 1);
    }

    public interface IHTMLStyle
    {
        string position { get; set; }
        object top { get; set; }
        object left { get; set; }
        object width { get; set; }
        object height { get; set; }
        object zIndex { get; set; }
        object marginLeft { get; set; }
        object marginTop { get; set; }
        string border { get; set; }
        object color { get; set; }
        object backgroundColor { get; set; }
        string backgroundImage { get; set; }
        string fontFamily { get; set; }
        object fontSize { get; set; }
        string fontWeight { get; set; }
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
    }

    public interface IHTMLDOMNode
    {
        IHTMLDOMNode parentNode { get; }
        IHTMLDOMNode firstChild { get; }
        bool hasChildNodes();
        IHTMLDOMNode insertBefore(IHTMLDOMNode newChild, object refChild);
        IHTMLDOMNode removeChild(IHTMLDOMNode oldChild);
        IHTMLDOMNode removeNode(bool fDeep);
    }

    public interface IHTMLDOMAttribute { }

    public interface FramesCollection
    {
        int length { get; }
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
        object item(object name, object index);
        object tags(object tagName);
    }

    public interface HTMLElementCollection : IHTMLElementCollection { }

    public interface IHTMLSelectionObject
    {
        string type { get; }
        object createRange();
        void empty();
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
        IHTMLTxtRange duplicate();
        bool isEqual(IHTMLTxtRange range);
        int moveStart(string Unit, int Count);
        int moveEnd(string Unit, int Count);
        bool findText(string String, int count, int Flags);
        void scrollIntoView(bool fStart);
        void collapse(bool Start);
        void pasteHTML(string html);
        void select();
    }

    public interface IHTMLControlRange
    {
        int length { get; }
        IHTMLElement item(int index);
        void add(IHTMLControlElement item);
        void select();
    }

    public interface IHTMLElementRange { }

    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }

    public interface DispHTMLBody : IHTMLElement
    {
        string background { get; set; }
        object createControlRange();
    }

    public interface HTMLBody : DispHTMLBody, IHTMLBodyElement { }

    public interface IHTMLControlElement { }

    public interface IHTMLScriptElement
    {
        string text { get; set; }
    }

    public interface IHTMLWindow2
    {
        object execScript(string code, string language);
    }

    /// <summary>
    /// This is an interface in this stub, whereas mshtml declares HTMLImgClass as a class.
    /// </summary>
    public interface HTMLImgClass : IHTMLElement
    {
        string src { get; set; }
    }

    public interface HTMLImgElement : IHTMLElement, IHTMLDOMNode { }

    public interface HTMLSpanElement : IHTMLElement, IHTMLDOMNode { }

    public interface HTMLParaElement : IHTMLElement, IHTMLDOMNode { }

    public interface HTMLBRElement : IHTMLElement, IHTMLDOMNode { }

    public interface HTMLMarqueeElement : IHTMLElement, IHTMLDOMNode
    {
        string behavior { get; set; }
        string direction { get; set; }
        int scrollAmount { get; set; }
    }

    public interface HTMLFontElement : IHTMLElement, IHTMLDOMNode { }
}
