/*
 * Lists the rows of CDN.DlgNag joined to subject, category and establishment. The constructor
 * registers the key, plain columns and display expressions: the combined subject name and text
 * columns for status, recalculation and domestic or foreign type. UpdateRequiredFields keeps
 * status, subject, posting link and number columns in every fetch. This class adds no filter of
 * its own.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class DlgListaDataProvider : ListDataProviderBase
  {
    public DlgListaDataProvider(IDataContext dataContext) : base(dataContext)
    {
      KeyField = "DLN_DLNId";

      AddFields("DLN_NumerPelny", "DLN_NumerString", "DLN_NumerNr", "DLN_DataDok", "DLN_KwotaSys", "DLN_KwotaWal", "DLN_Waluta",
        "DLN_Status", "DLN_PodmiotId", "DLN_PodmiotTyp", "DLN_WymagaPrzeliczenia",
        "DLN_Kategoria", "Kat_KodSzczegol", "Zak_Symbol", "DLN_DekId", "DLN_PreDekId", "DLN_KPRId");
      AddExpression("rtrim(Pod_Nazwa1 +' '+ Pod_Nazwa2 +' '+ Pod_Nazwa3)", "Pod_Nazwa");
      // Status codes 1, 2, 3 and 0 map to four resource texts. Any other code shows the literal
      // 'Undefined'.
      AddExpression("case DLN_Status when 1 then '" + Properties.Resources.Bufor + "' when 2 then '" + Properties.Resources.ZaakceptowanePolecenieWyjazdu + "'" +
                    " when 3 then '" + Properties.Resources.ZaakceptowaneWydatki + "' when 0 then '" + Properties.Resources.Zatwierdzona + "' else 'Undefined' end", "DLN_StatusText");
      // Flag 1 shows the recalculation text, and every other value shows an empty string.
      AddExpression("case DLN_WymagaPrzeliczenia when 1 then '" + Properties.Resources.WymagaPrzeliczenia + "' else '' end", "DLN_WymagaPrzeliczeniaText");
      // A NULL DLN_Zagraniczna counts as 0 and is shown as the domestic text.
      AddExpression("case IsNUll(DLN_Zagraniczna, 0) when 1 then '" + Properties.Resources.Zagraniczna + "' else '" + Properties.Resources.Krajowa + "' end", "DLN_RodzajText");
    }

    protected override string From
    {
      get
      {
        return "CDN.DlgNag A left outer join CDN.PodmiotyView B on (A.DLN_PodmiotId = B.Pod_PodID and A.DLN_PodmiotTyp = B.Pod_PodmiotTyp) left outer join CDN.Kategorie C on (A.DLN_KatID = C.Kat_KatID) left outer join CDN.Zaklady D on (A.DLN_ZakID = D.Zak_ZakID)";
      }
    }

    /// <summary>
    /// These columns are fetched even when they are not displayed, for example DLN_DekId,
    /// DLN_PreDekId and DLN_KPRId.
    /// </summary>
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("DLN_Status");
      fields.AddIfNotContains("DLN_Waluta");
      fields.AddIfNotContains("DLN_PodmiotId");
      fields.AddIfNotContains("DLN_PodmiotTyp");
      fields.AddIfNotContains("DLN_WymagaPrzeliczenia");
      fields.AddIfNotContains("DLN_DekId");
      fields.AddIfNotContains("DLN_PreDekId");
      fields.AddIfNotContains("DLN_KPRId");
      fields.AddIfNotContains("DLN_NumerString");
      fields.AddIfNotContains("DLN_NumerNr");
      fields.AddIfNotContains("DLN_Kategoria");
      fields.AddIfNotContains("Kat_KodSzczegol");
      fields.AddIfNotContains("Zak_Symbol");
    }
    
  }
}
