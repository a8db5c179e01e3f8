/*
 * Lists the journals in CDN.Dzienniki with their symbols, names and audit columns. MandatoryFilter
 * uses OkresObrachunkowyFilter, which limits rows to one accounting period when one was passed to
 * the constructor.
 */
using System;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class DziennikiDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Stays 0 with the one-argument constructor, and 0 means all periods.
    /// </summary>
    private readonly int okresObrachunkowyId;

    public DziennikiDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      InitDzienniki();
    }

    public DziennikiDataProvider(IDataContext dataContext, int okresObrachunkowyId) : base(dataContext)
    {
      this.okresObrachunkowyId = okresObrachunkowyId;
      InitDzienniki();
    }

    protected override string From
    {
      get
      {
        return "CDN.Dzienniki A";
      }
    }

    protected void InitDzienniki()
    {
      KeyField = "Dzi_DziID";
      AddFields("Dzi_Symbol", "Dzi_Nazwa", "Dzi_OObId", "Dzi_OpeZalID", "Dzi_StaZalId", "Dzi_TS_Zal",
        "Dzi_OpeModID", "Dzi_StaModId", "Dzi_TS_Mod");
    }

    protected override string MandatoryFilter
    {
      get
      {
        return OkresObrachunkowyFilter;
      }
    }

    /// <summary>
    /// Returns an empty string for 0. Period 6 gives "Dzi_OObId=6".
    /// </summary>
    public string OkresObrachunkowyFilter
    {
      get
      {
        if (okresObrachunkowyId == 0)
        {
          return String.Empty;
        }
        return "Dzi_OObId=" + okresObrachunkowyId.ToString();
      }
    }

  }
}
