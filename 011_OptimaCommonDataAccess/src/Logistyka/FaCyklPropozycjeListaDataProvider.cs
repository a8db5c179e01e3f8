/*
 * Lists groups of recurring sales documents from CDN.TraCykliczneGrupy as proposals, one row per
 * group keyed by TCG_Grupa. Each group is left-joined to its TraNag header, and the document type,
 * contractors and items are exposed as named columns. The mandatory filter keeps only cyclic,
 * non-hidden groups with a positive group number. A detail provider lists the documents that
 * belong to each group.
 */
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;


namespace Optima.Common.DataAccess.Logistyka
{
    public class FaCyklPropozycjeListaDataProvider : ListDataProviderBaseWithAttributesExpressions
    {
        public FaCyklPropozycjeListaDataProvider(IDataContext dataContext, string SystemCurrencySymbol) : base(dataContext)
        {
            KeyField = "TCG_Grupa";
            // Document type 302 gets the sales invoice label and every other type gets the pro
            // forma label. The label is computed in SQL, so the column can be filtered and sorted
            // like a plain field.
            AddExpression($"(CASE TrN_TypDokumentu WHEN {302} THEN '{CrmResources.TypyDokumentow_Faktura_sprzedaży}' ELSE '{CrmResources.TypyDokumentow_Faktura_ProForma}' END)", "TypDokumentu");
            AddExpression("TCG_Kontrahenci", "Kontrahent");
            AddExpression("TCG_Towary", "Pozycje");

            var providers = new IDetailListDataProvider[] { new FaCyklPropozycjeListaDetailDataProvider(dataContext) };
            AddDetailProviders(providers);
        }

        protected override string From 
        {
            get
            {
                return "CDN.TraCykliczneGrupy A" + 
                       " LEFT JOIN cdn.TraNag T on T.TrN_TrNID = A.TCG_TrnId";
            }
        }
        

        protected override string MandatoryFilter => "TCG_JestCykliczna=1 AND TCG_Grupa>0 AND TCG_Ukryj=0";
    }
}
