/*
 * Parses the API response as XML and keeps only the root element's markup, so XMLCommon has no
 * declaration; input that is not XML throws in the constructor.
 */
namespace Elderel.ControllerLibrary.WeiboControl.SinaWeibo.ISinaModel
{
    using System.Xml;
    using Elderel.ControllerLibrary.WeiboControl.IWeiboModel;

    /// <summary>
    /// 新浪微博API返回的一组微博（statuses）
    /// </summary>
    public class SinaStatuses : IStatuses
    {
        public SinaStatuses(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // Keeps references inside the XML from being fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XMLCommon = doc.DocumentElement.OuterXml;
        }

        public string XMLCommon { get; private set; }
    }
}
