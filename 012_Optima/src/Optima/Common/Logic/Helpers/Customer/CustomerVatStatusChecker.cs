/*
 * Finds a customer's VAT payer status, first in the stored verification history (table
 * cdn.KntWeryfStatHist) and, when no usable record is found, from an external service. The
 * single-customer date lookups run through WewGetStatusOnDate. Batch lookups run through
 * WewGetManyStatusesOnExactDate. Both fall back to GetManyStatusesFromService, which validates the
 * NIPs, lazily creates a checker object, and turns each package of service responses into a
 * VatCheckMultiResult. The StartUpperCase field is shared state: every GetManyStatusesFromService
 * call overwrites it, and later single-customer service calls, error messages and the existing
 * checker all read it.
 */
using CDNBase;
using CDNHeal;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerVatStatusChecker
    {
        private static readonly ILog mLog = LogManager.GetLogger(typeof(CustomerVatStatusChecker));

        #region Pola

        /// <summary>
        /// Data context used for every history query and handed to the assembly loader in the
        /// constructor.
        /// </summary>
        private IDataContext mDataContext;
        private readonly ILogin mLogin;
        /// <summary>
        /// Created once in the constructor and passed to whichever checker implementation is built
        /// later.
        /// </summary>
        private ICustomerVatStatusCheckerAssemblyLoader mCustomerVatStatusCheckerAssemblyLoader;
        /// <summary>
        /// Null until the first service call; AssureActiveVATPayerCheckerExists creates it and
        /// keeps the same instance from then on.
        /// </summary>
        private ICustomerVatStatusFromServiceChecker mActiveVATPayerChecker;
        /// <summary>
        /// Holds the flag from the most recent GetManyStatusesFromService call and is false before
        /// the first one. Single-customer service lookups pass this stored value rather than their
        /// own _zWielkiejLitery argument.
        /// </summary>
        private bool StartUpperCase;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Only creates the loader; the service checker is built lazily on first use.
        /// </summary>
        public CustomerVatStatusChecker(IDataContext dataContext, ILogin login)
        {
            mDataContext = dataContext;
            mLogin = login;
            mCustomerVatStatusCheckerAssemblyLoader = new CustomerVatStatusCheckerAssemblyLoader(mDataContext, mLogin);
        }

        #endregion

        #region Metody

        /// <summary>
        /// Searches the history from _dt up to today. On return, _dt holds the date of the record
        /// that was used, or today when the service answered.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusOnDate(string _nip, int _kntID, ref DateTime _dt, out string _komunikat, bool _zWielkiejLitery = false)
        {
            return WewGetStatusOnDate(_nip, null, _kntID, false, ref _dt, out _komunikat, _zWielkiejLitery);
        }

        /// <summary>
        /// Matches only records stored exactly on _dt, then records from today, before asking the
        /// service.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusOnExactDate(string _nip, int _kntID, ref DateTime _dt, out string _komunikat, bool _zWielkiejLitery = false)
        {
            return WewGetStatusOnDate(_nip, null, _kntID, true, ref _dt, out _komunikat, _zWielkiejLitery);
        }

        public List<VatCheckMultiResult> GetManyStatusesOnExactDate(List<CustomerBasicData> customersBasicDataList, DateTime _dt, bool _zWielkiejLitery = false)
        {
            return WewGetManyStatusesOnExactDate(customersBasicDataList, _dt, _zWielkiejLitery);
        }

        /// <summary>
        /// A null customer yields None with an empty message and leaves _dt untouched. Otherwise
        /// the customer's own ID and NIP drive the history query, while the service fallback
        /// receives kntID 0 and the customer's acronym.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusOnDate(IKontrahent _kontrahent, ref DateTime _dt, out string _komunikat, bool _zWielkiejLitery = false)
        {
            if (_kontrahent == null)
            {
                _komunikat = string.Empty;
                return ActiveVATPayerCheckResult.None;
            }
            return WewGetStatusOnDate(_kontrahent.Nip, _kontrahent, 0, false, ref _dt, out _komunikat, _zWielkiejLitery);
        }


        /// <summary>
        /// Returns the first history hit and rewrites _dt to that record's date. Only when the
        /// history has nothing does it call the service, and then _dt becomes today.
        /// </summary>
        private ActiveVATPayerCheckResult WewGetStatusOnDate(string _nip, IKontrahent _kontrahent, int _kntID, bool _dokladnieTenDzien, ref DateTime _dt, out string _komunikat, bool _zWielkiejLitery = false)
        {
            ActiveVATPayerCheckResult weryfStatus = ActiveVATPayerCheckResult.None;
            _komunikat = string.Empty;

            // The customer object's ID wins over _kntID; the ID is an int interpolated straight
            // into the WHERE clause.
            string whereKntID = $"KWSH_KntID = {(_kontrahent != null ? _kontrahent.ID : _kntID)}";
            string sql;

            var today = DateTime.Today;

            // The exact-day query takes the newest record of that day by the highest KWSH_KWSHID.
            // The range query orders by KWSH_Data ascending, so the earliest record between _dt
            // and today is used. Example: records from four and two days ago with _dt five days
            // ago give the four-day-old record. A _dt later than today makes the range empty.
            if (_dokladnieTenDzien)
            {
                // po dacie w historii
                sql = $"SELECT TOP 1 KWSH_Status, KWSH_Data FROM cdn.KntWeryfStatHist WHERE {whereKntID} AND KWSH_Nip = @KntNIP AND KWSH_Data = {_dt.ToSql(mDataContext.ServerType)} ORDER BY KWSH_KWSHID DESC";
            }
            else
            {
                // po dacie w historii
                sql = $"SELECT TOP 1 KWSH_Status, KWSH_Data FROM cdn.KntWeryfStatHist WHERE {whereKntID} AND KWSH_Nip = @KntNIP AND KWSH_Data BETWEEN {_dt.ToSql(mDataContext.ServerType)} AND {today.ToSql(mDataContext.ServerType)} ORDER BY KWSH_Data";
            }
            // A null NIP is sent as an empty string, so it only matches history rows stored with
            // an empty NIP.
            DataTable res = mDataContext.SqlUtils.GetSqlDataTable(sql, false, new SqlParameter[] { new SqlParameter("@KntNIP", (object)_nip ?? string.Empty) });

            if (res.Rows.Count > 0)
            {
                DataRow dr = res.Rows[0];
                weryfStatus = (ActiveVATPayerCheckResult)Convert.ToInt32(dr["KWSH_Status"]);
                _dt = Convert.ToDateTime(dr["KWSH_Data"]);
                return weryfStatus;
            }
            else
            {
                // The exact-day mode gets a second chance with today's record; the range mode
                // already included today.
                if (_dokladnieTenDzien)
                {
                    sql = $"SELECT TOP 1 KWSH_Status, KWSH_Data FROM cdn.KntWeryfStatHist WHERE {whereKntID} AND KWSH_Nip = @KntNIP AND KWSH_Data = {today.ToSql(mDataContext.ServerType)} ORDER BY KWSH_KWSHID DESC";
                    res = mDataContext.SqlUtils.GetSqlDataTable(sql, false, new SqlParameter[] { new SqlParameter("@KntNIP", (object)_nip ?? string.Empty) });
                    if (res.Rows.Count > 0)
                    {
                        DataRow dr = res.Rows[0];
                        weryfStatus = (ActiveVATPayerCheckResult)Convert.ToInt32(dr["KWSH_Status"]);
                        _dt = Convert.ToDateTime(dr["KWSH_Data"]);
                        return weryfStatus;
                    }
                }
            }
            weryfStatus = ActiveVATPayerCheckResult.None;
            // Without a customer object, the NIP itself stands in as the acronym passed to the
            // service.
            GetStatusFromServiceWewnetrzny(_nip, _kontrahent != null ? _kontrahent.Akronim : _nip, _kntID, out weryfStatus, out _komunikat);
            _dt = DateTime.Today;
            return weryfStatus;
        }

        /// <summary>
        /// Each customer is looked up in history at _dt, then at today. Customers found nowhere are
        /// gathered and checked with the service in one batch.
        /// </summary>
        private List<VatCheckMultiResult> WewGetManyStatusesOnExactDate(List<CustomerBasicData> customersBasicDataList, DateTime _dt, bool _zWielkiejLitery = false)
        {
            var vatCheckAllResult = new VatCheckMultiResult();
            var customersNotFoundInDatabaseList = new List<CustomerBasicData>();

            foreach (var customerBasicDataItem in customersBasicDataList)
            {
                VatCheckResult vatCheckResult = GetManyStatusesOnExactDateSingleCustomer(customerBasicDataItem, _dt);
                if (vatCheckResult != null)
                {
                    vatCheckAllResult.VatCheckResultsList.Add(vatCheckResult);
                }
                else
                {
                    customersNotFoundInDatabaseList.Add(customerBasicDataItem);
                }
            }

            // A single result with OK is returned only when every customer was found in the
            // history. Otherwise the stored results come first, followed by the service results
            // for the customers that were not found.
            vatCheckAllResult.OK = true;
            // When every customer was found, the result is one entry marked OK. Example: three
            // customers with two found in history give a list that starts with the two stored
            // results, followed by one entry per service package for the third.
            if (customersNotFoundInDatabaseList.Count == 0) // wszystko mamy w bazie
            {
                return new List<VatCheckMultiResult> { vatCheckAllResult };
            }
            else
            {
                // The service call receives this method's _zWielkiejLitery, which also updates the
                // shared StartUpperCase field.
                var serviceResults = GetManyStatusesFromService(customersNotFoundInDatabaseList, _zWielkiejLitery);
                if (vatCheckAllResult.VatCheckResultsList.Count > 0)
                    serviceResults.Insert(0, vatCheckAllResult);
                return serviceResults;
            }
        }

        /// <summary>
        /// CheckedOnDate records which date actually matched, _dt or today. Null means neither date
        /// had a record, and the caller then sends this customer to the service.
        /// </summary>
        private VatCheckResult GetManyStatusesOnExactDateSingleCustomer(CustomerBasicData customerBasicDataItem, DateTime _dt)
        {
            var result = GetStatusOnExactDateSingleCustomer(customerBasicDataItem, _dt);
            // A stored None status is treated the same as a missing record, because
            // GetStatusOnExactDateSingleCustomer also returns None when no row exists.
            if (result != ActiveVATPayerCheckResult.None)
            {
                return new VatCheckResult { CustomerBasicData = new CustomerBasicData(customerBasicDataItem.Id, customerBasicDataItem.Nip, customerBasicDataItem.Acronym), CheckedOnDate = _dt, ActiveVATPayerCheckResult = result };
            }

            var todayDate = DateTime.Today.Date;
            result = GetStatusOnExactDateSingleCustomer(customerBasicDataItem, todayDate);
            if (result != ActiveVATPayerCheckResult.None)
            {
                return new VatCheckResult { CustomerBasicData = new CustomerBasicData(customerBasicDataItem.Id, customerBasicDataItem.Nip, customerBasicDataItem.Acronym), CheckedOnDate = todayDate, ActiveVATPayerCheckResult = result };
            }

            return null;
        }

        /// <summary>
        /// A fully parameterised exact-date query that returns the newest record by KWSH_KWSHID, or
        /// None when no row matches.
        /// </summary>
        private ActiveVATPayerCheckResult GetStatusOnExactDateSingleCustomer(CustomerBasicData customer, DateTime _dt)
        {
            SqlParameter[] pars = new SqlParameter[] { new SqlParameter("@KntID", customer.Id), new SqlParameter("@KntNIP", (object)customer.Nip ?? string.Empty), new SqlParameter("@OnDate", _dt) };

            DataTable res = mDataContext.SqlUtils.GetSqlDataTable("SELECT TOP 1 KWSH_Status FROM cdn.KntWeryfStatHist WHERE KWSH_KntID = @KntID AND KWSH_Nip = @KntNIP AND KWSH_Data = @OnDate ORDER BY KWSH_KWSHID DESC", false, pars);

            if (res.Rows.Count > 0)
                return (ActiveVATPayerCheckResult)Convert.ToInt32(res.Rows[0]["KWSH_Status"]);

            return ActiveVATPayerCheckResult.None;
        }

        /// <summary>
        /// Goes straight to the service and skips the history; the customer ID sent is 1 and the
        /// acronym is null.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusFromService(string _nip, out string _komunikat, bool _zWielkiejLitery = false)
        {
            ActiveVATPayerCheckResult activeVATPayerCheckResult = ActiveVATPayerCheckResult.None;
            GetStatusFromServiceWewnetrzny(_nip, null, 1, out activeVATPayerCheckResult, out _komunikat);
            return activeVATPayerCheckResult;
        }

        public ActiveVATPayerCheckResult GetStatusFromService(string _nip, int _kntID, out string _komunikat, bool _zWielkiejLitery = false)
        {
            ActiveVATPayerCheckResult activeVATPayerCheckResult = ActiveVATPayerCheckResult.None;
            GetStatusFromServiceWewnetrzny(_nip, null, _kntID, out activeVATPayerCheckResult, out _komunikat);
            return activeVATPayerCheckResult;
        }

        /// <summary>
        /// A null customer gives None and an empty message; otherwise the service receives the
        /// customer's NIP and acronym with ID 0.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusFromService(IKontrahent _kontrahent, out string _komunikat, bool _zWielkiejLitery = false)
        {
            if (_kontrahent == null)
            {
                _komunikat = string.Empty;
                return ActiveVATPayerCheckResult.None;
            }
            ActiveVATPayerCheckResult weryfStatus = ActiveVATPayerCheckResult.None;
            GetStatusFromServiceWewnetrzny(_kontrahent.Nip, _kontrahent.Akronim, 0, out weryfStatus, out _komunikat);
            return weryfStatus;
        }

        /// <summary>
        /// Also reports whether the status counts as a critical failure; the flag is set in finally
        /// from whatever status was reached.
        /// </summary>
        public ActiveVATPayerCheckResult GetStatusFromService(IKontrahent _kontrahent, out string _komunikat, out bool _ctiticalFail, bool _zWielkiejLitery = false)
        {
            if (_kontrahent == null)
            {
                _komunikat = string.Empty;
                _ctiticalFail = false;
                return ActiveVATPayerCheckResult.None;
            }
            ActiveVATPayerCheckResult weryfStatus = ActiveVATPayerCheckResult.None;
            try
            {
                GetStatusFromServiceWewnetrzny(_kontrahent.Nip, _kontrahent.Akronim, 0, out weryfStatus, out _komunikat);
            }
            finally
            {
                _ctiticalFail = DecideIfIsCriticalFail(weryfStatus);
            }
            return weryfStatus;
        }

        /// <summary>
        /// Connection, library-loading, service and guarantee errors count as critical. Every other
        /// status, including Yes, No, Free, None and EmptyNIPs, does not.
        /// </summary>
        private bool DecideIfIsCriticalFail(ActiveVATPayerCheckResult weryfStatus)
        {
            switch (weryfStatus)
            {
                case ActiveVATPayerCheckResult.NoInternetConnection:
                case ActiveVATPayerCheckResult.DllNotLoadedError:
                case ActiveVATPayerCheckResult.DVCCommunicationError:
                case ActiveVATPayerCheckResult.CannotConnectWebservice:
                case ActiveVATPayerCheckResult.OtherWebServiceError:
                case ActiveVATPayerCheckResult.NoGuarranty:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Wraps one customer into a one-element batch and reads only the first returned package.
        /// An empty package, caused by validation failure, a null or string response, or a response
        /// exception, maps to OtherWebServiceError with the package's ErrorMessage. Otherwise the
        /// first result's status and message are used.
        /// </summary>
        private void GetStatusFromServiceWewnetrzny(string nip, string akronim, int kntId, out ActiveVATPayerCheckResult weryfStatus, out string komunikat)
        {
            var manyStatuses = GetManyStatusesFromService(new List<CustomerBasicData> { new CustomerBasicData(kntId, nip, akronim) }, StartUpperCase); 
            if (manyStatuses[0].VatCheckResultsList.Count == 0)
            {
                weryfStatus = ActiveVATPayerCheckResult.OtherWebServiceError;
                komunikat = manyStatuses[0].ErrorMessage;
            }
            else
            {
                weryfStatus = manyStatuses[0].VatCheckResultsList[0].ActiveVATPayerCheckResult;
                komunikat = manyStatuses[0].OK ? manyStatuses[0].VatCheckResultsList[0].Message : manyStatuses[0].ErrorMessage;
            }
        }

        /// <summary>
        /// Stores the flag, rejects a batch with no usable NIP, and then lets the checker split the
        /// customers into packages. Each package pairs its customers with the raw service response
        /// and is converted separately, so one failed package does not affect the others.
        /// </summary>
        public List<VatCheckMultiResult> GetManyStatusesFromService(List<CustomerBasicData> customers, bool startUpperCase)
        {
            mLog.Debug("GetManyStatusesFromService - START");
            var list = new List<VatCheckMultiResult>();

            StartUpperCase = startUpperCase;

            // On validation failure the list holds a single result with OK false and an error
            // message, and the service is never contacted.
            if (!IsCustomerNipListValid(customers, startUpperCase, out string validationErrorMessage))
            {
                list.Add(new VatCheckMultiResult { ErrorMessage = validationErrorMessage });
                return list;
            }
            AssureActiveVATPayerCheckerExists(startUpperCase);

            var customersListList = mActiveVATPayerChecker.GetManyStatusesFromService(customers);

            int count = 1;
            foreach (var customersAndResponse in customersListList)
            {
                list.Add(ProcessOnePackageResponse(customersAndResponse.Customers, customersAndResponse.ServiceResponse, count++));
            }

            return list;
        }

        /// <summary>
        /// Fails only when no customer has a non-empty NIP; one valid NIP among empty ones passes.
        /// </summary>
        private bool IsCustomerNipListValid(List<CustomerBasicData> customers, bool startUpperCase, out string validationErrorMessage)
        {
            validationErrorMessage = string.Empty;
            if (!customers.Any(data => !data.Nip.IsNullOrEmpty()))
            {
                mLog.Error("!nips.Any(nip => !nip.IsNullOrEmpty())");
                validationErrorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.EmptyNIPs, null, null, null, StartUpperCase);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The implementation is chosen by the terminal-client setting at first creation only.
        /// Later calls keep that instance and just push the current StartUpperCase into it.
        /// </summary>
        private void AssureActiveVATPayerCheckerExists(bool startUpperCase)
        {
            if (mActiveVATPayerChecker == null)
            {
                if (OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient)
                {
                    mActiveVATPayerChecker = new CustomerVatStatusCheckerFromServiceByRdp(mCustomerVatStatusCheckerAssemblyLoader, startUpperCase);
                }
                else
                {
                    mActiveVATPayerChecker = new CustomerVatStatusCheckerFromServiceByAssembly(mCustomerVatStatusCheckerAssemblyLoader, startUpperCase);
                }
            }
            else
            {
                // because otherwise it would remain the same as the one at the creation of mActiveVATPayerChecker
                mActiveVATPayerChecker.StartUpperCase = StartUpperCase;
            }
        }

        /// <summary>
        /// The response is dynamic: null, a plain string (taken as an error text), a response
        /// carrying an Exception, or a response whose members are missing all yield a package with
        /// OK false and only an ErrorMessage. Otherwise OK becomes true and each entry adds one
        /// result dated today.
        /// </summary>
        private VatCheckMultiResult ProcessOnePackageResponse(List<CustomerBasicData> customersBasicDataList, dynamic entryListResponse, int currentPackageNo)
        {
            mLog.Debug("Processing response for one package...");

            var todayDate = DateTime.Today.Date;
            var correctlyProcessedCurrentPackageCustomersResults = new VatCheckMultiResult();
            correctlyProcessedCurrentPackageCustomersResults.OK = false;

            if (entryListResponse == null)
            {
                mLog.Debug("entryListResponse == null");
                correctlyProcessedCurrentPackageCustomersResults.ErrorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.OtherWebServiceError, null, null, null, StartUpperCase);
                return correctlyProcessedCurrentPackageCustomersResults;
            }
            else if (entryListResponse is string)
            {
                correctlyProcessedCurrentPackageCustomersResults.ErrorMessage = entryListResponse as string;
                mLog.Error("entryListResponse.Exception == null; " + correctlyProcessedCurrentPackageCustomersResults.ErrorMessage);
                return correctlyProcessedCurrentPackageCustomersResults;
            }

            try
            {
                if (entryListResponse.Exception != null)
                {
                    mLog.Error($"entryListResponse.Exception != null; {entryListResponse?.Exception?.Message}");
                    correctlyProcessedCurrentPackageCustomersResults.ErrorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.OtherWebServiceError, null, null, entryListResponse?.Exception?.Message, StartUpperCase);
                    return correctlyProcessedCurrentPackageCustomersResults;
                }

                // Reading Entries inside the try only checks that the member exists; a missing
                // member throws a binder exception, which is handled by the catch below.
                var entries = entryListResponse.Entries;
            }
            catch (Exception ex)
            {
                mLog.Error("entryListResponse exception", ex);
                correctlyProcessedCurrentPackageCustomersResults.ErrorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.OtherWebServiceError, null, null, ex.Message, StartUpperCase);
                return correctlyProcessedCurrentPackageCustomersResults;
            }

            correctlyProcessedCurrentPackageCustomersResults.OK = true;

            foreach (var entry in entryListResponse.Entries)
            {
                var nip = (string)entry.Identifier;
                // The customer is matched by NIP, so when two customers share a NIP, the first one
                // in the package supplies the ID and acronym for both entries.
                var id = customersBasicDataList.Find(data => data.Nip == nip).Id;
                var acronym = customersBasicDataList.Find(data => data.Nip == nip).Acronym;
                mLog.Debug($"next entry: {nip}, {id}, {acronym}");

                try
                {
                    // An empty Subjects array means the service had no data, which is recorded as
                    // No with a no-data message. A null Subjects makes the comparison false, so
                    // processing falls through to the error check.
                    if (entry.Subjects?.Length == 0)
                    {
                        correctlyProcessedCurrentPackageCustomersResults.VatCheckResultsList.Add(new VatCheckResult
                        {
                            CustomerBasicData = new CustomerBasicData(id, nip, acronym),
                            CheckedOnDate = todayDate,
                            ActiveVATPayerCheckResult = ActiveVATPayerCheckResult.No,
                            Message = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.No, acronym, nip, string.Format(CustomerResources.kntWeryfNrRach_blad_brak_danych_dla_kontrahenta, acronym), StartUpperCase)
                        });
                        continue;
                    }

                    if (entry.Error != null)
                    {
                        correctlyProcessedCurrentPackageCustomersResults.VatCheckResultsList.Add(new VatCheckResult
                        {
                            CustomerBasicData = new CustomerBasicData(id, nip, acronym),
                            CheckedOnDate = todayDate,
                            ActiveVATPayerCheckResult = ActiveVATPayerCheckResult.OtherWebServiceError,
                            Message = (string)entry.Error.Message
                        });
                        continue;
                    }

                    // Only the first subject's status is read; the result's Message is the
                    // acronym.
                    string statusVat = entry.Subjects[0].StatusVat;

                    correctlyProcessedCurrentPackageCustomersResults.VatCheckResultsList.Add(new VatCheckResult
                    {
                        CustomerBasicData = new CustomerBasicData(id, nip, acronym),
                        CheckedOnDate = todayDate,
                        ActiveVATPayerCheckResult = ConvertStringToEnum(statusVat),
                        Message = acronym,
                    });
                }
                catch (Exception ex)
                {
                    mLog.Error("entry exception", ex);
                    correctlyProcessedCurrentPackageCustomersResults.VatCheckResultsList.Add(new VatCheckResult
                    {
                        CustomerBasicData = new CustomerBasicData(id, nip, acronym),
                        CheckedOnDate = todayDate,
                        ActiveVATPayerCheckResult = ActiveVATPayerCheckResult.OtherWebServiceError,
                        Message = ex.Message
                    });
                }
            }

            return correctlyProcessedCurrentPackageCustomersResults;
        }

        /// <summary>
        /// Only these three exact service strings are recognised; any other text, including null,
        /// maps to None.
        /// </summary>
        private ActiveVATPayerCheckResult ConvertStringToEnum(string statusVat)
        {
            switch (statusVat)
            {
                case "Czynny": return ActiveVATPayerCheckResult.Yes;
                case "Zwolniony": return ActiveVATPayerCheckResult.Free;
                case "Niezarejestrowany": return ActiveVATPayerCheckResult.No;
                default: return ActiveVATPayerCheckResult.None;
            }
        }

        /// <summary>
        /// Delegates to CustomerWebservicesHelper.GetTodaySQL with this checker's data context.
        /// </summary>
        public DateTime GetTodaySQL()
        {
            return CustomerWebservicesHelper.GetTodaySQL(mDataContext);
        }

        #endregion
    }
}
