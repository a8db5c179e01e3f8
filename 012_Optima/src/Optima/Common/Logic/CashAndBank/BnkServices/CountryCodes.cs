using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public partial class BnkServicesCommonTools
    {
        /// <summary>
        /// The country's code from the country list (CDN.Kraje) for its name (or code); empty when the list
        /// has no such country.
        /// </summary>
        public static string KodKraju(string _kraj, OptimaContext _context)
        {
            if (string.IsNullOrEmpty(_kraj))
                return string.Empty;
            var parameter = new SqlParameter("@Kraj", SqlDbType.NVarChar) { Value = _kraj.Trim() };
            return _context.Data.SqlUtils.GetSqlString("SELECT Kra_Kod FROM CDN.Kraje WHERE Kra_Nazwa = @Kraj OR Kra_Kod = @Kraj", false, parameter) ?? string.Empty;
        }
    }

    public partial class ComponentsCommonTools
    {
        public string KodKraju(string _kraj)
        {
            return BnkServicesCommonTools.KodKraju(_kraj, Context);
        }
    }
}
