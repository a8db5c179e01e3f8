/*
 * Runs the invoice-transfer wizard on top of ApfinoSimpleWizardBaseView. Before the window opens,
 * a caller passes invoice document IDs through one of the InitializeWizardBeforeOpeningWindow
 * overloads. OnLoad then sets the page titles and the exchange-key label to invoice texts, and
 * DoAction hands the stored IDs to the presenter for transfer. The public
 * ErrorOccurredWhileSendingInvoices flag is cleared at each of these steps and set only when the
 * transfer throws, so it reports on the last DoAction.
 */
using System;
using log4net;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms
{
    [ViewAttribute(ViewId.ApfinoInvoicesWizardView)]
    [ProcedureAttribute(ProcedureId.ApfinoInvoices)]
    public class ApfinoInvoicesWizardView : ApfinoSimpleWizardBaseView, IApfinoWizardView
    {
        #region public fields

        /// <summary>
        /// Public so code outside the wizard can tell whether the last transfer threw; it becomes
        /// true only in DoAction's catch block.
        /// </summary>
        public bool ErrorOccurredWhileSendingInvoices = false;

        #endregion public fields

        private ApfinoInvoicesWizardPresenter _presenter = null;

        private static readonly ILog log = LogManager.GetLogger(typeof(ApfinoInvoicesWizardView));

        private System.ComponentModel.IContainer components = null;

        public ApfinoInvoicesWizardView()
            : base()
        {
            ErrorOccurredWhileSendingInvoices = false;
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor creates the presenter, and it passes the inherited
        /// apfinoOptimaWrapper member rather than the parameter.
        /// </summary>
        public ApfinoInvoicesWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(_context, _apfinoOptimaWrapper)
        {
            InitializeComponent();
            _presenter = new ApfinoInvoicesWizardPresenter(this, apfinoOptimaWrapper);
            ErrorOccurredWhileSendingInvoices = false;
        }

        #region IApfinoWizardView members

        /// <summary>
        /// A null array is accepted: the ?. makes the count log as empty text instead of throwing,
        /// and null is passed on to the base initialiser.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(int[] _dokumentyHamagIDs)
        {
            log.Info(
                string.Format(
                    "Invoices Wizard for table of {0} invoice(s)",
                    _dokumentyHamagIDs?.Length));
            ErrorOccurredWhileSendingInvoices = false;
            InitializeWizardBeforeOpeningWindowBase(_dokumentyHamagIDs);
        }

        /// <summary>
        /// Passes null, so no IDs are handed to the base initialiser.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow()
        {
            log.Info("Invoices Wizard for no invoices");
            ErrorOccurredWhileSendingInvoices = false;
            InitializeWizardBeforeOpeningWindowBase(null);
        }

        /// <summary>
        /// Wraps the single document's ID in a one-element array, so ID 42 becomes { 42 }.
        /// _dokumentHamag must not be null, because its ID is read directly.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(CDNHlmn.DokumentHaMag _dokumentHamag)
        {
            log.Info("Invoices Wizard for table of one invoice");
            ErrorOccurredWhileSendingInvoices = false;
            InitializeWizardBeforeOpeningWindowBase(new[] { _dokumentHamag.ID });
        }

        #endregion IApfinoWizardView members

        /// <summary>
        /// base.OnLoad runs first, and only then are the three wizard page titles set to one shared
        /// invoice text and the exchange-key label to its invoice variant.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            ErrorOccurredWhileSendingInvoices = false;
            base.OnLoad(e);

            uxWizardPageInvalidExchangeKey.Text =
            uxWizardPageNoAuth_BROnClientDB.Text =
            uxWizardPageSetExchangeKey.Text = Optima.Common.View.WinForms.ViewResources.ApfinoResources.PrzekazFaktury;

            uxSetExchangeKeyLabel.Text = Optima.Common.View.WinForms.ViewResources.ApfinoResources.SetExchangeKeyLabelText_Invoices;
        }

        /// <summary>
        /// The transfer runs only when CheckAccess allows TransferInvoice, and a refusal is not
        /// logged here. The presenter returns the success count and can update NoAuth through the
        /// ref argument. Any exception sets the error flag and goes to HandleFailure with false as
        /// its second argument. base.DoAction runs in every case after the try block.
        /// </summary>
        protected override void DoAction()
        {
            log.Debug("Transfering invoices...");
            ErrorOccurredWhileSendingInvoices = false;
            try
            {
                if (this.CheckAccess(ActionType.TransferInvoice))
                {
                    if (ObjectsIDs == null)
                    {
                        log.Debug("No invoice(s) to transfer");
                    }
                    else
                    {
                        m_NumberOfSuccessfullyProcessedObjects = _presenter.TransferInvoices(ObjectsIDs, ref NoAuth);
                        log.Debug($"{m_NumberOfSuccessfullyProcessedObjects} invoice(s) successfully transferred");
                    }
                }
            }
            catch (Exception exception)
            {
                log.Error("  TransferInvoices FAILED with exception.");
                ErrorOccurredWhileSendingInvoices = true;
                HandleFailure(exception, false);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoInvoicesWizardView));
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
            // ApfinoInvoicesWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 464);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoInvoicesWizardView.IconOptions.Icon")));
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ApfinoInvoicesWizardView";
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
