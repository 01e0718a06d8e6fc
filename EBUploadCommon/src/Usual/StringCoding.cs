/*
 * Percent-encodes a string byte by byte over its UTF-8 form, and reverses that, through a single
 * lazily created instance. StringEncode keeps ASCII letters and digits and writes every other byte
 * as '%' plus two uppercase hex digits. StringDecode finds runs of adjacent %XX groups, decodes
 * each run's bytes as UTF-8 and splices the text back into the string. Any '%' not followed by two
 * hex digits is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EBUploadCommon.Usual
{
    /// <summary>
    /// 字符串编解码工具类
    /// </summary>
    public class StringCoding
    {
        /// <summary>
        /// 编码空格
        /// </summary>
        public const char CSpace = '%';

        /// <summary>
        /// 构造
        /// </summary>
        private StringCoding()
        {
        }

        /// <summary>
        /// 锁
        /// </summary>
        private static volatile object _LockSingle = new object();

        /// <summary>
        /// 单例
        /// </summary>
        private static StringCoding _Single = null;

        /// <summary>
        /// 获得实例
        /// </summary>
        public static StringCoding Instance
        {
            get
            {
                if (_Single == null)
                {
                    lock (_LockSingle)
                    {
                        // The constructor is private, so this property is the only way to get an
                        // instance.
                        _Single = new StringCoding();
                    }
                }
                return _Single;
            }
        }

        /// <summary>
        /// 检查字符是否为有效编码字母数字
        /// </summary>
        /// <param name="ch">字符</param>
        /// <returns>true 是字母数字</returns>
        private bool SafeChar(char ch)
        {
            // Only ASCII a-z, A-Z and 0-9 pass; bytes 0x80 and above cast to chars outside these
            // ranges, so every non-ASCII byte gets encoded.
            if((ch < 'a' || ch > 'z') && (ch < 'A' || ch > 'Z') && (ch < '0' || ch > '9')) {
                return false;
            }  

            return true;
        }

        /// <summary>
        /// 16进制转字符
        /// </summary>
        /// <param name="h">16进制</param>
        /// <returns>char</returns>
        private int HexToInt(char h)
        {
            // Returns the value 0-15 of one hex digit in either case, or -1, which StringDecode
            // uses to reject a group.
            if (h >= '0' && h <= '9')
            {
                return h - 48;
            }

            if (h >= 'a' && h <= 'f')
            {
                return h - 97 + 10;
            }

            if (h >= 'A' && h <= 'F')
            {
                return h - 65 + 10;
            }

            return -1;
        }

        /// <summary>
        /// 编码指定字符串(byte[]转16进制)
        /// a-z,A-Z,0-9 不编码，其余字节编码为%XX；
        /// 例如：
        /// mySqlStr  ->  mySqlStr
        /// abc? ->  abc%3F 
        /// </summary>
        /// <param name="value">要编码的字符串</param>
        /// <returns>已编码的字符串</returns>
        public string StringEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder builder = new StringBuilder();
            // Encoding works on UTF-8 bytes, not characters: '中' becomes the three groups
            // %E4%B8%AD, and a space becomes %20.
            byte[] bytes = Encoding.UTF8.GetBytes(value);

            foreach (byte val in bytes)
            {
                if (SafeChar((char)val))
                {
                    builder.Append((char)val);
                }
                else
                {
                    // Padding to two digits makes every group exactly three characters, so byte
                    // 0x0A gives %0A; StringDecode depends on this width.
                    builder.Append(CSpace + Convert.ToString(val, 16).PadLeft(2, '0').ToUpper());
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 解码指定字符串(16进制转byte[])
        /// </summary>
        /// <param name="value">要解码的字符串</param>
        /// <returns>已解码的字符串</returns>
        public string StringDecode(string value)
        {
            // Null, empty, or text without any '%' is returned untouched.
            if (string.IsNullOrEmpty(value) || value.IndexOf(CSpace) == -1)
            {
                return value;
            }


            int b1;
            int b2;
            List<byte> bytes = new List<byte>();

            int sPos = 0;
            int ePos = 0;
            int lPos = 0;
            // prePos marks where the current run of groups starts, -1 when no run is open; ePos is
            // the index just past the run's last group; lPos is where the next search starts.
            int prePos = -1;
            while (true)
            {
                // A '%' needs two characters after it, so the search stops once fewer than three
                // characters remain from lPos.
                if (lPos < value.Length - 2)
                {
                    b1 = value.IndexOf(CSpace, lPos);
                }
                else
                {
                    b1 = -1;
                }


                lPos = b1 + 1;

                // A run ends when no usable '%' is left or the next '%' is not exactly at ePos. In
                // "a%E4%B8%ADb", for example, the three groups form one run from index 1 up to
                // index 10.
                if (b1 < 0 || b1 > value.Length - 3 || (prePos >= 0 && b1 > ePos))
                {
                    if (bytes.Count > 0)
                    {
                        char[] semicCubes = System.Text.Encoding.UTF8.GetChars(bytes.ToArray());
                        string tmpStr = new string(semicCubes);
                        // The run's groups are replaced by the decoded text, so "a%E4%B8%ADb"
                        // becomes "a中b"; bytes that are not valid UTF-8 come back as replacement
                        // characters.
                        value = value.Substring(0, prePos) + tmpStr + value.Substring(ePos);
                        // Scanning resumes after the inserted text, so a '%' produced by decoding
                        // is not decoded again: "%2541" gives "%41", not "A".
                        lPos = ePos = prePos + tmpStr.Length;
                        prePos = -1;
                        bytes.Clear();
                    }

                    if (b1 < 0)
                    {
                        break;
                    }
                }
                else
                {
                    if (prePos < 0)
                    {
                        prePos = b1;
                    }

                    sPos = HexToInt(value[b1 + 1]);
                    b2 = HexToInt(value[b1 + 2]);

                    if (sPos >= 0 && b2 >= 0)
                    {
                        // The first digit goes into the upper four bits: "%3F" gives 3 << 4 | 15 =
                        // 63, which is '?'.
                        byte tmp_bytes = (byte)((sPos << 4) | b2);

                        bytes.Add(tmp_bytes);

                        lPos = ePos = b1 + 3;

                    }
                    else
                    {
                        // An invalid group such as "%zz" stays in the text. If it would have
                        // started a run, that run is cancelled, so the next valid group opens a
                        // new one.
                        if (prePos == b1)
                        {
                            prePos = -1;
                        }
                    }
                }
            }


            return value;
        }

    }
}
