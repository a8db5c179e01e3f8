/*
 * Dialog that takes a search text and opens a results view for it. The context constructor builds
 * the presenter and an analysis repository. uxSzukaj_Click passes that repository and the entered
 * text to a WyszukajAnalizeView shown modally. szukaj_Click is the shared handler that closes this
 * dialog; it is wired to the cancel button and to the results view's FormClosed event.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Analizy;
using Optima.Common.View.Analizy.Presenters;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// PROCEDURA: WYSZUKWANIE ANALIZ
    /// </summary>
	[Procedure(ProcedureId.WYSZUKWANIE_ANALIZ)]
	[ViewAttribute(ViewId.AnalizaWyszukaj)]
    public partial class AnalizaWyszukajTekstView : OpForm, IAnalizaWyszukajTekst
    {
        private RepozytoriumAnaliz repozytoriumAnaliz;
        private AnalizaWyszukajTekstPresenter presenter;

        /// <summary>
        /// Only builds the controls, so here the presenter and the repository stay null.
        /// </summary>
        public AnalizaWyszukajTekstView()
            : base()
        {
            InitializeComponent();
        }

        public AnalizaWyszukajTekstView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            presenter = new AnalizaWyszukajTekstPresenter(this);          
            repozytoriumAnaliz = new RepozytoriumAnaliz();                        

            this.Text = Analizy_Resources.Znajdź_analizę;

        }

		/// <summary>
		/// Serves both as the cancel button's Click handler and as the results view's FormClosed
		/// handler, so closing the results view also closes this dialog.
		/// </summary>
		private void szukaj_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void uxSzukaj_Click(object sender, EventArgs e)
        {
            // Empty text opens nothing and puts focus back on the text box instead.
            if (uxTekst.Text.Length>0)
            {
                var wyszukajAnalizeView = new WyszukajAnalizeView(this.Context, repozytoriumAnaliz, this.uxTekst.Text);
                this.ViewManager.ShowModal(this, wyszukajAnalizeView);
                // Attached after ShowModal so that this dialog closes once the results view
                // closes.
                wyszukajAnalizeView.FormClosed += new FormClosedEventHandler(szukaj_Click);
            }
            else
            {
                uxTekst.Focus();
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
