/*
 * Converts strings to and from a percent-escaped form through one StringCoding object reached via
 * Instance. StringEncode writes each UTF-8 byte that is not an ASCII letter or digit as a percent
 * sign and two uppercase hex digits, with SafeChar choosing which bytes stay literal. StringDecode
 * reverses this: it gathers adjacent escapes into a byte list, reading each digit pair with
 * HexToInt. It then decodes each run as UTF-8 and splices the text back into the string.
 */
namespace ThirdPartyAuthorization
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>表示StringCoding类型。</summary>
    public class StringCoding
    {
        /// <summary>Defines the CSpace.</summary>
        public const char CSpace = '%';

        /// <summary>
        /// The _lock single.
        /// </summary>
        private static volatile object _LockSingle = new object();

        /// <summary>
        /// The _single.
        /// </summary>
        private static StringCoding _Single = null;

        /// <summary>Initializes a new instance of the StringCoding class.</summary>
        private StringCoding()
        {
        }

        /// <summary>Gets the Instance.</summary>
        /// <returns>Returns the Instance.</returns>
        public static StringCoding Instance
        {
            get
            {
                // Builds an instance when none has been stored yet; later reads return the stored
                // object.
                if (_Single == null)
                {
                    lock (_LockSingle)
                    {
                        _Single = new StringCoding();
                    }
                }

                return _Single;
            }
        }

        /// <summary>The safe char.</summary>
        /// <param name="ch">The ch.</param>
        /// <returns>The System.Boolean.</returns>
        private bool SafeChar(char ch)
        {
            // Only ASCII letters and digits count as safe; bytes of 0x80 and above cast to char
            // fall outside these ranges and are escaped.
            if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9'))
            {
                return true;
            }

            return false;
        }

        /// <summary>The hex to int.</summary>
        /// <param name="h">The h.</param>
        /// <returns>The System.Int32.</returns>
        private int HexToInt(char h)
        {
            // Maps one hex digit of either case to 0 to 15; any other character gives -1, which
            // StringDecode treats as not an escape.
            if (h >= '0' && h <= '9')
            {
                return h - '0';
            }

            if (h >= 'a' && h <= 'f')
            {
                return (h - 'a') + 10;
            }

            if (h >= 'A' && h <= 'F')
            {
                return (h - 'A') + 10;
            }

            return -1;
        }

        /// <summary>The string encode.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The System.String.</returns>
        public string StringEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var sb = new StringBuilder();

            // Works on UTF-8 bytes, so a non-ASCII character becomes several escapes: 'é' gives
            // bytes C3 A9 and so "%C3%A9".
            var buf = Encoding.UTF8.GetBytes(value);
            foreach (var b in buf)
            {
                if (SafeChar((char)b))
                {
                    sb.Append((char)b);
                }
                else
                {
                    // PadLeft keeps two digits for small bytes: a line feed (10) converts to "a",
                    // padded and uppercased to "%0A".
                    sb.Append('%' + Convert.ToString((int)b, 16).PadLeft(2, '0').ToUpper());
                }
            }

            return sb.ToString();
        }

        /// <summary>The string decode.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The System.String.</returns>
        public string StringDecode(string value)
        {
            // Null or empty strings, and strings with no percent sign, are returned unchanged.
            if (string.IsNullOrEmpty(value) || value.IndexOf('%') == -1)
            {
                return value;
            }

            var code = 0;
            var last = 0;

            var pos = 0;
            var beg = -1;

            var dis = new List<byte>();

            while (true)
            {
                // A search runs only while pos is below Length - 2; otherwise code is set to -1,
                // which flushes any pending run and ends the loop.
                if (pos < value.Length - 2)
                {
                    code = value.IndexOf('%', pos);
                }
                else
                {
                    code = -1;
                }

                pos = code + 1;
                // An escape joins the current run only if it starts where the previous one ended
                // (code <= last); a gap sends control to the flush branch first.
                if (code >= 0 && code <= value.Length - 3 && (beg < 0 || code <= last))
                {
                    if (beg < 0)
                    {
                        beg = code;
                    }

                    var fst = this.HexToInt(value[code + 1]);
                    var two = HexToInt(value[code + 2]);

                    if (fst >= 0 && two >= 0)
                    {
                        var h = (byte)((fst << 4) | two);
                        dis.Add(h);
                        last = pos = code + 3;
                    }
                    else if (beg == code)
                    {
                        // An invalid pair at the start of a run drops the run, so that percent
                        // sign stays literal.
                        beg = -1;
                    }
                }
                else
                {
                    if (dis.Count > 0)
                    {
                        // A run is decoded as a whole so multi-byte characters come out intact: in
                        // "a%C3%A9b" bytes C3 and A9 collect from index 1, last reaches 7, and the
                        // splice gives "aéb".
                        var buf = Encoding.UTF8.GetChars(dis.ToArray());
                        var str = new string(buf);
                        value = value.Substring(0, beg) + str + value.Substring(last);
                        // Scanning resumes just past the inserted text, because the splice
                        // shortened the string and old positions no longer apply.
                        last = pos = beg + str.Length;
                        beg = -1;
                        dis.Clear();
                    }

                    if (code < 0)
                    {
                        break;
                    }
                }
            }

            return value;
        }
    }
}
