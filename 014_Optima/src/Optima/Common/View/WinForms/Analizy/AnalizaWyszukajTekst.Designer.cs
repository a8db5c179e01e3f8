using Optima.Common.Logic.Analizy;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using Optima.Common.View.Analizy;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Analizy
{
    public partial class AnalizaWyszukajTekst : OpForm, IAnalizaWyszukajTekst
    {
        private System.ComponentModel.IContainer components;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpPopupMenu uxDrukuj_PopupMenu;
        private OpButton uxCancel;
        private OpButton uxSzukaj;
        private OpTextBox uxTekst;
        private OpLabel opLabel1;
        private RepozytoriumAnaliz tablica;
        private Optima.Common.View.Analizy.Presenters.AnalizaWyszukajTekstPresenter presenter;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AnalizaWyszukajTekst));
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource();
            this.uxCancel = new OpButton();
            this.uxDrukuj_PopupMenu = new OpPopupMenu();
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
            this.uxCancel.CausesValidation = false;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.Name = "uxCancel";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxDrukuj_PopupMenu
            // 
            this.uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukuj_PopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxTekst
            // 
            this.uxTekst.MenuManager = this.uxRibbon;
            resources.ApplyResources(this.uxTekst, "uxTekst");
            this.uxTekst.Name = "uxTekst";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxSzukaj
            // 
            this.uxSzukaj.CausesValidation = false;
            this.uxSzukaj.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxSzukaj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSzukaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSzukaj.ImageOptions.Image")));
            resources.ApplyResources(this.uxSzukaj, "uxSzukaj");
            this.uxSzukaj.Name = "uxSzukaj";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSzukaj, resources.GetString("uxSzukaj.StatusMessage"));
            this.uxSzukaj.Click += new System.EventHandler(this.uxSzukaj_Click);
            // 
            // AnalizaWyszukajTekst
            // 
            this.AcceptButton = this.uxSzukaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxSzukaj);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "AnalizaWyszukajTekst";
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

        private void uxCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void uxSzukaj_Click(object sender, EventArgs e)
        {
            if (uxTekst.Text.Length > 0)
            {
                WyszukajAnalizeView wyszukajAnalizeView = new WyszukajAnalizeView(Context, tablica, uxTekst.Text);
                ViewManager.ShowModal(this, wyszukajAnalizeView);
                wyszukajAnalizeView.FormClosed += new FormClosedEventHandler(uxCancel_Click);
            }
            else
            {
                uxTekst.Focus();
            }
        }

        #region IView Members

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }
        #endregion
    }
}
