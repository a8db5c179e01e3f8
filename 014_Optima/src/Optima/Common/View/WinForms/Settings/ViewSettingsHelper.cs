/*
 * Reads and writes one view's items in the Operator collection of IViewSettings, appending the
 * caller view's name to every item name so views sharing an item name keep separate entries. Each
 * typed getter forwards to the matching ViewSettingsCollection method with the suffixed name.
 * GetValue<T> adds a reflection-based reader for types that expose public static TryParse and
 * Parse methods.
 */
using System;
using System.Globalization;
using System.Linq;
using Optima.Common.Helpers;
namespace Optima.Common.View.WinForms.Settings
{
    public class ViewSettingsHelper
    {
        readonly IViewSettings viewSettings;
        private readonly string viewName;
        public ViewSettingsHelper(IViewSettings viewSettings, ViewId callerViewId)
        {
            this.viewSettings = viewSettings;
            // ViewId.Default gives no suffix, so its items are stored under the bare item name.
            viewName = callerViewId == ViewId.Default
                ? string.Empty
                : Enum.GetName(typeof(ViewId), callerViewId);
        }
        public void SetValue(string itemName, string itemValue)
        {
            viewSettings.Operator[Name(itemName)] = itemValue;
        }
        public void SetValue(string itemName, DateTime itemValue)
        {
            // Written with the invariant culture, matching the invariant parsing used when the
            // value is read back.
            SetValue(itemName, itemValue.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Example: item "A" for ViewId.Default stays "A"; for any other view it becomes "A"
        /// followed by that ViewId member's name.
        /// </summary>
        private string Name(string itemName)
        {
            return itemName + viewName;
        }
        public bool GetBoolean(string itemName, bool defaultValue)
        {
            return viewSettings.Operator.GetBoolean(Name(itemName), defaultValue);
        }
        public int GetInt32(string itemName, int defaultValue)
        {
            return viewSettings.Operator.GetInt32(Name(itemName), defaultValue);
        }
        public string GetString(string itemName, string defaultValue)
        {
            return viewSettings.Operator.GetString(Name(itemName), defaultValue);
        }
        public decimal GetDecimal(string itemName, decimal defaultValue)
        {
            return viewSettings.Operator.GetDecimal(Name(itemName), defaultValue);
        }
        public double GetDouble(string itemName, double defaultValue)
        {
            return viewSettings.Operator.GetDouble(Name(itemName), defaultValue);
        }
        public TimeSpan GetTimeSpan(string itemName, TimeSpan defaultValue)
        {
            return viewSettings.Operator.GetTimeSpan(Name(itemName), defaultValue);
        }
        /// <summary>
        /// Reads through GetDateTimeForLogistyka, so an empty stored value gives the default
        /// directly.
        /// </summary>
        public DateTime GetDateTime(string itemName, DateTime defaultValue)
        {
            //logistyka
            return viewSettings.Operator.GetDateTimeForLogistyka(Name(itemName), defaultValue);
        }
        public T GetEnumValue<T>(string itemName, T defaultValue) where T : struct, IConvertible, IComparable, IFormattable
        {
            return viewSettings.Operator.GetEnumValue(Name(itemName), defaultValue);
        }
        /// <summary>
        /// A null or empty settingsName returns the default. A missing key makes GetString return
        /// defaultValue.ToString(), which is then parsed back. For example, with T int, default 5
        /// and no entry, "5" passes TryParse and Parse returns 5.
        /// </summary>
        public T GetValue<T>(string settingsName, T defaultValue)
        {
            if(settingsName.IsNullOrEmpty())
                return defaultValue;

            var type = typeof(T);
            var resultValue = defaultValue;
            string collectionValue = GetString(settingsName, defaultValue.ToString());
            // For string no parsing is done: the stored text, or the default's text, is returned
            // as is.
            if (typeof(T) == typeof(string))
                return (T)(object)collectionValue;
            // Only public static TryParse(string, out T) is searched. A type without it always
            // gets the default.
            var tryParseMethod = type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Where(m => m.Name == "TryParse"
                    && m.GetParameters().Length == 2
                    && m.GetParameters()[0].ParameterType == typeof(string)
                    && m.GetParameters()[1].ParameterType == type.MakeByRefType())
                .FirstOrDefault();

            if (tryParseMethod == null)
                return defaultValue;
            // Only the bool result of TryParse is used; its out value is not read back from the
            // argument array. On success, the single-argument Parse is therefore looked up and
            // called to produce the value.
            object tryParseResult = tryParseMethod.Invoke(null, new object[] { collectionValue, resultValue });
            
            if (tryParseResult != null && (bool)tryParseResult)
            {
                tryParseMethod = type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                    .Where(m => m.Name == "Parse"
                        && m.GetParameters().Length == 1
                        && m.GetParameters()[0].ParameterType == typeof(string))
                    .FirstOrDefault();

                // A type that has TryParse but no public static Parse(string) also gets the
                // default.
                if (tryParseMethod == null)
                    return defaultValue;

                resultValue = (T)tryParseMethod.Invoke(null, new object[]{collectionValue});
                return resultValue;
            }

            return defaultValue;
        }
    }
}
