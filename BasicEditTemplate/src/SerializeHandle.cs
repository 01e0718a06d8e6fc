/*
 * Static helpers that write an object to a stream and read it back with the binary, SOAP or XML
 * formatters. The Serialize methods let exceptions propagate, while each Deserialize method
 * catches everything and returns null, so callers must treat null as failure. The static
 * constructor hooks AssemblyResolve so that a failed assembly lookup can be answered with an
 * already loaded assembly whose full name matches.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;

namespace BasicEditTemplate
{
    /// <summary>
    ///   对一个对象分别按照二进制、XML格式分别序列化和反序列化的方法。
    /// </summary>
    public class SerializeHandle
    {
        /// <summary>
        /// 静态构造函数，添加当前应用程序域的“解析程序集事件”（AssemblyResolve Event）。
        /// </summary>
        static SerializeHandle()
        {
            // A static constructor runs before any static member is first used, so the handler is
            // in place before any serialization call here.
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// 当前应用程序域中处理“解析程序集事件”的回调方法。
        /// </summary>
        /// <param name="sender">触发事件的源。</param>
        /// <param name="args">触发事件的参数。</param>
        /// <returns>返回一个已加载或加载失败的程序集类。</returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly[] aryAssembly = AppDomain.CurrentDomain.GetAssemblies();

            if (aryAssembly != null)
            {
                foreach (Assembly ass in aryAssembly)
                {
                    // Only an exact match of the full display name counts, so a request for a
                    // different version of a loaded assembly gets null from this handler.
                    if (ass.FullName == args.Name)
                    {
                        return ass;
                    }
                }
            }
            return null;
        }

        #region Binary格式

        /// <summary>
        /// 使用“二进制”格式序列化一个对象到指定流。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <param name="obj">要序列化的对象。</param>
        public static void BinarySerialize(Stream stream, object obj)
        {
            // A new formatter is created on each call with no binder set, so type lookup uses the
            // default binding.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, obj);
        }

        /// <summary>
        /// 从指定的流中使用“二进制”格式反序列化一个对象。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <returns>返回一个反序列化的对象。</returns>
        public static object BinaryDeserialize(Stream stream)
        {
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                // Reads from the stream's current position, so a caller reusing a stream it has
                // just written must rewind it first.
                return bf.Deserialize(stream);
            }
            catch
            {
                // Any failure, such as a truncated or unreadable stream, comes back as null.
                return null;
            }
        }

        #endregion

        #region Soap格式

        /// <summary>
        /// 使用“Soap”格式序列化一个对象到指定流。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <param name="obj">要序列化的对象。</param>
        public static void SoapSerialize(Stream stream, object obj)
        {
            // As with BinarySerialize, formatter exceptions propagate to the caller.
            SoapFormatter sf = new SoapFormatter();
            sf.Serialize(stream, obj);
        }

        /// <summary>
        /// 从指定的流中使用“Soap”格式反序列化一个对象。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <returns>返回一个反序列化的对象。</returns>
        public static object SoapDeserialize(Stream stream)
        {
            SoapFormatter sf = new SoapFormatter();
            try
            {
                return sf.Deserialize(stream);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Xml格式

        /// <summary>
        /// 使用“XML”格式序列化一个对象到指定流。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <param name="type">要序列化的对象类型。</param>
        /// <param name="obj">要序列化的对象。</param>
        public static void XmlSerialize(Stream stream, Type type, object obj)
        {
            // obj must be compatible with type; exceptions from XmlSerializer, such as an
            // unsupported type, propagate to the caller.
            XmlSerializer sf = new XmlSerializer(type);
            sf.Serialize(stream, obj);
        }

        /// <summary>
        /// 从指定的流中使用“XML”格式反序列化一个对象。
        /// </summary>
        /// <param name="stream">指定的流。</param>
        /// <param name="type">要反序列化的对象类型。</param>
        /// <returns>返回一个反序列化的对象。</returns>
        public static object XmlDeserialize(Stream stream, Type type)
        {
            // The result is returned as object, so the caller has to cast it to type; malformed
            // XML is swallowed and comes back as null.
            XmlSerializer sf = new XmlSerializer(type);
            try
            {
                return sf.Deserialize(stream);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
