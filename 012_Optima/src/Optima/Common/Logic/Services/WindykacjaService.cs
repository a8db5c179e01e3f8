/*
 * Decides whether the collections (windykacja) features are active: the licence must not be
 * read-only and must include ExtendedCrmPlus, and the configuration's OOddzialowa flag must be
 * off. A private query can also read the firm-level automation switch from cdn.CrmAutomatyWind.
 */
using System.Data.SqlClient;
using CDNLicAdapter;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Services
{
    public class WindykacjaService
    {
        private readonly OptimaContext _context;

        public WindykacjaService(OptimaContext context)
        {
            _context = context;
        }
        private bool GetSodan()
        {
            return _context.ConfigAccess.OOddzialowa;
        }

        public bool Active
        {
            get
            {
                // A new Licencja is built on each read, so a licence change takes effect without a
                // restart.
                return GetLicencjaWindykacja() && !GetSodan();
            }
        }

        private bool GetLicencjaWindykacja()
        {
            Licencja licencja = new Licencja(_context);
            return !licencja.ReadonlyMode && licencja.ExtendedCrmPlus;
        }

        private bool GetWlaczoneAutomatyWindykacyjneWfirmie()
        {
            // The logged-in firm's ID is formatted into the query, and only a result of exactly 1
            // counts as enabled.
            var sql = string.Format("SELECT CrAK_Aktywny FROM CDN.CrmAutomatyWind WHERE CrAK_TypAutomatu = 0 AND CrAK_BazID = {0}", _context.LoginData.Login.Firm.ID);
            return _context.Data.SqlUtils.GetSqlInt(sql, true) == 1;
        }
    }
}
