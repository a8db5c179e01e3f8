/*
 * Numbers the JPK export kinds with explicit int values from 0 to 10; Undefined = 0 is what an
 * unset field holds.
 */
namespace JPK
{
    public enum JpkExportType : int
    {
        Undefined = 0,
        Ksiegi_Rachunkowe = 1,
        Wyciag_Bankowy = 2,
        Magazyn = 3,
        Ewidencje_Zakupu_Sprzedazy_VAT = 4,
        Faktury_VAT = 5,
        Podatkowa_Księga_Przychodów_Rozchodow = 6,
        Ewidencja_Przychodow = 7,
        JpkV7M = 8,
        JpkV7K = 9,
        Jpk_KR_PD = 10
    }
}
