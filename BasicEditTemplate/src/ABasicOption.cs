/*
 * Defines the abstract contract that each pluggable image-editing option implements, plus shared
 * helpers that save and load the option's configuration object as a binary file. Subclasses supply
 * their configuration through GetConfig and accept a loaded one through SetConfig. SerializeConfig
 * and DeserializeConfig wrap these two methods with directory creation, SerializeHandle's binary
 * formatter and file I/O. They turn failures in directory creation, serialization and file access
 * into a false return instead of an exception. BasicOptionAssemblyManager creates the instances
 * and calls Effective on each one before handing it out.
 */
using System.IO;

namespace BasicEditTemplate
{
    /// <summary>
    /// 一个基础选项的抽象类
    /// </summary>
    public abstract class ABasicOption
    {
        /// <summary>
        /// 获取本选项的类型描述
        /// </summary>
        public abstract string Type { get; }

        /// <summary>
        /// 获取本选项是否需要对底层的源图片打上标记。
        /// </summary>
        public abstract bool Earmark { get; }

        /// <summary>
        /// 获取本选项是否需要进行编辑配置。
        /// </summary>
        public abstract bool NeedEditConfig { get; }

        /// <summary>
        /// 使当前基础选项有效
        /// </summary>
        public abstract void Effective();

        /// <summary>
        /// 此选项期望源图片的尺寸完整性
        /// </summary>
        /// <param name="sourcePath">源图片路径</param>
        /// <returns>如果源图片尺寸完整符合，则返回 true，否则返回 false。</returns>
        public abstract bool Integrality(string sourcePath);
        
        /// <summary>
        /// 进行改造前的操作
        /// </summary>
        /// <param name="sourcePath">源图片的路径</param>
        /// <param name="premiss">申请一些基本改造操作的对象，如果返回 null，则认为改造失败</param>
        /// <returns>返回临时制作的图片文件名，如果为 null，则认为改造后的图片不需要被添加到玩家包</returns>
        public abstract string BeforeEdit(string sourcePath, IBeforeEditPremiss premiss);
        
        /// <summary>
        /// 改造完毕后的操作
        /// </summary>
        /// <param name="sourcePath">源图片的路径</param>
        /// <param name="targetPath">添加新图片的壳路径</param>
        /// <param name="fileName">原生重复的文件名</param>
        public abstract void BeforeBale(string sourcePath, string targetPath, string fileName);

        /// <summary>
        /// 创建介入文件的内容
        /// </summary>
        /// <param name="sourcePath">源图片的路径</param>
        /// <param name="targetPath">添加新图片的壳路径</param>
        /// <returns>返回创建后的图片文件路径</returns>
        public abstract string CreateIntercalaryContent(string sourcePath, string targetPath);

        /// <summary>
        /// 进行编辑配置
        /// </summary>
        public abstract bool EditConfig();

        /// <summary>
        /// 保存当前配置
        /// </summary>
        public abstract void SaveConfig();

        #region 基础

        /// <summary>
        /// 获取选项配置对象
        /// </summary>
        /// <returns>返回一个选项配置对象</returns>
        protected abstract object GetConfig();
        /// <summary>
        /// 为当前的配置设置一个配置对象
        /// </summary>
        /// <param name="config">配置对象</param>
        /// <returns>是否设置成功</returns>
        protected abstract bool SetConfig(object config);

        /// <summary>
        /// 初始化所有额外参数
        /// </summary>
        /// <param name="args">任意长度的额外参数</param>
        public virtual void InitializeParameter(params object[] args)
        {
        }

        /// <summary>
        /// 序列化并且保存配置
        /// </summary>
        /// <param name="path">序列化的目标路径</param>
        protected virtual bool SerializeConfig(string path)
        {
            // suc records whether the target directory is usable, and serialization is attempted
            // only when it is.
            bool suc = true;
            // 保证默认的目录已经存在
            string dir = Path.GetDirectoryName(path);
            // Creating the folder first lets File.WriteAllBytes succeed for a path whose directory
            // does not exist yet; if creation throws, the method skips straight to returning
            // false.
            if (!Directory.Exists(dir))
            {
                try { Directory.CreateDirectory(dir); }
                catch { suc = false; }
            }
            // 保证正常
            if (suc)
            {
                // 获取要序列的对象
                object obj = GetConfig();
                // A null configuration counts as success: nothing is written, true is returned,
                // and any existing file at path is left untouched.
                if (obj != null)
                {
                    byte[] ary = null;
                    // Serializing into memory first means a formatter exception leaves the file on
                    // disk unchanged, because only a complete byte array ever reaches the file.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        try
                        {
                            SerializeHandle.BinarySerialize(ms, obj);
                            ary = ms.ToArray();
                        }
                        catch
                        {
                            ary = null;
                        }
                    }
                    // ary stays null when serialization threw, and the method then falls through
                    // to return false.
                    if (ary != null)
                    {
                        try
                        {
                            // WriteAllBytes replaces any existing file, and an I/O exception is
                            // swallowed so that the method returns false.
                            File.WriteAllBytes(path, ary);
                            return true;
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            // Reached when the directory could not be created, serialization failed, or writing
            // the file threw.
            return false;
        }
        /// <summary>
        /// 反序列化并且加载配置
        /// </summary>
        /// <param name="path">反序列化的目标路径</param>
        protected virtual bool DeserializeConfig(string path)
        {
            bool suc = true;
            // 保证默认的目录已经存在
            string dir = Path.GetDirectoryName(path);
            // The directory is created here too, so a first load leaves the folder behind even
            // though no file exists yet and false is returned.
            if (!Directory.Exists(dir))
            {
                try { Directory.CreateDirectory(dir); }
                catch { suc = false; }
            }
            // 保证正常并且文件存在
            if (suc && File.Exists(path))
            {
                // 读取字节
                byte[] ary = null;
                // Reading the whole file up front gives the formatter a memory stream positioned
                // at its start.
                try { ary = File.ReadAllBytes(path); }
                catch { ary = null; }
                // 保证字节正常
                if (ary != null)
                {
                    // 创建流
                    MemoryStream ms = new MemoryStream(ary);
                    // 反序列化对象
                    object o = null;
                    try
                    {
                        // BinaryDeserialize already returns null on its own errors; this catch
                        // covers anything else, and both cases end in false.
                        o = SerializeHandle.BinaryDeserialize(ms);
                    }
                    catch
                    {
                        o = null;
                    }
                    finally
                    {
                        // The finally block closes the stream whether or not deserialization
                        // threw.
                        ms.Flush();
                        ms.Close();
                        ms = null;
                    }
                    if (o != null)
                    {
                        // The final result is whatever the subclass's SetConfig reports, so a
                        // loaded object it rejects still yields false.
                        return SetConfig(o);
                    }
                }
            }
            // 无法加载
            return false;
        }

        #endregion
    }
}
