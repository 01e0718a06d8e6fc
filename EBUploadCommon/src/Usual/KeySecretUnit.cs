/*
 * Holds a key string and its secret as one value type, which compares equal only when both strings
 * match.
 */
using System;

namespace EBUploadCommon.Usual
{
    /// <summary>
    /// Key/Secret元素
    /// </summary>
    [Serializable()]
    public struct KeySecretUnit
    {
        /// <summary>
        /// Key
        /// </summary>
        private string _Key;

        /// <summary>
        /// Key Secret
        /// </summary>
        private string _KeySecret;

        /// <summary>
        /// Key
        /// </summary>
        public string Key
        {
            get { return _Key; }
            // No validation: null and empty strings are stored as given.
            set { _Key = value; }
        }

        /// <summary>
        /// Key Secret
        /// </summary>
        public string KeySecret
        {
            get { return _KeySecret; }
            set { _KeySecret = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="keySecret">Key Secret</param>
        public KeySecretUnit(string key, string keySecret)
        {
            this._Key = key;
            this._KeySecret = keySecret;
        }

        /// <summary>
        /// 改写
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 比较是否Key与Secret相同
        /// </summary>
        public override bool Equals(object obj)
        {
            KeySecretUnit data;

            // Only a boxed KeySecretUnit can match; any other type, and null, give false.
            if (obj is KeySecretUnit)
            {
                try
                {
                    data = (KeySecretUnit)obj;
                }
                catch (Exception)
                {
                    return false;
                }

                // String == compares content ordinally, so units built from equal strings are
                // equal, and so are two units whose fields are both null.
                if (this._Key == data._Key
                    &&
                    this._KeySecret == data._KeySecret
                    )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// null
        /// </summary>
        private static KeySecretUnit _Null;

        /// <summary>
        /// 获得null
        /// </summary>
        public static KeySecretUnit Null
        {
            // Null is the default value with both fields null, so new KeySecretUnit(), or any unit
            // with a null key and a null secret, Equals it.
            get { return _Null; }
        }

        static KeySecretUnit()
        {
            // Creating it explicitly gives the same default value the field would already hold.
            _Null = new KeySecretUnit();
        }
    }
}
