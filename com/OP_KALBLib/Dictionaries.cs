// The program's own COM library OP_KALBLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace OP_KALBLib
{
    /// <summary>Work-time zones (cdn.DefinicjeStref).</summary>
    [Guid("8CBD80C5-498E-43BA-83C9-8FB11D722001")]
    [ProgId("CDN.Strefy")]
    [ClassInterface(ClassInterfaceType.None)]
    public class StrefyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.DefinicjeStref with DST_DstId as the key. The item class returned by
        /// NowyObiekt reads DST_ keys, so the two must stay on the same table.
        /// </summary>
        public StrefyKolekcja() : base("CDN.DefinicjeStref", "DST_DstId")
        {
        }

        /// <summary>
        /// Must return the class that matches the table given to the constructor, because every
        /// item this collection makes has that type.
        /// </summary>
        protected override ObiektBazy NowyObiekt()
        {
            return new StrefaClass();
        }
    }

    /// <summary>
    /// A read-only view, because neither property has a setter, so a zone cannot be renamed or
    /// deactivated through this class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class StrefaClass : ObiektBazy, Strefa
    {
        public string Nazwa
        {
            get { return Pole<string>("DST_Nazwa"); }
        }

        public int Nieaktywny
        {
            // Returned as the stored int and not converted to bool.
            get { return Pole<int>("DST_Nieaktywny"); }
        }
    }

    /// <summary>Descriptions of days off (cdn.OpisyDniWolne).</summary>
    [ProgId("CDN.OpisyDzienWolny")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OpisyDzienWolnyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.OpisyDniWolne keyed by ODW_OdwId.
        /// </summary>
        public OpisyDzienWolnyKolekcja() : base("CDN.OpisyDniWolne", "ODW_OdwId")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new OpisDzienWolnyClass();
        }
    }

    /// <summary>
    /// Declares nothing of its own, so it exposes only what ObiektBazy provides.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class OpisDzienWolnyClass : ObiektBazy, OpisDzienWolny
    {
    }

    /// <summary>Absence types (cdn.TypNieobec).</summary>
    [ProgId("CDNKalend.TypyNieobecnosci")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TypyNieobecnosciKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.TypNieobec keyed by TNB_TnbId. The item class adds no members.
        /// </summary>
        public TypyNieobecnosciKolekcja() : base("CDN.TypNieobec", "TNB_TnbId")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new TypNieobecnosciClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class TypNieobecnosciClass : ObiektBazy, TypNieobecnosci
    {
    }

    /// <summary>Absence limit types (cdn.LimitNieobec).</summary>
    [ProgId("CDNKalend.LimityNieobecnosci")]
    [ClassInterface(ClassInterfaceType.None)]
    public class LimityNieobecnosciKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.LimitNieobec keyed by LNB_LnbId.
        /// </summary>
        public LimityNieobecnosciKolekcja() : base("CDN.LimitNieobec", "LNB_LnbId")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new LimitNieobecnosciClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class LimitNieobecnosciClass : ObiektBazy, LimitNieobecnosci
    {
        public StdLimitNieobecnosciEnum Standardowy
        {
            // The int is cast to the enum without a check, so a stored number with no named member
            // still comes back as that number.
            get { return (StdLimitNieobecnosciEnum)Pole<int>("LNB_Standardowy"); }
        }
    }

    /// <summary>Sick leave certificates read from ZUS (cdn.ZwolnieniaZUS); new ones wait to be imported.</summary>
    [ProgId("CDN.ZwolnieniaZUS")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ZwolnieniaZUSKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.ZwolnieniaZUS keyed by ZZUS_ZZUSID.
        /// </summary>
        public ZwolnieniaZUSKolekcja() : base("CDN.ZwolnieniaZUS", "ZZUS_ZZUSID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new ZwolnienieZUSClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class ZwolnienieZUSClass : ObiektBazy, IZwolnienieZUS
    {
        /// <summary>
        /// In this hook only ZZUS_Zaimportowane gets a value, 0, which marks the certificate as
        /// still waiting to be imported. No other field gets a default here.
        /// </summary>
        protected override void NowyWiersz()
        {
            Pole("ZZUS_Zaimportowane", 0);
        }

        public int PraId
        {
            get { return Pole<int>("ZZUS_PraId"); }
            set { Pole("ZZUS_PraId", value); }
        }

        public string Imie
        {
            get { return Pole<string>("ZZUS_Imie"); }
            set { Pole("ZZUS_Imie", value); }
        }

        public string Nazwisko
        {
            get { return Pole<string>("ZZUS_Nazwisko"); }
            set { Pole("ZZUS_Nazwisko", value); }
        }

        /// <summary>
        /// The property is PESEL but the key is ZZUS_Pesel, so search by the key when tracing the
        /// value.
        /// </summary>
        public string PESEL
        {
            get { return Pole<string>("ZZUS_Pesel"); }
            set { Pole("ZZUS_Pesel", value); }
        }

        public int Anulowane
        {
            get { return Pole<int>("ZZUS_Anulowane"); }
            set { Pole("ZZUS_Anulowane", value); }
        }

        public string Status
        {
            get { return Pole<string>("ZZUS_Status"); }
            set { Pole("ZZUS_Status", value); }
        }

        public string Seria
        {
            get { return Pole<string>("ZZUS_Seria"); }
            set { Pole("ZZUS_Seria", value); }
        }

        public string Numer
        {
            get { return Pole<string>("ZZUS_Numer"); }
            set { Pole("ZZUS_Numer", value); }
        }

        public DateTime DataWystawienia
        {
            get { return Pole<DateTime>("ZZUS_DataWystawienia"); }
            set { Pole("ZZUS_DataWystawienia", value); }
        }

        public DateTime DataZwolnieniaOd
        {
            get { return Pole<DateTime>("ZZUS_DataZwolnieniaOd"); }
            set { Pole("ZZUS_DataZwolnieniaOd", value); }
        }

        public DateTime DataZwolnieniaDo
        {
            get { return Pole<DateTime>("ZZUS_DataZwolnieniaDo"); }
            set { Pole("ZZUS_DataZwolnieniaDo", value); }
        }

        /// <summary>
        /// The hospital period is kept in its own pair of dates, apart from DataZwolnieniaOd and
        /// DataZwolnieniaDo.
        /// </summary>
        public DateTime SzpitalOd
        {
            get { return Pole<DateTime>("ZZUS_SzpitalOd"); }
            set { Pole("ZZUS_SzpitalOd", value); }
        }

        public DateTime SzpitalDo
        {
            get { return Pole<DateTime>("ZZUS_SzpitalDo"); }
            set { Pole("ZZUS_SzpitalDo", value); }
        }

        public string KodChoroby
        {
            get { return Pole<string>("ZZUS_KodChoroby"); }
            set { Pole("ZZUS_KodChoroby", value); }
        }

        public string KodPokrewienstwa
        {
            get { return Pole<string>("ZZUS_KodPokrewienstwa"); }
            set { Pole("ZZUS_KodPokrewienstwa", value); }
        }

        /// <summary>The date of the ZUS report the certificate came in (yyyy-MM-dd).</summary>
        public string Raport
        {
            // Kept as a string, not a DateTime. In the yyyy-MM-dd form, ordinal string order is
            // also date order.
            get { return Pole<string>("ZZUS_Raport"); }
            set { Pole("ZZUS_Raport", value); }
        }
    }

    /// <summary>
    /// The service that fills calendars. It only takes the progress window the callers give it; the calendars
    /// themselves (days and hours) are objects of the program's native calendar engine.
    /// </summary>
    [ProgId("OPKAL.SerwisCzasuPracy")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SerwisCzasuPracyClass : ISerwisCzasuPracy
    {
        /// <summary>The service itself reports no progress: the calendar objects do the work.</summary>
        public void AdviseProgress(object progress)
        {
        }

        /// <summary>
        /// Does nothing, like AdviseProgress. The service keeps no state, so the order of these
        /// calls does not matter.
        /// </summary>
        public void UnAdviseProgress()
        {
        }
    }
}
