/*
 * Lists rows of CDN.ProdReceptury keyed by PdR_PdRId, each joined to CDN.Towary for its Twr_Kod
 * and sorted by that code.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System.Collections.Generic;

   using Optima.Common.DataAccess.Common;
   using Optima.Common.Helpers;

   #region Interface

   public class RecepListaDataProvider : ListDataProviderBase
   {
      #region Public methods

      public RecepListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         KeyField = "PdR_PdRId";
         AddFields("PdR_Kod", "PdR_Nazwa", "PdR_Opis", "PdR_TwrId", "PdR_Domyslna", "Twr_Kod");
      }

      #endregion

      #region Protected methods

      protected override void UpdateRequiredFields(IList<string> fields)
      {
         base.UpdateRequiredFields(fields);

         // PdR_Domyslna is loaded on every query, even when the caller did not ask for it.
         fields.AddIfNotContains("PdR_Domyslna");
      }

      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            // The outer join keeps rows whose PdR_TwrId has no match in CDN.Towary; for those rows
            // Twr_Kod is null.
            return "CDN.ProdReceptury A LEFT OUTER JOIN CDN.Towary B ON B.Twr_TwrId = A.PdR_TwrId";
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            return new[] { "Twr_Kod" };
         }
      }
      #endregion
   }

   #endregion
}
