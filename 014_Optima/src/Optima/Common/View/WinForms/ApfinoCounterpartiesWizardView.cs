/*
 * Wizard window that transfers a set of counterparties, given by their IDs, through an
 * ApfinoCounterpartiesWizardPresenter. The caller passes the IDs before the window opens, and
 * OnLoad then titles the wizard pages and label from resources. When the base wizard runs its
 * action, DoAction checks access, has the presenter transfer the stored IDs, and records how many
 * succeeded in a field shared with the base class.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms
{
    [ViewAttribute(ViewId.ApfinoCounterpartiesWizardWinView)]
    [ProcedureAttribute(ProcedureId.ApfinoCounterpartiesWizardWinView)]
    public partial class ApfinoCounterpartiesWizardView : ApfinoSimpleWizardBaseView, IApfinoWizardView
    {
        #region members
        /// <summary>
        /// Set only by the constructor that takes a context, so the parameterless constructor
        /// leaves it null.
        /// </summary>
        private ApfinoCounterpartiesWizardPresenter m_Presenter = null;
        private static readonly ILog m_log = LogManager.GetLogger(typeof(ApfinoCounterpartiesWizardView));
        #endregion

        #region constructors
        public ApfinoCounterpartiesWizardView()
        {
            InitializeComponent();
            m_log.Warn(string.Format("--> {0} (Empty ctr)", this.GetType()));
        }

        public ApfinoCounterpartiesWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(_context, _apfinoOptimaWrapper)
        {
            InitializeComponent();
            m_log.Warn(string.Format("--> {0}", this.GetType()));
            m_Presenter = new ApfinoCounterpartiesWizardPresenter(this, apfinoOptimaWrapper);
        }
        #endregion

        #region public methods

        /// <summary>
        /// The IDs are handed to the base class, which keeps them as ObjectsIDs for DoAction; a
        /// null array logs an empty count.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(int[] _kontrahenciIDs)
        {
            m_log.Info(string.Format("Counterparties Wizard for table of {0} counterparty(ies)", _kontrahenciIDs?.Length));
            InitializeWizardBeforeOpeningWindowBase(_kontrahenciIDs);
        }
        #endregion

        #region base override methods

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // After base.OnLoad, the three pages share one title.
            this.uxWizardPageInvalidExchangeKey.Text
            = this.uxWizardPageNoAuth_BROnClientDB.Text
            = this.uxWizardPageSetExchangeKey.Text
            = ApfinoResources.PrzekazKontrahentow;
            this.uxSetExchangeKeyLabel.Text = ApfinoResources.SetExchangeKeyLabelText_Counterparties;
        }

        /// <summary>
        /// base.DoAction runs whether the transfer succeeds, is refused by CheckAccess or throws.
        /// </summary>
        protected override void DoAction()
        {
            m_log.Debug("Transfering counterparties...");
            try
            {
                if (CheckAccess(ActionType.TransferCounterparties))
                {
                    // NoAuth goes by reference, so the presenter can change it for the base class.
                    m_NumberOfSuccessfullyProcessedObjects = m_Presenter.TransferCounterparties(ObjectsIDs, ref NoAuth);
                    m_log.Debug(string.Format("{0} counterparty(ies) successfully transferred", m_NumberOfSuccessfullyProcessedObjects));
                }
            }
            catch (System.Exception ex)
            {
                m_log.Error("  TransferCounterparties FAILED with exception.");
                this.HandleFailure(ex, false);
            }
            base.DoAction();
        }
        #endregion
    }
}
