/*
 * Lists rows of CDN.SchematyOpakNag keyed by SON_SONId, with code, name and SON_NieAktywny. There
 * is no DefaultSorting override here, so ordering is left to ListDataProviderBase.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System.Collections.Generic;

   using Optima.Common.DataAccess.Common;
   using Optima.Common.Helpers;

   #region Interface

   public class SOListaDataProvider : ListDataProviderBase
   {
      #region Public methods

      public SOListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         KeyField = "SON_SONId";
         AddFields("SON_Kod", "SON_Nazwa", "SON_NieAktywny");
      }
      #endregion

      #region Protected methods

      protected override void UpdateRequiredFields(IList<string> fields)
      {
         base.UpdateRequiredFields(fields);

         // SON_NieAktywny is always loaded, whichever fields the caller requested.
         fields.AddIfNotContains("SON_NieAktywny");
      }
      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            return "CDN.SchematyOpakNag A";
         }
      }
      #endregion
   }
   #endregion
}
