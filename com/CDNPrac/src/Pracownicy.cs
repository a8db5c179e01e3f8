// The program's own COM library CDNPrac, written from its .NET callers: employees, their history records (terms of
// employment for a period), departments, contracts, allowances and per diems.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNPrac
{
    /// <summary>How the social security contribution base of an employee is set.</summary>
    public enum PodstSklSpolEnum
    {
        /// <summary>
        /// The values are 1 and 2. Neither is 0, so an unset field of this type matches neither.
        /// </summary>
        SkladkaEmeryRentowaBazujacaNaDochodzie = 1,
        SkladkaZdrowotnaZrozumialaDlaPracownika = 2
    }

    /// <summary>
    /// The employee members callers see. Pracownik backs the collections with child tables tied by
    /// the employee's key.
    /// </summary>
    public interface IPracownik
    {
        int ID { get; }
        string HasloDoWydrukow { get; }
        /// <summary>
        /// TrybEdycji is a plain setting of the object, not a column of CDN.PracKod.
        /// </summary>
        int TrybEdycji { get; set; }

        /// <summary>The employee's history records; an item by a date is the record valid on that day.</summary>
        ICollection Historia { get; }

        ICollection Dodatki { get; }
        ICollection PracDiety { get; }
        ICollection Umowy { get; }
        ICollection Wyplaty { get; }
        ICollection Atrybuty { get; }
        ICollection Limity { get; }
        ICollection KartyRcp { get; }
        dynamic CzasPracy { get; }

        /// <summary>The history record valid on the day (the latest one before it when none is).</summary>
        IHistoria GetHistoriaAktualna(DateTime Data, int Tryb = 0);
    }

    /// <summary>An employee (CDN.PracKod).</summary>
    public class Pracownik : ObiektBazy, IPracownik
    {
        /// <summary>
        /// The printout password is read only here.
        /// </summary>
        public string HasloDoWydrukow => Pole<string>("PRA_HasloDoWydrukow");

        /// <summary>Set before changing a history record: 1 adds a new record, 0 corrects the current one.</summary>
        public int TrybEdycji { get; set; }

        /// <summary>
        /// Each collection property builds a new collection on every read. It hands Szczegoly the
        /// child column that holds the employee's ID, such as PRE_PraId for history records.
        /// </summary>
        public ICollection Historia => Szczegoly(new HistoriaKolekcja(), "PRE_PraId");
        public ICollection Dodatki => Szczegoly(new DodatkiKolekcja(), "DOD_PraId");
        public ICollection PracDiety => Szczegoly(new PracDietyKolekcja(), "PDI_PraId");
        public ICollection Umowy => Szczegoly(new UmowyKolekcja(), "UMW_PraId");
        public ICollection Wyplaty => Szczegoly(new WyplatyKolekcja(), "WPL_PraId");
        public ICollection Atrybuty => throw Silnik.Brak("Pracownik.Atrybuty");
        public ICollection Limity => throw Silnik.Brak("Pracownik.Limity");
        public ICollection KartyRcp => throw Silnik.Brak("Pracownik.KartyRcp");
        public dynamic CzasPracy => throw Silnik.Brak("Pracownik.CzasPracy");

        /// <summary>
        /// First the date indexer looks for the record whose period holds the day; only when that
        /// gives null does Ostatnia take the latest record starting on or before it. Example: with
        /// records for 2020 and for 2022, a query for 15 June 2021 matches no period, so the 2020
        /// record is returned. Historia is read twice, so each step uses its own collection.
        /// </summary>
        public IHistoria GetHistoriaAktualna(DateTime Data, int Tryb = 0)
        {
            return (IHistoria)Historia[Data] ?? (IHistoria)((HistoriaKolekcja)Historia).Ostatnia(Data);
        }
    }

    [ProgId("CDN.Pracownicy")]
    public class PracownicyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.PracKod keyed by PRA_PraId, the column Historia.Pracownik filters on.
        /// </summary>
        public PracownicyKolekcja() : base("CDN.PracKod", "PRA_PraId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Pracownik();
    }

    /// <summary>
    /// The history record members callers see. The grouped data (terms, taxes, insurance, PPK) come
    /// as wrapper objects over the same row.
    /// </summary>
    public interface IHistoria
    {
        int ID { get; }
        object Pracownik { get; }
        OkresOdDo Okres { get; }
        OkresOdDo Zatrudnienie { get; }
        OkresOdDo Niepelnosprawnosc { get; }
        string Imie1 { get; }
        string Nazwisko { get; }
        string Pesel { get; }
        string NipE { get; }
        DateTime DataUr { get; }
        string Email { get; }
        int TypPracownika { get; }
        int Aktualizacja { get; set; }
        int StNiepelnosp { get; set; }
        int ZestCzasuPracy { get; }
        DateTime WaznoscBadanOkres { get; set; }
        Dzial Dzial { get; set; }
        dynamic Kalendarz { get; set; }
        Etat Etat { get; }
        Podatki Podatki { get; }
        IUbezpieczenie Ubezp { get; }
        IPPK PPK { get; }
        dynamic Absencja { get; }
    }

    /// <summary>An employee's history record: the data valid for a period (CDN.PracEtaty).</summary>
    public class Historia : ObiektBazy, IHistoria
    {
        /// <summary>
        /// Looks the employee up on every read through CDN.Pracownicy, the ProgId of
        /// PracownicyKolekcja, by the record's PRE_PraId.
        /// </summary>
        public object Pracownik => Obiekt("CDN.Pracownicy", "PRA_PraId = " + Pole<int>("PRE_PraId"));
        /// <summary>
        /// Okres is the record's validity period: the PRE_DataOd and PRE_DataDo columns that the
        /// date indexer and Ostatnia of HistoriaKolekcja filter on.
        /// </summary>
        public OkresOdDo Okres => new OkresOdDo(this, "PRE_DataOd", "PRE_DataDo");
        /// <summary>
        /// Zatrudnienie and Niepelnosprawnosc are further date pairs of the same row, wrapped the
        /// same way.
        /// </summary>
        public OkresOdDo Zatrudnienie => new OkresOdDo(this, "PRE_ZatrudnionyOd", "PRE_ZatrudnionyDo");
        public OkresOdDo Niepelnosprawnosc => new OkresOdDo(this, "PRE_NiepelnosprawnoscOd", "PRE_NiepelnosprawnoscDo");
        public string Imie1 => Pole<string>("PRE_Imie1");
        public string Nazwisko => Pole<string>("PRE_Nazwisko");
        public string Pesel => Pole<string>("PRE_Pesel");
        public string NipE => Pole<string>("PRE_NipE");
        public DateTime DataUr => Pole<DateTime>("PRE_DataUr");
        /// <summary>
        /// Email is kept in PRE_HDKEmail.
        /// </summary>
        public string Email => Pole<string>("PRE_HDKEmail");
        public int TypPracownika => Pole<int>("PRE_TypPracownika");
        public int Aktualizacja { get => Pole<int>("PRE_Aktualizacja"); set => Pole("PRE_Aktualizacja", value); }
        public int StNiepelnosp { get => Pole<int>("PRE_StNiepelnosp"); set => Pole("PRE_StNiepelnosp", value); }
        public int ZestCzasuPracy => Pole<int>("PRE_ZestCzasuPracy");
        public DateTime WaznoscBadanOkres { get => Pole<DateTime>("PRE_WaznoscBadanOkres"); set => Pole("PRE_WaznoscBadanOkres", value); }

        public Dzial Dzial
        {
            // The department is looked up by PRE_DzlId through CDNPrac.Dzialy, the ProgId of the
            // Dzialy collection below, and the result is cast to Dzial.
            get { return (Dzial)Obiekt("CDNPrac.Dzialy", "DZL_DzlId = " + Pole<int>("PRE_DzlId")); }
            // Assigning null stores 0 in PRE_DzlId; otherwise the department's ID is stored.
            set { Pole("PRE_DzlId", value?.ID ?? 0); }
        }

        /// <summary>The working time calendar (of the calendar library, CDN.Kalendarze).</summary>
        public dynamic Kalendarz
        {
            // The calendar is looked up by PRE_KalId through CDN.Kalendarze. The setter stores the
            // ID that Wartosc.Id takes from the value given.
            get { return Obiekt("CDN.Kalendarze", "KAL_KalId = " + Pole<int>("PRE_KalId")); }
            set { Pole("PRE_KalId", Wartosc.Id((object)value)); }
        }

        /// <summary>
        /// Each read builds a new wrapper over this record. A wrapper holds only the record, so its
        /// reads and writes go to this row's columns, and two wrappers of one record see the same
        /// values.
        /// </summary>
        public Etat Etat => new Etat(this);
        public Podatki Podatki => new Podatki(this);
        public IUbezpieczenie Ubezp => new Ubezpieczenie(this);
        public IPPK PPK => new PPK(this);
        public dynamic Absencja => throw Silnik.Brak("Historia.Absencja");
    }

    /// <summary>An employee's history records; an item by a date is the record whose period holds the day.</summary>
    public class HistoriaKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.PracEtaty keyed by PRE_PreId.
        /// </summary>
        public HistoriaKolekcja() : base("CDN.PracEtaty", "PRE_PreId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Historia();

        /// <summary>
        /// A DateTime index is answered by a query; any other index goes to the base indexer.
        /// </summary>
        public override object this[object Index]
        {
            get
            {
                // Both placeholders take the day with its time cut off, so a DateTime at 15:30
                // still matches a record ending that day. When periods overlap, the DESC order
                // returns the one that started last. Example: periods 1 Jan–31 Dec and 1 Jul–31
                // Dec, queried for 10 Aug, give the July record.
                if (Index is DateTime data)
                    return Pierwszy("PRE_DataOd <= ? AND PRE_DataDo >= ?", "PRE_DataOd DESC", data.Date, data.Date);
                return base[Index];
            }
        }

        /// <summary>The last record that starts on or before the day.</summary>
        internal ObiektBazy Ostatnia(DateTime data)
        {
            // Only the start is checked, so a record that ended before the day is still returned
            // when no record starts later.
            return Pierwszy("PRE_DataOd <= ?", "PRE_DataOd DESC", data.Date);
        }
    }

    /// <summary>A period from Od to Do kept in two columns of a row.</summary>
    public class OkresOdDo : IPeriodExt
    {
        /// <summary>
        /// The row whose columns hold the period, plus the two column names. No dates are copied,
        /// so every read and write goes to the row through Pola.
        /// </summary>
        private readonly ObiektBazy _obiekt;
        private readonly string _od;
        private readonly string _do;

        internal OkresOdDo(ObiektBazy obiekt, string od, string @do)
        {
            _obiekt = obiekt;
            _od = od;
            _do = @do;
        }

        /// <summary>
        /// Od and Do are read and set one at a time, and nothing here checks that Od is not after
        /// Do.
        /// </summary>
        public DateTime Od { get => Pola.Data(_obiekt, _od); set => Pola.Ustaw(_obiekt, _od, value); }
        public DateTime Do { get => Pola.Data(_obiekt, _do); set => Pola.Ustaw(_obiekt, _do, value); }
    }

    /// <summary>The terms of employment of a history record (its PRE_ETA columns).</summary>
    public class Etat
    {
        /// <summary>
        /// The history record this wrapper was built for; every property reads and writes its
        /// columns.
        /// </summary>
        private readonly Historia _historia;

        internal Etat(Historia historia)
        {
            _historia = historia;
        }

        /// <summary>
        /// EtatL and EtatM are stored as separate integers in PRE_ETAEtatL and PRE_ETAEtatM.
        /// </summary>
        public int EtatL { get => Pola.Liczba(_historia, "PRE_ETAEtatL"); set => Pola.Ustaw(_historia, "PRE_ETAEtatL", value); }
        public int EtatM { get => Pola.Liczba(_historia, "PRE_ETAEtatM"); set => Pola.Ustaw(_historia, "PRE_ETAEtatM", value); }
        public decimal Stawka { get => Pola.Kwota(_historia, "PRE_ETAStawka"); set => Pola.Ustaw(_historia, "PRE_ETAStawka", value); }
        public DateTime NormaDobowa { get => Pola.Data(_historia, "PRE_ETANormaDobowa"); set => Pola.Ustaw(_historia, "PRE_ETANormaDobowa", value); }

        /// <summary>The position (CDNSlow.DKMStanowiskoColl).</summary>
        public object StanowiskoId
        {
            // The getter returns an object, not a number: it is created through the session from
            // CDNSlow.DKMStanowiskoColl with a DKM_DkmId filter. The setter stores the ID that
            // Wartosc.Id takes from the value.
            get { return _historia.Session.CreateObject("CDNSlow.DKMStanowiskoColl", "DKM_DkmId = " + Pola.Liczba(_historia, "PRE_ETADkmIdStanowisko")); }
            set { Pola.Ustaw(_historia, "PRE_ETADkmIdStanowisko", Wartosc.Id(value)); }
        }
    }

    /// <summary>The tax data of a history record.</summary>
    public class Podatki
    {
        private readonly Historia _historia;

        internal Podatki(Historia historia)
        {
            _historia = historia;
        }

        /// <summary>
        /// The tax columns of the history record, each read and written on its own through Pola.
        /// </summary>
        public int ProgiPodatkowe { get => Pola.Liczba(_historia, "PRE_ProgiPodatkowe"); set => Pola.Ustaw(_historia, "PRE_ProgiPodatkowe", value); }
        public int KosztyTytul { get => Pola.Liczba(_historia, "PRE_KosztyTytul"); set => Pola.Ustaw(_historia, "PRE_KosztyTytul", value); }
        public int UlgaMnoznikL { get => Pola.Liczba(_historia, "PRE_UlgaMnoznikL"); set => Pola.Ustaw(_historia, "PRE_UlgaMnoznikL", value); }
        public int UlgaMnoznikM { get => Pola.Liczba(_historia, "PRE_UlgaMnoznikM"); set => Pola.Ustaw(_historia, "PRE_UlgaMnoznikM", value); }
    }

    /// <summary>The insurance of a history record: which contributions are due and until when, with their codes.</summary>
    public interface IUbezpieczenie
    {
        int JestEmerytal { get; }
        int JestDobrEmerytal { get; }
        int JestRentowe { get; }
        int JestDobrRentowe { get; }
        int JestChorobowe { get; }
        int JestDobrChorobowe { get; }
        int JestWypad { get; }
        int JestDobrZdrow { get; }
        DateTime EmerDo { get; set; }
        int EmerKod { get; set; }
        DateTime RentDo { get; set; }
        int RentKod { get; set; }
        DateTime ChorDo { get; set; }
        int ChorKod { get; set; }
        DateTime WypadDo { get; set; }
        int WypadKod { get; set; }
        DateTime ZdrowOd { get; }
        DateTime ZdrowDo { get; set; }
        int ZdrowKod { get; set; }
    }

    /// <summary>
    /// Every member maps to a column named PRE_UBZ plus its own name, through the three helpers
    /// below; for example, EmerDo is PRE_UBZEmerDo.
    /// </summary>
    public class Ubezpieczenie : IUbezpieczenie
    {
        private readonly Historia _historia;

        internal Ubezpieczenie(Historia historia)
        {
            _historia = historia;
        }

        /// <summary>
        /// The helpers add the PRE_UBZ prefix, so each property names only the rest of its column.
        /// </summary>
        private int Liczba(string nazwa) => Pola.Liczba(_historia, "PRE_UBZ" + nazwa);
        private DateTime Data(string nazwa) => Pola.Data(_historia, "PRE_UBZ" + nazwa);
        private void Ustaw(string nazwa, object wartosc) => Pola.Ustaw(_historia, "PRE_UBZ" + nazwa, wartosc);

        /// <summary>
        /// The Jest flags are read only here, while the end dates and codes can be set.
        /// </summary>
        public int JestEmerytal => Liczba("JestEmerytal");
        public int JestDobrEmerytal => Liczba("JestDobrEmerytal");
        public int JestRentowe => Liczba("JestRentowe");
        public int JestDobrRentowe => Liczba("JestDobrRentowe");
        public int JestChorobowe => Liczba("JestChorobowe");
        public int JestDobrChorobowe => Liczba("JestDobrChorobowe");
        public int JestWypad => Liczba("JestWypad");
        public int JestDobrZdrow => Liczba("JestDobrZdrow");
        public DateTime EmerDo { get => Data("EmerDo"); set => Ustaw("EmerDo", value); }
        public int EmerKod { get => Liczba("EmerKod"); set => Ustaw("EmerKod", value); }
        public DateTime RentDo { get => Data("RentDo"); set => Ustaw("RentDo", value); }
        public int RentKod { get => Liczba("RentKod"); set => Ustaw("RentKod", value); }
        public DateTime ChorDo { get => Data("ChorDo"); set => Ustaw("ChorDo", value); }
        public int ChorKod { get => Liczba("ChorKod"); set => Ustaw("ChorKod", value); }
        public DateTime WypadDo { get => Data("WypadDo"); set => Ustaw("WypadDo", value); }
        public int WypadKod { get => Liczba("WypadKod"); set => Ustaw("WypadKod", value); }
        /// <summary>
        /// ZdrowOd is read only, while ZdrowDo can be set.
        /// </summary>
        public DateTime ZdrowOd => Data("ZdrowOd");
        public DateTime ZdrowDo { get => Data("ZdrowDo"); set => Ustaw("ZdrowDo", value); }
        public int ZdrowKod { get => Liczba("ZdrowKod"); set => Ustaw("ZdrowKod", value); }
    }

    /// <summary>The employee capital plan (PPK) of a history record.</summary>
    public interface IPPK
    {
        DateTime OkresOd { get; set; }
        DateTime OkresDo { get; set; }
    }

    /// <summary>
    /// The PPK dates live in PRE_PPKOkresOd and PRE_PPKOkresDo of the history record.
    /// </summary>
    public class PPK : IPPK
    {
        private readonly Historia _historia;

        internal PPK(Historia historia)
        {
            _historia = historia;
        }

        public DateTime OkresOd { get => Pola.Data(_historia, "PRE_PPKOkresOd"); set => Pola.Ustaw(_historia, "PRE_PPKOkresOd", value); }
        public DateTime OkresDo { get => Pola.Data(_historia, "PRE_PPKOkresDo"); set => Pola.Ustaw(_historia, "PRE_PPKOkresDo", value); }
    }

    public interface IDzial
    {
        int ID { get; }
        string Nazwa { get; }
    }

    /// <summary>A department (CDN.Dzialy).</summary>
    public class Dzial : ObiektBazy, IDzial
    {
        /// <summary>
        /// The department name in DZL_Nazwa, read only.
        /// </summary>
        public string Nazwa => Pole<string>("DZL_Nazwa");
    }

    [ProgId("CDNPrac.Dzialy")]
    public class Dzialy : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.Dzialy keyed by DZL_DzlId; the ProgId CDNPrac.Dzialy differs from the table
        /// name.
        /// </summary>
        public Dzialy() : base("CDN.Dzialy", "DZL_DzlId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Dzial();
    }

    public interface IUmowa
    {
        int ID { get; }
    }

    /// <summary>A civil law contract of an employee (CDN.Umowy).</summary>
    public class Umowa : ObiektBazy, IUmowa
    {
    }

    public class UmowyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Contracts of an employee, from CDN.Umowy keyed by UMW_UmwId.
        /// </summary>
        public UmowyKolekcja() : base("CDN.Umowy", "UMW_UmwId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Umowa();
    }

    /// <summary>A payroll of an employee (CDN.Wyplaty).</summary>
    public class Wyplata : ObiektBazy
    {
    }

    public class WyplatyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Payrolls from CDN.Wyplaty keyed by WPL_WplId.
        /// </summary>
        public WyplatyKolekcja() : base("CDN.Wyplaty", "WPL_WplId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Wyplata();
    }

    /// <summary>An allowance (a salary component) of an employee, with its history.</summary>
    public interface IDodatek
    {
        int ID { get; }
        string Nazwa { get; set; }

        /// <summary>The allowance's history records; an item by the allowance's key is its first record.</summary>
        ICollection Historia { get; }
    }

    public class Dodatek : ObiektBazy, IDodatek
    {
        /// <summary>
        /// The allowance's own name in DOD_Nazwa; each of its history records has a separate name
        /// in DHI_Nazwa.
        /// </summary>
        public string Nazwa { get => Pole<string>("DOD_Nazwa"); set => Pole("DOD_Nazwa", value); }

        /// <summary>
        /// Each read builds a new history collection tied to the allowance through DHI_DodId.
        /// </summary>
        public ICollection Historia => Szczegoly(new DodatkiHistoriaKolekcja(), "DHI_DodId");
    }

    public class DodatkiKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.PracDodatki keyed by DOD_DodId.
        /// </summary>
        public DodatkiKolekcja() : base("CDN.PracDodatki", "DOD_DodId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Dodatek();
    }

    public interface IDodatekHis
    {
        string Nazwa { get; set; }
        Skladnik Skladnik { get; }
        OkresOdDo Wazny { get; }
    }

    /// <summary>
    /// An allowance history record: its name, salary component and validity period.
    /// </summary>
    public class DodatekHis : ObiektBazy, IDodatekHis
    {
        public string Nazwa { get => Pole<string>("DHI_Nazwa"); set => Pole("DHI_Nazwa", value); }
        public Skladnik Skladnik => new Skladnik(this);
        /// <summary>
        /// Wazny is the validity period over DHI_OkresOd and DHI_OkresDo.
        /// </summary>
        public OkresOdDo Wazny => new OkresOdDo(this, "DHI_OkresOd", "DHI_OkresDo");
    }

    /// <summary>The history records of an allowance; an item by a number is the allowance's record (the first, when new).</summary>
    public class DodatkiHistoriaKolekcja : KolekcjaBazy
    {
        public DodatkiHistoriaKolekcja() : base("CDN.PracDodatkiHist", "DHI_DhiId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DodatekHis();

        public override object this[object Index]
        {
            // Any int index, whatever its value, gives base[0] when the collection has items and
            // otherwise calls AddNew, so a read can add a record. Historia[1] on an allowance
            // without records creates one; on an allowance with three records it gives base[0].
            // Other kinds of index go to the base indexer.
            get { return Index is int ? (Count > 0 ? base[0] : AddNew()) : base[Index]; }
        }
    }

    /// <summary>The salary component type of an allowance's record.</summary>
    public class Skladnik
    {
        private readonly DodatekHis _historia;

        /// <summary>
        /// The allowance history record this wrapper was built for.
        /// </summary>
        internal Skladnik(DodatekHis historia)
        {
            _historia = historia;
        }

        /// <summary>The type of salary component (CDNPlcfg.TypySkladnikow).</summary>
        public object TypSkladnika
        {
            // The getter creates a CDNPlcfg.TypySkladnikow object through the session, filtered by
            // DHI_TwpId. The setter stores the ID that Wartosc.Id takes from the value.
            get { return _historia.Session.CreateObject("CDNPlcfg.TypySkladnikow", "TWP_TwpId = " + Pola.Liczba(_historia, "DHI_TwpId")); }
            set { Pola.Ustaw(_historia, "DHI_TwpId", Wartosc.Id(value)); }
        }
    }

    /// <summary>A per diem of an employee's business trip.</summary>
    public interface IPracDieta
    {
        string Kraj { get; set; }
        decimal KwotaDiety { get; set; }
        DateTime OkresOd { get; set; }
        DateTime OkresDo { get; set; }
    }

    public class PracDieta : ObiektBazy, IPracDieta
    {
        /// <summary>
        /// The per diem fields map one to one to PDI_ columns.
        /// </summary>
        public string Kraj { get => Pole<string>("PDI_Kraj"); set => Pole("PDI_Kraj", value); }
        public decimal KwotaDiety { get => Pole<decimal>("PDI_KwotaDiety"); set => Pole("PDI_KwotaDiety", value); }
        public DateTime OkresOd { get => Pole<DateTime>("PDI_OkresOd"); set => Pole("PDI_OkresOd", value); }
        public DateTime OkresDo { get => Pole<DateTime>("PDI_OkresDo"); set => Pole("PDI_OkresDo", value); }
    }

    public class PracDietyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.PracDiety keyed by PDI_PdiId.
        /// </summary>
        public PracDietyKolekcja() : base("CDN.PracDiety", "PDI_PdiId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new PracDieta();
    }

    /// <summary>Column access for the parts of a row (terms of employment, taxes, insurance...).</summary>
    internal static class Pola
    {
        /// <summary>
        /// Each reader fixes the type Pole&lt;T&gt; converts to: int, decimal or DateTime.
        /// </summary>
        internal static int Liczba(ObiektBazy obiekt, string kolumna) => obiekt.Pole<int>(kolumna);
        internal static decimal Kwota(ObiektBazy obiekt, string kolumna) => obiekt.Pole<decimal>(kolumna);
        internal static DateTime Data(ObiektBazy obiekt, string kolumna) => obiekt.Pole<DateTime>(kolumna);
        /// <summary>
        /// Writes take any object, and the column's type is not checked here.
        /// </summary>
        internal static void Ustaw(ObiektBazy obiekt, string kolumna, object wartosc) => obiekt.Pole(kolumna, wartosc);
    }
}
