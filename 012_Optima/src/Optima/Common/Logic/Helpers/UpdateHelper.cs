using System;
using System.Data;
using System.Data.SqlClient;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Ułatwia wykonywanie UPDATE'ów
    /// </summary>
    public class UpdateHelper
    {
        #region Private Fields

        private readonly IDataContext _dataContext;

        #endregion

        #region Constructors

        /// <summary>
        /// Inicjalizuje obiekt na podstawie przekazanych parametrów
        /// </summary>
        /// <param name="dataContext">DataContext</param>
        public UpdateHelper(IDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Wykonuje UPDATE z wartością liczbową
        /// </summary>
        /// <param name="numer">Numer parametru</param>
        /// <param name="wartosc">Wartość liczbowa</param>
        public void UpdateCdnFirmaValue(Int32 numer, Int32 wartosc)
        {
            // The number is turned into text using the current culture, then stored through the
            // text overload.
            UpdateCdnFirmaValue(numer, wartosc.ToString());
        }

        /// <summary>
        /// Wykonuje UPDATE z wartością tekstową
        /// </summary>
        /// <param name="numer">Numer parametru</param>
        /// <param name="wartosc">Wartosc tekstowa</param>
        public void UpdateCdnFirmaValue(Int32 numer, String wartosc)
        {
            // Both values are sent as parameters, so the text is never spliced into the SQL.
            var pNumer = new SqlParameter("@numer", SqlDbType.Int) { Value = numer };
            var pWartosc = new SqlParameter("@wartosc", SqlDbType.NVarChar) { Value = wartosc };
            // Updates every CDN.Firma row with the given Fir_Numer; if none match, nothing changes
            // and no error is raised.
            _dataContext.SqlUtils.ExecuteSqlQuery("UPDATE CDN.Firma SET Fir_Wartosc = @wartosc WHERE Fir_Numer = @numer", new[] { pNumer, pWartosc });
        }

        #endregion
    }
}
