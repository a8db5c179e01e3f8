/*
 * Reads and writes the month-closing status stored in cdn.KntZamknMies rows whose KZM_KntID is
 * null. GetZamknMies looks up the status and closing date for one year and month. SaveChanges
 * passes a new status to the CDN.ImportZamknMiesMiesiace procedure and then runs
 * IWDHelper.AutomaticExport. LadujStatusy supplies the display names for the two statuses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using log4net;
using Optima.Common.Logic.Iwd;
using Optima.Common.View.ViewResources;

namespace Optima.Common.View.Presenters
{
#pragma warning disable 1591
    public class WymianaDanychIWDStatusMiesiacaPresenter : ComplexPresenter<IWymianaDanychIWDStatusMiesiacaView>
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (WymianaDanychIWDStatusMiesiacaPresenter));

        public WymianaDanychIWDStatusMiesiacaPresenter(IWymianaDanychIWDStatusMiesiacaView view)
            : base(view)
        {
        }

        public Dictionary<IWDStatusZamkniecieMiesiaca, string> LadujStatusy()
        {
            // Builds a new dictionary on each call, so callers may change it freely. Only Otwarty
            // and Zamkniety are listed.
            Dictionary<IWDStatusZamkniecieMiesiaca, string> retVal = new Dictionary<IWDStatusZamkniecieMiesiaca, string>
                                                                         {
                                                                             {
                                                                                 IWDStatusZamkniecieMiesiaca.Otwarty,
                                                                                 CommonViewResources.IWDStatusZamkniecieMiesiaca_Otwarty
                                                                                 },
                                                                             {
                                                                                 IWDStatusZamkniecieMiesiaca.
                                                                                     Zamkniety,
                                                                                 CommonViewResources.IWDStatusZamkniecieMiesiaca_Zamkniety
                                                                                 }
                                                                         };
            return retVal;
        }

        /// <summary>
        /// Only the year and month of _dt are used; the day and time are ignored.
        /// </summary>
        public bool GetZamknMies(DateTime _dt, out bool _zamkniety, out DateTime _dataZamkn)
        {
            SqlParameter[] pars = new SqlParameter[] 
                { 
                new SqlParameter("@y", _dt.Year), 
                new SqlParameter("@m", _dt.Month)
                };

            DataTable dataTable = Context.Data.SqlUtils.GetSqlDataTable(
                "SELECT KZM_Status, KZM_DataZamkn FROM cdn.KntZamknMies WHERE KZM_KntID IS NULL AND KZM_Rok = @y AND KZM_Mies = @m",
                false,
                pars);

            // When no row exists for that month, the method returns false, sets _zamkniety to
            // false and sets _dataZamkn to DateTime.MinValue. This lets callers tell a missing
            // record apart from an open month.
            if (dataTable.Rows.Count == 0)
            {
                _zamkniety = false;
                _dataZamkn = DateTime.MinValue;
                return false;
            }

            // Only the first matching row is read, and any nonzero status counts as closed.
            _zamkniety = Convert.ToInt32(dataTable.Rows[0]["KZM_Status"]) != 0;
            _dataZamkn = Convert.ToDateTime(dataTable.Rows[0]["KZM_DataZamkn"]);

            return true;
        }

        // Returns true once saved (a failure throws), so the view (014 IWD/WymianaDanychIWDStatusMiesiaca) closes.
        public bool SaveChanges(DateTime _dt, bool _zamkniety, DateTime _dataZamkn)
        {
            Log.Debug("SaveChanges START");

            // @ServerName and @ZrdId both receive the server name, and the last two parameters are
            // outputs that the procedure fills. @DataZamkn is sent as text, with the year padded
            // to four digits and the month and day to two each. It is built by hand, so the result
            // does not depend on the current culture's date format.
            SqlParameter[] pars = new SqlParameter[]
                { 
                    new SqlParameter("@id", SqlDbType.BigInt), 
                    new SqlParameter("@OnlyNew", SqlDbType.BigInt),  
                    new SqlParameter("@ConfigDBName", Context.LoginData.ConfigDatabaseName),  
                    new SqlParameter("@ServerName", Context.LoginData.ServerName),  
                    new SqlParameter("@CurrentCompanyDBID", Context.LoginData.CompanyId),  
                    new SqlParameter("@Rok", _dt.Year),  
                    new SqlParameter("@Mies", _dt.Month),  
                    new SqlParameter("@Status", _zamkniety ? 1 : 0),

                    new SqlParameter("@DataZamkn", SqlDbType.VarChar) {
			            Value = _dataZamkn.Year.ToString("0000") + "-" + _dataZamkn.Month.ToString("00") + "-"
			                    + _dataZamkn.Day.ToString("00")
		            },
		            
                    new SqlParameter("@WymusNieWyslano", 1),
                    new SqlParameter("@ZrdId", Context.LoginData.ServerName),  
                    new SqlParameter("@OpeId", Context.LoginData.OperatorId),  
                    new SqlParameter("@IdParam", SqlDbType.Int) {Direction = ParameterDirection.Output}, 
                    new SqlParameter("@Warnings", SqlDbType.NVarChar, 1000) {Direction = ParameterDirection.Output},
                };

            // A failure here throws, so the log line and the export below run only after the
            // procedure succeeds.
            Context.Data.SqlUtils.ExecuteSqlProcedure("CDN.ImportZamknMiesMiesiace", pars);

            Log.Debug(string.Format("Executed CDN.ImportZamknMiesMiesiace for database {0}",
                                    Context.LoginData.CompanyId));
            // The export runs after every successful save, using the context of the current login.
            IWDHelper.AutomaticExport(false, Context, true, true);
            return true;
        }
    }
}
