// The program's own COM library CDNHeal, written from its .NET callers: an object of the program over one row of its
// table.
using System;
using CDNBase;

namespace CDNHeal
{
    /// <summary>
    /// An object read from one row of a collection's recordset: its properties read and write the row's columns (the
    /// changes reach the database when the session saves).
    /// </summary>
    public abstract class ObiektBazy : IInitializeRS, IInitializeSession, IIdentity
    {
        private ADODB.Recordset _recordset;
        private object _bookmark;
        private ISession _session;

        internal KolekcjaBazy Kolekcja { get; private set; }

        internal object Bookmark
        {
            get { return _bookmark; }
        }

        public void InitializeRS(ADODB.Recordset pRS, InitializeType _iReason, string _sPrefix, ICollection _pCollection)
        {
            _recordset = pRS;
            _bookmark = pRS.Bookmark;
            Kolekcja = _pCollection as KolekcjaBazy;
            if (_iReason == InitializeType.AddNew)
                NowyWiersz();
        }

        /// <summary>Fills the columns of a new row that must not stay empty.</summary>
        protected virtual void NowyWiersz()
        {
        }

        public ADODB.Recordset Recordset
        {
            get { return _recordset; }
        }

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        public ISession Session
        {
            get { return _session ?? Kolekcja?.Session; }
        }

        public int ID
        {
            get { return Pole<int>(Kolekcja.Klucz); }
        }

        /// <summary>The prefix of the table's columns ("Knt_" of Knt_KntID).</summary>
        internal string Prefiks
        {
            get { return Kolekcja.Klucz.Substring(0, Kolekcja.Klucz.IndexOf('_') + 1); }
        }

        private StempelObiektu _stempel;

        /// <summary>Who added and who last changed the row.</summary>
        public object Stempel
        {
            get { return _stempel ?? (_stempel = new StempelObiektu(this)); }
        }

        private ADODB.Fields Wiersz
        {
            get
            {
                _recordset.Bookmark = _bookmark;
                return _recordset.Fields;
            }
        }

        /// <summary>The value of a column of the row (a default for an empty one; empty text for text).</summary>
        protected internal T Pole<T>(string kolumna)
        {
            return Wartosc.Na<T>(Wiersz[kolumna].Value);
        }

        protected internal void Pole(string kolumna, object wartosc)
        {
            Wiersz[kolumna].Value = wartosc ?? DBNull.Value;
            _recordset.Update();
        }

        private readonly System.Collections.Generic.Dictionary<string, KolekcjaBazy> _szczegoly = new System.Collections.Generic.Dictionary<string, KolekcjaBazy>();

        /// <summary>
        /// The collection of this object's details (rows whose column holds this object's key): the given new collection
        /// the first time, the same one afterwards.
        /// </summary>
        protected T Szczegoly<T>(T kolekcja, string kolumna) where T : KolekcjaBazy
        {
            string klucz = typeof(T).FullName + "|" + kolumna;
            if (_szczegoly.TryGetValue(klucz, out KolekcjaBazy istniejaca))
                return (T)istniejaca;
            _szczegoly[klucz] = kolekcja.Szczegoly<T>(this, kolumna);
            return kolekcja;
        }

        /// <summary>An object of the session's collection (a ProgID) that the where clause selects.</summary>
        protected object Obiekt(string progId, string where)
        {
            return Session.CreateObject(progId, where);
        }

        internal void UsunWiersz()
        {
            _recordset.Bookmark = _bookmark;
            _recordset.Delete();
        }
    }

    internal static class Wartosc
    {
        /// <summary>A column value as the type a property has (a default for an empty value; empty text for text).</summary>
        internal static T Na<T>(object value)
        {
            if (value == null || value is DBNull)
                return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
            if (value is T typed)
                return typed;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The key (ID) of one of the program's objects, whichever library it comes from; 0 for none.</summary>
        internal static int Id(object obiekt)
        {
            if (obiekt == null)
                return 0;
            if (obiekt is IIdentity identity)
                return identity.ID;
            return Convert.ToInt32(((dynamic)obiekt).ID);
        }
    }

    /// <summary>The stamp of a row: the operators who added and last changed it and when (the row's own columns).</summary>
    internal sealed class StempelObiektu : IStempel
    {
        private readonly ObiektBazy _obiekt;

