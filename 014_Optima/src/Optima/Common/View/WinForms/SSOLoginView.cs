using System;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Controls.Ribbon;
using log4net;

namespace Optima.Common.View.WinForms
{
    [View(ViewId.SSOLoginView)]
    [Procedure(ProcedureId.SSOLoginView)]
    public partial class SSOLoginView : OpRibbonForm, ISSOLoginView
    {
        /// <summary>
        /// Odpowiedz okna dialogowego
        /// </summary>
        public SSODialogResult ActionAfter = SSODialogResult.Anuluj;

        /// <summary>
        /// Only the constructor taking a ViewContext sets this; after the parameterless
        /// constructor, OnLoad and both click handlers would throw on it.
        /// </summary>
        SSOLoginPresenter presenter;

        /// <summary>
        /// Rodzaj usługi, dla której przeprowadzane jest logowanie
        /// </summary>
        public SSORodzajUslugi RodzajUslugi { get; set; }

        /// <summary>
        /// URL strony, do której zostaniemy przekierowani po uwierzytelnieniu: iKsiegowosc24, serwis lub indywidualna
        /// </summary>
        public string Url { get; set; }

        public string UrlWithGtwToken = null;
        public bool OpenWebrowserAfterSuccess { get; set; } = true;

        public SSOLoginView()
            : base()
        {
            InitializeComponent();
        }

        public SSOLoginView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            presenter = new SSOLoginPresenter(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string header = Properties.Resources.SSOLoginView_Logowanie_do_Dalnerix_Cloud;
            switch (this.RodzajUslugi)
            {
                case SSORodzajUslugi.Spolecznosc:
                    this.uxTitleLabel.Text = header + " - " + Properties.Resources.Spolecznosc_Dalnerix_ERP;
                    break;
                case SSORodzajUslugi.SIP:
                    this.uxTitleLabel.Text = header + " - " + Properties.Resources.Twoja_Indywidualna_Strona;
                    break;
                case SSORodzajUslugi.SOZ:
                    this.uxTitleLabel.Text = header + " - " + Properties.Resources.System_Obslugi_Zgloszen;
                    break;
                case SSORodzajUslugi.iKsiegowosc24:
                    // For iKsiegowosc24, closing without a sign-in attempt reports PozwolNaPonownyWybor
                    // instead of the default Anuluj, and skipping is not offered because the skip
                    // button is hidden.
                    this.ActionAfter = SSODialogResult.PozwolNaPonownyWybor;
                    this.uxTitleLabel.Text = header + " - " + Properties.Resources.iKsiegowosc24;
                    this.uxNoLogonButton.Visible = false;
                    this.uxHelpButton.Visible = true;
                    break;
                case SSORodzajUslugi.DalnerixShipping:
                    this.uxTitleLabel.Text = header + " - " + Properties.Resources.DalnerixShipping;
                    this.uxNoLogonButton.Visible = false;
                    break;
            }

            // Runs on every load, so the login stored for the operator overwrites anything put in
            // the box before the form is shown.
            this.uxLoginTextBox.Text = this.presenter.Context.LoginData.Login.OperatorParam.SSOLogin;
        }

        private void NoLogonButton_Click(object sender, EventArgs e)
        {
            ActionAfter = SSODialogResult.OtworzBezLogowania;
            this.Close();
        }

        private void LogonButton_Click(object sender, EventArgs e)
        {
            // Both fields carry IsNotBlank rules, so a blank login or password stops here before
            // the service is called.
            if (!this.opValidationProvider1.Validate(this.uxLoginTextBox) ||
                !this.opValidationProvider1.Validate(this.uxPasswordTextBox))
                return;
                
            var s = new SSOService(presenter.Context);

            // Go's result replaces the value OnLoad may have set, so for iKsiegowosc24 that value only
            // lasts until the first sign-in attempt. UrlWithGtwToken is filled as an out argument
            // on this call.
            ActionAfter = s.Go(this.uxLoginTextBox.Text, this.uxPasswordTextBox.Text, this.Url, out UrlWithGtwToken, OpenWebrowserAfterSuccess);

            // Any result other than Anuluj or OtworzBezLogowania (Zakoncz included) leaves the
            // dialog open with ActionAfter holding that value.
            switch (ActionAfter)
            {
                case SSODialogResult.Anuluj:
                    this.Close();
                    break;
                case SSODialogResult.PozwolNaPonownyWybor:
                    break;
                case SSODialogResult.OtworzBezLogowania:
                    // Reuses the skip handler so OpenBrowser is stored and the dialog closes; the
                    // null arguments are never read there.
                    NoLogonButton_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Uruchamia help ze strony iKsiegowosc24
        /// </summary>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            new UrlRunner(this.presenter.Context).Run(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.HelpUrl, "");
        }
    }
}
