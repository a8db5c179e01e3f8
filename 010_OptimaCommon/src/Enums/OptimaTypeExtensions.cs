/*
 * Classifies OptimaType document types. GetKierunekKB picks a KierunekKB value from two fixed
 * lists of ten types each, and each Klasa method passes the value with its own fixed array of
 * types to In and returns that result. The lists overlap: WiadomoscPrzychodzaca appears in both
 * KlasaWiadomosc and KlasaCRM, and KH_Kompensaty is in KlasaKH_RKKPN and also maps to Rozchod.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Enums
{
    public static class OptimaTypeExtensions
    {
        public static KierunekKB GetKierunekKB(this OptimaType optimaType)
        {
            // Types in neither list fall to Brak; for example FakturaSprzedazy gives Brak, while
            // FakturaZakupu gives Rozchod.
            switch (optimaType)
            {
                case OptimaType.FakturaZakupu:
                case OptimaType.FakturaZakupuVat:
                case OptimaType.RachunekZakupu:
                case OptimaType.Wyplata:
                case OptimaType.PonaglenieZaplatyKB:
                case OptimaType.WezwanieDoZaplatyKB:
                case OptimaType.Kompensata:
                case OptimaType.KH_Kompensaty:
                case OptimaType.RezerwacjaGotowki:
                case OptimaType.Przelew:
                    return KierunekKB.Rozchod;

                case OptimaType.NotaKredytowa:
                case OptimaType.NotaKredytowaKorygujaca:
                case OptimaType.RachunekSprzedazy:
                case OptimaType.Wplata:
                case OptimaType.Wplywy:
                case OptimaType.PotwierdzenieSaldaKB:
                case OptimaType.NotaOdsetkowaKB:
                case OptimaType.RaportKasaBank:
                case OptimaType.RozliczenieDelegacji:
                case OptimaType.RozliczenieDelegacjiVat:
                    return KierunekKB.Przychod;

                default:
                    return KierunekKB.Brak;
            }
        }

        public static bool KlasaHaMag(this OptimaType optimaType)
        {
            // Twenty-one types, among them FakturaZakupu, which GetKierunekKB also maps to
            // Rozchod; the array is built anew on every call.
            return optimaType.In(new[] { OptimaType.FakturaZakupu, OptimaType.FakturaSprzedazy, OptimaType.PrzyjecieWewnetrzne,
							OptimaType.RozchodWewnetrzny, OptimaType.PrzyjecieZewnetrzne, OptimaType.WydanieZewnetrzne,
                            OptimaType.PrzesuniecieMiedzyMag, OptimaType.BilansOtwarciaMagazynu, OptimaType.RezerwacjaOdbiorcy,
                            OptimaType.ZamowienieUDostawcy, OptimaType.ArkuszInwent, OptimaType.Paragon,
                            OptimaType.PrzyjecieWewProduktow, OptimaType.RozchodWewSklad, OptimaType.FakturaProForma,
                            OptimaType.FakturaWewSprzedazy, OptimaType.FakturaWewZakupu, OptimaType.FakturaZakupuRolRycz,
                            OptimaType.WydanieKaucji, OptimaType.PrzyjecieKaucji, OptimaType.TaxFree });
        }

        public static bool KlasaPK(this OptimaType optimaType)
        {
            return (optimaType.In(new[] { OptimaType.ListaPlac, OptimaType.ListaPlacKoryg }));
        }

        public static bool KlasaKB(this OptimaType optimaType)
        {
            // Eight types; Wyplata and Wplata here also get a KierunekKB direction, while
            // RoznicaKursowa and RoznicaKursowaMW fall to Brak in GetKierunekKB.
            return (optimaType.In(new[] { OptimaType.Wyplata, OptimaType.Wplata, OptimaType.RaportKasaBank, OptimaType.NotaOdsetkowaKB,
							OptimaType.PonaglenieZaplatyKB, OptimaType.PotwierdzenieSaldaKB, OptimaType.RoznicaKursowa, 
                            OptimaType.RoznicaKursowaMW }));
        }

        public static bool KlasaSEK(this OptimaType optimaType)
        {
            // KlasaSEK and KlasaSEKCFG each pass a single-element array, Dokument here and
            // DokumentWspolny below.
            return (optimaType.In(new[] { OptimaType.Dokument }));
        }

        public static bool KlasaSEKCFG(this OptimaType optimaType)
        {
            return (optimaType.In(new[] { OptimaType.DokumentWspolny }));
        }

        public static bool KlasaWiadomosc(this OptimaType optimaType)
        {
            return (optimaType.In(new[] { OptimaType.WiadomoscPrzychodzaca, OptimaType.WiadomoscWychodzaca }));
        }

        public static bool KlasaCRM(this OptimaType optimaType)
        {
            // Holds both message types from KlasaWiadomosc plus Kontakt, Ankieta and WatekEMail.
            return (optimaType.In(new[] { OptimaType.Kontakt, OptimaType.Ankieta, OptimaType.WiadomoscPrzychodzaca, OptimaType.WiadomoscWychodzaca, OptimaType.WatekEMail }));
        }

        public static bool KlasaSerwis(this OptimaType optimaType)
        {
            return optimaType.In(new[] { OptimaType.ZlecenieSerwisowe });
        }

        public static bool KlasaKH_RKKPN(this OptimaType optimaType)
        {
            // KH_RoznicaKursowa here is a different member from RoznicaKursowa in KlasaKB.
            return optimaType.In(new[] { OptimaType.KH_RoznicaKursowa, OptimaType.KH_Kompensaty });
        }
    }
}