        internal StempelObiektu(ObiektBazy obiekt)
        {
            _obiekt = obiekt;
        }

        private string P
        {
            get { return _obiekt.Prefiks; }
        }

        public int ConfigDB
        {
            get { return 0; }
        }

        public int DokumentId
        {
            get { return _obiekt.ID; }
        }

        public int DokumentTyp
        {
            get { return 0; }
        }

        public int NieRejestrujOperacjiStandardowych { get; set; }

        public int NieRejestrujOperacji { get; set; }

        private string _opis;

        public object OpeZal
        {
            get { return Operator(OpeZalID); }
        }

        public int OpeZalID
        {
            get { return _obiekt.Pole<int>(P + "OpeZalID"); }
        }

        public string OpeZalKod
        {
            get { return _obiekt.Pole<string>(P + "OpeZalKod"); }
        }

        public string OpeZalNazwisko
        {
            get { return _obiekt.Pole<string>(P + "OpeZalNazwisko"); }
        }

        public DateTime TSZal
        {
            get { return _obiekt.Pole<DateTime>(P + "TS_Zal"); }
        }

        public object OpeMod
        {
            get { return Operator(OpeModID); }
        }

        public int OpeModID
        {
            get { return _obiekt.Pole<int>(P + "OpeModID"); }
        }

        public string OpeModKod
        {
            get { return _obiekt.Pole<string>(P + "OpeModKod"); }
        }

        public string OpeModNazwisko
        {
            get { return _obiekt.Pole<string>(P + "OpeModNazwisko"); }
        }

        public DateTime TSMod
        {
            get { return _obiekt.Pole<DateTime>(P + "TS_Mod"); }
        }

        private object Operator(int id)
        {
            return id == 0 ? null : _obiekt.Session.CreateObject("CDN.Operatorzy", "Ope_OpeID = " + id);
        }

        /// <summary>Marks the row changed now by the logged operator.</summary>
        public void UpdateInfo()
        {
            ILogin login = ((IAdoSession)_obiekt.Session).Login;
            var ope = (Operator)Operator(login.OperatorID);
            _obiekt.Pole(P + "OpeModID", login.OperatorID);
            _obiekt.Pole(P + "OpeModKod", ope?.Kod ?? string.Empty);
            _obiekt.Pole(P + "OpeModNazwisko", ope?.Nazwisko ?? string.Empty);
            _obiekt.Pole(P + "TS_Mod", DateTime.Now);
        }

        /// <summary>Writes an entry of the register of operations (CDN.RejestrOperacjiDodaj) for the row.</summary>
        public void RejestrOperacjiDodaj(int Typ, string Opis)
        {
            if (NieRejestrujOperacji != 0)
                return;
            var command = new ADODB.Command
            {
                ActiveConnection = ((IAdoSession)_obiekt.Session).Connection,
                CommandText = "CDN.RejestrOperacjiDodaj",
                CommandType = ADODB.CommandTypeEnum.adCmdStoredProc
            };
            object[] values = { DokumentTyp, 0, DokumentId, string.Empty, Typ, string.IsNullOrEmpty(Opis) ? _opis ?? string.Empty : Opis };
            string[] names = { "@ObiektTyp", "@ObiektSubTyp", "@ObiektID", "@ObiektNazwa", "@OperacjaTyp", "@Opis" };
            for (int i = 0; i < names.Length; i++)
                command.Parameters.Append(command.CreateParameter(names[i], values[i] is string ? ADODB.DataTypeEnum.adVarWChar : ADODB.DataTypeEnum.adInteger,
                    ADODB.ParameterDirectionEnum.adParamInput, 0, values[i]));
            object parameters = Type.Missing;
            command.Execute(out object _, ref parameters);
        }

        /// <summary>The description of the next entry written without one.</summary>
        public void RejestrOperacjiUstawOpis(string Opis)
        {
            _opis = Opis;
        }
    }
}

namespace CDNHeal
{
    /// <summary>The error of an operation the program's native engine does (posting, calculating, verifying documents).</summary>
    internal static class Silnik
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        internal static System.Runtime.InteropServices.COMException Brak(string operacja)
        {
            return new System.Runtime.InteropServices.COMException(
                operacja + ": operacja silnika programu, którego ta biblioteka nie zawiera.", E_NOTIMPL);
        }
    }
}
