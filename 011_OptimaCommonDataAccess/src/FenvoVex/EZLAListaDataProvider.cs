/*
 * Lists CDN.ZwolnieniaZUS rows keyed by ZZUS_ZZUSID, showing only those with ZZUS_Zaimportowane =
 * 0.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
  public class EZLAListaDataProvider : ListDataProviderBase
  {
    public EZLAListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "ZZUS_ZZUSID";

      AddFields("ZZUS_Imie", "ZZUS_Nazwisko", "ZZUS_Pesel", "ZZUS_Anulowane", "ZZUS_Status", "ZZUS_SeriaINumer", "ZZUS_DataWystawienia",
        "ZZUS_DataZwolnieniaOd", "ZZUS_DataZwolnieniaDo", "ZZUS_SzpitalOd", "ZZUS_SzpitalDo", "ZZUS_KodChoroby", "ZZUS_KodPokrewienstwa", "ZZUS_Raport");

      // ZZUS_SeriaINumer is computed rather than read from a column: series and number are joined,
      // so 'ZA' and '1234567' give 'ZA1234567'.
      AddExpression("ZZUS_Seria + ZZUS_Numer", "ZZUS_SeriaINumer");
    }

    protected override string From => "CDN.ZwolnieniaZUS A ";

    protected override string MandatoryFilter => "ZZUS_Zaimportowane = 0";
  }

}
