/*
 * Static helpers that load XmlDocument instances from a string or a file and query or remove nodes
 * with XPath. The loaders return null instead of throwing on blank input, a missing file or
 * malformed XML, so callers must check for null. SelectDoc and SelectsDoc first evaluate the XPath
 * against the document. If that finds nothing, they retry it relative to the root element, so
 * paths written with or without the root's name both work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SlippageWeiboEditTemplate
{
    public static class XMLTool
    {
        /// <summary>
        /// 读取XML字符串
        /// </summary>
        /// <param name="xml">XML内容</param>
        public static XmlDocument CreateXMLDocumentByXML(string xml)
        {
            // Null, empty or whitespace-only input returns null before any parsing.
            if (string.IsNullOrEmpty(xml) ||
                string.IsNullOrEmpty(xml.Trim()))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            // Any exception from parsing is swallowed and reported as a null result.
            try
            {
                doc.LoadXml(xml);
            }
            catch
            {
                doc = null;
            }
            return doc;
        }

        /// <summary>
        /// 读取XML文件
        /// </summary>
        /// <param name="path">XML物理路径</param>
        public static XmlDocument CreateXMLDocumentByPath(string path)
        {
            if (string.IsNullOrEmpty(path) ||
                string.IsNullOrEmpty(path.Trim()))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                // A missing file also yields null; read or parse errors are caught the same way.
                if (File.Exists(path))
                {
                    doc.Load(path);
                }
                else
                {
                    doc = null;
                }
            }
            catch
            {
                doc = null;
            }
            return doc;
        }

        /// <summary>
        /// 根据标签，获取值
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <param name="element">标签</param>
        public static string XMLNodeValue(XmlNode node, string element)
        {
            // InnerXml keeps child markup, so for <a><b>1</b></a> asking for "a" returns
            // "<b>1</b>"; a missing element gives string.Empty.
            XmlNode temp = node.SelectSingleNode(element);
            return temp == null ? string.Empty : temp.InnerXml;
        }

        /// <summary>
        /// 删除相应的节点
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <param name="xpath">要删除节点的集合位置</param>
        public static void XMLRemoveNode(ref XmlNode node, string xpath)
        {
            XmlNodeList ns = node.SelectNodes(xpath);
            // Matches are copied into a list first so that removing nodes does not change the node
            // list while it is being walked.
            List<XmlNode> removes = new List<XmlNode>();
            foreach (XmlNode n in ns)
            {
                removes.Add(n);
            }
            foreach (XmlNode n in removes)
            {
                // Each match is removed from its own parent, so deeper matches are removed too.
                n.ParentNode.RemoveChild(n);
            }
        }

        /// <summary>
        /// 根据标签，获取标签块
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <param name="element">标签</param>
        public static string XMLNodeString(XmlNode node, string element)
        {
            XmlNode temp = node.SelectSingleNode(element);
            // OuterXml includes the element's own start and end tags, unlike XMLNodeValue.
            return temp == null ? string.Empty : temp.OuterXml;
        }

        /// <summary>
        /// 删除针对该节点
        /// </summary>
        /// <param name="node"></param>
        public static void RemoveNode(XmlNode node)
        {
            // A null node is ignored; a node with no parent is removed from its owning document
            // instead.
            if (node == null)
            {
                return;
            }
            if (node.ParentNode != null)
            {
                node.ParentNode.RemoveChild(node);
            }
            else
            {
                node.OwnerDocument.RemoveChild(node);
            }
        }

        /// <summary>
        /// 根据xml文档、xpath路径获取指定的节点
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="xpath">xpath路径，可为null, 假如为null则返回跟节点</param>
        /// <returns>返回符合xpath相应的节点</returns>
        /// <example>
        ///     用例：SelectDoc(myXmlDocument, @"root/user[@name='test']")
        ///         1、当根节点为root的情况，会最优先root节点，该语句存在开发经验和配置定义的问题
        ///         2、当根节点不是root的情况，需要去掉root/找到结果  user[@name='test']
        /// </example>
        public static XmlNode SelectDoc(XmlDocument doc, string xpath)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }
            // A null or empty xpath returns the root element.
            if (string.IsNullOrEmpty(xpath))
            {
                return doc.DocumentElement;
            }

            XmlNode xn = null;
            // Example: with root <config> and xpath "user", the document-level query finds
            // nothing, since the document's only element child is config, so the retry from config
            // finds user.
            xn = doc.SelectSingleNode(xpath);
            if (xn == null)
            {
                xn = doc.DocumentElement.SelectSingleNode(xpath);
            }
           return xn;
        }
        /// <summary>
        /// 根据xml文档、xpath路径获取指定的节点集合
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="xpath">xpath路径，可为null, 假如为null则返回文档的子节点集合</param>
        /// <returns>返回符合xpath相应的节点集合</returns>
        /// <example>
        ///     用例：SelectsDoc(myXmlDocument, @"root/user[@name='test']")
        ///         1、当根节点为root的情况，会最优先root节点，该语句存在开发经验和配置定义的问题
        ///         2、当根节点不是root的情况，需要去掉root/找到结果  user[@name='test']
        /// </example>
        public static XmlNodeList SelectsDoc(XmlDocument doc, string xpath)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }
            if (string.IsNullOrEmpty(xpath))
            {
                // Without an xpath this returns the document's own children, which can include the
                // declaration and comments as well as the root element.
                return doc.ChildNodes;
            }
            XmlNode xn = null;
            xn = SelectDoc(doc, xpath);
            XmlNodeList xns = null;
            xns = doc.SelectNodes(xpath);
            // The SelectDoc result serves only as a probe: the retry from the root runs when the
            // document-level list is empty but SelectDoc found a match. If nothing matches either
            // way, the empty document-level list is returned.
            if (xns == null || (xn != null && xns.Count<1))
            {
                xns = doc.DocumentElement.SelectNodes(xpath);
            }
            return xns;
        }
    }
}
