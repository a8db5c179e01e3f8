/*
 * Lists TraNag document headers that have a TraCykliczne entry, keyed by TrN_TrNID and sorted by
 * full number. As a detail provider it exposes TrC_Grupa as its relation column, which holds the
 * same group number the master list uses as its key (TCG_Grupa).
 */
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using System;
using System.Collections.Generic;
using System.Linq;

using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class FaCyklPropozycjeListaDetailDataProvider : ListDataProviderBase, IDetailListDataProvider
    {
        public FaCyklPropozycjeListaDetailDataProvider(IDataContext dataContext): base(dataContext)
        {
            KeyField = "TrN_TrNID";
            AddFields("TrN_NumerPelny");
            AddFields("TrN_PodNazwa1");
            AddFields("TrN_OdbNazwa1");
            AddFields("TrN_DataWys");
            AddFields("TrN_DataDok");
            AddFields("TrN_TypDokumentu");
        }

        protected override string From
        {
            get
            {
                return "CDN.TraNag INNER JOIN cdn.TraCykliczne A ON TrN_TrNID = A.TrC_GIDNumer";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return new[] { "TrN_NumerPelny ASC" };
            }
        }

        /// <summary>
        /// Names the column on which detail rows are matched to a master row. It must be a column
        /// reachable through From, here the joined CDN.TraCykliczne row.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string RelationKey
        {
            get
            {
                return "TrC_Grupa";
            }
        }

        /// <summary>
        /// Adds the document type to the required fields even when no visible column asks for it.
        /// It is added before the base call, so the base implementation already sees it in the
        /// list.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            if (!fields.Contains("TrN_TypDokumentu"))
            {
                fields.Add("TrN_TypDokumentu");
            }
            base.UpdateRequiredFields(fields);
        }
    }
}
