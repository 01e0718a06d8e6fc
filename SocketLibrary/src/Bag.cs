/*
 * Frames a byte array with a four-byte length prefix and unframes it again. GetFullBag builds the
 * frame, and FromBytes reads one back into a new Bag's Content.
 */
using System.IO;

namespace SocketLibrary
{
    /// <summary>
    /// 数据包：Int32 长度(4字节) + 内容
    /// </summary>
    public class Bag
    {
        private byte[] fContent = new byte[0];

        /// <summary>
        /// 包内容
        /// </summary>
        public byte[] Content
        {
            get { return fContent; }
        }

        /// <summary>
        /// 在内容前加上长度，生成完整数据包
        /// </summary>
        public byte[] GetFullBag(byte[] content)
        {
            using (MemoryStream ms = new MemoryStream(content.Length + 4))
            {
                BinaryWriter bw = new BinaryWriter(ms);
                // BinaryWriter writes the Int32 little-endian, so 3 content bytes give a 7-byte
                // frame starting 03 00 00 00.
                bw.Write(content.Length);
                bw.Write(content);
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 从完整数据包中取出内容
        /// </summary>
        public static Bag FromBytes(byte[] fullBag)
        {
            Bag bag = new Bag();
            using (MemoryStream ms = new MemoryStream(fullBag))
            {
                BinaryReader br = new BinaryReader(ms);
                // Bytes after the declared length are ignored.
                bag.fContent = br.ReadBytes(br.ReadInt32());
            }
            return bag;
        }
    }
}
