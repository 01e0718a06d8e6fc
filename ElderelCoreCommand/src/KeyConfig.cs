/*
 * Turns Windows Forms key codes into short display names and matches hotkeys against keyboard hook
 * events. GetKeyName maps a numeric key code to a label. It folds the left, right and generic
 * forms of Shift, Ctrl and Alt into one name and shows number-row and keypad digits alike.
 * GetModifiers puts the held modifiers in front of that label, and IsPressed compares a hook event
 * with a stored KeyEntry. All the work is done in static methods, so the Instance singleton holds
 * no state they use.
 */
using System;
using System.Windows.Forms;


namespace Elderel.Core.Command
{
    /// <summary>
    /// 配置文件
    /// </summary>
    public class KeyConfig
    {
        private static KeyConfig _keyConfig = null;

        public static KeyConfig Instance
        {
            get
            {
                if (_keyConfig == null)
                    _keyConfig = new KeyConfig();

                return _keyConfig;
            }
        }


        /// <summary>
        /// 获取按键名称
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetKeyName(object obj)
        {
            int keyInt;
            // A value that is not an integer leaves keyInt at 0, which is Keys.None, so such input
            // reaches the fallback and yields "None".
            int.TryParse(obj.ToString(), out keyInt);
            Keys keys = (Keys)Enum.ToObject(typeof(Keys), keyInt);

            switch (keys)
            {
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.Shift:
                    return "Shift";

                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.Control:
                    return "Ctrl";

                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.Alt:
                    return "Alt";

                case Keys.Back:
                    return "Back";
                case Keys.Return:
                    return "Enter";
                case Keys.Escape:
                    return "Esc";
                case Keys.Delete:
                    return "Del";
                case Keys.D0:
                    return "0";
                case Keys.D1:
                    return "1";
                case Keys.D2:
                    return "2";
                case Keys.D3:
                    return "3";
                case Keys.D4:
                    return "4";
                case Keys.D5:
                    return "5";
                case Keys.D6:
                    return "6";
                case Keys.D7:
                    return "7";
                case Keys.D8:
                    return "8";
                case Keys.D9:
                    return "9";
                case Keys.NumPad0:
                    return "0";
                case Keys.NumPad1:
                    return "1";
                case Keys.NumPad2:
                    return "2";
                case Keys.NumPad3:
                    return "3";
                case Keys.NumPad4:
                    return "4";
                case Keys.NumPad5:
                    return "5";
                case Keys.NumPad6:
                    return "6";
                case Keys.NumPad7:
                    return "7";
                case Keys.NumPad8:
                    return "8";
                case Keys.NumPad9:
                    return "9";
                case Keys.Multiply:
                    return "*";
                case Keys.Add:
                case Keys.Oemplus:
                    return "+";
                case Keys.Subtract:
                case Keys.OemMinus:
                    return "-";
                case Keys.Decimal:
                    return ".";
                case Keys.Divide:
                    return "/";
            }
            // Keys without a case use their enum name, e.g. 65 gives "A" and 112 gives "F1".
            return ((Keys)keyInt).ToString();
        }


        /// <summary>
        /// 获取修饰键
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetModifiers(Keys mod, string key = "")
        {
            string keyName = string.Empty;
            // A combined Keys value prints as comma-separated names, so each part is trimmed and
            // lowercased before matching. Parts other than the three modifiers, such as a plain
            // key name, add nothing.
            foreach (string kk in mod.ToString().Split(','))
            {
                switch (kk.Trim().ToLower())
                {
                    case "control":
                        keyName += "Ctrl+";
                        break;
                    case "alt":
                        keyName += "Alt+";
                        break;
                    case "shift":
                        keyName += "Shift+";
                        break;
                }
            }

            // With no key, the raw enum text of mod is returned and the built prefix is dropped.
            // key must be a numeric code string. For example, Keys.Control with "65" gives
            // "Ctrl+A", and Keys.None with "65" gives "A". A non-numeric key such as "A" gives
            // "Ctrl+None".
            return key == "" ? mod.ToString() : keyName == "" ? GetKeyName(key) : keyName + GetKeyName(key);
        }

        /// <summary>
        /// 判断修饰键与键是否按下
        /// </summary>
        /// <param name="modifiers"></param>
        /// <param name="keyEntry"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool IsPressed(Keys modifiers, KeyEntry keyEntry, KeyboardHookEventArgs e)
        {
            // keyEntry.Modifiers is lowercased on construction, so both sides compare in
            // lowercase. A stored combination must match the comma-and-space text that
            // Keys.ToString produces. KeyValue parses the entry's KeyName, so a non-numeric name
            // throws here.
            return modifiers.ToString().ToLower() == keyEntry.Modifiers && e.wParam == keyEntry.KeyValue;
        }
    }
}
