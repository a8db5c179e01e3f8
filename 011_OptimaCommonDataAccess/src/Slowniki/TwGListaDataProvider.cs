/*
 * Loads the rows of CDN.TwrGrupy that have TwG_GIDTyp = -16 as a tree, linking each row to its
 * parent by matching TwG_GrONumer against TwG_GIDNumer.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Common;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
   #region Interface

   public class TwGListaDataProvider : TreeDataProviderBase
   {
      #region Public methods

      public TwGListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         // Parent links are matched on these two columns, so TwG_TwGId is only a plain field here.
         KeyField = "TwG_GIDNumer";
         ParentKeyField = "TwG_GrONumer";

         AddFields("TwG_TwGId", "TwG_Kod", "TwG_Nazwa", "TwG_GrONumer");
      }
      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            return "CDN.TwrGrupy A";
         }
      }

      protected override string MandatoryFilter
      {
         get
         {
            return "TwG_GIDTyp = -16";
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            // TwG_TwGId breaks ties between rows that have the same code.
            return new[] { "TwG_Kod", "TwG_TwGId" };
         }
      }

      protected override void UpdateRequiredFields(IList<string> fields)
      {
         base.UpdateRequiredFields(fields);

         // These fields are added on every call, so they are loaded on every query.
         fields.Add("TwG_TwGId");
         fields.Add("TwG_Nazwa");
         fields.Add("TwG_Kod");
         fields.Add("TwG_GRONumer");
      }

      #endregion
   }

   #endregion
}
