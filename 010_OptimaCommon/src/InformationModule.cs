/*
 * Numbers the program's modules from 1 to 13, skipping 10; these are plain numbers, unlike the bit
 * flags in ConfigurationSchema.
 */
namespace Optima.Common
{
    public enum InformationModule
    {
        KasaBank = 1,
        Faktury = 2,
        KsiegaPodatkowa = 3,
        KsiegaHandlowa = 4,
        SrodkiTrwale = 5,
        Handel = 6,
        FenvoVex = 7,
        Analizy = 8,
        CRM = 9,
        Serwis = 11,
        ObiegDokumentow = 12,
        BiuroRachunkowe = 13
    }
}
