/*
 * Holds one message parameter as a fixed string key and a mutable value. The enum constructor
 * stores the key through ToStringKey, and Parameter converts it back through FormStringKey.
 */
using System;
using System.ComponentModel;

namespace Optima.Common
{
    [Serializable]
    public class MessageParameter
    {
        /// <summary>
        /// Readonly because MessageParameterDictionary uses it as the item key; only Value may
        /// change after construction.
        /// </summary>
        private readonly string key;

        private object value;

        public MessageParameter(MessageParameters key, object value)
        {
            this.key = key.ToStringKey();
            this.value = value;
        }

        public MessageParameter([Localizable(false)] string key, object value)
        {
            this.key = key;
            this.value = value;
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        [Localizable(false)]
        public string Key
        {
            get { return key; }
        }

        public MessageParameters Parameter
        {
            get
            {
                // Parses on every read, so a key built from a string that names no
                // MessageParameters member throws here.
                return MessageParametersExtensions.FormStringKey(key);
            }
        }
    }
}
