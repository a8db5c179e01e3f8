// The AML risk-assessment wizard (014 ApfinoAmlGetRiskAssessmentsWizardView): the portal's AML state and the risk
// assessments of the chosen counterparties, through ApfinoOptimaWrapper. No file shows what the portal's answers
// (AmlStateResponse, CounterpartyRiskAssessment) hold: what would be read from them keeps the wizard's default.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.Logic.Apfino
{
    public enum ApfinoAmlGetCounterpartiesRiskAssessmentsStatus
    {
        Low,
        Standard,
        High,
        Unacceptable,
        NotEvalAtAll,
    }

    public class ApfinoAmlCounterpartyBasicData
    {
        public string TaxId, Acronym, Name;
    }

    /// <summary>One counterparty's risk assessment as the wizard shows it.</summary>
    public class ApfinoAmlCounterpartyRiskAssessmentData
    {
        public ApfinoAmlCounterpartyBasicData CounterpartyBasicData;
        public ApfinoAmlGetCounterpartiesRiskAssessmentsStatus Status;
        public string RiskLevelDescription;
        public DateTime NextRiskAssessmentDate;
        public string DetailsUrl, DetailsUrlDisplayText, RiskAssessmentUrl;
    }

    /// <summary>The chosen counterparties' rows (id, code, tax number, its country, verification date).</summary>
    internal static class ApfinoCounterpartyRows
    {
        public static IEnumerable<DataRow> Read(OptimaContext _context, int[] _kontrahenciIDs)
        {
            SqlParameter[] ids = _kontrahenciIDs.Select((id, i) => new SqlParameter("@Knt" + i, id)).ToArray();
            string filter = ids.Length == 0 ? "1 = 0" : "Knt_KntID IN (" + string.Join(", ", ids.Select(x => x.ParameterName)) + ")";
            return _context.Data.SqlUtils.GetSqlDataTable("SELECT Knt_KntID, Knt_Kod, Knt_Nip, Knt_NipKraj, Knt_ApfinoVerifDate " +
                "FROM cdn.Kontrahenci WHERE " + filter, false, ids).Rows.Cast<DataRow>();
        }
    }
}

namespace Optima.Common.View
{
    public interface IApfinoAmlGetRiskAssessmentsWizardView : IApfinoWizardView
    {
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoAmlGetRiskAssessmentsWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoAmlGetRiskAssessmentsWizardPresenter(IApfinoAmlGetRiskAssessmentsWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        /// <summary>
        /// A typed key is checked first (_accountValid). Then the portal's AML state is asked for: a failed call gives
        /// _hasError (the wizard's error page); its answer shows no field in any file, so link, service, subscription and
        /// settings address keep the wizard's default (none). _noAuthorization as the factoring wizard's check.
        /// </summary>
        public void CheckAccountAndServiceDetails(string _exchangeKey, out bool _accountValid, out bool _linkAccount, out bool _hasService,
            out bool _hasSubscription, out string _settingsURL, out bool _noAuthorization, out bool _hasError)
        {
            _accountValid = _linkAccount = _hasService = _hasSubscription = _noAuthorization = _hasError = false;
            _settingsURL = null;
            try
            {
                _accountValid = CheckExchangeKey(_exchangeKey);
                if (!_accountValid)
                    return;
                apfinoOptimaWrapper.GetAmlServiceState(false);
                _noAuthorization = NoAccountingOfficeAuthorization;
            }
            catch (Exception ex)
            {
                log.Error("AML state check failed.", ex);
                _hasError = true;
            }
        }

        /// <summary>
        /// The tax numbers of the chosen counterparties that AML takes go to the portal; its errors reach the wizard, which
        /// shows their pages. No file shows what an assessment holds, so none is read: the wizard gets no assessment.
        /// </summary>
        public List<ApfinoAmlCounterpartyRiskAssessmentData> GetRiskAssessments(int[] _kontrahenciIDs, bool _showWaitWindow)
        {
            string[] taxIds = ApfinoCounterpartyRows.Read(Context, _kontrahenciIDs)
                .Where(r => ApfinoOptimaWrapper.IsCounterpartyToAct(r, Context, ActionType.AML))
                .Select(r => Convert.ToString(r["Knt_Nip"])).ToArray();
            apfinoOptimaWrapper.GetRiskAssessments(taxIds, _showWaitWindow);
            return new List<ApfinoAmlCounterpartyRiskAssessmentData>();
        }
    }
}
