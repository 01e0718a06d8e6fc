/*
 * Points the movie parameter of an embedded Flash object at a new file. InvalidFile stores the
 * element ID and a file URL and declares the two steps. InvalidFlashFile.ChangeFile looks up the
 * element by ID and checks that its classid attribute equals the fixed constant. It then asks
 * FindFileUrl for the matching PARAM child and sets that child's VALUE to the given path.
 */
using System;
using System.Windows.Forms;
using Elderel.Controls.Editor.Properties;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 处理在三版里面含有路径非法的文件
    /// </summary>
    abstract class InvalidFile
    {
        public virtual string ID
        {
            get;
            set;
        }

        public virtual string FileUrl
        {
            get;
            set;
        }

        public abstract void ChangeFile(HtmlDocument doc, string file);

        public abstract HtmlElement FindFileUrl(HtmlElement element);
    }

    class InvalidFlashFile : InvalidFile
    {
        private const string _ClassidName = "classid";
        private const string _Classid = @"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000";

        private const string _Param = "PARAM";
        private const string _Movie = "Movie";
        private const string _VALUE = "VALUE";
        /// <summary>
        /// 更改Flash 文件
        /// </summary>
        /// <param name="doc">文件节点</param>
        /// <param name="file">文件路径（绝对路径）</param>
        public override void ChangeFile(HtmlDocument doc, string file)
        {
            // Without an ID there is nothing to look up, so the document is left unchanged.
            if (string.IsNullOrEmpty(this.ID))
            {
                return;
            }
            HtmlElement cursor = doc.GetElementById(this.ID);
            // The classid must match the constant exactly, including case.
            if (cursor != null && cursor.GetAttribute(_ClassidName) == _Classid)
            {
                HtmlElement cursor1 = FindFileUrl(cursor.FirstChild);
                if (cursor1 != null)
                {
                    cursor1.SetAttribute(_VALUE, file);
                }
            }
        }

        /// <summary>
        /// 查找节点名为“Movie”的节点
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override HtmlElement FindFileUrl(HtmlElement element)
        {
            // Walks the sibling chain only, not into children, starting at the first child. The
            // name test ignores case, so Movie and movie both match, and one recursive call is
            // made per sibling passed.
            if (element == null)
            {
                return null;
            }
            if (element.Name != null && element.Name.ToLower() == "movie")
            {
                return element;
            }
            if (element.NextSibling != null)
            {
                return FindFileUrl(element.NextSibling);
            }
            return null;
        }
    }
}
