/*
 * Stores one record of Dochody_Wolne amounts as plain properties over private backing fields.
 * Almost every entry is a Kapitalowe/Pozostale pair, one pair per heading such as cele_statutowe,
 * koscielne or an art17_ust_1pkt_N entry. The only non-decimal member is the string Tytul,
 * declared just before the Kapitalowe_inne/Pozostale_inne pair. Nothing here sums, checks or
 * cross-fills values; even the dochod_po_odliczeniu amounts are not derived from the other
 * entries, so callers must set each one themselves. An instance can be filled in any order, and a
 * property that is never written reads 0, or null for Tytul.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// No constructor is declared, so the only constructor is the compiler-supplied parameterless
    /// one, and every member is then set separately through its public setter.
    /// </summary>
    public class Dochody_Wolne
    {
        /// <summary>
        /// Backing fields follow the property order, and each property reads and writes exactly one
        /// of them, so no two properties share state.
        /// </summary>
        private decimal kapitaloweDochodPoOdliczeniu;

        private decimal pozostaleDochodPoOdliczeniu;

        private decimal kapitaloweOdliczeniaStratDo2017;

        private decimal pozostaleOdliczeniaStratDo2017;

        private decimal kapitaloweDochodPoOdliczeniuStratDo2017;

        private decimal pozostaleDochodPoOdliczeniuStratDo2017;

        private decimal kapitaloweCeleStatutowe;

        private decimal pozostaleCeleStatutowe;

        private decimal kapitaloweSprzedazNieruchomosci;

        private decimal pozostaleSprzedazNieruchomosci;

        private decimal kapitaloweArt17Ust1Pkt3;

        private decimal pozostaleArt17Ust1Pkt3;

        private decimal kapitaloweArt17Ust1Pkt4;

        private decimal pozostaleArt17Ust1Pkt4;

        private decimal kapitaloweKoscielne;

        private decimal pozostaleKoscielne;

        private decimal kapitaloweStowarzyszenia;

        private decimal pozostaleStowarzyszenia;

        private decimal kapitalowePozytkuPublicznego;

        private decimal pozostalePozytkuPublicznego;

        private decimal kapitaloweProdukcjaRolna;

        private decimal pozostaleProdukcjaRolna;

        private decimal kapitaloweDotacje;

        private decimal pozostaleDotacje;

        private decimal kapitaloweArt17Ust1Pkt23;

        private decimal pozostaleArt17Ust1Pkt23;

        private decimal kapitaloweArt17Ust1Pkt34;

        private decimal pozostaleArt17Ust1Pkt34;

        private decimal kapitaloweArt17Ust1Pkt36;

        private decimal pozostaleArt17Ust1Pkt36;

        private decimal kapitaloweArt17Ust1Pkt36a;

        private decimal pozostaleArt17Ust1Pkt36a;

        private decimal kapitaloweArt17Ust1Pkt39;

        private decimal pozostaleArt17Ust1Pkt39;

        private decimal kapitaloweArt17Ust1Pkt40;

        private decimal pozostaleArt17Ust1Pkt40;

        private decimal kapitaloweArt17Ust1Pkt44;

        private decimal pozostaleArt17Ust1Pkt44;

        private decimal kapitaloweArt17Ust1Pkt47;

        private decimal pozostaleArt17Ust1Pkt47;

        private decimal kapitaloweArt17Ust1Pkt48;

        private decimal pozostaleArt17Ust1Pkt48;

        private decimal kapitaloweArt17Ust1Pkt49;

        private decimal pozostaleArt17Ust1Pkt49;

        private decimal kapitaloweArt17Ust1Pkt52;

        private decimal pozostaleArt17Ust1Pkt52;

        private decimal kapitaloweArt17Ust1Pkt53;

        private decimal pozostaleArt17Ust1Pkt53;

        private decimal kapitaloweArt17Ust1Pkt55;

        private decimal pozostaleArt17Ust1Pkt55;

        private decimal kapitaloweArt17Ust1Pkt57;

        private decimal pozostaleArt17Ust1Pkt57;

        private decimal kapitaloweArt17Ust1Pkt58;

        private decimal pozostaleArt17Ust1Pkt58;

        private decimal kapitaloweArt17Pozostale;

        private decimal pozostaleArt17Pozostale;

        private decimal kapitaloweArt40;

        private decimal pozostaleArt40;

        private decimal kapitaloweSpolekZarzadzajacych;

        private decimal pozostaleSpolekZarzadzajacych;

        private decimal kapitaloweArt17Ust1Pkt59;

        private decimal pozostaleArt17Ust1Pkt59;

        private decimal kapitaloweArt6;

        private decimal pozostaleArt6;

        private decimal kapitaloweArt5;

        private decimal pozostaleArt5;

        private decimal kapitaloweArt20;

        private decimal pozostaleArt20;

        private decimal kapitaloweArt14;

        private decimal pozostaleArt14;

        /// <summary>
        /// The one reference-type field; it stays null until Tytul is assigned, and no default text
        /// is filled in.
        /// </summary>
        private string tytul;

        private decimal kapitaloweInne;

        private decimal pozostaleInne;

        /// <summary>
        /// Stored as written, not derived from the odliczenia amounts that follow. After setting
        /// 1000.00m here and 200m in Kapitalowe_odliczenia_strat_do_2017, this still reads
        /// 1000.00m, because no setter updates another property.
        /// </summary>
        public decimal Kapitalowe_dochod_po_odliczeniu
        {
            get
            {
                return this.kapitaloweDochodPoOdliczeniu;
            }
            set
            {
                this.kapitaloweDochodPoOdliczeniu = value;
            }
        }

        /// <summary>
        /// Independent of Kapitalowe_dochod_po_odliczeniu: writing one side of a pair never changes
        /// the other, so both sides must be filled separately.
        /// </summary>
        public decimal Pozostale_dochod_po_odliczeniu
        {
            get
            {
                return this.pozostaleDochodPoOdliczeniu;
            }
            set
            {
                this.pozostaleDochodPoOdliczeniu = value;
            }
        }

        /// <summary>
        /// Accepts any decimal, including negative or zero amounts; the setter does no range check,
        /// so a sign error from the caller is stored unchanged.
        /// </summary>
        public decimal Kapitalowe_odliczenia_strat_do_2017
        {
            get
            {
                return this.kapitaloweOdliczeniaStratDo2017;
            }
            set
            {
                this.kapitaloweOdliczeniaStratDo2017 = value;
            }
        }

        /// <summary>
        /// Backed by its own field, and the last write wins: assigning 50m and then 75m leaves 75m,
        /// with no record of the earlier value.
        /// </summary>
        public decimal Pozostale_odliczenia_strat_do_2017
        {
            get
            {
                return this.pozostaleOdliczeniaStratDo2017;
            }
            set
            {
                this.pozostaleOdliczeniaStratDo2017 = value;
            }
        }

        /// <summary>
        /// Not computed as the dochod_po_odliczeniu amount minus the strat_do_2017 deduction. With
        /// 1000m and 200m in those two, this reads 0 until the caller writes 800m or any other
        /// value itself.
        /// </summary>
        public decimal Kapitalowe_dochod_po_odliczeniu_strat_do_2017
        {
            get
            {
                return this.kapitaloweDochodPoOdliczeniuStratDo2017;
            }
            set
            {
                this.kapitaloweDochodPoOdliczeniuStratDo2017 = value;
            }
        }

        /// <summary>
        /// Like its Kapitalowe partner, this holds whatever the caller supplies, and a 0 here
        /// cannot be told apart from a value that was never set.
        /// </summary>
        public decimal Pozostale_dochod_po_odliczeniu_strat_do_2017
        {
            get
            {
                return this.pozostaleDochodPoOdliczeniuStratDo2017;
            }
            set
            {
                this.pozostaleDochodPoOdliczeniuStratDo2017 = value;
            }
        }

        /// <summary>
        /// The property name is spelled Kapitałowe with ł, unlike every other property here and
        /// unlike its own backing field, so any code that refers to it by name must use that exact
        /// spelling.
        /// </summary>
        public decimal Kapitałowe_cele_statutowe
        {
            get
            {
                return this.kapitaloweCeleStatutowe;
            }
            set
            {
                this.kapitaloweCeleStatutowe = value;
            }
        }

        /// <summary>
        /// Its partner uses the ł spelling, so swapping the Pozostale prefix for the usual
        /// Kapitalowe one does not yield the other property of this pair.
        /// </summary>
        public decimal Pozostale_cele_statutowe
        {
            get
            {
                return this.pozostaleCeleStatutowe;
            }
            set
            {
                this.pozostaleCeleStatutowe = value;
            }
        }

        /// <summary>
        /// Values keep their decimal scale. Writing 12.50m and reading it back gives 12.50m,
        /// trailing zero included, because nothing rounds or normalizes the value on the way
        /// through.
        /// </summary>
        public decimal Kapitalowe_sprzedaz_nieruchomosci
        {
            get
            {
                return this.kapitaloweSprzedazNieruchomosci;
            }
            set
            {
                this.kapitaloweSprzedazNieruchomosci = value;
            }
        }

        /// <summary>
        /// No rounding to whole units happens here, so 0.01m is stored and returned as 0.01m.
        /// </summary>
        public decimal Pozostale_sprzedaz_nieruchomosci
        {
            get
            {
                return this.pozostaleSprzedazNieruchomosci;
            }
            set
            {
                this.pozostaleSprzedazNieruchomosci = value;
            }
        }

        /// <summary>
        /// Property names in the art17 block write ust_1pkt as one token, while the fields use
        /// Ust1Pkt; the number after pkt matches between each property and its field.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_3
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt3;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt3 = value;
            }
        }

        /// <summary>
        /// Returns a copy of the value, since decimal is a value type, so arithmetic a caller does
        /// on the result leaves this field unchanged.
        /// </summary>
        public decimal Pozostale_art17_ust_1pkt_3
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt3;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt3 = value;
            }
        }

        /// <summary>
        /// The setter only assigns and does no arithmetic, so it cannot overflow; any overflow from
        /// adding these amounts would happen in the calling code.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_4
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt4;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt4 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_4
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt4;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt4 = value;
            }
        }

        /// <summary>
        /// Kapitalowe_koscielne and Pozostale_koscielne are separate fields with no shared total,
        /// so adding them together is left to the caller.
        /// </summary>
        public decimal Kapitalowe_koscielne
        {
            get
            {
                return this.kapitaloweKoscielne;
            }
            set
            {
                this.kapitaloweKoscielne = value;
            }
        }

        public decimal Pozostale_koscielne
        {
            get
            {
                return this.pozostaleKoscielne;
            }
            set
            {
                this.pozostaleKoscielne = value;
            }
        }

        /// <summary>
        /// No change notification is raised, so anything holding this instance sees a new value
        /// only when it reads the property again.
        /// </summary>
        public decimal Kapitalowe_stowarzyszenia
        {
            get
            {
                return this.kapitaloweStowarzyszenia;
            }
            set
            {
                this.kapitaloweStowarzyszenia = value;
            }
        }

        public decimal Pozostale_stowarzyszenia
        {
            get
            {
                return this.pozostaleStowarzyszenia;
            }
            set
            {
                this.pozostaleStowarzyszenia = value;
            }
        }

        /// <summary>
        /// Defaults to 0 on a new instance, the default for decimal fields, until the caller
        /// assigns pozytku_publicznego.
        /// </summary>
        public decimal Kapitalowe_pozytku_publicznego
        {
            get
            {
                return this.kapitalowePozytkuPublicznego;
            }
            set
            {
                this.kapitalowePozytkuPublicznego = value;
            }
        }

        public decimal Pozostale_pozytku_publicznego
        {
            get
            {
                return this.pozostalePozytkuPublicznego;
            }
            set
            {
                this.pozostalePozytkuPublicznego = value;
            }
        }

        /// <summary>
        /// Each read returns the field directly, with no caching or lazy computation, so two reads
        /// with no write between them give the same value.
        /// </summary>
        public decimal Kapitalowe_produkcja_rolna
        {
            get
            {
                return this.kapitaloweProdukcjaRolna;
            }
            set
            {
                this.kapitaloweProdukcjaRolna = value;
            }
        }

        public decimal Pozostale_produkcja_rolna
        {
            get
            {
                return this.pozostaleProdukcjaRolna;
            }
            set
            {
                this.pozostaleProdukcjaRolna = value;
            }
        }

        /// <summary>
        /// Dotacje amounts are not checked against any other entry, so a value larger than
        /// Kapitalowe_dochod_po_odliczeniu is stored without complaint.
        /// </summary>
        public decimal Kapitalowe_dotacje
        {
            get
            {
                return this.kapitaloweDotacje;
            }
            set
            {
                this.kapitaloweDotacje = value;
            }
        }

        public decimal Pozostale_dotacje
        {
            get
            {
                return this.pozostaleDotacje;
            }
            set
            {
                this.pozostaleDotacje = value;
            }
        }

        /// <summary>
        /// Entry for art17_ust_1pkt_23. The number is part of the identifier only and is not used
        /// in any calculation in this class.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_23
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt23;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt23 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_23
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt23;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt23 = value;
            }
        }

        /// <summary>
        /// Distinct from the 1pkt_3 entry above, even though the names share a prefix, so a plain
        /// name search for one also finds the other.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_34
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt34;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt34 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_34
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt34;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt34 = value;
            }
        }

        /// <summary>
        /// 1pkt_36 and the 1pkt_36a entries below are unrelated fields. Writing 10m here leaves
        /// Kapitalowe_art17_ust_1pkt_36a at whatever it held, or 0 if it was never set.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_36
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt36;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt36 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_36
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt36;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt36 = value;
            }
        }

        public decimal Kapitalowe_art17_ust_1pkt_36a
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt36a;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt36a = value;
            }
        }

        /// <summary>
        /// The a suffix appears in both the property and field names, so the 36a pair is addressed
        /// separately from the 36 pair.
        /// </summary>
        public decimal Pozostale_art17_ust_1pkt_36a
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt36a;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt36a = value;
            }
        }

        /// <summary>
        /// Same pass-through pattern: a negative value such as -5m is stored and returned
        /// unchanged, with no clamping to 0.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_39
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt39;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt39 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_39
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt39;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt39 = value;
            }
        }

        /// <summary>
        /// Stored separately from its Kapitalowe partner, so copying one instance into another
        /// needs both properties of every pair assigned.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_40
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt40;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt40 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_40
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt40;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt40 = value;
            }
        }

        /// <summary>
        /// The art17 properties from 1pkt_44 through 1pkt_58 share this get/set shape, and none of
        /// them reads or writes any field but its own.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_44
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt44;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt44 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_44
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt44;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt44 = value;
            }
        }

        public decimal Kapitalowe_art17_ust_1pkt_47
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt47;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt47 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_47
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt47;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt47 = value;
            }
        }

        public decimal Kapitalowe_art17_ust_1pkt_48
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt48;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt48 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_48
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt48;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt48 = value;
            }
        }

        /// <summary>
        /// Like every property here, it can be written any number of times, and only the most
        /// recent value is kept.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_49
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt49;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt49 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_49
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt49;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt49 = value;
            }
        }

        /// <summary>
        /// Uses the same decimal type as its neighbours, so any value within decimal's range, with
        /// a scale of up to 28 digits, is stored without loss.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_52
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt52;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt52 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_52
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt52;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt52 = value;
            }
        }

        public decimal Kapitalowe_art17_ust_1pkt_53
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt53;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt53 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_53
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt53;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt53 = value;
            }
        }

        /// <summary>
        /// Kapitalowe side of the 1pkt_55 entry; the Pozostale side keeps its own value whatever is
        /// written here.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_55
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt55;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt55 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_55
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt55;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt55 = value;
            }
        }

        public decimal Kapitalowe_art17_ust_1pkt_57
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt57;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt57 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_57
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt57;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt57 = value;
            }
        }

        /// <summary>
        /// The last numbered art17 entry before art17_pozostale; 1pkt_59 is declared further down,
        /// after spolek_zarzadzajacych.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_58
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt58;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt58 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_58
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt58;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt58 = value;
            }
        }

        /// <summary>
        /// Art17_pozostale is its own stored amount, not a sum of the numbered art17 entries above.
        /// Filling those entries leaves this at 0 unless it is set directly.
        /// </summary>
        public decimal Kapitalowe_art17_pozostale
        {
            get
            {
                return this.kapitaloweArt17Pozostale;
            }
            set
            {
                this.kapitaloweArt17Pozostale = value;
            }
        }

        public decimal Pozostale_art17_pozostale
        {
            get
            {
                return this.pozostaleArt17Pozostale;
            }
            set
            {
                this.pozostaleArt17Pozostale = value;
            }
        }

        /// <summary>
        /// The art40 pair begins the entries outside the art17 group, and it uses the same plain
        /// backing-field pattern as the rest.
        /// </summary>
        public decimal Kapitalowe_art40
        {
            get
            {
                return this.kapitaloweArt40;
            }
            set
            {
                this.kapitaloweArt40 = value;
            }
        }

        public decimal Pozostale_art40
        {
            get
            {
                return this.pozostaleArt40;
            }
            set
            {
                this.pozostaleArt40 = value;
            }
        }

        /// <summary>
        /// Stored independently, like the rest; no link exists between this amount and the art40
        /// pair declared just before it.
        /// </summary>
        public decimal Kapitalowe_spolek_zarzadzajacych
        {
            get
            {
                return this.kapitaloweSpolekZarzadzajacych;
            }
            set
            {
                this.kapitaloweSpolekZarzadzajacych = value;
            }
        }

        public decimal Pozostale_spolek_zarzadzajacych
        {
            get
            {
                return this.pozostaleSpolekZarzadzajacych;
            }
            set
            {
                this.pozostaleSpolekZarzadzajacych = value;
            }
        }

        /// <summary>
        /// Declared after spolek_zarzadzajacych rather than with the other numbered art17 entries;
        /// where it is declared has no effect on how it is stored or read.
        /// </summary>
        public decimal Kapitalowe_art17_ust_1pkt_59
        {
            get
            {
                return this.kapitaloweArt17Ust1Pkt59;
            }
            set
            {
                this.kapitaloweArt17Ust1Pkt59 = value;
            }
        }

        public decimal Pozostale_art17_ust_1pkt_59
        {
            get
            {
                return this.pozostaleArt17Ust1Pkt59;
            }
            set
            {
                this.pozostaleArt17Ust1Pkt59 = value;
            }
        }

        /// <summary>
        /// The art6, art5, art20 and art14 pairs that follow are plain decimal holders, and nothing
        /// orders or validates them against each other.
        /// </summary>
        public decimal Kapitalowe_art6
        {
            get
            {
                return this.kapitaloweArt6;
            }
            set
            {
                this.kapitaloweArt6 = value;
            }
        }

        public decimal Pozostale_art6
        {
            get
            {
                return this.pozostaleArt6;
            }
            set
            {
                this.pozostaleArt6 = value;
            }
        }

        public decimal Kapitalowe_art5
        {
            get
            {
                return this.kapitaloweArt5;
            }
            set
            {
                this.kapitaloweArt5 = value;
            }
        }

        public decimal Pozostale_art5
        {
            get
            {
                return this.pozostaleArt5;
            }
            set
            {
                this.pozostaleArt5 = value;
            }
        }

        public decimal Kapitalowe_art20
        {
            get
            {
                return this.kapitaloweArt20;
            }
            set
            {
                this.kapitaloweArt20 = value;
            }
        }

        public decimal Pozostale_art20
        {
            get
            {
                return this.pozostaleArt20;
            }
            set
            {
                this.pozostaleArt20 = value;
            }
        }

        public decimal Kapitalowe_art14
        {
            get
            {
                return this.kapitaloweArt14;
            }
            set
            {
                this.kapitaloweArt14 = value;
            }
        }

        public decimal Pozostale_art14
        {
            get
            {
                return this.pozostaleArt14;
            }
            set
            {
                this.pozostaleArt14 = value;
            }
        }

        /// <summary>
        /// The only text member. It is null until assigned and has no link in code to the
        /// Kapitalowe_inne and Pozostale_inne amounts that follow it.
        /// </summary>
        public string Tytul
        {
            get
            {
                return this.tytul;
            }
            set
            {
                this.tytul = value;
            }
        }

        /// <summary>
        /// Kapitalowe_inne is kept apart from art17_pozostale and every other entry; nothing moves
        /// an amount into it, so callers set it directly.
        /// </summary>
        public decimal Kapitalowe_inne
        {
            get
            {
                return this.kapitaloweInne;
            }
            set
            {
                this.kapitaloweInne = value;
            }
        }

        /// <summary>
        /// Like all the other properties, this is a direct read and write of one private field,
        /// with no side effects.
        /// </summary>
        public decimal Pozostale_inne
        {
            get
            {
                return this.pozostaleInne;
            }
            set
            {
                this.pozostaleInne = value;
            }
        }
    }
}
