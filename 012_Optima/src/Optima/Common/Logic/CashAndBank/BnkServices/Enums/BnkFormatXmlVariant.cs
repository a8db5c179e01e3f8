/*
 * Names two XML bank format codes, 14 and 15; the default value 0 matches neither.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices.Enums
{
    public enum BnkFormatXmlVariant
    {
        CitiConnect = 14,
        OfflineImportXml_ISO_20022_CAMT_V08 = 15
    }
}
