/*
 * Shows a fixed informational dialog whose controls come from the designer initializer, with a
 * close button, an HTML hyperlink label and a help button. Only the context constructor creates
 * the presenter, and the link and help handlers read its Context to give UrlRunner a fixed web
 * address to open. The explicit IView members forward to the base form.
 */
using System;
using System.Windows.Forms;
using SmartAssembly.Attributes;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms
{
    [View(ViewId.ApfinoPaymentLinksNoContract)]
    [Procedure(ProcedureId.ApfinoPaymentsLinks_POM)]
    [DoNotPruneType]
    [DoNotPrune]
    public partial class ApfinoPaymentsLinksNoContractView : OpForm, IApfinoPaymentsLinksNoContractView
    {
        /// <summary>
        /// Set only by the context constructor.
        /// </summary>
        private ApfinoPaymentsLinksNoContractPresenter Presenter;

        public ApfinoPaymentsLinksNoContractView()
        {
            ApfinoPaymentsLinksNoContractView_InitializeComponent();
        }

        /// <summary>
        /// Controls are built before the presenter is created, so they already exist when the
        /// presenter receives this view.
        /// </summary>
        public ApfinoPaymentsLinksNoContractView(ViewContext context) : base(context)
        {
            ApfinoPaymentsLinksNoContractView_InitializeComponent();

            Presenter = new ApfinoPaymentsLinksNoContractPresenter(this);
        }

        #region IView

        event EventHandler IView.Load
        {
            add { base.Load += value; }
            remove { base.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }

        #endregion

        #region Event handlers

        void uxCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the same address whichever link in the label's HTML text was clicked, since the
        /// event arguments are not read.
        /// </summary>
        void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var apfinoLink = new UrlRunner(Presenter.Context);
            apfinoLink.Run("https://app.apfino.pl/ext/optima/") ;

        }

        void uxHelpButton_Click(object sender, EventArgs e)
        {
            var helpLink = new UrlRunner(Presenter.Context);
            helpLink.Run("https://help.example/optima/pl/ogolne/3/1");
        }
        #endregion
    }
}
