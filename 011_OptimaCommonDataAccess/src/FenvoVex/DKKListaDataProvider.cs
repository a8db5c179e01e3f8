/*
 * Lists CDN.DeklKedu rows keyed by DKK_DkkId, with their date, name and lock flag.
 */
using System.Collections.Generic;

namespace Optima.Common.DataAccess.FenvoVex
{

  public class DKKListaDataProvider : ListDataProviderBase
  {
    public DKKListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "DKK_DkkId";

      AddFields("DKK_Data", "DKK_Nazwa", "DKK_Zablokowana");

      // DKK_Zablokowana is read through a CASE. A value of 0 becomes 'obliczona', and any other
      // value, NULL included, falls to ELSE and becomes 'zamknięta'.
      AddExpression("CASE DKK_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", "DKK_Zablokowana");
    }

    protected override string From => "CDN.DeklKedu A";

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
    }
  }



}
