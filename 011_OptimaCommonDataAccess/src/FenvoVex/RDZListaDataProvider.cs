/*
 * Lists the CDN.Rodzina entries of one employee, keyed by RDZ_RdzId and selected through
 * MandatoryFilter by the id set in PracownikId.
 */
using System;
using Optima.Common.Helpers;

using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class RDZListaDataProvider : ListDataProviderBase
    {
        #region Private Fields
        private int pracownikId;  //Id pracownika
        #endregion

        #region Constructors
        public RDZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            using (Tracer tracer = new Tracer())
            {

                KeyField = "RDZ_RdzId";
                AddFields("RDZ_KodPokrew");
                // ISNULL keeps the text when RDZ_DataUr is NULL, since concatenating NULL would
                // make the whole value NULL; style 104 writes the date as dd.mm.yyyy.
                AddExpression("RDZ_Imie + ' ' + RDZ_Nazwisko + ' ' + ISNULL(CONVERT(VARCHAR, RDZ_DataUr, 104), '')", "RDZ_ImieNazwisko");
            }
        }
        #endregion

        #region Public Properties

        //Id pracownika
        public int PracownikId
        {
            get { return pracownikId; }
            set { pracownikId = value; }
        }
        #endregion

        #region Overrides

        //złączenie tabel
        protected override string From { get { return "CDN.Rodzina A"; } }

        protected override string MandatoryFilter
        {
            get
            {
                // If PracownikId is never set, the filter asks for RDZ_PraId = 0.
                return DataContext.Where.Equals("RDZ_PraId", pracownikId).ToString();
            }
        }

        #endregion
    }
}
