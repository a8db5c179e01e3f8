namespace Optima.Common.View.WinForms.Wydruki
{
    partial class EksportImportView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EksportImportView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.opCheckBox1 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxRodzajEksportu = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxWszystko = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxTylkoUstawienia = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxNiepodlaczone = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUzytkownka = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxStandardowe = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxWykonaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAnuluj = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRodzajEksportu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone.Properties)).BeginInit();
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
            // opCheckBox1
            // 
            resources.ApplyResources(this.opCheckBox1, "opCheckBox1");
            this.opCheckBox1.Name = "opCheckBox1";
            this.opCheckBox1.Properties.Caption = resources.GetString("opCheckBox1.Properties.Caption");
            this.opCheckBox1.Properties.ReadOnly = true;
            // 
            // uxRodzajEksportu
            // 
            resources.ApplyResources(this.uxRodzajEksportu, "opRadioGroup1");
            this.uxRodzajEksportu.Name = "opRadioGroup1";
            this.uxRodzajEksportu.Properties.Appearance.Options.UseBackColor = true;
            this.uxRodzajEksportu.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxWszystko,
            this.uxTylkoUstawienia});
            this.uxRodzajEksportu.SelectedIndexChanged += new System.EventHandler(this.uxRodzajEksportu_SelectedIndexChanged);
            // 
            // uxWszystko
            // 
            resources.ApplyResources(this.uxWszystko, "uxWszystko");
            // 
            // uxTylkoUstawienia
            // 
            resources.ApplyResources(this.uxTylkoUstawienia, "uxTylkoUstawienia");
            // 
            // uxNiepodlaczone
            // 
            resources.ApplyResources(this.uxNiepodlaczone, "uxNiepodlaczone");
            this.uxNiepodlaczone.Name = "uxNiepodlaczone";
            this.uxNiepodlaczone.Properties.Caption = resources.GetString("uxNiepodlaczone.Properties.Caption");
            // 
            // uxUzytkownka
            // 
            resources.ApplyResources(this.uxUzytkownka, "uxUzytkownka");
            this.uxUzytkownka.Name = "uxUzytkownka";
            this.uxUzytkownka.Properties.Caption = resources.GetString("uxUzytkownka.Properties.Caption");
            // 
            // uxStandardowe
            // 
            resources.ApplyResources(this.uxStandardowe, "uxStandardowe");
            this.uxStandardowe.Name = "uxStandardowe";
            this.uxStandardowe.Properties.Caption = resources.GetString("uxStandardowe.Properties.Caption");
            // 
            // uxWykonaj
            // 
            resources.ApplyResources(this.uxWykonaj, "uxWykonaj");
            this.uxWykonaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykonaj.ImageOptions.Image")));
            this.uxWykonaj.Name = "uxWykonaj";
            this.uxWykonaj.Click += new System.EventHandler(this.uxWykonaj_Click);
            // 
            // uxAnuluj
            // 
            resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
            this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
            this.uxAnuluj.Name = "uxAnuluj";
            this.uxAnuluj.Click += new System.EventHandler(this.uxAnuluj_Click);
            // 
            // EksportImportView
            // 
            this.AcceptButton = this.uxWykonaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxAnuluj;
            this.Controls.Add(this.opCheckBox1);
            this.Controls.Add(this.uxRodzajEksportu);
            this.Controls.Add(this.uxNiepodlaczone);
            this.Controls.Add(this.uxAnuluj);
            this.Controls.Add(this.uxUzytkownka);
            this.Controls.Add(this.uxWykonaj);
            this.Controls.Add(this.uxStandardowe);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "EksportImportView";
            this.Controls.SetChildIndex(this.uxStandardowe, 0);
            this.Controls.SetChildIndex(this.uxWykonaj, 0);
            this.Controls.SetChildIndex(this.uxUzytkownka, 0);
            this.Controls.SetChildIndex(this.uxAnuluj, 0);
            this.Controls.SetChildIndex(this.uxNiepodlaczone, 0);
            this.Controls.SetChildIndex(this.uxRodzajEksportu, 0);
            this.Controls.SetChildIndex(this.opCheckBox1, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRodzajEksportu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone)).EndInit();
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
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxNiepodlaczone;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxRodzajEksportu;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxWszystko;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxTylkoUstawienia;
        private Optima.Common.View.WinForms.Controls.OpCheckBox opCheckBox1;
    }
}
