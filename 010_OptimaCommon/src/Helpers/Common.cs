/*
 * Collects small general-purpose helpers: an id-and-date pair read from data rows, extension
 * methods for dictionaries, lists, integers and loosely typed objects, a composite three-integer
 * key, a converter from numbers to letter columns, and probes of the local machine and its
 * network. Most members are stateless static methods that callers use independently. The one
 * stateful type, MemorySizeMonitor, keeps a memory baseline per caller-chosen key, so BeginMonit
 * must run before IncreasedOverThreshold for that key and EndMonit must run before the same key is
 * begun again. The object conversions fall back to 0, false, an empty string or
 * DateTimeExtensions.NullDateTime for null, DBNull, empty or unparsable input rather than
 * throwing.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Transactions;
using System.Xml.Linq;
using System.Xml.Serialization;
using Optima;
using Optima.platform;

namespace Optima.Common.Helpers
{
    [DebuggerDisplay("Id = {Id}, Date = {DateT} ")]
    public partial class IdAndDate
    {
        public DateTime DateT { get; set; }
        public int Id { get; set; }

        public IdAndDate(int id, DateTime typ)
        {
            DateT = typ;
            Id = id;
        }

        /// <summary>
        /// A pair counts as empty when either half is unset: the date fails the IsNullOrMinDate
        /// test or Id is 0, so a real date with Id 0 is still empty.
        /// </summary>
        public bool IsEmpty => DateT.IsNullOrMinDate() || Id == 0;
        public bool IsNotEmpty => !IsEmpty;

        public static implicit operator int(IdAndDate v)
        {
            return v.Id;
        }

        /// <summary>
        /// The pair built here always has Id 0, so its IsEmpty is always true even when the date is
        /// a real one.
        /// </summary>
        public static implicit operator IdAndDate(DateTime d)
        {
            return new IdAndDate(0, d);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"Id: {Id}, Date: {DateT}";
        }

        /// <summary>
        /// Returns null for a null reader; otherwise reads the "Id" and "Date" columns of the row
        /// the reader is currently on, so the caller must already have advanced it with Read. A
        /// NULL in either column becomes 0 or DateTime.MinValue.
        /// </summary>
        [Localizable(false)]
        public static IdAndDate FromDataReader(IDataReader reader)
        {
            if (reader == null) return null;
            return new IdAndDate()
            {
                Id = ReadInt32OrZero(reader, "Id"),
                DateT = ReadDateTimeOrMin(reader, "Date")
            };
        }

        /// <summary>
        /// Looks the column up by name on each call; a column the reader does not have is not
        /// caught here, so the exception from GetOrdinal reaches the caller.
        /// </summary>
        private static int ReadInt32OrZero(IDataReader reader, string column)
        {
            int ordinal = reader.GetOrdinal(column);
            if (!reader.IsDBNull(ordinal))
                return reader.GetInt32(ordinal);

            return 0;
        }

        private static DateTime ReadDateTimeOrMin(IDataReader reader, string column)
        {
            int ordinal = reader.GetOrdinal(column);
            if (!reader.IsDBNull(ordinal))
                return reader.GetDateTime(ordinal);

            return DateTime.MinValue;
        }
    }

    public static class IDictionaryExtensions
    {
        /// <summary>A copy ordered by value (with the comparer, or the values' default order).</summary>
        public static IDictionary<TKey, TValue> SortByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IComparer<TValue> comparer = null)
        {
            var sorted = new Dictionary<TKey, TValue>(dictionary.Count);
            // A null comparer falls back to Comparer<TValue>.Default, so TValue must then have a
            // default ordering.
            foreach (var pair in dictionary.OrderBy(p => p.Value, comparer ?? Comparer<TValue>.Default))
                sorted.Add(pair.Key, pair.Value);
            return sorted;
        }

        /// <summary>Adds (or overwrites) every entry of the other collection.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> entries)
        {
            // Writes through the indexer rather than Add, so existing keys are overwritten and,
            // when entries repeats a key, the last value wins.
            foreach (var pair in entries)
                dictionary[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Returns the first key whose value equals the given one, in the dictionary's own
        /// enumeration order; when nothing matches or the dictionary is null, it returns
        /// default(TKey), which the caller cannot tell apart from a stored key that equals the
        /// default.
        /// </summary>
        public static TKey FindKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
        {
            if (dictionary is null) return default(TKey);
            foreach (var pair in dictionary.Where(pair => value.Equals(pair.Value)))
            {
                return pair.Key;
            }

            return default(TKey);
        }

        /// <summary>
        /// Same search as the overload above, but the caller's predicate decides which value
        /// matches.
        /// </summary>
        public static TKey FindKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Predicate<TValue> predicate)
        {
            if (dictionary is null) return default(TKey);
            foreach (var pair in dictionary.Where(pair => predicate(pair.Value)))
            {
                return pair.Key;
            }

            return default(TKey);
        }

        /// <summary>
        /// Returns the smallest key under the keys' default ordering, not the first key inserted;
        /// returns default(TKey) for a null or empty dictionary.
        /// </summary>
        public static TKey GetFirstByKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary is null) return default(TKey);
            if (dictionary.Count == 0) return default(TKey);

            return dictionary
                .OrderBy(kvp => kvp.Key)
                .FirstOrDefault().Key;
        }

        /// <summary>
        /// The index is 1-based over the keys sorted ascending. For keys {5, 2, 9} and index 2, the
        /// sort gives 2, 5, 9, Skip(1) leaves 5, 9, and 5 is returned. An index above Count returns
        /// default(TKey), and an index of 0 or less makes Skip take nothing off, so the smallest
        /// key comes back.
        /// </summary>
        public static TKey GetElementAtByKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, int index)
        {
            if (dictionary is null) return default(TKey);
            if (dictionary.Count < index)
                return default(TKey);

            return dictionary
                    .OrderBy(kvp => kvp.Key)
                    .Skip(index - 1)
                    .FirstOrDefault()
                    .Key;
        }

    }

    public static class DisposableExtensions
    {
        /// <summary>
        /// Helper method for non-null checking in calls to Dispose()
        /// </summary>
        public static void DisposeIfNotNull(this IDisposable disposable)
        {
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// <see cref="http://stackoverflow.com/questions/6294374/how-to-detect-if-a-method-i-am-calling-is-being-overridden" />
    /// </summary>
    public class InheritanceHelper
    {
        /// <summary>
        /// Returns true only when the delegate's target method is virtual and its declaring type
        /// differs from baseType; a non-virtual method always gives false. Null arguments throw
        /// ArgumentNullException.
        /// </summary>
        public static bool IsMethodOverride(Delegate methodDelegate, Type baseType)
        {
            if (methodDelegate == null)
                throw new ArgumentNullException("methodDelegate");

            if (baseType == null)
                throw new ArgumentNullException("baseType");

            MethodInfo method = methodDelegate.Method;

            if (method == null)
                return false;

            if (!method.IsVirtual)
                return false;

            return method.DeclaringType != baseType;
        }
    }

    public static class InternetConnectionChecker
    {
        /// <summary>
        /// Checks only the local adapters and never contacts a remote host: any adapter that is up
        /// and is neither loopback nor tunnel counts as connected. Any exception while listing
        /// adapters gives false.
        /// </summary>
        public static bool IsInternetConnected()
        {
            try
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }

    public static class IntExtensions
    {
        /// <summary>
        /// Clamps the value into [min, max]: 15 with 1 and 12 gives 12, -3 gives 1. If min is
        /// greater than max the result is always max, because Math.Min is applied last.
        /// </summary>
        public static int Between(this int value, int min, int max)
        {
            return Math.Min(max, Math.Max(min, value));
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        public static bool IsBetween(this int value, int min, int max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Counts days from 28 December 1800: 0 gives that date, 1 gives 29 December 1800, and
        /// negative values go back before it.
        /// </summary>
        public static DateTime ToDateTimeFromClarion(this int value)
        {
            return new DateTime(1800, 12, 28, 0, 0, 0).AddDays(value);
        }

        /// <summary>
        /// Forwards to TimeHelper unchanged; the valid range and the wording come from there.
        /// </summary>
        public static string ToMonthName(this int value, bool capitalLetter = false)
        {
            return TimeHelper.IntToMonth(value, capitalLetter);
        }

        public static string ToDayName(this int value, bool capitalLetter = false)
        {
            return TimeHelper.IntToWeekDay(value, capitalLetter);
        }

        public static string ToStringInvariant(this int val)
        {
            return val.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An immutable value key: Equals compares all three ids, so Key3 works as a dictionary or set
    /// key.
    /// </summary>
    [DebuggerDisplay("Id1 = {Id1}, Id2 = {Id2}, Id3 = {Id3}  ")]
    public class Key3 : IId
    {
        private readonly int _id1;
        private readonly int _id2;
        private readonly int _id3;

        public int Id1 { get { return _id1; } }
        public int Id2 { get { return _id2; } }
        public int Id3 { get { return _id3; } }
        /// <summary>
        /// The IId view of the key exposes only Id1, so two keys with the same Id1 share an Id even
        /// when Equals treats them as different.
        /// </summary>
        public int Id { get { return _id1; } }

        public Key3(int _id1, int _id2, int _id3)
        {
            this._id1 = _id1;
            this._id2 = _id2;
            this._id3 = _id3;
        }

        public override bool Equals(object obj)
        {
            var key = obj as Key3;
            if (key == null)
                return false;

            return _id1 == key._id1 && _id2 == key._id2 && _id3 == key._id3;
        }

        /// <summary>
        /// Multiplication binds tighter than ^, so this is (Id1 * 2909) ^ (Id2 * 2404 * Id3). Equal
        /// keys always give equal hashes, which is the only property Equals depends on.
        /// </summary>
        public override int GetHashCode()
        {
            return _id1.GetHashCode() * 2909 ^ _id2.GetHashCode() * 2404 * _id3.GetHashCode();
        }
    }

    public static class LetterIndexHelper
    {
        private static readonly char[] UpperCaseLettersArray = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

        /// <summary>
        /// Turns a 1-based index into spreadsheet-style column letters: 1 is A, 26 is Z, 27 is AA,
        /// 28 is AB. Indexes below 1 throw.
        /// </summary>
        public static string ConvertToLetters(int index)
        {
            if (index < 1)
                throw new ArgumentOutOfRangeException();

            StringBuilder res = new StringBuilder();
            int r;

            // The decrement before each division makes this base 26 with no zero digit. For 28: 27
            // divided by 26 gives 1 remainder 1, so 'B' is inserted; then 1 is decremented to 0,
            // which gives remainder 0, and 'A' is inserted in front, giving "AB".
            index = Math.DivRem(--index, UpperCaseLettersArray.Length, out r);
            while (index > 0)
            {
                res.Insert(0, UpperCaseLettersArray[r]);
                index = Math.DivRem(--index, UpperCaseLettersArray.Length, out r);
            }
            res.Insert(0, UpperCaseLettersArray[r]);

            return res.ToString();
        }
    }

    public static class ListExtensions
    {
        /// <summary>
        /// Looks for inner as a contiguous run inside outer, comparing elements with Equals. For
        /// outer [1,2,3,4], [2,3] matches at position 1 but [1,3] does not. An empty inner list
        /// always matches, even in an empty outer list, and an inner list longer than outer never
        /// does.
        /// </summary>
        public static bool ContainsSequence<T>(this List<T> outer, List<T> inner)
        {
            int innerLength = inner.Count;
            for (int i = 0; i <= outer.Count - innerLength; i++)
            {
                bool found = true;
                for (int j = 0; j < innerLength; j++)
                    if (!outer[i + j].Equals(inner[j])) { found = false; break; }
                if (found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A linear scan that returns true on the first pair with the given key; duplicate keys in
        /// the list are allowed and make no difference.
        /// </summary>
        public static bool ContainsKey(this List<KeyValuePair<int, string>> list, int keyValue)
        {
            foreach (var item in list)
            {
                if (item.Key == keyValue)
                    return true;
            }

            return false;
        }
    }

    public class Machine
    {
        /// <summary>
        /// Returns a fixed value; nothing on the machine is checked.
        /// </summary>
        public static bool PcNizio
        {
            get
            {
                return false;
            }
        }

        public static bool SoaLogsVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A nonzero result from GetSystemMetrics for SM_REMOTESESSION means the process runs in a
        /// remote desktop session.
        /// </summary>
        public static bool IsTerminalServerSession
        {
            get { return (Native.GetSystemMetrics(Native.SM_REMOTESESSION) != 0); }
        }

        /// <summary>
        /// Returns the first IPv4 address that DNS resolves for this machine's host name, or an
        /// empty string when no network is available or no IPv4 address comes back. An exception
        /// from the DNS lookup reaches the caller.
        /// </summary>
        public static string LocalIPAddress()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return string.Empty;
            }

            string res = "";

            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList.Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
            {
                res = ip.ToString();
                break;
            }

            return res;
        }

		/// <summary>
		/// Reports the version of the assembly that holds this code, which need not be the version
		/// of the running executable.
		/// </summary>
		public static string AppVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();
	}

    /// <summary>
    /// Records a memory reading per key so a caller can later ask whether memory has grown by at
    /// least the threshold since that key was begun. The readings sit in a ConcurrentDictionary, so
    /// several threads can use different keys.
    /// </summary>
    public class MemorySizeMonitor
    {
        private readonly int _increaseThreshold;
        private readonly IDictionary<object, long> _dict;

        public MemorySizeMonitor(int increaseThreshold)
        {
            _dict = new ConcurrentDictionary<object, long>();
            _increaseThreshold = increaseThreshold;
        }

        public void BeginMonit(object key)
        {
            // Add goes through IDictionary, so beginning a key that is already present throws;
            // EndMonit must remove it before it is begun again.
            _dict.Add(key, MemoryHelper.GetVirtualMemoryMegaBytes());
        }

        public bool EndMonit(object key)
        {
            return _dict.Remove(key);
        }

        public bool ContainsKey(object key)
        {
            return _dict.ContainsKey(key);
        }

        /// <summary>
        /// True when the key was begun and memory has grown by at least the threshold since, or
        /// when the current reading is at least 1800 whether or not the key exists. With threshold
        /// 200 and a baseline of 900, a reading of 1150 grows by 250 and gives true, while 1000
        /// gives false.
        /// </summary>
        public bool IncreasedOverThreshold(object key)
        {
            bool keyExists = _dict.TryGetValue(key, out long consumedResourcesBefore);
            long consumedResourcesNow = MemoryHelper.GetVirtualMemoryMegaBytes();

            bool overThresholdIncreased = keyExists && (consumedResourcesNow - consumedResourcesBefore) >= _increaseThreshold;
            bool hasTooMuchResourcesConsumed = consumedResourcesNow >= 1800L;

            return overThresholdIncreased || hasTooMuchResourcesConsumed;
        }

        /// <summary>
        /// Forces a collection only when IncreasedOverThreshold is true; waitForPendingFinalizers
        /// selects the GCHelper variant that also waits for finalizers.
        /// </summary>
        public void CollectIfOverThreshold(object key, bool waitForPendingFinalizers = false)
        {
            if (!IncreasedOverThreshold(key)) return;

            if (waitForPendingFinalizers)
            {
                GCHelper.CollectWithWaitForFinalizers();
            }
            else
            {
                GCHelper.Collect();
            }
        }
    }

    [Localizable(false)]
    public static class ObjectExtensions
    {
        /// <summary>
        /// Before parsing, the text is rewritten to the current culture's decimal separator: in a
        /// dot culture ReplaceAllButLast runs on commas and any comma left becomes a dot, and a
        /// comma culture does the reverse. Cultures that use any other separator get no rewriting.
        /// </summary>
        [Localizable(false)]
        public static int ToInteger(this object source)
        {
            if (source == null || source is DBNull) return 0;
            int result = 0;

            string sourceAsString = source.ToString();
            if  (sourceAsString.IsNullOrEmpty()) return 0;

            string numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            //if separator is dot '.' then all 'commas' ',' are replaced with 'dots' '.'
            if (numberDecimalSeparator.Equals("."))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(",", "");
                sourceAsString = sourceAsString.Replace(",", ".");
            }
            //if separator is comma ',' then all 'dots' '.' are replaced with 'commas' ','
            else if (numberDecimalSeparator.Equals(","))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(".", "");
                sourceAsString = sourceAsString.Replace(".", ",");
            }

            // Text with a decimal separator is parsed as decimal and rounded; Math.Round on a
            // decimal rounds halves to even, so "12.5" gives 12 and "13.5" gives 14. Text that
            // fails to parse gives 0.
            if (sourceAsString.Contains(numberDecimalSeparator))
            {
                decimal decResult = default(decimal);
                decimal.TryParse(sourceAsString, out decResult);
                // A parsed value outside the int range makes Convert.ToInt32 throw
                // OverflowException instead of returning 0.
                result = Convert.ToInt32(Math.Round(decResult));
            }
            else
            {
                int.TryParse(sourceAsString, out result);
            }

            return result;
        }

        public static string ParseToString(this object source)
        {
            if (source == null || source is DBNull) return string.Empty;

            return source.ToString();
        }

        [Localizable(false)]
        public static decimal ToDecimal(this object source)
        {
            // Uses the same separator rewriting as ToInteger but keeps the fraction and does no
            // rounding; unparsable text gives 0.
            if (source == null || source is DBNull) return 0m;
            string sourceAsString = source.ToString();
            if (sourceAsString.IsNullOrEmpty()) return 0m;

            string numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            //if separator is dot '.' then all 'commas' ',' are replaced with 'dots' '.'
            if (numberDecimalSeparator.Equals("."))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(",", "");
                sourceAsString = sourceAsString.Replace(",", ".");
            }
            //if separator is comma ',' then all 'dots' '.' are replaced with 'commas' ','
            else if (numberDecimalSeparator.Equals(","))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(".", "");
                sourceAsString = sourceAsString.Replace(".", ",");
            }

            decimal result = default(decimal);
            decimal.TryParse(sourceAsString, out result);
            return result;
        }

        [Localizable(false)]
        public static double ToDoubleSpec(this object source)
        {
            if (source == null || source is DBNull) return 0.0;
            string sourceAsString = source.ToString();
            if (sourceAsString.IsNullOrEmpty()) return 0.0;

            string numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            //if separator is dot '.' then all 'commas' ',' are replaced with 'dots' '.'
            if (numberDecimalSeparator.Equals("."))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(",", "");
                sourceAsString = sourceAsString.Replace(",", ".");
            }
            //if separator is comma ',' then all 'dots' '.' are replaced with 'commas' ','
            else if (numberDecimalSeparator.Equals(","))
            {
	            sourceAsString = sourceAsString.ReplaceAllButLast(".", "");
                sourceAsString = sourceAsString.Replace(".", ",");
            }

            double result = 0.0;
            double.TryParse(sourceAsString, out result);
            return result;
        }

        /// <summary>
        /// Blank text is false and "true" in any letter case, after trimming, is true. All other
        /// text goes through ToInt, so "2" is true, "0" and "false" are false, and "0.4" in a dot
        /// culture rounds to 0 and is false.
        /// </summary>
        public static bool ToBoolean(this object source)
        {
            if (source == null || source is DBNull) return false;
            string sourceAsString = source.ToString();
            if (StringExtensions.IsNullOrBlank(sourceAsString))
            {
                return false;
            }
            else if (sourceAsString.Trim().ToLower() == "true")
            {
                return true;
            }
            else
            {
                int intVal = sourceAsString.ToInt();
                return intVal != 0;
            }
        }

        public static int ToInt(this object value)
        {
            return ToInteger(value);
        }

        /// <summary>
        /// Parses the object's text directly in the current culture with no separator rewriting;
        /// unparsable text gives 0.
        /// </summary>
        public static double ToDouble(this object source)
        {
            if (source == null || source is DBNull) return 0.0;
            double result = 0.0;
            double.TryParse(source.ToString(), out result);
            return result;
        }

        /// <summary>
        /// Null, DBNull and empty text give DateTimeExtensions.NullDateTime. Any other value goes
        /// to Convert.ToDateTime, which reads strings in the current culture and throws on text it
        /// cannot parse.
        /// </summary>
        public static DateTime ToDate(this object source)
        {
            if (source == null || source is DBNull)
                return DateTimeExtensions.NullDateTime;
            if (source.ToString().Equals(string.Empty))
                return DateTimeExtensions.NullDateTime;

            return Convert.ToDateTime(source);
        }

        /// <summary>
        /// Only null and DBNull are handled here; all other values are turned into text and handed
        /// to the string ParseToDateTime extension.
        /// </summary>
        public static DateTime ParseToDateTime(this object source)
        {
            if (source == null || source is DBNull)
            {
                return DateTimeExtensions.NullDateTime;
            }

            string sourceString = source.ToString();
            return sourceString.ParseToDateTime();
        }
    }

    public static class ObjectHelper
    {
        /// <summary>
        /// True for the same reference or two nulls, false when only one side is null; otherwise
        /// true if either object's Equals accepts the other. An Equals override that recognises the
        /// other type on only one side therefore still produces a match.
        /// </summary>
        public static bool TwoWayEquals(object obj1, object obj2)
        {
            if (obj1 == obj2)
            {
                return true;
            }
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            return obj1.Equals(obj2) || obj2.Equals(obj1);
        }
    }
}
