namespace Optima.Common.View.WinForms.Wydruki
{
    partial class EksportMapyWezlaView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EksportMapyWezlaView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxPlik = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPlikBtn = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUzytkownka = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxStandardowe = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxWykonaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAnuluj = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPlik.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWykonaj, resources.GetString("uxWykonaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAnuluj, resources.GetString("uxAnuluj.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxPlik
            // 
            resources.ApplyResources(this.uxPlik, "uxPlik");
            this.uxPlik.MenuManager = this.uxRibbon;
            this.uxPlik.Name = "uxPlik";
            // 
            // uxPlikBtn
            // 
            resources.ApplyResources(this.uxPlikBtn, "uxPlikBtn");
            this.uxPlikBtn.Name = "uxPlikBtn";
            this.uxPlikBtn.Click += new System.EventHandler(this.UxPlikBtn_Click);
            // 
            // uxUzytkownka
            // 
            resources.ApplyResources(this.uxUzytkownka, "uxUzytkownka");
            this.uxUzytkownka.Name = "uxUzytkownka";
            this.uxUzytkownka.Properties.Caption = resources.GetString("uxUzytkownka.Properties.Caption");
            this.uxUzytkownka.CheckedChanged += new System.EventHandler(this.UxUzytkownka_CheckedChanged);
            // 
            // uxStandardowe
            // 
            resources.ApplyResources(this.uxStandardowe, "uxStandardowe");
            this.uxStandardowe.Name = "uxStandardowe";
            this.uxStandardowe.Properties.Caption = resources.GetString("uxStandardowe.Properties.Caption");
            this.uxStandardowe.CheckedChanged += new System.EventHandler(this.UxStandardowe_CheckedChanged);
            // 
            // uxWykonaj
            // 
            resources.ApplyResources(this.uxWykonaj, "uxWykonaj");
            this.uxWykonaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykonaj.ImageOptions.Image")));
            this.uxWykonaj.Name = "uxWykonaj";
            this.uxWykonaj.Click += new System.EventHandler(this.btnWykonaj_Click);
            // 
            // uxAnuluj
            // 
            resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
            this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
            this.uxAnuluj.Name = "uxAnuluj";
            this.uxAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // EksportMapyWezlaView
            // 
            this.AcceptButton = this.uxWykonaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxAnuluj;
            this.Controls.Add(this.uxPlik);
            this.Controls.Add(this.uxAnuluj);
            this.Controls.Add(this.uxPlikBtn);
            this.Controls.Add(this.uxUzytkownka);
            this.Controls.Add(this.uxWykonaj);
            this.Controls.Add(this.uxStandardowe);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "EksportMapyWezlaView";
            this.Controls.SetChildIndex(this.uxStandardowe, 0);
            this.Controls.SetChildIndex(this.uxWykonaj, 0);
            this.Controls.SetChildIndex(this.uxUzytkownka, 0);
            this.Controls.SetChildIndex(this.uxPlikBtn, 0);
            this.Controls.SetChildIndex(this.uxAnuluj, 0);
            this.Controls.SetChildIndex(this.uxPlik, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPlik.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
        private Optima.Common.View.WinForms.Controls.OpButton uxWykonaj;
        private Optima.Common.View.WinForms.Controls.OpButton uxAnuluj;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxUzytkownka;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxStandardowe;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxPlik;
        private Optima.Common.View.WinForms.Controls.OpButton uxPlikBtn;
    }
}
