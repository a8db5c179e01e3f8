/*
 * Stores verification results for a customer's numbers in its KntWeryfRachHist collection and
 * reads that history back. Each SaveHistoryItem overload drops any status other than None or Yes.
 * The ID-based overloads load the IKontrahent through an ADO session and save that session, while
 * the IKontrahent overloads only change the object in memory. Every save goes through
 * SaveHistoryItemToCustomer, which updates the record with the same NIP, normalized number and
 * day, or adds a new one. AccountNumberWasCheckedOnGivenDate skips the object model and queries
 * cdn.KntWeryfRachHist with SQL through mDataContext.
 */
using System;
using System.Data;

using Optima.Common.DataAccess;
using CDNHeal;
using ADODB;
using CDNKnt.Rep;
using Optima.Common.Helpers;
using System.Diagnostics.Eventing.Reader;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerAccountNumberStatusHistorySaver
    {
        #region Declarations

        /// <summary>
        /// Used only to open a session when the caller passes none.
        /// </summary>
        private readonly CDNBase.ILogin mLogin;
        /// <summary>
        /// Runs the SQL in AccountNumberWasCheckedOnGivenDate and GetTodayDateForServer.
        /// </summary>
        private IDataContext mDataContext;
        #endregion

        #region Constructor

        public CustomerAccountNumberStatusHistorySaver(IDataContext _dataContext, CDNBase.ILogin login)
        {
            mDataContext = _dataContext;
            mLogin = login;
        }

        #endregion

        #region Methods

        #region Public
        /// <summary>
        /// Loads the customer by _kntID, writes the entry and calls Save on the session, so the
        /// entry is stored when this returns.
        /// </summary>
        public void SaveHistoryItem(CDNBase.IAdoSession _saveSession, int _kntID, string _nip,
            string _rachunekNr, DateTime _dt, CustomerWebserviceNipOperationResult _stat, string _idOdpytania)

        {
            // Only None and Yes are recorded; any other result returns before a session is opened
            // or anything is loaded.
            if (_stat != CustomerWebserviceNipOperationResult.None && _stat != CustomerWebserviceNipOperationResult.Yes)
            {
                return; //saving none information
            }

            // When no session is given, a new one is created from mLogin, and the same Save call
            // commits it.
            CDNBase.IAdoSession saveSession = _saveSession ?? mLogin.CreateSession();

            // Because of the "as" cast, customer is null if the created object is not an
            // IKontrahent.
            CDNHeal.IKontrahent customer = saveSession.CreateObject("CDN.Kontrahenci",
                string.Format("Knt_KntID = " + _kntID.ToString())) as CDNHeal.IKontrahent;
            SaveHistoryItemToCustomer(customer, _nip, _rachunekNr, _dt, _stat, _idOdpytania);
            saveSession.Save();
        }

        /// <summary>
        /// Same flow as the overload above, for CustomerAccountNumberCheckResult statuses.
        /// </summary>
        public void SaveHistoryItem(CDNBase.IAdoSession _saveSession, int _kntID, string _nip,
            string _rachunekNr, DateTime _dt, CustomerAccountNumberCheckResult _stat, string _idOdpytania)
        {
            if (_stat != CustomerAccountNumberCheckResult.None && _stat != CustomerAccountNumberCheckResult.Yes)
            {
                return; //saving none information
            }

            CDNBase.IAdoSession saveSession = _saveSession ?? mLogin.CreateSession();

            CDNHeal.IKontrahent customer = saveSession.CreateObject("CDN.Kontrahenci",
                string.Format("Knt_KntID = " + _kntID.ToString())) as CDNHeal.IKontrahent;
            SaveHistoryItemToCustomer(customer, _nip, _rachunekNr, _dt, _stat, _idOdpytania);
            saveSession.Save();
        }

        /// <summary>
        /// Takes the NIP from the already loaded customer and does not save; the session that owns
        /// _kontrahent must be saved by the caller.
        /// </summary>
        public void SaveHistoryItem(IKontrahent _kontrahent, string _rachunekNr, DateTime _dt, CustomerWebserviceNipOperationResult _stat, string _idOdpytania)
        {
            if (_stat != CustomerWebserviceNipOperationResult.None && _stat != CustomerWebserviceNipOperationResult.Yes)
            {
                return; //saving none information
            }

            SaveHistoryItemToCustomer(_kontrahent, _kontrahent.Nip, _rachunekNr, _dt, _stat, _idOdpytania);
        }

        public void SaveHistoryItem(IKontrahent _kontrahent, string _rachunekNr, DateTime _dt, CustomerAccountNumberCheckResult _stat, string _idOdpytania)
        {
            if (_stat != CustomerAccountNumberCheckResult.None && _stat != CustomerAccountNumberCheckResult.Yes)
            {
                return; //saving none information
            }

            SaveHistoryItemToCustomer(_kontrahent, _kontrahent.Nip, _rachunekNr, _dt, _stat, _idOdpytania);
        }

        #endregion

        #region Private

        /// <summary>
        /// Works as an upsert keyed on NIP, normalized number and day. Data is set only on a new
        /// record, so reusing a record leaves its stored date as it was. The enum is cast to int
        /// into the same Status field that the other enum overload writes.
        /// </summary>
        private static void SaveHistoryItemToCustomer(IKontrahent _kontrahent, string _nip,
            string _rachunekNr, DateTime _dt, CustomerAccountNumberCheckResult _stat, string _idOdpytania)
        {
            string rachunekNormalized = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);
            // The lookup uses the normalized form, so "PL 12-34" and "1234" find the same record.
            CDNHeal.IKntWeryfRach kntWeryf = GetKntWerifRachHistRecord(_kontrahent, _nip, rachunekNormalized, _dt);
            if (kntWeryf == null)
            {
                kntWeryf = _kontrahent.KntWeryfRachHist.AddNew() as CDNHeal.IKntWeryfRach;
                kntWeryf.Data = _dt;
            }

            kntWeryf.Nip = _nip;
            kntWeryf.RachunekNr = rachunekNormalized;
            kntWeryf.Status = (int)_stat;
            kntWeryf.IdOdpytania = _idOdpytania;
        }

        private static void SaveHistoryItemToCustomer(IKontrahent _kontrahent, string _nip,
            string _rachunekNr, DateTime _dt, CustomerWebserviceNipOperationResult _stat, string _idOdpytania)
        {
            string rachunekNormalized = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);
            CDNHeal.IKntWeryfRach kntWeryf = GetKntWerifRachHistRecord(_kontrahent, _nip, rachunekNormalized, _dt);
            if (kntWeryf == null)
            {
                kntWeryf = _kontrahent.KntWeryfRachHist.AddNew() as CDNHeal.IKntWeryfRach;
                kntWeryf.Data = _dt;
            }

            kntWeryf.Nip = _nip;
            kntWeryf.RachunekNr = rachunekNormalized;
            kntWeryf.Status = (int)_stat;
            kntWeryf.IdOdpytania = _idOdpytania;
        }

        private static CDNHeal.IKntWeryfRach GetKntWerifRachHistRecord(IKontrahent _kontrahent, string _nip,
            string _rachunekNr, DateTime _dt)
        {
            // The number is normalized again here; for an already normalized input this gives the
            // same string.
            string normalizedRachunekNr = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);
            CDNHeal.IKntWeryfRach result = null;
            Recordset rs = (_kontrahent.KntWeryfRachHist as CDNBase.IClientCollection).Recordset;

            // Builds year-month-day with zero-padded month and day, so only the date part of _dt
            // goes into the filter.
            string dateCondStr = string.Format("{0}-{1}-{2}",
                _dt.Year, _dt.Month.ToString("00"), _dt.Day.ToString("00"));

            // Single quotes are doubled so that values containing an apostrophe cannot end the
            // quoted literal in the Recordset filter.
            rs.Filter = "KWRH_NIP = '" + _nip.Replace("'", "''") +
                "' AND KWRH_RachunekNr = '" + _rachunekNr?.Replace("'", "''") +
                "' AND KWRH_Data = '" + dateCondStr + "'";

            // A recordset that is at neither EOF nor BOF has at least one match, and the
            // collection item for its current row is returned.
            if (!rs.EOF && !rs.BOF)
            {
                result = (_kontrahent.KntWeryfRachHist as CDNBase.IClientCollection)[rs] as CDNHeal.IKntWeryfRach;
            }

            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Finds the newest history row for this customer, NIP and normalized number whose
        /// KWRH_Data is not later than _dt. It returns true only if that row's date equals _dt
        /// exactly, time included. _dt is overwritten with the row's date and _result with its
        /// status. With no row, the result is false, _result is None and _dt is unchanged.
        /// </summary>
        public bool AccountNumberWasCheckedOnGivenDate(int _kntID, string _nip,
            string _rachunekNr, ref DateTime _dt, out CustomerWebserviceNipOperationResult _result)
        {
            bool wasCheckedOnDate = false;
            _result = CustomerWebserviceNipOperationResult.None;

            // TOP 1 with KWRH_Data DESC selects the latest qualifying row. ToSql formats _dt for
            // the server type of the data context.
            string selectCmd = string.Format("SELECT TOP 1 KWRH_Status, KWRH_Data " +
                "FROM cdn.KntWeryfRachHist WHERE KWRH_KntID = {0} AND KWRH_Nip = '{1}' AND KWRH_RachunekNr = '{2}' AND KWRH_Data <= {3} " +
                "ORDER BY KWRH_KntID, KWRH_Data DESC",
                _kntID, _nip?.Replace("'", "''"), CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr)?.Replace("'", "''"), _dt.ToSql(mDataContext.ServerType));
            DataTable queryResultTable = mDataContext.SqlUtils.GetSqlDataTable(selectCmd);

            if (queryResultTable.Rows.Count > 0)
            {
                DataRow rowResult = queryResultTable.Rows[0];
                DateTime dtResult = Convert.ToDateTime(rowResult["KWRH_Data"]);
                // The stored int is cast to the webservice enum, including rows that were written
                // from a CustomerAccountNumberCheckResult.
                _result = (CustomerWebserviceNipOperationResult)rowResult["KWRH_Status"];
                wasCheckedOnDate = dtResult == _dt;
                _dt = dtResult;
            }

            return wasCheckedOnDate;
        }

        /// <summary>
        /// Asks the database server for its current date and cuts off the time, so the server's
        /// date is used rather than the client clock.
        /// </summary>
        private DateTime GetTodayDateForServer()
        {
            return mDataContext.SqlUtils.GetSqlDateTime("SELECT CONVERT(DATE, GETDATE())").Date;
        }
    }
}
