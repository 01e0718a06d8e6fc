/*
 * Creates an empty file at the path given in args[0], truncating any existing file, and returns
 * null.
 */
using System.IO;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 操控类:创建文件
    /// </summary>
    public class CreateFileCommand : CommandBase
    {
        public override object Execute(params object[] args)
        {
            string fileName = args[0].ToString();

            // Close releases the handle that File.Create opens, so the new file is not left
            // locked.
            File.Create(fileName).Close();

            return null;
        }
    }
}
