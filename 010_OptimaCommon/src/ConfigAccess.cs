using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using CDNBase;
using CDNKONFIGLib;
using Optima.Common.Helpers;
using CfgTypesEnum = CDNKONFIGLib.CfgTypesEnum;
using ICfgKey = CDNKONFIGLib.ICfgKey;
using ICfgKeys = CDNKONFIGLib.ICfgKeys;
using System.Linq;

namespace Optima.Common
{
	/// <summary>
	/// Dostęp do konfiguracji programu
	/// <para>Zwraca parametry globalne oraz parametry operatora dla konretnego stanowiska</para>
	/// </summary>
	public class ConfigAccess
	{
		/// <summary>
		/// Obiekt konfiguracji programu
		/// </summary>
		private IKonfiguracja konfiguracja;

		/// <summary>
		/// Dane do logowania się do bazy
		/// </summary>
		private ILogin loginItem;

		/// <summary>
		/// Values returned by GetValue, keyed by the trimmed key; filled lazily and bypassed while
		/// ConfigurationOpened is true.
		/// </summary>
		private readonly IDictionary<string, string> cache;

		/// <summary>
		/// Day start for which dateTimeCacheDateTime holds the value of each key; a lookup for any
		/// other day reloads the entry.
		/// </summary>
		private readonly IDictionary<string, DateTime> cacheDateTime;

		/// <summary>
		/// Date-dependent values keyed by key; each holds a default value or an ICfgValue array,
		/// valid only for the day stored in cacheDateTime.
		/// </summary>
		private readonly IDictionary<string, object> dateTimeCacheDateTime;

		/// <summary>
		/// Konfiguracja dostępu do konfiguracji programu
		/// </summary>
		/// <param name="loginItem">Dane logowania do bazy</param>
		public ConfigAccess(ILogin loginItem)
		{
			cache = new Dictionary<string, string>();
			cacheDateTime = new Dictionary<string, DateTime>();
			dateTimeCacheDateTime = new Dictionary<string, object>();
			// Runs last so that the caches exist before Clear touches them.
			RefreshConfiguration(loginItem);
		}

		/// <summary>
		/// Odświeżenie obiektu konfiguracji programu.
		/// </summary>
		/// <param name="loginItem">Dane logowania do bazy</param>
		public void RefreshConfiguration(ILogin loginItem)
		{
			this.loginItem = loginItem;
			// Drops the configuration object so the next access creates a new one with the new
			// login.
			konfiguracja = null;
			Clear();
		}

		public void Clear()
		{
			cache.Clear();
			cacheDateTime.Clear();
			dateTimeCacheDateTime.Clear();
		}

		public void Clear([Localizable(false)] string key)
		{
			// Only the plain value cache is affected; date-dependent entries for the key stay
			// until Clear() or a write through SetDefaultValue.
			cache.Remove(key);
		}

		private IKonfiguracja GetConfiguration()
		{
			// Created lazily on first use and reused afterwards; RefreshConfiguration resets it to
			// null.
			return konfiguracja ?? (konfiguracja = (IKonfiguracja)loginItem.CreateObject("CDNKonfig.Konfiguracja"));
		}

		/// <summary>
		/// While true, every read goes straight to the configuration object and writes do not
		/// update the caches.
		/// </summary>
		public bool ConfigurationOpened {get; set;}

		/// <summary>
		/// Zwraca konfigurację programu
		/// </summary>
		/// <param name="key">Nazwa klucza konfiguracji</param>
		/// <returns>Wartość klucza</returns>
		public string GetValue([Localizable(false)] string key)
		{
			if (key.IsNullOrEmpty())
			{
				return string.Empty;
			}

			// Trimmed before the cache lookup, so " A" and "A" share one entry.
			key = key.Trim();

			if (ConfigurationOpened)
			{
				return GetConfiguration().get_Value(key);
			}

			if (!cache.ContainsKey(key))
			{
				// An empty or null result is cached too, so a missing key is queried only once.
				cache[key] = GetConfiguration().get_Value(key);
			}

			return cache[key];
		}

		public string GetValue([Localizable(false)] object key)
		{
			return GetValue(key.ToString());
		}

		/// <summary>
		/// Zwraca konfigurację programu jako wartość typu int
		/// </summary>
		/// <param name="key">Nazwa klucza konfiguracji</param>
		/// <returns>Wartość klucza</returns>
		public int GetIntValue([Localizable(false)] object key)
		{
			var v = GetValue(key.ToString());

			if (!string.IsNullOrEmpty(v))
			{
				// Throws FormatException on non-numeric text; only null or empty gives 0.
				return int.Parse(v);
			}
			return 0;
		}

