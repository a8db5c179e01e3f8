namespace Optima.Common.View.WinForms.Analizy
{
    partial class AnalizaWyszukajTekstView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AnalizaWyszukajTekstView));
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDrukuj_PopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu();
            this.uxTekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSzukaj = new Optima.Common.View.WinForms.Controls.OpButton();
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
            this.uxCancel.Click += new System.EventHandler(this.szukaj_Click);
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
            // AnalizaWyszukajTekstView
            // 
            this.AcceptButton = this.uxSzukaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxSzukaj);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "AnalizaWyszukajTekstView";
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

        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxDrukuj_PopupMenu;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxTekst;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpButton uxSzukaj;
    }
}
