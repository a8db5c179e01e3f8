/*
 * Defines the object graph behind CIT-8 form data. XTFormData holds the main declaration and three
 * sections; CIT_8_WZ and CIT_8_BR share one type. Deklaracja_CIT_8 creates all its sub-sections
 * when built, so paths into them reach an object instead of null. Naglowek defaults its period
 * dates to the current moment.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class XTFormData : DataSerializer
    {
        public Deklaracja_CIT_8 Deklaracja_CIT_8 { get; set; }
        public CIT_8_O CIT_8_O { get; set; }
        public CIT_8_WZ CIT_8_WZ { get; set; }
        public CIT_8_WZ CIT_8_BR { get; set; }

        /// <summary>
        /// Leaves all four properties null, unlike Deklaracja_CIT_8, so callers must assign them
        /// before reaching into them.
        /// </summary>
        public XTFormData()
        {
        }
    }

    public class Deklaracja_CIT_8 : DataSerializer
    {
        public Naglowek Naglowek { get; set; }
        public Dodatkowe Dodatkowe { get; set; }
        public Przychody Przychody { get; set; }
        public Koszty Koszty { get; set; }
        public Dochody_Wolne Dochody_wolne { get; set; }
        public Zaliczki_Miesieczne Zaliczki_miesieczne { get; set; }
        public Informacje_Dodatkowe Informacje_dodatkowe { get; set; }
        public Reprezentacja_Podatnika Reprezentacja_podatnika { get; set; }

        /// <summary>
        /// All eight sections are created up front, so a fresh declaration can be filled field by
        /// field without null checks on each section.
        /// </summary>
        public Deklaracja_CIT_8()
        {
            this.Naglowek = new Naglowek();
            this.Dodatkowe = new Dodatkowe();
            this.Przychody = new Przychody();
            this.Koszty = new Koszty();
            Dochody_wolne = new Dochody_Wolne();
            Zaliczki_miesieczne = new Zaliczki_Miesieczne();
            Informacje_dodatkowe = new Informacje_Dodatkowe();
            Reprezentacja_podatnika = new Reprezentacja_Podatnika();
        }
    }

    public class Naglowek
    {
        public System.DateTime Data_od { get; set; }
        public System.DateTime Data_do { get; set; }
        public string NIP { get; set; }
        public string Kod_US { get; set; }
        public int Cel_zlozenia { get; set; }
        public string Nazwa { get; set; }
        public string Kraj { get; set; }
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string Ulica { get; set; }
        public string Nr_domu { get; set; }
        public string Nr_lokalu { get; set; }
        public string Miejscowosc { get; set; }
        public string Kod_pocztowy { get; set; }

        public Naglowek()
        {
            // DateTime.Now gives local time including the time of day, so both dates carry the
            // moment of construction and not a day boundary.
            Data_od = System.DateTime.Now;
            Data_do = System.DateTime.Now;
        }
    }

    /// <summary>
    /// With no constructor, both flags start false and Stawka starts null.
    /// </summary>
    public class Dodatkowe
    {
        public bool Zaliczki_kwartalne { get; set; }
        public bool Zaliczki_uproszczone { get; set; }
        /// <summary>
        /// Nullable, so null (no rate set) stays distinct from an explicit rate of 0.
        /// </summary>
        public System.Nullable<decimal> Stawka { get; set; }
    }
}
