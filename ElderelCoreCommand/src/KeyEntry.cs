/*
 * Holds one hotkey read from a string array: key code, modifiers and display text. Modifiers are
 * lowercased for IsPressed's comparison. KeyValue parses KeyName on every read and throws if it is
 * not an integer.
 */
using System;

namespace Elderel.Core.Command
{
    public class KeyEntry
    {
        /// <summary>
        /// 按键名称
        /// </summary>
        private string _keyname;
        public string KeyName
        {
            get { return _keyname; }
            set { _keyname = value; }
        }

        public int KeyValue
        {
            get { return int.Parse(KeyName); }
        }
        /// <summary>
        /// 修饰键
        /// </summary>
        private string _modifiers;
        public string Modifiers
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

        private string _keyString;
        public string KeyString
        {
            get { return _keyString; }
            set { _keyString = value; }
        }

        /// <summary>
        /// args must hold at least three items, in the order key code, modifiers, text.
        /// </summary>
        public KeyEntry(string[] args)
        {
            KeyName = args[0];
            Modifiers = args[1].ToLower();
            KeyString = args[2];
        }
    }
}
