/*
 * Lists the CDN.UmowyB2B contracts of one employee, keyed by UMB_UmbId and restricted by
 * MandatoryFilter to the id set through PracownikId.
 */
using System;
using Optima.Common.Helpers;

using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class UMBListaDataProvider : ListDataProviderBase
    {
        #region Private Fields

        private int pracownikId;
        #endregion

        
        #region Constructors
        public UMBListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            using (Tracer tracer = new Tracer())
            {

                KeyField = "UMB_UmbId";
                AddFields("UMB_NumerPelny", "UMB_DataZawarcia", "UMB_DataOd", "UMB_DataDo", "UMB_Wartosc", "UMB_NumerNr", "UMB_NumerString");
            }
        }
        #endregion

        
        public int PracownikId
        {
            // This property has only a setter; the value is read only by MandatoryFilter.
            set { pracownikId = value; }
        }
 
        protected override string From { get { return "CDN.UmowyB2B A "; } }

        protected override string MandatoryFilter
        {
            get
            {
                // The integer id is written into the SQL text; an id never set gives UMB_PraId =
                // 0.
                return String.Format("UMB_PraId = {0}", pracownikId.ToString());
            }
        }
    }
}
