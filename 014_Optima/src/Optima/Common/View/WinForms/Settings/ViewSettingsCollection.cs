/*
 * Stores view settings as string key–value pairs and reads them back as typed values, falling back
 * to a caller-supplied default when a key is missing or its text does not parse. The string-keyed
 * base class holds the dictionary. ViewSettingsCollectionEnumKeyBase adds overloads that turn a
 * key of type T into its ToString text and forward to the same methods, so both key forms share
 * one key space. As an IResettable, the collection can drop entries whose keys start with
 * MsgResult_ or empty itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.XtraBars.Helpers;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using IResettable = Resetting.IResettable;
namespace Optima.Common.View.WinForms.Settings
{
    [Localizable(false)]
    public class ViewSettingsCollection : IResettable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(OpConfigUserControl));
        /// <summary>
        /// When built with a dictionary, that same instance is used, not a copy. Writes and Clear
        /// therefore act on the caller's dictionary until ResetState replaces it.
        /// </summary>
        protected IDictionary<string, string> collection;
        public ViewSettingsCollection(IDictionary<string, string> collection)
        {
            this.collection = new Dictionary<string, string>();
            this.collection = collection;
        }
        public ViewSettingsCollection()
        {
            collection = new Dictionary<string, string>();
        }
        /// <summary>
        /// A missing key sets value to string.Empty and returns false.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            if (collection.ContainsKey(key))
            {
                value = collection[key];
                return true;
            }
            value = string.Empty;
            return false;
        }
        [Localizable(false)]
        public string this[string key]
        {
            // A missing key reads as string.Empty; the setter adds a new entry or overwrites an
            // existing one.
            get { return collection.ContainsKey(key) ? collection[key] : string.Empty; }
            set { collection[key] = value; }
        }
        #region IViewSettingCollection Members
        public bool Contains(string key)
        {
            return collection.ContainsKey(key);
        }
        public ICollection<string> GetKeys()
        {
            return collection.Keys;
        }
        public bool GetBoolean(string key, bool defaultValue)
        {
            bool result;
            // Shared pattern of the typed getters: a missing key or a failed TryParse gives
            // defaultValue. Decimal, double, int and TimeSpan parse with the current culture,
            // while the date getters use the invariant culture.
            return collection.ContainsKey(key) ? (bool.TryParse(collection[key], out result) ? result : defaultValue) : defaultValue;
        }
        public TimeSpan GetTimeSpan(string key, TimeSpan defaultValue)
        {
            TimeSpan result;
            return collection.ContainsKey(key) ? (TimeSpan.TryParse(collection[key], out result) ? result : defaultValue) : defaultValue;
        }
        public DateTime GetDateTime(string key, DateTime defaultValue)
        {
            DateTime result;
            return collection.ContainsKey(key) ? (DateTime.TryParse(collection[key], CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : defaultValue) : defaultValue;
        }
        /// <summary>
        /// Gives the same result as GetDateTime, except that a null or empty stored value returns
        /// the default without TryParse being called.
        /// </summary>
        public DateTime GetDateTimeForLogistyka(string key, DateTime defaultValue)
        {
            if (collection.ContainsKey(key))
            {
                DateTime result;
                var value = collection[key];
                if (value.IsNullOrEmpty()) return defaultValue;
                if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    return result;
            }
            return defaultValue;
        }
        public decimal GetDecimal(string key, decimal defaultValue)
        {
            decimal result;
            return collection.ContainsKey(key) ? (decimal.TryParse(collection[key], out result) ? result : defaultValue) : defaultValue;
        }
        public double GetDouble(string key, double defaultValue)
        {
            double result;
            return collection.ContainsKey(key) ? (double.TryParse(collection[key], out result) ? result : defaultValue) : defaultValue;
        }
        public int GetInt32(string key, int defaultValue)
        {
            int result;
            return collection.ContainsKey(key) ? (int.TryParse(collection[key], out result) ? result : defaultValue) : defaultValue;
        }
        public string GetString(string key, string defaultValue)
        {
            return collection.ContainsKey(key) ? collection[key] : defaultValue;
        }
        /// <summary>
        /// Enum.Parse accepts a member name or a numeric string. An ArgumentException from
        /// unparseable text is logged and the default is returned.
        /// </summary>
        public TEnum GetEnum<TEnum>(string key, TEnum defaultValue) where TEnum : struct
        {
            var enumValue = defaultValue;
            if (collection.ContainsKey(key))
            {
                try
                {
                    enumValue = (TEnum)Enum.Parse(typeof(TEnum), collection[key]);
                }
                catch (ArgumentException ex)
                {
                    log.Error(ex.Message, ex);
                }
            }
            return enumValue;
        }
        public bool IsEmpty
        {
            get { return collection.Count == 0; }
        }
        /// <summary>
        /// Unlike GetEnum, an unparseable value is not caught: the exception from Enum.Parse
        /// reaches the caller.
        /// </summary>
        public T GetEnumValue<T>(string key, T defaultValue) where T : struct, IFormattable, IComparable, IConvertible
        {
            return collection.ContainsKey(key) ? (T)Enum.Parse(typeof(T), collection[key]) : defaultValue;
        }
        /// <summary>
        /// Builds a new dictionary without the MsgResult_ keys and swaps it in. The previous
        /// dictionary object is left unchanged.
        /// </summary>
        void IResettable.ResetState()
        {
            collection = collection.Where(pair => !pair.Key.StartsWith("MsgResult_"))
                                   .ToDictionary(pair => pair.Key, pair => pair.Value);
        }
        /// <summary>
        /// Empties the current dictionary in place.
        /// </summary>
        void IResettable.Clear()
        {
            collection.Clear();
        }
        #endregion
    }
    /// <summary>
    /// For an enum key, ToString gives the member name, so this[T] and the string indexer address
    /// the same entry.
    /// </summary>
    public class ViewSettingsCollectionEnumKeyBase<T> : ViewSettingsCollection where T : struct, IFormattable, IComparable, IConvertible
    {
        public bool TryGetValue(T key, out string value)
        {
            return TryGetValue(key.ToString(), out value);
        }
        public string this[T key]
        {
            get { return this[key.ToString()]; }
            set { this[key.ToString()] = value; }
        }
        public bool Contains(T key)
        {
            return Contains(key.ToString());
        }
        public bool GetBoolean(T key, bool defaultValue)
        {
            return GetBoolean(key.ToString(), defaultValue);
        }
        public DateTime GetDateTime(T key, DateTime defaultValue)
        {
            return GetDateTime(key.ToString(), defaultValue);
        }
        public decimal GetDecimal(T key, decimal defaultValue)
        {
            return GetDecimal(key.ToString(), defaultValue);
        }
        public double GetDouble(T key, double defaultValue)
        {
            return GetDouble(key.ToString(), defaultValue);
        }
        public int GetInt32(T key, int defaultValue)
        {
            return GetInt32(key.ToString(), defaultValue);
        }
        public string GetString(T key, string defaultValue)
        {
            return GetString(key.ToString(), defaultValue);
        }
        public TEnum GetEnum<TEnum>(T key, TEnum defaultValue) where TEnum : struct
        {
            return GetEnum(key.ToString(), defaultValue);
        }
    }
}
