/*
 * Lists rows of CDN.Producenci keyed by Prd_PrdId, with code, name and URL columns, sorted by
 * Prd_Kod; all other behaviour comes from ListDataProviderBase.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using Optima.Common.DataAccess.Common;

   #region Interface

   public class PrdListaDataProvider : ListDataProviderBase
   {
      #region Public methods

      public PrdListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         KeyField = "Prd_PrdId";
         AddFields("Prd_Kod", "Prd_Nazwa", "Prd_URL");
      }
      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            return "CDN.Producenci A";
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            return new[] { "Prd_Kod" };
         }
      }
      #endregion
   }
   #endregion
}
