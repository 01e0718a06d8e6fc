/*
 * Reads and writes key=value lines in INI-style text files using the system default encoding. Both
 * public methods rely on FindKey, which returns the key's line and where its section ends. With
 * that, a write can replace the line, insert into the section, or append a new section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SocketLibrary
{
    /// <summary>
    /// INI 文件读写(kernel32 的 WritePrivateProfileString/GetPrivateProfileString)，以托管代码实现，参数相同
    /// </summary>
    public static class Win32Api
    {
        /// <summary>
        /// 写入节 section 下的 key=val，文件或节不存在时新建
        /// </summary>
        public static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath, Encoding.Default)) : new List<string>();
            int end;
            int index = FindKey(lines, section, key, out end);
            // Example: with the lines [a], x=1, a blank line and [b], writing a/y inserts y at
            // index 2, after x=1 and before the blank line. Writing c/z appends [c] and z at the
            // end.
            if (index >= 0)
                lines[index] = key + "=" + val;
            else if (end >= 0)
                lines.Insert(end, key + "=" + val);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + val);
            }
            File.WriteAllLines(filePath, lines.ToArray(), Encoding.Default);
            return 1;
        }

        /// <summary>
        /// 读取节 section 下 key 的值，没有时取 def；返回写入 retVal 的字符数
        /// </summary>
        public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string value = def ?? "";
            if (File.Exists(filePath))
            {
                List<string> lines = new List<string>(File.ReadAllLines(filePath, Encoding.Default));
                int end;
                int index = FindKey(lines, section, key, out end);
                if (index >= 0)
                    value = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
            // At most size-1 characters are kept: size 5 with the value abcdef gives abcd and
            // returns 4, and a size of 0 or less gives an empty string.
            if (value.Length > size - 1)
                value = value.Substring(0, Math.Max(size - 1, 0));
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        /// <summary>
        /// 查找 key 所在行；end 为该节结束的行号(节不存在时为 -1)
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Section names compare case-insensitively after the brackets are stripped. Once
                // the wanted section has begun, the next header ends the search, so only the first
                // matching section is examined and lines before any header are ignored.
                if (line.StartsWith("["))
                {
                    if (end >= 0)
                        return -1;
                    if (string.Equals(line.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                        end = i + 1;
                }
                else if (end >= 0)
                {
                    if (line.IndexOf('=') > 0 && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                    // end tracks the line after the last non-blank line, so inserted keys go
                    // before trailing blank lines.
                    if (line.Length > 0)
                        end = i + 1;
                }
            }
            return -1;
        }
    }
}
