/*
 * Lists account-group headers from CDN.GrupyKontNag. The current period can be passed to the
 * constructor or set later through BiezOkrObrID. MandatoryFilter reads it each time it is built,
 * restricting rows to that period or applying no condition when it is 0.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class GrupyKontListaDataProvider : ListDataProviderBase
  {
    private int biezOkrObrID;

    /// <summary>
    /// Can change after construction. The next query picks up the new period through
    /// MandatoryFilter.
    /// </summary>
    public int BiezOkrObrID
    {
      get { return biezOkrObrID; }
      set { biezOkrObrID = value; }
    }

    public GrupyKontListaDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      KeyField = "GKN_Gknid";
      AddFields("GKN_Symbol", "GKN_Nieaktywny", "GKN_Oobid");
    }

    /// <summary>
    /// Chains to the basic constructor for the key and columns, then sets the period.
    /// </summary>
    public GrupyKontListaDataProvider(IDataContext dataContext, int okresObrID)
      : this(dataContext)
    {
      BiezOkrObrID = okresObrID;
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("GKN_Nieaktywny");
    }

    protected override string From
    {
      get
      {
        return "CDN.GrupyKontNag A";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // Zero returns an empty filter. Period 3 gives "GKN_OObId=3".
        if (BiezOkrObrID == 0) return "";
        else
          return "GKN_OObId=" + BiezOkrObrID.ToString();
      }
    }
}
}
