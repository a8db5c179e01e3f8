/*
 * A WinForms dialog that takes a search phrase for printouts and opens a modal results view for
 * it. The constructor taking a context and a printout kind builds the presenter and the
 * repository, and picks the window title from that kind. The search button passes the context,
 * repository, kind and typed text to WyszukajWydrukView. Explicit IView members expose the form's
 * own Load, Visible and Close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Wydruki.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.WYDRUKI_WYSZUKAJ_TEKST)]
    [Procedure(ProcedureId.WYDRUKI_WYSZUKAJ_TEKST)]
    public class WydrukWyszukajTekst : OpForm, IWydrukWyszukajTekstView
    {
        /// <summary>
        /// Created only by the context constructor and handed unchanged to every results view
        /// opened from this dialog.
        /// </summary>
        private RepozytoriumWydrukow repozytoriumWydrukow = null;
        RodzajWydruku rodzaj;

        WydrukWyszukajTekstPresenter presenter;

        private System.ComponentModel.IContainer components = null;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpPopupMenu uxDrukuj_PopupMenu;
        private OpTextBox uxTekst;
        private OpLabel opLabel1;
        private OpButton uxSzukaj;

		/// <summary>
		/// With this constructor the presenter and repository stay null and rodzaj keeps its
		/// default value.
		/// </summary>
		public WydrukWyszukajTekst()
			: base()
		{
             InitializeComponent();
             repozytoriumWydrukow = null;
        }

        public WydrukWyszukajTekst(ViewContext context, RodzajWydruku rodzaj)
           : base(context)
        {
            InitializeComponent();
               presenter = new WydrukWyszukajTekstPresenter(this);

            repozytoriumWydrukow = new RepozytoriumWydrukow();
            this.rodzaj = rodzaj;

            // Any kind other than RegularnyWydruk gets the additional-functions title, so a new kind would
            // show that title too.
            if (this.rodzaj == RodzajWydruku.RegularnyWydruk)
                this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Znajdź_wydruki__zestawy_wydruków;
            else this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Znajdź_funkcje_dodatkowe;
        }
		
        private void uxCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void uxSzukaj_Click(object sender, EventArgs e)
        {
            // Empty text opens nothing and returns focus to the box; AcceptButton also routes
            // Enter to this handler.
            if (uxTekst.Text.Length > 0)
            {
                WyszukajWydrukView view = new WyszukajWydrukView(Context, repozytoriumWydrukow, this.rodzaj, uxTekst.Text);
                ViewManager.ShowModal(this, view);
                // uxCancel_Click fits FormClosedEventHandler because FormClosedEventArgs derives
                // from EventArgs; the handler closes this dialog.
                view.FormClosed += new FormClosedEventHandler(uxCancel_Click);
            }
            else
            {
                uxTekst.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WydrukWyszukajTekst));
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource(this.components);
            this.uxCancel = new OpButton();
            this.uxDrukuj_PopupMenu = new OpPopupMenu(this.components);
            this.uxTekst = new OpTextBox();
            this.opLabel1 = new OpLabel();
            this.uxSzukaj = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSzukaj, resources.GetString("uxSzukaj.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 8;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.CausesValidation = false;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxDrukuj_PopupMenu
            // 
            this.uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukuj_PopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxTekst
            // 
            resources.ApplyResources(this.uxTekst, "uxTekst");
            this.uxTekst.MenuManager = this.uxRibbon;
            this.uxTekst.Name = "uxTekst";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxSzukaj
            // 
            resources.ApplyResources(this.uxSzukaj, "uxSzukaj");
            this.uxSzukaj.CausesValidation = false;
            this.uxSzukaj.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxSzukaj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSzukaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSzukaj.ImageOptions.Image")));
            this.uxSzukaj.Name = "uxSzukaj";
            this.uxSzukaj.Click += new System.EventHandler(this.uxSzukaj_Click);
            // 
            // WydrukWyszukajTekst
            // 
            this.AcceptButton = this.uxSzukaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxSzukaj);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "WydrukWyszukajTekst";
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSzukaj, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.uxTekst, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Forwarding to the form's own event lets the presenter subscribe through the interface.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }
    }
}
