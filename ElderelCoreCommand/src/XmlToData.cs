/*
 * Parses an XML string into a DataSet with DataSet.ReadXml and offers two wrappers that return a
 * single table from the result. Null or empty input returns a null DataSet, so both table wrappers
 * then throw a NullReferenceException. Parse errors propagate to the caller after the readers are
 * closed.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Elderel.Core.Command
{
    public class XmlToData
    {
        /// <summary>
        /// XML的字符串转换为dataset
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataSet CXmlToDataSet(string xmlStr)
        {
            if (!string.IsNullOrEmpty(xmlStr))
            {
                StringReader stringReader = null;
                XmlTextReader xmlReader = null;
                try
                {
                    DataSet ds = new DataSet();
                    stringReader = new StringReader(xmlStr);
                    xmlReader = new XmlTextReader(stringReader);
                    // With no resolver, the reader does not fetch external entities or DTDs that
                    // the XML refers to.
                    xmlReader.XmlResolver = null;
                    ds.ReadXml(xmlReader);
                    return ds;
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Checking xmlReader also covers stringReader, which is always created before
                    // it.
                    if (xmlReader != null)
                    {
                        xmlReader.Close();
                        stringReader.Close();
                        stringReader.Dispose();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// XML的字符串转换为Datatable
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <param name="tableIndex">表索引</param>
        /// <returns></returns>
        public static DataTable CXmlToDatatTable(string xmlStr, int tableIndex)
        {
            DataSet _ds = CXmlToDataSet(xmlStr);
            // An index past the last parsed table makes the indexer throw
            // IndexOutOfRangeException.
            return _ds.Tables[tableIndex];
        }

        /// <summary>
        /// XML的字符串转换为Datatable
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataTable CXmlToDatatTable(string xmlStr)
        {
            DataSet _ds = CXmlToDataSet(xmlStr);
            // Returns the first table ReadXml inferred or read from a schema; XML that yields no
            // tables makes this indexer throw.
            return _ds.Tables[0];
        }
    }
}