		public long GetLongValue([Localizable(false)] object key)
		{
			var v = GetValue(key.ToString());

			if (!string.IsNullOrEmpty(v))
			{
				return long.Parse(v);
			}
			return 0;
		}

		/// <summary>
		/// Zwraca konfigurację programu jako wartość typu bool
		/// </summary>
		/// <param name="key">Nazwa klucza konfiguracji</param>
		/// <returns>Wartość klucza</returns>
		public bool GetBoolValue([Localizable(false)] object key)
		{
			// Any non-zero number counts as true; text that is not an integer throws from
			// GetIntValue.
			return GetIntValue(key) != 0;
		}

		/// <summary>
		/// Ustawia wartość klucza w konfiguracji
		/// </summary>
		/// <param name="key">ścieżka do klucza</param>
		/// <param name="value">nowa wartość klucza</param>
		public void SetValue([Localizable(false)] string key, object value)
		{
			SetValue(key, value.ToString());
		}

		public void SetValue([Localizable(false)] string key, string value)
		{
			if (!ConfigurationOpened)
			{
				// The cache is written before the COM call, so it keeps the new value even if
				// set_Value throws.
				cache[key] = value;
			}
			GetConfiguration().set_Value(key, value);
		}

		public void SetValue([Localizable(false)] string key, int value)
		{
			SetValue(key, value.ToString());
		}

