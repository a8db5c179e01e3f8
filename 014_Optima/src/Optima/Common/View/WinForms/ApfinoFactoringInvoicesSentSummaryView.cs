/*
 * Shows a fixed dialog that sums up a factoring send. The caller sets the three invoice counts and
 * the list of counterparty acronyms, and when the form loads it picks a summary text from them and
 * fills two labels. Only the context constructor creates a presenter, and the link and help
 * handlers read its Context to open an address through UrlRunner. The explicit IView members route
 * the presenter's load, visibility and close calls to the form itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using SmartAssembly.Attributes;


namespace Optima.Common.View.WinForms
{
    [DoNotPrune]
    [DoNotPruneType]
    [View(ViewId.ApfinoFactoringInvoicesSentSummaryView)]
    [Procedure(ProcedureId.Documents_GeneralInfo)]
    public partial class ApfinoFactoringInvoicesSentSummaryView : OpForm, IApfinoFactoringInvoicesSentSummaryView
    {
        private ApfinoFactoringInvoicesSentSummaryPresenter presenter;

        #region Constructors
        /// <summary>
        /// Parameterless constructor: it creates no presenter, so presenter stays null.
        /// </summary>
        public ApfinoFactoringInvoicesSentSummaryView()
        {
            InitializeComponent();

            this.presenter = null;
        }

        public ApfinoFactoringInvoicesSentSummaryView(ViewContext context) : base(context)
        {
            InitializeComponent();

            this.presenter = null;
            // The presenter is given this view and supplies the Context that both URL handlers
            // use.
            this.presenter = new ApfinoFactoringInvoicesSentSummaryPresenter(this);
        }

        #endregion

        #region Widok - Implementacje IView

        /// <summary>
        /// Explicit implementation, so code that holds the view only as IView subscribes straight
        /// to the form's own Load event.
        /// </summary>
        event System.EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }
        bool IView.Visible
        {
            get { return this.Visible; }
        }

        void IView.Close()
        {
            this.Close();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The counts and acronyms must be set before the form loads, because they are read only
        /// here, once. Later changes do not refresh the labels.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Chooses a format by which of the three counts are nonzero. For example, sent 5,
            // rejected 0 and limit 2 takes the third branch and formats 5 and 2 after a newline.
            // If all three are 0, no branch matches and the label keeps its designer text.
            if (NumberOfInvoicesSent != 0 && NumberOfInvoicesRejected != 0 && NumberOfInvoicesRejectedCounterpartyLimit != 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummarySRC, Environment.NewLine, NumberOfInvoicesSent, NumberOfInvoicesRejected, NumberOfInvoicesRejectedCounterpartyLimit);
            else if (NumberOfInvoicesSent != 0 && NumberOfInvoicesRejected != 0 && NumberOfInvoicesRejectedCounterpartyLimit == 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummarySR, Environment.NewLine, NumberOfInvoicesSent, NumberOfInvoicesRejected);
            else if (NumberOfInvoicesSent != 0 && NumberOfInvoicesRejected == 0 && NumberOfInvoicesRejectedCounterpartyLimit != 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummarySC, Environment.NewLine, NumberOfInvoicesSent, NumberOfInvoicesRejectedCounterpartyLimit);
            else if (NumberOfInvoicesSent != 0 && NumberOfInvoicesRejected == 0 && NumberOfInvoicesRejectedCounterpartyLimit == 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummaryS, NumberOfInvoicesSent);
            else if (NumberOfInvoicesSent == 0 && NumberOfInvoicesRejected != 0 && NumberOfInvoicesRejectedCounterpartyLimit != 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummaryRC, Environment.NewLine, NumberOfInvoicesRejected, NumberOfInvoicesRejectedCounterpartyLimit);
            else if (NumberOfInvoicesSent == 0 && NumberOfInvoicesRejected != 0 && NumberOfInvoicesRejectedCounterpartyLimit == 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummaryR, NumberOfInvoicesRejected);
            else if (NumberOfInvoicesSent == 0 && NumberOfInvoicesRejected == 0 && NumberOfInvoicesRejectedCounterpartyLimit != 0)
                uxSummaryLabel.Text = string.Format(ViewResources.ApfinoResources.FactoringSummaryC, NumberOfInvoicesRejectedCounterpartyLimit);


            // A null list makes ?.Count null, and null > 0 is false, so a null list, an empty list
            // or a zero limit count all fall to the default second-label text.
            if (NumberOfInvoicesRejectedCounterpartyLimit != 0 && AcronymsOfCounterpartiesWithoutLimit?.Count > 0)
            {
                // Joins the acronyms with ", ": for ["A", "B", "C"] this gives "A, B, C".
                string acronymsString = AcronymsOfCounterpartiesWithoutLimit[0];
                for (int i = 1; i < AcronymsOfCounterpartiesWithoutLimit.Count; i++)
                    acronymsString += ", " + AcronymsOfCounterpartiesWithoutLimit[i];

                uxSummaryLabel2.Text = String.Format(ViewResources.ApfinoResources.FactoringSummaryLabel2TextCounterpartyNoLimit, Environment.NewLine, acronymsString); 
            }
            else
                uxSummaryLabel2.Text = ViewResources.ApfinoResources.FactoringSummaryLabel2Text;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set by the caller before the form is shown. A value of 0 means that category is left out
        /// of the summary.
        /// </summary>
        public int NumberOfInvoicesSent
        {
            get;
            set;
        }

        public int NumberOfInvoicesRejected
        {
            get;
            set;
        }

        public int NumberOfInvoicesRejectedCounterpartyLimit
        {
            get;
            set;
        }

        /// <summary>
        /// The acronyms are listed only when NumberOfInvoicesRejectedCounterpartyLimit is nonzero.
        /// </summary>
        public List<string> AcronymsOfCounterpartiesWithoutLimit
        {
            get;
            set;
        } 

        #endregion

        #region Event Handlers

        private void uxCloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens a fixed address through UrlRunner, using the presenter's context and an empty
            // second argument.
            new UrlRunner(presenter.Context).Run("https://factoring.example", String.Empty);
        }

        private void uxHelpButton_Click(object sender, EventArgs e)
        {
            new UrlRunner(presenter.Context).Run("https://help.example/optima/pl/ogolne/3/1", String.Empty);
        }

        #endregion
    }
}
