using System.Data.SqlClient;
using Optima.Common;

namespace Optima.Common.Logic
{
    public class AccountOfficeHelper
    {
        private OptimaContext _optimaContext;

        public AccountOfficeHelper(OptimaContext _optimaContext)
        {
            this._optimaContext = _optimaContext;
        }


        /// <summary> Numer BID bazy firmowej biura </summary>
        public int BazaBRID
        {
            // Zero here means no accounting-office company database is configured, and the
            // properties below treat it that way.
            get { return _optimaContext.ConfigAccess.GetIntValue(@"BazaFirmowaBiura"); }
        }

        /// <summary> Obecna instalacja pracuje jako rozszerzenie biura rachunkowego? </summary>
        public bool IsAccountingOffice
        {
            get { return _optimaContext.IsAccountingOfficeInstallation; }
        }

        /// <summary> Program pracuje jako rozszerzenie biura rachunkowego i otwarta jest baza firmowa BR </summary>
        public bool IsOnAccountingDB
        {
            // False whenever BazaBRID is 0, even if the installation is an accounting office.
            get { int tmpBRDbID = BazaBRID; return ((tmpBRDbID != 0) && (_optimaContext.LoginData.CompanyId == tmpBRDbID)); }
        }

        /// <summary> Program pracuje jako rozszerzenie biura rachunkowego i otwarta jest firmowa baza klienta </summary>
        public bool IsOnClientDB
        {
            // Also false when BazaBRID is 0, so IsOnAccountingDB and IsOnClientDB can both be
            // false but never both true.
            get { int tmpBRDbID = BazaBRID; return ((tmpBRDbID != 0) && (_optimaContext.LoginData.CompanyId != tmpBRDbID)); }
        }

        /// <summary> // category: "Zestaw Optima dla AKK" stanowisko Biuro: Program pracuje jako rozszerzenie biura rachunkowego i otwarta jest baza firmowa BR </summary>
        public bool IsAccountingOfficeOnAccountingDB
        {
            get { return (IsAccountingOffice && IsOnAccountingDB); }
        }


        /// <summary> // category: "Zestaw Optima dla AKK" stanowisko Biuro: Program pracuje jako rozszerzenie biura rachunkowego i otwarta jest firmowa baza klienta </summary>
        public bool IsAccountingOfficeOnClientDB
        {
            get { return (IsAccountingOffice && IsOnClientDB); }
        }


        /// <summary> Program pracuje jako rozszerzenie biura rachunkowego i otwarta jest firmowa baza klienta </summary>
        public bool IsMonthStatusVisible
        {
            // Depends only on the open database, not on IsAccountingOffice.
            get { return IsOnClientDB; }
        }

        public bool IsPrintoutsForCustomersVisible
        {
            get { return IsMonthStatusVisible; }
        }





        /// <summary>
        /// Returns a three-part name prefix like "Server"."Database". to put before table names in
        /// queries against the office database. Returns empty when that database is already open,
        /// so the query stays local.
        /// </summary>
        public string ComputeSqlAccessToAccountingDB(int _accountingDbID = 0)
        {
            string _tmpRet = string.Empty;

            // dokonamy odpowiednich operacji, gdy obecnie zalogowana baza firmowa nie należy do biura

            if (!IsOnAccountingDB)
            {
                // An explicit ID wins; 0 falls back to the configured office database.
                int _dbID = (_accountingDbID != 0) ? _accountingDbID : BazaBRID;

                SqlParameter[] _paramsSqlCommand = new SqlParameter[] { new SqlParameter("@bazID" , _dbID) };
                _tmpRet = _optimaContext.Data.SqlUtils.GetSqlString("SELECT '\"' + Baz_NazwaSerwera + '\".\"' + Baz_NazwaBazy + '\".' FROM cdn.Bazy WHERE Baz_BazID = @bazID", true, _paramsSqlCommand);
            }

            return _tmpRet;
        }

        /// <summary>
        /// The GUID is looked up in cdn.Bazy of the database that is currently open, so the result
        /// is only right when the office database is open.
        /// </summary>
        public static string ComputeSqlAccessToClientDB(OptimaContext _optimaContext, string _clientDbGuid)
        {
            // zaklada sie, ze jest otwarta baza biura
            SqlParameter[] _paramsSqlCommand = new SqlParameter[] { new SqlParameter("@dbGUID" , _clientDbGuid) };
            return _optimaContext.Data.SqlUtils.GetSqlString("SELECT '\"' + Baz_NazwaSerwera + '\".\"' + Baz_NazwaBazy + '\".' FROM cdn.Bazy WHERE Baz_GUID = @dbGUID", true, _paramsSqlCommand);
        }


        /// <summary>
        /// The GUID and ID lookups are inverses over the same cdn.Bazy rows.
        /// </summary>
        public static int GetDbIDByGuid(OptimaContext _optimaContext, string _dbGuid)
        {
            SqlParameter[] _paramsSqlCommand = new SqlParameter[] { new SqlParameter("@dbGUID" , _dbGuid) };
            return _optimaContext.Data.SqlUtils.GetSqlInt("SELECT Baz_BazID FROM cdn.Bazy WHERE Baz_GUID = @dbGUID", true, _paramsSqlCommand);
        }


        public static string GetDbGuidByID(OptimaContext _optimaContext, int _dbID)
        {
            SqlParameter[] _paramsSqlCommand = new SqlParameter[] { new SqlParameter("@dbID" , _dbID) };
            return _optimaContext.Data.SqlUtils.GetSqlString("SELECT Baz_GUID FROM cdn.Bazy WHERE Baz_BazID = @dbID", true, _paramsSqlCommand);
        }

    }
}