		public void SetValue([Localizable(false)] string key, bool value)
		{
			SetValue(key, value ? 1 : 0);
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną aktualną
		/// </summary>
		/// <param name="key">Klucz</param>
		/// <returns>Wartość klucza</returns>
		public object GetDefaultCurrentValue([Localizable(false)] string key)
		{
			return GetDefaultValue(key, DateTime.Now);
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną dla konkretnej daty
		/// </summary>
		/// <param name="key">Klucz</param>
		/// <param name="dt">Data</param>
		/// <returns>Wartość klucza</returns>
		public object GetDefaultCurrentValueDateTime([Localizable(false)] string key, DateTime dt)
		{
			return GetDefaultValue(key, dt);
		}

		/// <summary>
		/// Pobiera od kiedy jest aktualna wartość klucza <paramref name="key"/>
		/// </summary>
		/// <param name="key">Klucz</param>
		/// <param name="dateTime">Data</param>
		/// <returns>Data od kiedy jest aktualna wartość klucza <paramref name="key"/></returns>
		public DateTime GetPeriodFrom([Localizable(false)] string key, DateTime dateTime)
		{
			return GetConfiguration()._Key(key, dateTime).PeriodFrom;
		}

		public DateTime GetPeriodFrom([Localizable(false)] string key)
		{
			return GetPeriodFrom(key, DateTime.Now);
		}

		/// <summary>
		/// Returns the default value when the key holds a single value, or one value plus an entry
		/// named "Opis"; otherwise returns every ICfgValue as an array.
		/// </summary>
		private object obtainValueFromConfig([Localizable(false)] string key, DateTime dateTime)
		{
			var configKey = GetConfiguration()._Key(key, dateTime);

			if (configKey.Values.Count == 1)
			{
				return GetDefaultValueForKey(configKey);
			}
			var hasOpis = false;
			var values = new List<ICfgValue>();
			foreach (ICfgValue value in configKey.Values)
			{
				values.Add(value);
				if (value.Name == "Opis")
				{
					hasOpis = true;
				}
			}
			if (values.Count == 2 && hasOpis)
			{
				return GetDefaultValueForKey(configKey);
			}
			return values.ToArray();
		}

		/// <summary>
		/// Zwraca wartość domyślną klucza <paramref name="key"/> ze ścieżki <paramref name="dateTime"/>;
		/// </summary> 
		public object GetDefaultValue([Localizable(false)] string key, DateTime dateTime)
		{
			if (ConfigurationOpened)
			{
				return obtainValueFromConfig(key, dateTime);
			}

			// Cache validity is per day: two calls at 08:00 and 17:00 on the same date share one
			// entry, while a call for the next day reloads it.
			var dt = dateTime.ToDayStart();

			// Both dictionaries must hold the key and the stored day must match; otherwise the
			// value is read again and the day replaced.
			if (!dateTimeCacheDateTime.ContainsKey(key) || !cacheDateTime.ContainsKey(key) || cacheDateTime[key].Ticks != dt.Ticks)
			{
				// The configuration is queried with the full dateTime while the cache stores only
				// its day start.
				dateTimeCacheDateTime[key] = obtainValueFromConfig(key, dateTime);
				cacheDateTime[key] = dt;
			}

			return dateTimeCacheDateTime[key];
		}

		private object GetDefaultValueForKey(ICfgKey key)
		{
			var value = key.Default;
			if (value is bool)
			{
				// Boolean defaults are normalised to 1 or 0 so callers always see a number.
				return ((bool)value) ? 1 : 0;
			}
			return value;
		}

		public void MergeValues([Localizable(false)] string key, DateTime dateTime, Dictionary<string, object> newValues, CfgTypesEnum type)
		{
			var konfiguracjaKey = GetConfiguration()._Key(key, dateTime);
			var oldValues = konfiguracjaKey.Values;
			dateTimeCacheDateTime.Remove(key);
			cacheDateTime.Remove(key);

			// Exact DateTime comparison: values are edited in place only when the key's period
			// starts at exactly this moment; otherwise a new period key is added from dateTime.
			if (konfiguracjaKey.PeriodFrom == dateTime)
			{
				//dane sa od tego dnia to mozemy je mergowac
				var toDelete = new List<ICfgValue>();
				var copyItems = new List<string>();

				foreach (ICfgValue oldValue in oldValues)
				{
					var name = oldValue.Name;
					if (newValues.ContainsKey(name))
					{
						copyItems.Add(name);
						if (oldValue.Value.ToString() != newValues[name].ToString())
						{
							oldValue.Value = newValues[name].ToString();
						}
					}
					else
					{
						toDelete.Add(oldValue);
					}
				}
				// Deletion happens after the loop so the collection is not modified while it is
				// enumerated.
				toDelete.ForEach(o => oldValues.Delete((CfgValue)o));


				foreach (var newValue in newValues.Keys)
				{
					// Names already updated in place are skipped; only names absent from the old
					// values are added with the given type.
					if (!copyItems.Contains(newValue))
					{
						var val = (ICfgValue)oldValues.AddNew(newValue, type);
						val.Value = newValues[newValue].ToString();
					}
				}
			}
			else
			{
				//dane są od nowego dnia, dodajemy nowe wartości do aktualnych danych
				var newKey = AddKeyByKey(key, dateTime);
				var newValuesList = newKey.Values;
				foreach (var val in newValues.Keys)
				{
					var newValue = (ICfgValue)newValuesList.AddNew(val, type);
					newValue.Value = newValues[val].ToString();
				}
			}
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu bool
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <param name="dateTime">Data</param>
		/// <returns>Wartość klucza</returns>
		public bool GetDefaultBoolValue([Localizable(false)] string key, DateTime dateTime)
		{
			var value = GetDefaultValue(key, dateTime);
			if (value == null)
			{
				return false;
			}
			// Order of checks: bool and int first, then empty, then "true"/"false" text, then
			// integer text; anything else is false.
			if (value is bool)
			{
				return (bool)value;
			}
			if (value is int)
			{
				return (int)value != 0;
			}
			if (value.IsNullOrDBNullOrStringEmpty())
			{
				return false;
			}
			bool asBool;
			var s = value.ToString();
			if (bool.TryParse(s, out asBool))
			{
				return asBool;
			}
			int asInt;
			if (int.TryParse(s, out asInt))
			{
				return asInt != 0;
			}
			return false;
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu <c>int</c>
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <param name="dateTime">Data</param>
		/// <returns>Wartość klucza</returns>
		public int GetDefaultIntValue([Localizable(false)] string key, DateTime dateTime)
		{
			var value = GetDefaultValue(key, dateTime);
			if (value == null)
			{
				return 0;
			}
			if (value is int)
			{
				return (int)value;
			}
			if (value is bool)
			{
				return ((bool)value) ? 1 : 0;
			}
			if (value.IsNullOrDBNullOrStringEmpty())
			{
				return 0;
			}
			bool b;
			// "True"/"False" text maps to 1/0 before integer parsing; other non-numeric text
			// throws FormatException.
			if (bool.TryParse(value.ToString(), out b))
			{
				return b ? 1 : 0;
			}
			return int.Parse(value.ToString());
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu <c>string</c>
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <param name="dateTime">Data</param>
		/// <returns>Wartość klucza</returns>
		public string GetDefaultStringValue([Localizable(false)] string key, DateTime dateTime)
		{
			var value = GetDefaultValue(key, dateTime);
			return value == null ? string.Empty : value.ToString();
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu <c>bool</c>
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <returns>Wartość klucza</returns>
		public bool GetDefaultCurrentBoolValue([Localizable(false)] string key)
		{
			return GetDefaultBoolValue(key, DateTime.Now);
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu <c>int</c>
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <returns>Wartość klucza</returns>
		public int GetDefaultCurrentIntValue([Localizable(false)] string key)
		{
			return GetDefaultIntValue(key, DateTime.Now);
		}

		/// <summary>
		/// Zwraca wartość parametru domyślną typu <c>string</c>
		/// </summary>
		/// <param name="key">Nazwa</param>
		/// <returns>Wartość klucza</returns>
		public string GetDefaultCurrentStringValue([Localizable(false)] string key)
		{
			return GetDefaultStringValue(key, DateTime.Now);
		}

		/// <summary>
		/// Ustawia domyślną wartość parametru konfiguracji programu dla podanej ścieżki
		/// </summary>
		/// <param name="key">Nazwa klucza</param>
		/// <param name="value">Wartość do ustawienia</param>
		public void SetDefaultCurrentValue([Localizable(false)] string key, object value)
		{
			SetDefaultValue(key, DateTime.Now, value, true);
		}

		public void SetDefaultValue([Localizable(false)] string path, [Localizable(false)] string key, DateTime dateTime, object value, bool removeOldValueWhenTypeIsDifferent)
		{
			SetDefaultValue(path + @"\" + key, dateTime, value, removeOldValueWhenTypeIsDifferent);
		}

		/// <summary>
		/// Ustawia domyślną wartość parametru dla konkretnej ścieżki w czasie
		/// </summary>
		/// <param name="key">Nazwa klucza</param>
		/// <param name="dateTime">Data</param>
		/// <param name="value">Wartość</param>
		/// <param name="removeOldValueWhenTypeIsDifferent">Usunięcie wartości w przypadku zmiany typu</param>
		public void SetDefaultValue([Localizable(false)] string key, DateTime dateTime, object value, bool removeOldValueWhenTypeIsDifferent)
		{
			var konfiguracjaKey = GetConfiguration()._Key(key, dateTime);
			// The value named by an empty string is the key's default value.
			var keyEmpty = konfiguracjaKey.Values[string.Empty];
			// A 0 or 1 int written to a checkbox-typed key counts as a checkbox value, so the type
			// check below does not delete it.
			var atype2Checkbox = keyEmpty != null 
				&& keyEmpty.Type == (byte)CfgTypesEnum.atype2Checkbox && value is int && (((int)value == 1) || ((int)value == 0));

			// When the stored default's type differs from the new value's type, the default entry
			// is deleted before the new default is written.
			if (removeOldValueWhenTypeIsDifferent && (konfiguracjaKey.Default != null) && (konfiguracjaKey.Default.GetType() != value.GetType()) && !atype2Checkbox )
			{
				konfiguracjaKey.Values.Delete(konfiguracjaKey.Values[string.Empty]);
			}

			// Checkbox values are stored as "1" for true and an empty string for false; other
			// values use ToString.
			var str = atype2Checkbox ? ((int)value).Condition() ? "1" : string.Empty : value.ToString();
			konfiguracjaKey.Default = str;

			if (!ConfigurationOpened)
			{
				// Cache is filled with the written string for the day of dateTime, so a later read
				// for that day skips the configuration.
				dateTimeCacheDateTime[key] = str;
				cacheDateTime[key] = dateTime.ToDayStart();
			}
		}

		/// <summary>
		/// Pobiera informację, czy baza danych Optimy jest obsługiwana przez jedną firmę
		/// </summary>
		public bool OOddzialowa
		{
			get { return false; }
		}

		/// <summary>
		/// Pobiera informację, czy baza danych Optimy jest ustawiona jako pracująca rozproszone
		/// </summary>
		public int PracaRozproszona
		{
			// Key text is passed as written; GetValue only trims it, so its spelling must match
			// the configuration key.
			get { return GetIntValue("Pracarozproszona"); }
		}

		/// <summary>
		/// Pobiera informcję o typie księgowości
		/// </summary>
		public int TypKsiegowosci
		{
			get { return GetIntValue("RodzajKsiegowosci"); }
		}

		public bool UseKsefv2
		{
			get
			{
				// Any non-empty service key returns true regardless of the work mode.
				var serviceKey = GetValue("KSeFServiceKey");
				if (!string.IsNullOrEmpty(serviceKey))
				{
					return true;
				}
				// With work mode 2 the result is true only from the fixed local date onwards; all
				// other modes return true.
				if (GetIntValue("KSeFTrybPracy") == 2)
				{
					var from = new DateTime(2026, 2, 1, 0, 0, 0, DateTimeKind.Local);
					return DateTime.Now >= from;
				}
				return true;
			}
		}

		public IList<ICfgKey> GetKeys([Localizable(false)] string stringKey, DateTime dateTime)
		{
			IList<ICfgKey> keyList = new List<ICfgKey>();
			foreach (ICfgKey key in GetConfiguration()._Key(stringKey, dateTime).Keys)
			{
				// Keeps only child keys whose period contains dateTime, with PeriodFrom inclusive
				// and PeriodTo exclusive.
				if (key.PeriodFrom <= dateTime && dateTime < key.PeriodTo)
				{
					keyList.Add(key);
				}
			}
			return keyList;
		}

		public ICfgKey GetKey([Localizable(false)] string stringKey, DateTime dateTime)
		{
			return GetConfiguration()._Key(stringKey, dateTime);
		}

		public IList<ICfgKey> GetKeysCurrent([Localizable(false)] string stringKey)
		{
			IList<ICfgKey> keyList = new List<ICfgKey>();
			// Unlike GetKeys, child keys are not filtered by period.
			foreach (ICfgKey key in GetConfiguration()._Key(stringKey, DateTime.Now).Keys)
			{
				keyList.Add(key);
			}
			return keyList;
		}
		
		public void DeleteKey([Localizable(false)] string key, DateTime dateTime)
		{
			// The parent path is the key up to its last backslash; a key without a backslash makes
			// GetPathFromKey throw.
			ICfgKey keyParent = GetConfiguration()._Key(GetPathFromKey(key), dateTime);
			CfgKey konfiguracjaKey = GetConfiguration()._Key(key, dateTime);
			((ICfgKeys)keyParent.Keys).Delete(konfiguracjaKey);
			dateTimeCacheDateTime.Remove(key);
			cacheDateTime.Remove(key);
		}
		
		public void SetDefaultValueNewKey([Localizable(false)] string path, [Localizable(false)] string key, DateTime dateTime, object value, CfgTypesEnum type, bool removeOldValueWhenTypeIsDifferent)
		{
			// A null value writes nothing and raises no error.
			if (value == null)
			{
				return;
			}
			
			// Existence is decided by whether reading the key throws a COMException.
			if (DoesKeyExists(path, key, dateTime))
			{
				SetOldKeyIfValueIsDifferent(path, key, dateTime, value, type, removeOldValueWhenTypeIsDifferent);
				return;
			}

			((ICfgValue)AddKeyByPathAndKey(path, key, dateTime).Values.AddNew(string.Empty, type)).Value = value;
		}

		public void SetDefaultValueNewKey([Localizable(false)] string key, DateTime dateTime, object value, CfgTypesEnum type, bool removeOldValueWhenTypeIsDifferent)
		{
			SetDefaultValueNewKey(GetPathFromKey(key), GetDefaultKeyFromKey(key), dateTime, value, type, removeOldValueWhenTypeIsDifferent);
		}

		public void SetDefaultValueNewKey([Localizable(false)] string key, DateTime dateTime, object value)
		{
			SetDefaultValueNewKey(key, dateTime, value, CfgTypesEnum.atypeString, true);
		}

		public void SetDefaultValueNewKeyAsCurrency([Localizable(false)] string key, DateTime dateTime, object value, bool removeOldValueWhenTypeIsDifferent)
		{
			const CfgTypesEnum type = CfgTypesEnum.atypeCurrency;
			SetDefaultValueNewKey(key, dateTime, value, type, removeOldValueWhenTypeIsDifferent);
		}

		public void SetDefaultValueNewKeyAsInt([Localizable(false)] string key, DateTime dateTime, int value, bool removeOldValueWhenTypeIsDifferent)
		{
			const CfgTypesEnum type = CfgTypesEnum.atypeNumeric;
			SetDefaultValueNewKey(key, dateTime, value, type, removeOldValueWhenTypeIsDifferent);
		}
		
		private void SetOldKeyIfValueIsDifferent([Localizable(false)] string path, [Localizable(false)] string key, DateTime dateTime, object value, CfgTypesEnum type, bool removeOldValueWhenTypeIsDifferent)
		{
			var konfiguracjaKey = GetConfiguration()._Key(path + @"\" + key, dateTime);
			// Keys holding more than one value are left unchanged.
			if (konfiguracjaKey.Values.Count == 1)
			{
				if (konfiguracjaKey.PeriodFrom == dateTime)
				{
					SetDefaultValue(path, key, dateTime, value, removeOldValueWhenTypeIsDifferent);
					return;
				}
				
				// Reference comparison on objects: a boxed value equal to the stored default
				// usually still counts as different and adds a new period.
				if (konfiguracjaKey.Default == null || (konfiguracjaKey.Default != value))
				{
					var newKey = AddKeyByPathAndKey(path, key, dateTime);
					// Without type replacement a second value is added to the new key; with it,
					// the new key's default is overwritten.
					if(!removeOldValueWhenTypeIsDifferent)//dodajemy drugą wartość do wartości globalnej i do wszystkich stanowisk
					{
						((ICfgValue)newKey.Values.AddNew(string.Empty, type)).Value = value;
						return;
					}	
					SetDefaultValue(path, key, dateTime, value, true);//zamieniamy wartość stanowiskową i globalną na nowa wartość
				}
			}
		}

		private bool DoesKeyExists([Localizable(false)] string path, [Localizable(false)] string key, DateTime dateTime)
		{
			try
			{
				// Used only for its exception; the returned key is discarded.
				GetConfiguration()._Key(path + @"\" + key, dateTime);
				return true;
			}
			catch (COMException )
			{
				return false;
			}
		}

		private string GetDefaultKeyFromKey([Localizable(false)]string key)
		{
			// Example: "A\B\C" gives "C"; with no backslash LastIndexOf is -1, so the whole key is
			// returned.
			return key.Substring(key.LastIndexOf(@"\") + 1);
		}

		private string GetPathFromKey([Localizable(false)] string key)
		{
			// Example: "A\B\C" gives "A\B"; with no backslash Remove(-1) throws
			// ArgumentOutOfRangeException.
			return key.Remove(key.LastIndexOf(@"\"));
		}

		private CfgKey AddKeyByKey([Localizable(false)] string key, DateTime dateTime)
		{
			// Adds a child named after the last segment under the key's parent path, with its
			// period starting at dateTime.
			return ((ICfgKeys)GetConfiguration()._Key(GetPathFromKey(key), dateTime).Keys).AddNew(GetDefaultKeyFromKey(key), dateTime);
		}

		private CfgKey AddKeyByPathAndKey([Localizable(false)] string path, [Localizable(false)] string key, DateTime dateTime)
		{
			return ((ICfgKeys)GetConfiguration()._Key(path, dateTime).Keys).AddNew(key, dateTime);
		}

		#region Oblsuga diet ryczaltowych

		/// <summary>
		/// Metoda do obsługi diet ryczałtowych
		/// </summary>
		/// <param name="OwnerSession">Sesja</param>
		/// <param name="BazaKonfiguracyjna">Baza konfiguracyjna</param>
		/// <param name="NaDzien">Data</param>
		/// <returns>Tablica rekordów z elementami Kraj, Wartosc1 i Waluta</returns>
		public IClientCollection DietyRyczalty(AdoSession OwnerSession, byte BazaKonfiguracyjna, DateTime NaDzien)
		{
			IClientCollection dietyRyczalty = this.GetConfiguration().DietyRyczalty(OwnerSession, BazaKonfiguracyjna, NaDzien);

			return dietyRyczalty;
		}

		/// <summary>
		/// Metoda do obsługi diet ryczałtowych
		/// </summary>
		/// <param name="BazaKonfiguracyjna">Baza konfiguracyjna</param>
		/// <param name="KodKraju">Kod kraju</param>
		/// <param name="NaDzien">Data</param>
		/// <returns>Wartość diety</returns>
		public decimal WartoscDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien)
		{
			decimal wartoscDiety = this.GetConfiguration().WartoscDiety(BazaKonfiguracyjna, KodKraju, NaDzien);

			return wartoscDiety;
		}

		/// <summary>
		/// Metoda do obsługi diet ryczałtowych
		/// </summary>
		/// <param name="BazaKonfiguracyjna">Baza konfiguracyjna</param>
		/// <param name="KodKraju">Kod kraju</param>
		/// <param name="NaDzien">Data</param>
		/// <returns>Waluta</returns>
		public string WalutaDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien)
		{
			string walutaDiety = this.GetConfiguration().WalutaDiety(BazaKonfiguracyjna, KodKraju, NaDzien);

			return walutaDiety;
		}

		#endregion
	}
}
