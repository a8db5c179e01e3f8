// The debtor-registry verification wizards (014 ApfinoCounterpartyVerificationWizardView for one counterparty,
// ApfinoCounterpartiesVerificationWizardView for several): the portal's verification (Vyc) state, report and order,
// through ApfinoOptimaWrapper. No file shows what the portal's answers (ApfinoVycServiceState, ApfinoVycReport beyond
// its verification date) hold: what would be read from them keeps the wizard's default or its error page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ApfinoService.Errors;
using ApfinoService.Wrapper.Model;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.Logic.Apfino
{
    public enum ApfinoCounterpartyVerificationMode
    {
        NewCounterparty,
        Verification,
        OnExchangeKeyCheck,
        OnlyOpenReport,
        GetVerificationReport = OnlyOpenReport, // as ApfinoOptimaFlow names it: only the report's address is wanted
    }

    /// <summary>One counterparty's report as the portal gives it.</summary>
    public enum ApfinoCounterpartyVerificationReportDetailsStatus
    {
        NoReport,
        Started,
        NoDebtor,
        DebtorExists,
        Failed,
        NoService,
        NoSubscription,
        NoAuth,
        Timeout,
        OtherError,
    }

    /// <summary>The outcome of a report order; the several-counterparties wizard names the same outcomes by the pages they
    /// lead to in both wizards.</summary>
    public enum ApfinoCounterpartyVerificationOrderReportStatus
    {
        Ordered,
        NoService,
        NoSubscription,
        Limitexceeded,
        NoAuth,
        Timeout,
        OtherError,
        Ok = Ordered,
        NegativeReport = NoService,
        PositiveReportTypeAReport = NoSubscription,
        LimitExceeded = Limitexceeded,
        Wait = Timeout,
        PositiveReportTypePReport = NoAuth,
        Error = OtherError,
    }

    /// <summary>The outcome of reading the new reports (the several-counterparties wizard's names, as for the order).</summary>
    public enum ApfinoCounterpartiesVerificationReportsStatus
    {
        Ok,
        NegativeReport,
        PositiveReportTypeAReport,
        Wait,
        PositiveReportTypePReport,
        Error,
    }
}

namespace Optima.Common.View
{
    public interface IApfinoCounterpartyVerificationWizardView : IApfinoWizardView
    {
    }

    public interface IApfinoCounterpartiesVerificationWizardView : IApfinoWizardView
    {
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoVerificationWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoVerificationWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        /// <summary>
        /// A typed key is checked first (_keyAccepted). Then the portal's verification state is asked for; its answer shows
        /// no field in any file, so service and subscription keep the wizard's default (none). _noAuth as the factoring
        /// wizard's check. A failed call reaches the wizard (its error page).
        /// </summary>
        public void CheckAccountAndSmart(string _exchangeKey, out bool _keyAccepted, out bool _hasService, out bool _hasSubscription, out bool _noAuth)
        {
            _hasService = _hasSubscription = _noAuth = false;
            _keyAccepted = CheckExchangeKey(_exchangeKey);
            if (!_keyAccepted)
                return;
            apfinoOptimaWrapper.GetVycServiceState(false);
            _noAuth = NoAccountingOfficeAuthorization;
        }

        /// <summary>The order's outcome by the portal's errors: none is Ordered.</summary>
        protected ApfinoCounterpartyVerificationOrderReportStatus Order(string[] _taxIds, bool _showWaitWindow)
        {
            try
            {
                apfinoOptimaWrapper.OrderVycReports(_taxIds, _showWaitWindow);
                return ApfinoCounterpartyVerificationOrderReportStatus.Ordered;
            }
            catch (ApfinoTimeoutException)
            {
                return ApfinoCounterpartyVerificationOrderReportStatus.Timeout;
            }
            catch (AuthClientAccessDeniedException)
            {
                return ApfinoCounterpartyVerificationOrderReportStatus.NoAuth;
            }
            catch (Exception ex)
            {
                log.Error("Verification order failed.", ex);
                return ApfinoCounterpartyVerificationOrderReportStatus.OtherError;
            }
        }
    }

