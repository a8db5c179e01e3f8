/*
 * Lists rows of CDN.Marki keyed by Mrk_MrkId, with each row's Prd_Kod taken from CDN.Producenci,
 * sorted by Mrk_Nazwa.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using Optima.Common.DataAccess.Common;

   #region Interface

   public class MrkListaDataProvider : ListDataProviderBase
   {
      #region Public methods

      public MrkListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         KeyField = "Mrk_MrkId";
         AddFields("Mrk_Nazwa", "Prd_Kod");
      }
      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            // The left join keeps rows whose Mrk_PrdId has no match in CDN.Producenci; for those
            // rows Prd_Kod comes back null.
            return "CDN.Marki A left join CDN.Producenci B ON A.Mrk_PrdId = B.Prd_PrdId";
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            return new[] { "Mrk_Nazwa" };
         }
      }
      #endregion
   }
   #endregion
}
