// The program's own COM library CDNKONFIGLib, written from its .NET callers: the program's configuration tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNKONFIGLib
{
    /// <summary>Type of a configuration value (ICfgValue.Type); a checkbox value is stored as "1" or empty text.</summary>
    public enum CfgTypesEnum
    {
        atypeString = 1,
        atypeNumeric = 2,
        atypeCurrency = 3,
        atype2Checkbox = 11
    }

    public interface IKonfiguracja
    {
        /// <summary>The text of the default value of the key of that name (a path when it holds '\'); null when there is none.</summary>
        string get_Value(string Name);

        void set_Value(string Name, string Value);

        /// <summary>The key a path names, in the version valid on the date.</summary>
        CfgKey _Key(string Path, DateTime Date);

        IClientCollection DietyRyczalty(AdoSession OwnerSession, byte BazaKonfiguracyjna, DateTime NaDzien);

        decimal WartoscDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien);

        string WalutaDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien);
    }

    public interface ICfgKey
    {
        object Default { get; set; }

        DateTime PeriodFrom { get; }

        DateTime PeriodTo { get; }

        CfgKeys Keys { get; }

        CfgValues Values { get; }
    }

    public interface ICfgKeys : IEnumerable
    {
        /// <summary>A new version of the child key of that name, valid from the date.</summary>
        CfgKey AddNew(string Name, DateTime PeriodFrom);

        void Delete(CfgKey Key);
    }

    public interface ICfgValue
    {
        string Name { get; }

        object Value { get; set; }

        byte Type { get; }
    }

    /// <summary>
    /// The configuration tree of the company database: keys (CDN.CfgKlucze, each version valid for a period) under a
    /// parent key, each with named values (CDN.CfgWartosci; the value named with empty text is the key's default).
    /// Changes are written at once on the session's connection.
    /// </summary>
    [ProgId("CDNKonfig.Konfiguracja")]
    public class Konfiguracja : IKonfiguracja, IInitializeSession
    {
        /// <summary>The root key of the tree.</summary>
        internal const int RootId = 1;

        private ISession _session;

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        internal ADODB.Connection Connection
        {
            get
            {
                var session = _session as IAdoSession;
                if (session == null)
                    throw new COMException("Konfiguracja nie ma sesji.", unchecked((int)0x80004005));
                return session.Connection;
            }
        }

        public string get_Value(string Name)
        {
            CfgKey key = Find(Name, DateTime.Now);
            CfgValue value = key?.Values[string.Empty];
            return value == null ? null : value.Text;
        }

        public void set_Value(string Name, string Value)
        {
            CfgKey key = Find(Name, DateTime.Now);
            if (key == null)
            {
                int id = Sql.Insert(Connection, "INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa, CFK_OkresOd, CFK_OkresDo) VALUES (?, ?, NULL, NULL)",
                    RootId, Name);
                key = new CfgKey(this, id, RootId, Name, null, null);
            }
            key.Default = Value;
        }

        public CfgKey _Key(string Path, DateTime Date)
        {
            CfgKey key = ByPath(Path, Date);
            if (key == null)
                throw new COMException("Klucz konfiguracji " + Path + " nie istnieje.", unchecked((int)0x80004005));
            return key;
        }

        /// <summary>A key by path, or (a name without '\') the key of that name wherever it stands in the tree.</summary>
        private CfgKey Find(string name, DateTime date)
        {
            if (name.IndexOf('\\') >= 0 || name.IndexOf('/') >= 0)
                return ByPath(name, date);
            return Version(Sql.Rows(Connection, "SELECT CFK_CfkId, CFK_ParentId, CFK_Nazwa, CFK_OkresOd, CFK_OkresDo FROM CDN.CfgKlucze WHERE CFK_Nazwa = ?", name), date);
        }

        private CfgKey ByPath(string path, DateTime date)
        {
            CfgKey key = null;
            int parent = RootId;
            string[] names = path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++)
            {
                // The program's own SQL walks the company branch ("\Firma\...") as the root's child ROOT2.
                string name = i == 0 && string.Equals(names[i], "Firma", StringComparison.OrdinalIgnoreCase) ? "ROOT2" : names[i];
                key = Version(Children(parent).Where(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase)), date);
                if (key == null)
                    return null;
                parent = key.Id;
            }
            return key;
        }

        internal IEnumerable<CfgKey> Children(int parent)
        {
            return Keys(Sql.Rows(Connection, "SELECT CFK_CfkId, CFK_ParentId, CFK_Nazwa, CFK_OkresOd, CFK_OkresDo FROM CDN.CfgKlucze WHERE CFK_ParentId = ?", parent));
        }

        private IEnumerable<CfgKey> Keys(List<object[]> rows)
        {
            return rows.Select(r => new CfgKey(this, Convert.ToInt32(r[0]), Convert.ToInt32(r[1]), Convert.ToString(r[2]),
                r[3] == null ? (DateTime?)null : Convert.ToDateTime(r[3]), r[4] == null ? (DateTime?)null : Convert.ToDateTime(r[4])));
        }

        private CfgKey Version(List<object[]> rows, DateTime date)
        {
            return Version(Keys(rows), date);
        }

        /// <summary>Of the versions of one key, the one whose period holds the date (the latest start wins).</summary>
        private static CfgKey Version(IEnumerable<CfgKey> versions, DateTime date)
        {
            return versions.Where(k => k.PeriodFrom <= date && date < k.PeriodTo).OrderByDescending(k => k.PeriodFrom).FirstOrDefault();
        }

        /// <summary>
        /// Flat-rate travel allowances of the day as a client collection: the collection takes its rows from SQL text
        /// alone, which cannot carry the day as a parameter, so this is not available (WartoscDiety and WalutaDiety are).
        /// </summary>
        public IClientCollection DietyRyczalty(AdoSession OwnerSession, byte BazaKonfiguracyjna, DateTime NaDzien)
        {
            throw new COMException("Lista diet ryczałtowych na dzień nie jest dostępna; WartoscDiety i WalutaDiety podają dietę kraju.", unchecked((int)0x80004001));
        }

        public decimal WartoscDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien)
        {
            return Convert.ToDecimal(Dieta(BazaKonfiguracyjna, "Wartosc1", KodKraju, NaDzien) ?? 0m);
        }

        public string WalutaDiety(byte BazaKonfiguracyjna, string KodKraju, DateTime NaDzien)
        {
            return Convert.ToString(Dieta(BazaKonfiguracyjna, "Waluta", KodKraju, NaDzien));
        }

        private object Dieta(byte bazaKonfiguracyjna, string column, string kodKraju, DateTime naDzien)
        {
            ADODB.Connection connection = bazaKonfiguracyjna != 0 ? ((IAdoSession)_session).ConfigConnection : Connection;
            return Sql.Scalar(connection, "SELECT " + column + " FROM CDN.CfgDietyRyczalty(?) WHERE KodKraju = ?", naDzien, kodKraju);
        }
    }

    /// <summary>One version of a configuration key.</summary>
    public class CfgKey : ICfgKey
    {
        private readonly Konfiguracja _konfiguracja;
        private readonly DateTime? _from;
        private readonly DateTime? _to;

        internal CfgKey(Konfiguracja konfiguracja, int id, int parentId, string name, DateTime? from, DateTime? to)
        {
            _konfiguracja = konfiguracja;
            Id = id;
            ParentId = parentId;
            Name = name;
            _from = from;
            _to = to;
        }

        internal int Id { get; }

        internal int ParentId { get; }

        internal string Name { get; }

        internal Konfiguracja Konfiguracja
        {
            get { return _konfiguracja; }
        }

        public DateTime PeriodFrom
        {
            get { return _from ?? DateTime.MinValue; }
        }

        public DateTime PeriodTo
        {
            get { return _to ?? DateTime.MaxValue; }
        }

        public CfgKeys Keys
        {
            get { return new CfgKeys(_konfiguracja, Id); }
        }

        public CfgValues Values
        {
            get { return new CfgValues(this); }
        }

        /// <summary>The value named with empty text, typed by its value type.</summary>
        public object Default
        {
            get { return Values[string.Empty]?.Value; }
            set
            {
                CfgValue stored = Values[string.Empty] ?? Values.AddNew(string.Empty, CfgTypesEnum.atypeString);
                stored.Value = value;
            }
        }
    }

    /// <summary>The child keys of a key (every version of each).</summary>
    public class CfgKeys : ICfgKeys
    {
        private readonly Konfiguracja _konfiguracja;
        private readonly int _parentId;

        internal CfgKeys(Konfiguracja konfiguracja, int parentId)
        {
            _konfiguracja = konfiguracja;
            _parentId = parentId;
        }

        public IEnumerator GetEnumerator()
        {
            return _konfiguracja.Children(_parentId).ToList().GetEnumerator();
        }

        /// <summary>
        /// The version of the key valid until then ends on the date; the new one runs from the date to where the old one
        /// ran (or to the start of the next version).
        /// </summary>
        public CfgKey AddNew(string Name, DateTime PeriodFrom)
        {
            List<CfgKey> versions = _konfiguracja.Children(_parentId).Where(k => string.Equals(k.Name, Name, StringComparison.OrdinalIgnoreCase)).ToList();
            CfgKey current = versions.FirstOrDefault(k => k.PeriodFrom <= PeriodFrom && PeriodFrom < k.PeriodTo);
            DateTime? to = current != null
                ? (current.PeriodTo == DateTime.MaxValue ? (DateTime?)null : current.PeriodTo)
                : versions.Where(k => k.PeriodFrom > PeriodFrom).Select(k => (DateTime?)k.PeriodFrom).OrderBy(d => d).FirstOrDefault();
            ADODB.Connection connection = _konfiguracja.Connection;
            if (current != null)
                Sql.Execute(connection, "UPDATE CDN.CfgKlucze SET CFK_OkresDo = ? WHERE CFK_CfkId = ?", PeriodFrom, current.Id);
            int id = Sql.Insert(connection, "INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa, CFK_OkresOd, CFK_OkresDo) VALUES (?, ?, ?, ?)",
                _parentId, Name, PeriodFrom, to);
            return new CfgKey(_konfiguracja, id, _parentId, Name, PeriodFrom, to);
        }

        /// <summary>Deletes the key version with its values and its child keys.</summary>
        public void Delete(CfgKey Key)
        {
            foreach (CfgKey child in _konfiguracja.Children(Key.Id).ToList())
                new CfgKeys(_konfiguracja, Key.Id).Delete(child);
            ADODB.Connection connection = _konfiguracja.Connection;
            Sql.Execute(connection, "DELETE FROM CDN.CfgWartosci WHERE CFW_CfkId = ?", Key.Id);
            Sql.Execute(connection, "DELETE FROM CDN.CfgKlucze WHERE CFK_CfkId = ?", Key.Id);
        }
    }

    /// <summary>The named values of a key version.</summary>
    public class CfgValues : IEnumerable
    {
        private readonly CfgKey _key;

        internal CfgValues(CfgKey key)
        {
            _key = key;
        }

        private List<CfgValue> Read()
        {
            return Sql.Rows(_key.Konfiguracja.Connection, "SELECT CFW_CfwId, CFW_Nazwa, CFW_Typ, CFW_Wartosc FROM CDN.CfgWartosci WHERE CFW_CfkId = ?", _key.Id)
                .Select(r => new CfgValue(_key.Konfiguracja, Convert.ToInt32(r[0]), Convert.ToString(r[1]), Convert.ToByte(r[2]), Convert.ToString(r[3])))
                .ToList();
        }

        public int Count
        {
            get { return Read().Count; }
        }

        /// <summary>The value of that name; null when the key has none.</summary>
        public CfgValue this[string Name]
        {
            get { return Read().FirstOrDefault(v => string.Equals(v.Name, Name ?? string.Empty, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator GetEnumerator()
        {
            return Read().GetEnumerator();
        }

        public CfgValue AddNew(string Name, CfgTypesEnum Type)
        {
            int id = Sql.Insert(_key.Konfiguracja.Connection, "INSERT INTO CDN.CfgWartosci (CFW_CfkId, CFW_Nazwa, CFW_Typ, CFW_Wartosc) VALUES (?, ?, ?, ?)",
                _key.Id, Name ?? string.Empty, (byte)Type, string.Empty);
            return new CfgValue(_key.Konfiguracja, id, Name ?? string.Empty, (byte)Type, string.Empty);
        }

        public void Delete(CfgValue Value)
        {
            Sql.Execute(_key.Konfiguracja.Connection, "DELETE FROM CDN.CfgWartosci WHERE CFW_CfwId = ?", Value.Id);
        }
    }

    public class CfgValue : ICfgValue
    {
        private readonly Konfiguracja _konfiguracja;

        internal CfgValue(Konfiguracja konfiguracja, int id, string name, byte type, string text)
        {
            _konfiguracja = konfiguracja;
            Id = id;
            Name = name;
            Type = type;
            Text = text;
        }

        internal int Id { get; }

        public string Name { get; }

        public byte Type { get; }

        /// <summary>The value as stored.</summary>
        internal string Text { get; private set; }

        /// <summary>A numeric value as a number, a currency as decimal, a checkbox as bool, anything else as text.</summary>
        public object Value
        {
            get
            {
                string text = Text ?? string.Empty;
                switch ((CfgTypesEnum)Type)
                {
                    case CfgTypesEnum.atype2Checkbox:
                        return text == "1";
                    case CfgTypesEnum.atypeNumeric:
                        int number;
                        decimal fraction;
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                            return number;
                        if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out fraction))
                            return fraction;
                        return text;
                    case CfgTypesEnum.atypeCurrency:
                        decimal amount;
                        return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? (object)amount : text;
                    default:
                        return text;
                }
            }
            set
            {
                string text = value is bool flag ? (flag ? "1" : string.Empty) : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
                Sql.Execute(_konfiguracja.Connection, "UPDATE CDN.CfgWartosci SET CFW_Wartosc = ? WHERE CFW_CfwId = ?", text, Id);
                Text = text;
            }
        }
    }
}