    public class ApfinoCounterpartyVerificationWizardPresenter : ApfinoVerificationWizardPresenter
    {
        private readonly DataRow kontrahent;

        public ApfinoCounterpartyVerificationWizardPresenter(IApfinoCounterpartyVerificationWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper,
            int _kntID, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
            kontrahent = ApfinoCounterpartyRows.Read(Context, new[] { _kntID }).FirstOrDefault();
        }

        public string Akronim => Convert.ToString(kontrahent?["Knt_Kod"]);

        private string Nip => Convert.ToString(kontrahent?["Knt_Nip"]);

        /// <summary>
        /// The counterparty's report: none is NoReport; a report gives its verification date, but no file shows its state
        /// or address, so it is the wizard's error page. The portal's errors: Timeout, NoAuth, else OtherError.
        /// </summary>
        public ApfinoCounterpartyVerificationReportDetailsStatus GetReportDetails(bool _showWaitWindow, out string _linkToReport, out DateTime _timestamp)
        {
            _linkToReport = null;
            _timestamp = DateTime.MinValue;
            try
            {
                ApfinoVycReport report = apfinoOptimaWrapper.GetVycReportDetails(Nip, _showWaitWindow);
                if (report == null)
                    return ApfinoCounterpartyVerificationReportDetailsStatus.NoReport;
                _timestamp = report.verificationDate;
                return ApfinoCounterpartyVerificationReportDetailsStatus.OtherError;
            }
            catch (ApfinoTimeoutException)
            {
                return ApfinoCounterpartyVerificationReportDetailsStatus.Timeout;
            }
            catch (AuthClientAccessDeniedException)
            {
                return ApfinoCounterpartyVerificationReportDetailsStatus.NoAuth;
            }
            catch (Exception ex)
            {
                log.Error("Verification report failed.", ex);
                return ApfinoCounterpartyVerificationReportDetailsStatus.OtherError;
            }
        }

        public ApfinoCounterpartyVerificationOrderReportStatus OrderReport(bool _showWaitWindow)
        {
            return Order(new[] { Nip }, _showWaitWindow);
        }
    }

    public class ApfinoCounterpartiesVerificationWizardPresenter : ApfinoVerificationWizardPresenter
    {
        public ApfinoCounterpartiesVerificationWizardPresenter(IApfinoCounterpartiesVerificationWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        public string GetCounterpartyInFilter(int[] _kontrahenciIDs)
        {
            return Context.Data.Where.In("Knt_KntID", _kontrahenciIDs.Cast<object>().ToArray()).ToString();
        }

        /// <summary>
        /// The portal's new reports are those changed since a date (ApfinoOptimaWrapper.GetVycReports); no file gives that
        /// date, so none are read: the status stays as the wizard set it.
        /// </summary>
        public List<ApfinoVycReport> GetNewReports(bool _showWaitWindow, ref ApfinoCounterpartiesVerificationReportsStatus _status)
        {
            return null;
        }

        /// <summary>
        /// The counterparties whose verification is due, and with RepeatVerification.All also those verified lately (the
        /// two lists of the wizard's question): their tax numbers are ordered.
        /// </summary>
        public bool WillOrderReports(int[] _kontrahenciIDs, RepeatVerification _repeatVerification, out string[] _taxIds)
        {
            _taxIds = ApfinoCounterpartyRows.Read(Context, _kontrahenciIDs)
                .Where(r => ApfinoOptimaWrapper.IsCounterpartyToAct(r, Context, ActionType._AHK, false)
                    || _repeatVerification == RepeatVerification.All && ApfinoOptimaWrapper.IsCounterpartyToAct(r, Context, ActionType._AHP, false))
                .Select(r => Convert.ToString(r["Knt_Nip"])).ToArray();
            return _taxIds.Length > 0;
        }

        public ApfinoCounterpartyVerificationOrderReportStatus OrderReports(int[] _kontrahenciIDs, RepeatVerification _repeatVerification, bool _showWaitWindow)
        {
            if (!WillOrderReports(_kontrahenciIDs, _repeatVerification, out string[] taxIds))
                return ApfinoCounterpartyVerificationOrderReportStatus.Ok;
            return Order(taxIds, _showWaitWindow);
        }
    }
}
