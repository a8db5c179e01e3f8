/*
 * Lists cost-circle headers from CDN.KragKosztNag joined to CDN.Konta for the account number.
 * Every query is limited to the period held in RokOblID, which the caller sets after construction.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class KkNListaDataProvider : ListDataProviderBase
  {
    private int rokOblID;

    public int RokOblID
    {
      get { return rokOblID; }
      set { rokOblID = value; }
    }

    public KkNListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      KeyField = "KKN_Kknid";

      AddFields("KKN_Symbol", "KKN_Nieaktywny", "KKN_Oobid", "KKN_Accid", "ACC_Numer");
    }

    protected override string MandatoryFilter
    {
      get
      {
        // There is no zero check here. Unless RokOblID is set, the filter is "KkN_OObid=0".
        return "KkN_OObid=" + RokOblID.ToString();
      }
    }

    protected override string From
    {
      get
      {
        return "CDN.KragKosztNag A LEFT OUTER JOIN CDN.Konta B ON B.ACC_Accid = A.KKN_Accid";
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("KKN_Nieaktywny");
    }
    
  }
}
