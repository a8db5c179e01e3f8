/*
 * Tests logins to SQL Server with settings read from the presenter, which must be set before any
 * call. Each Check variant picks one server and one credential set, builds a connection string and
 * hands it to Test. Test opens and closes a connection, reports 1 or 0, and leaves the failure
 * text in the presenter's ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Checks for the database wizards that the company's or the configuration's SQL Server lets the presenter's
    /// credentials in (Check*: a SqlConnection is opened; non-zero = it opened), opens it through ADO (Connect_Open*)
    /// and lists the databases on the server (LoadFirmDatatabaseList -> Presenter.Bases).
    /// </summary>
    public class SqlServerChecker
    {
        /// <summary>Seconds a check waits for the server.</summary>
        private const int CheckTimeout = 5;

        private BaseSheetPresenter _Presenter;
        public BaseSheetPresenter Presenter
        {
            get { return _Presenter; }
            set { _Presenter = value; }
        }

        /// <summary>
        /// Uses the company server with the general credentials, not the company-specific ones that
        /// CheckFirm reads; trusted mode is on unless NoTrustedConnection is set.
        /// </summary>
        public int Check(bool showError)
        {
            return Test(_Presenter.FirmBaseServer, _Presenter.GetUserName(), _Presenter.GetPassword(), !_Presenter.NoTrustedConnection, showError);
        }

        public int CheckNoEx(bool showError)
        {
            try
            {
                // With showError true, Check rethrows, and this catch turns that into 0 as well,
                // so ErrorMessage is the only trace of the failure.
                return Check(showError);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int CheckFirm(bool showError)
        {
            return Test(_Presenter.FirmBaseServer, _Presenter.GetUserNameFirm(), _Presenter.GetPasswordFirm(), !_Presenter.NoTrustedConnectionFirm, showError);
        }

        public int CheckConfig(bool showError)
        {
            return Test(_Presenter.ConfigBaseServer, _Presenter.GetUserNameConfig(), _Presenter.GetPasswordConfig(), !_Presenter.NoTrustedConnectionConfig, showError);
        }

        public void Connect_Open()
        {
            // Opens the connection and closes it at once, so only whether opening throws matters;
            // any exception reaches the caller.
            _Presenter.OpenADOConnection(false).Close();
        }

        public void Connect_Open_Firm()
        {
            _Presenter.OpenADOConnection(false, !string.IsNullOrEmpty(_Presenter.FirmBaseName)).Close();
        }

        public void Connect_Open_Config()
        {
            _Presenter.OpenADOConnection(true, !string.IsNullOrEmpty(_Presenter.ConfigBaseName)).Close();
        }

        /// <summary>The user databases of the company's server the login may open.</summary>
        public void LoadFirmDatatabaseList()
        {
            var bases = new List<string>();
            using (var conn = new SqlConnection(ConnectionString(_Presenter.FirmBaseServer, _Presenter.GetUserName(), _Presenter.GetPassword(), !_Presenter.NoTrustedConnection)))
            using (var cmd = new SqlCommand("SELECT name FROM sys.databases WHERE database_id > 4 AND HAS_DBACCESS(name) = 1 ORDER BY name", conn))
            {
                conn.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        bases.Add(reader.GetString(0));
                }
            }
            // Bases is replaced only after every row has been read, so a failed open or query
            // leaves the earlier list in place and the exception goes to the caller.
            _Presenter.Bases = bases;
        }

        private int Test(string server, string user, string password, bool trusted, bool showError)
        {
            // Cleared first so that a message from an earlier failed check never outlives a
            // successful one.
            _Presenter.ErrorMessage = "";
            try
            {
                using (var conn = new SqlConnection(ConnectionString(server, user, password, trusted)))
                {
                    conn.Open();
                }
                return 1;
            }
            catch (Exception e)
            {
                _Presenter.ErrorMessage = e.Message;
                if (showError)
                    throw;
                return 0;
            }
        }

        private static string ConnectionString(string server, string user, string password, bool trusted)
        {
            return new AsyncDbConnection().GetConnectionString(server, user, password, trusted, CheckTimeout);
        }
    }
}
