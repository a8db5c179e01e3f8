/*
 * Runs a wizard that either transfers payments or requests online payment links. The mode comes
 * from the links flag the caller passes to InitializeWizardBeforeOpeningWindow before the window
 * opens. That call stores the mode, silent and caller flags and hands the IDs to the base wizard.
 * OnLoad picks the page titles and exchange-key label text for the chosen mode, and DoAction calls
 * the matching presenter method and stores its success count. Silent mode suppresses the
 * no-contract dialog and is passed on to HandleFailure.
 */
using System;
using log4net;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms
{
    [ViewAttribute(ViewId.ApfinoPaymentsWizardView)]
    [ProcedureAttribute(ProcedureId.ApfinoPayment)]
    public class ApfinoPaymentsWizardView : ApfinoSimpleWizardBaseView, IApfinoWizardView
    {
        #region public fields
        /// <summary>
        /// Cleared at initialisation, on load and at the start of each DoAction. It is set true
        /// only when link retrieval throws the no-contract exception, so afterwards it tells
        /// callers that links mode stopped for that reason.
        /// </summary>
        public bool PaymentsLinksNoContract = false;
        #endregion public fields

        #region private fields
        /// <summary>
        /// Set only by InitializeWizardBeforeOpeningWindow, and read by both OnLoad and DoAction.
        /// If that method is not called first, the field stays false and the wizard acts as a
        /// payment transfer.
        /// </summary>
        private bool m_LinksMode;
        /// <summary>
        /// When true, the no-contract dialog is skipped; for other errors the value is passed to
        /// HandleFailure.
        /// </summary>
        private bool m_SilentMode;
        /// <summary>
        /// Passed through to the presenter's GetPaymentsLinks and not used in transfer mode.
        /// </summary>
        private bool m_CalledFromSerialOperationsOnFALista;
        private ApfinoPaymentsWizardPresenter _presenter = null;
        #endregion private fields

        private static readonly ILog log = LogManager.GetLogger(typeof(ApfinoPaymentsWizardView));

        private System.ComponentModel.IContainer components = null;

        public ApfinoPaymentsWizardView()
            : base()
        {
            PaymentsLinksNoContract = false;
            m_LinksMode = false;
            m_SilentMode = false;
            m_CalledFromSerialOperationsOnFALista = false;
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor creates the presenter, using the inherited apfinoOptimaWrapper.
        /// The mode fields keep their default false until InitializeWizardBeforeOpeningWindow sets
        /// them.
        /// </summary>
        public ApfinoPaymentsWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(_context, _apfinoOptimaWrapper)
        {
            InitializeComponent();
            _presenter = new ApfinoPaymentsWizardPresenter(this, apfinoOptimaWrapper);
        }

        #region IApfinoWizardView members
        /// <summary>
        /// One ID array serves both modes, and only the log wording changes: documents in links
        /// mode, payments otherwise. A null array logs an empty count.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(
            int[] _dokumentyHaMagLubZdarzeniaKBIDs,
            bool _linksMode,
            bool _silentMode,
            bool _calledFromSerialOperationsOnFALista)
        {
            PaymentsLinksNoContract = false;
            m_LinksMode = _linksMode;
            m_SilentMode = _silentMode;
            m_CalledFromSerialOperationsOnFALista = _calledFromSerialOperationsOnFALista;
            if (m_LinksMode == true)
            {
                log.Info(
                    string.Format(
                        "Payments Links Wizard for table of {0} document(s)",
                        _dokumentyHaMagLubZdarzeniaKBIDs?.Length));
            }
            else
            {
                log.Info(
                    string.Format(
                        "Payments Wizard for table of {0} payment(s)",
                        _dokumentyHaMagLubZdarzeniaKBIDs?.Length));
            }
            InitializeWizardBeforeOpeningWindowBase(_dokumentyHaMagLubZdarzeniaKBIDs);
        }

        #endregion IApfinoWizardView members

        /// <summary>
        /// After base.OnLoad has run, one ternary on m_LinksMode sets all three page titles and a
        /// second one sets the exchange-key label.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            PaymentsLinksNoContract = false;
            base.OnLoad(e);

            uxWizardPageInvalidExchangeKey.Text =
            uxWizardPageNoAuth_BROnClientDB.Text =
            uxWizardPageSetExchangeKey.Text =
                m_LinksMode == true
                ? Optima.Common.View.WinForms.ViewResources.ApfinoResources.PobierzLinkDoPlatnosciOnLine
                : Optima.Common.View.WinForms.ViewResources.ApfinoResources.PrzekazPlatnosci;

            uxSetExchangeKeyLabel.Text =
                m_LinksMode == true
                ? Optima.Common.View.WinForms.ViewResources.ApfinoResources.SetExchangeKeyLabelText_PaymentsLinks
                : Optima.Common.View.WinForms.ViewResources.ApfinoResources.SetExchangeKeyLabelText_Payments;
        }

        /// <summary>
        /// Links mode calls GetPaymentsLinks without a CheckAccess test, while transfer mode runs
        /// only when CheckAccess allows TransferPayment. Both branches store the presenter's
        /// success count and let it update NoAuth by reference.
        /// </summary>
        protected override void DoAction()
        {
            PaymentsLinksNoContract = false;
            if (m_LinksMode == true)
            {
                log.Debug("Getting payments links...");

                try
                {
                    m_NumberOfSuccessfullyProcessedObjects =
                        _presenter.GetPaymentsLinks(ObjectsIDs, m_CalledFromSerialOperationsOnFALista, ref NoAuth);
                    log.Debug($"{m_NumberOfSuccessfullyProcessedObjects} payments link(s) successfully received");
                }
                catch (Exception exception)
                {
                    log.Error("  TransferPayments FAILED with exception.");
                    // The no-contract exception is handled apart from other errors. Outside silent
                    // mode it shows a modal ApfinoPaymentsLinksNoContractView, which the using
                    // block disposes. In either mode it then sets PaymentsLinksNoContract instead
                    // of calling HandleFailure.
                    if (exception is ApfinoService.Errors.CfcPaymentsLinksNoContractException)
                    {
                        if (!m_SilentMode)
                        {
                            using (ApfinoPaymentsLinksNoContractView _pnocv =
                                new ApfinoPaymentsLinksNoContractView(this.Context))
                            {
                                _pnocv.ShowDialog();
                            }
                        }
                        PaymentsLinksNoContract = true;
                    }
                    else
                    {
                        HandleFailure(exception, m_SilentMode);
                    }
                }
            }
            else
            {
                log.Debug("Transfering payments...");

                try
                {
                    if (this.CheckAccess(ActionType.TransferPayment))
                    {
                        m_NumberOfSuccessfullyProcessedObjects = _presenter.TransferPayments(ObjectsIDs, ref NoAuth);
                        log.Debug($"{m_NumberOfSuccessfullyProcessedObjects} payment(s) successfully transferred");
                    }
                }
                catch (Exception exception)
                {
                    log.Error("  TransferPayments FAILED with exception.");
                    HandleFailure(exception, m_SilentMode);
                }
            }
            // Runs in both modes, whether or not an exception was caught.
            base.DoAction();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoPaymentsWizardView));
            this.uxWizardPageSetExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSetExchangeKeyLabel
            // 
            this.uxSetExchangeKeyLabel.Appearance.Options.UseTextOptions = true;
            this.uxSetExchangeKeyLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = "Search Item";
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = 150;
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ApfinoPaymentsWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 464);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoPaymentsWizardView.IconOptions.Icon")));
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ApfinoPaymentsWizardView";
            this.uxWizardPageSetExchangeKey.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
