/*
 * A SerializationBinder that ignores the assembly name recorded in serialized data and looks the
 * type name up in every assembly currently loaded in the AppDomain, returning the first match.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace BasicEditTemplate
{
    /// <summary>
    ///  用以在反序列化时的类型绑定至当前应用程序程序集。
    /// </summary>
    public class FindTypeBinder : SerializationBinder
    {
        /// <summary>
        /// 实现接口 SerializationBinder 的方法。
        /// 用以绑定序列化数据中的程序集类型时，使用当前应用程序的主域枚举已加载的程序集列表，找到指定的类型后将实际序列化类型替换为指定类型。
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly[] aryAssembly = AppDomain.CurrentDomain.GetAssemblies();

            if (aryAssembly != null)
            {
                foreach (Assembly ass in aryAssembly)
                {
                    Type typ = null;
                    try
                    {
                        // Assemblies are searched in the order GetAssemblies lists them, and an
                        // exception from one assembly is skipped so the search continues.
                        typ = ass.GetType(typeName);
                    }
                    catch
                    {
                        typ = null;
                    }

                    if (typ != null)
                    {
                        return typ;
                    }
                }
            }

            // Returning null leaves the formatter to its default type binding.
            return null;
        }
    }
}
