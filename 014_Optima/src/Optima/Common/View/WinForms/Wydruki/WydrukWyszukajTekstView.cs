/*
 * Small dialog that asks for a search text and opens a results window for printouts of the given
 * kind. The constructor picks the window title from the kind and creates the repository that every
 * results window receives. The search button, which is also the accept button, opens results only
 * when the text is non-empty, and the cancel button closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Wydruki.Presenters;
using Optima.Common.Logic;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.WydrukWyszukajTekstView)]
    [Procedure(ProcedureId.WydrukStandardowy)]
    public class WydrukWyszukajTekstView: OpForm, IWydrukWyszukajTekstView
    {
        #region Fields

        /// <summary>
        /// Created once per dialog and handed to each results window opened from it.
        /// </summary>
        private RepozytoriumWydrukow repoWydrukow;

        private RodzajWydruku rodzaj;
        private WydrukWyszukajTekstPresenter searchTextPrintoutPresenter;

        private IContainer components;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpPopupMenu uxDrukuj_PopupMenu;
        private OpTextBox uxTekst;
        private OpLabel opLabel1;
        private OpButton uxSzukaj;
        #endregion

        public WydrukWyszukajTekstView()
        {
            InitializeComponent();
        }

        public WydrukWyszukajTekstView(ViewContext context, RodzajWydruku rodzaj)
            : base(context)
        {
            InitializeComponent();
            searchTextPrintoutPresenter = new WydrukWyszukajTekstPresenter(this);
            repoWydrukow = new RepozytoriumWydrukow();
            this.rodzaj = rodzaj;
            // Only Wydruk gets the printouts title; every other kind gets the additional-functions
            // title.
            if (this.rodzaj == RodzajWydruku.Wydruk)
            {
                this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Znajdź_wydruki__zestawy_wydruków;
            }
            else
            {
                this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Znajdź_funkcje_dodatkowe;
            }
        }

        /// <summary>
        /// Shared close handler, wired both to the cancel button's Click and to the FormClosed
        /// event of a results window.
        /// </summary>
        void wyszukaj_FormClosed(object sender, EventArgs e)
        {

            Close();
        }

        void OpButton1Click(object sender, EventArgs e)
        {
            // Only the length is checked, so whitespace counts: a text of two spaces has length 2
            // and still opens the results window, while an empty box just puts the cursor back
            // into the text field.
            if (uxTekst.Text.Length > 0)
            {
                // The results window gets this dialog's context, repository and kind together with
                // the typed text.
                var okno = new WyszukajWydrukView(Context, repoWydrukow, rodzaj, uxTekst.Text);
                ViewManager.ShowModal(this, okno);
                okno.FormClosed += new FormClosedEventHandler(wyszukaj_FormClosed);
            }
            else
                uxTekst.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WydrukWyszukajTekstView));
            uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource(components);
            uxCancel = new OpButton();
            uxDrukuj_PopupMenu = new OpPopupMenu(components);
            uxTekst = new OpTextBox();
            opLabel1 = new OpLabel();
            uxSzukaj = new OpButton();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)uxImageListFromGlobalResource1).BeginInit();
            ((ISupportInitialize)uxDrukuj_PopupMenu).BeginInit();
            ((ISupportInitialize)uxTekst.Properties).BeginInit();
            SuspendLayout();
            uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxCancel, resources.GetString("uxCancel.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxTekst, resources.GetString("uxTekst.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxSzukaj, resources.GetString("uxSzukaj.StatusMessage"));
            // 
            // uxRibbon
            // 
            uxRibbon.ExpandCollapseItem.Id = 0;
            uxRibbon.MaxItemId = 8;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxCancel
            // 
            resources.ApplyResources(uxCancel, "uxCancel");
            uxCancel.CausesValidation = false;
            uxCancel.DialogResult = DialogResult.Cancel;
            uxCancel.ImageOptions.Image = (Image)resources.GetObject("uxCancel.ImageOptions.Image");
            uxCancel.Name = "uxCancel";
            uxCancel.Click += new EventHandler(wyszukaj_FormClosed);
            // 
            // uxDrukuj_PopupMenu
            // 
            uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            uxDrukuj_PopupMenu.Ribbon = uxRibbon;
            // 
            // uxTekst
            // 
            resources.ApplyResources(uxTekst, "uxTekst");
            uxTekst.MenuManager = uxRibbon;
            uxTekst.Name = "uxTekst";
            // 
            // opLabel1
            // 
            resources.ApplyResources(opLabel1, "opLabel1");
            opLabel1.Name = "opLabel1";
            // 
            // uxSzukaj
            // 
            resources.ApplyResources(uxSzukaj, "uxSzukaj");
            uxSzukaj.CausesValidation = false;
            uxSzukaj.Cursor = Cursors.Default;
            uxSzukaj.DialogResult = DialogResult.OK;
            uxSzukaj.ImageOptions.Image = (Image)resources.GetObject("uxSzukaj.ImageOptions.Image");
            uxSzukaj.Name = "uxSzukaj";
            uxSzukaj.Click += new EventHandler(OpButton1Click);
            // 
            // WydrukWyszukajTekstView
            // 
            AcceptButton = uxSzukaj;
            resources.ApplyResources(this, "$this");
            CancelButton = uxCancel;
            Controls.Add(uxTekst);
            Controls.Add(opLabel1);
            Controls.Add(uxSzukaj);
            Controls.Add(uxCancel);
            MinimumSize = Size;
            Name = "WydrukWyszukajTekstView";
            Controls.SetChildIndex(uxCancel, 0);
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxSzukaj, 0);
            Controls.SetChildIndex(opLabel1, 0);
            Controls.SetChildIndex(uxTekst, 0);
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)uxImageListFromGlobalResource1).EndInit();
            ((ISupportInitialize)uxDrukuj_PopupMenu).EndInit();
            ((ISupportInitialize)uxTekst.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region IView

        bool IView.Visible => Visible;

        event EventHandler IView.Load
        {
            add => Load += value;
            remove => Load -= value;
        }

        void IView.Close() => Close();

        #endregion IView
    }
}
