/*
 * Gives display texts from CommonResources for the SrodekTrwalyJpkRodzajDokNabycia and
 * SrodekTrwalyJpkPrzyczynaWykreslenia enums, with one ToName overload for each. Each switch
 * returns a resource string for the values it lists and falls back to the literal "???" for any
 * other value. An unlisted member or an integer cast to the enum therefore yields a visible
 * placeholder instead of an exception.
 */
using Optima.Common.ViewResources;
using Optima.Common.Enums;

namespace Optima.Common.Enums
{
    public static class SrodkiTrwaleCommonExtensions
    {
        public static string ToName(this SrodekTrwalyJpkRodzajDokNabycia typ)
        {
            // Six values are listed, and the resource property is read on every call.
            switch (typ)
            {
                case SrodekTrwalyJpkRodzajDokNabycia.Darowizna:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_Darowizna;

                case SrodekTrwalyJpkRodzajDokNabycia.FakturaVAT:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_FakturaVAT;

                case SrodekTrwalyJpkRodzajDokNabycia.Inne:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_Inne;

                case SrodekTrwalyJpkRodzajDokNabycia.UmowaSprzedazy:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_UmowaSprzedazy;

                case SrodekTrwalyJpkRodzajDokNabycia.WkladNiepieniezny:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_WkladNiepieniezny;

                case SrodekTrwalyJpkRodzajDokNabycia.Wytworzenie:
                    return CommonResources.SrodekTrwalyJpkRodzajDokNabyciaEnum_Wytworzenie;
            }

            // Reached by any value not among the six cases above; no exception is thrown.
            return "???";
        }

        public static string ToName(this SrodekTrwalyJpkPrzyczynaWykreslenia typ)
        {
            // Eight values are listed, NieDotyczy among them, so that member gets its own text
            // rather than "???".
            switch (typ)
            {
                case SrodekTrwalyJpkPrzyczynaWykreslenia.Darowizna:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Darowizna;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Inne:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Inne;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Kradziez:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Kradziez;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Niedobor:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Niedobor;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.NieDotyczy:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_NieDotyczy;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Niepieniezny:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Niepieniezny;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Przekwalifikowanie:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Przekwalifikowanie;

                case SrodekTrwalyJpkPrzyczynaWykreslenia.Sprzedaz:
                    return CommonResources.SrodekTrwalyJpkPrzyczynyWykresleniaEnum_Sprzedaz;
            }

            // Same fallback for any value outside the eight cases.
            return "???";
        }
    }
}
