namespace Optima.Common.View.WinForms
{
	partial class BazEdycjaView
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(BazEdycjaView));
			this.uxCurrentTab = new Optima.Common.View.WinForms.Controls.OpPanel();
			this.uxBaz_Nazwa_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxBaz_Nazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxBaz_Opis_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxBaz_Opis = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxSNazwaSerwera_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSNazwaSerwera = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxSNazwaBazy_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSNazwaBazy = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxLoginZintegrowany = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxBaz_Nieaktywna = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).BeginInit();
			this.uxCurrentTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nazwa.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Opis.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaSerwera.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaBazy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginZintegrowany)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginZintegrowany.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nieaktywna)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nieaktywna.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			// 
			// uxCancelButton
			// 
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			// 
			// uxRibbonToolsPage
			// 
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBaz_Nazwa, resources.GetString("uxBaz_Nazwa.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBaz_Opis, resources.GetString("uxBaz_Opis.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSNazwaSerwera, resources.GetString("uxSNazwaSerwera.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSNazwaBazy, resources.GetString("uxSNazwaBazy.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxLoginZintegrowany, resources.GetString("uxLoginZintegrowany.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBaz_Nieaktywna, resources.GetString("uxBaz_Nieaktywna.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxCurrentTab
			// 
			this.uxCurrentTab.Controls.Add(this.uxBaz_Nazwa_Prompt);
			this.uxCurrentTab.Controls.Add(this.uxBaz_Nazwa);
			this.uxCurrentTab.Controls.Add(this.uxBaz_Opis_Prompt);
			this.uxCurrentTab.Controls.Add(this.uxBaz_Opis);
			this.uxCurrentTab.Controls.Add(this.uxSNazwaSerwera_Prompt);
			this.uxCurrentTab.Controls.Add(this.uxSNazwaSerwera);
			this.uxCurrentTab.Controls.Add(this.uxSNazwaBazy_Prompt);
			this.uxCurrentTab.Controls.Add(this.uxSNazwaBazy);
			this.uxCurrentTab.Controls.Add(this.uxLoginZintegrowany);
			this.uxCurrentTab.Controls.Add(this.uxBaz_Nieaktywna);
			resources.ApplyResources(this.uxCurrentTab, "uxCurrentTab");
			this.uxCurrentTab.Name = "uxCurrentTab";
			// 
			// uxBaz_Nazwa_Prompt
			// 
			resources.ApplyResources(this.uxBaz_Nazwa_Prompt, "uxBaz_Nazwa_Prompt");
			this.uxBaz_Nazwa_Prompt.Name = "uxBaz_Nazwa_Prompt";
			// 
			// uxBaz_Nazwa
			// 
			resources.ApplyResources(this.uxBaz_Nazwa, "uxBaz_Nazwa");
			this.uxBaz_Nazwa.Name = "uxBaz_Nazwa";
			this.uxBaz_Nazwa.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.uxBaz_Nazwa.Properties.MaxLength = 30;
			this.uxBaz_Nazwa.Properties.ReadOnly = true;
			this.uxValidationProvider.SetRequired(this.uxBaz_Nazwa, true);
			// 
			// uxBaz_Opis_Prompt
			// 
			resources.ApplyResources(this.uxBaz_Opis_Prompt, "uxBaz_Opis_Prompt");
			this.uxBaz_Opis_Prompt.Name = "uxBaz_Opis_Prompt";
			// 
			// uxBaz_Opis
			// 
			resources.ApplyResources(this.uxBaz_Opis, "uxBaz_Opis");
			this.uxBaz_Opis.Name = "uxBaz_Opis";
			this.uxBaz_Opis.Properties.MaxLength = 254;
			this.uxBaz_Opis.Properties.ReadOnly = true;
			// 
			// uxSNazwaSerwera_Prompt
			// 
			resources.ApplyResources(this.uxSNazwaSerwera_Prompt, "uxSNazwaSerwera_Prompt");
			this.uxSNazwaSerwera_Prompt.Name = "uxSNazwaSerwera_Prompt";
			// 
			// uxSNazwaSerwera
			// 
			resources.ApplyResources(this.uxSNazwaSerwera, "uxSNazwaSerwera");
			this.uxSNazwaSerwera.Name = "uxSNazwaSerwera";
			this.uxSNazwaSerwera.Properties.MaxLength = 50;
			this.uxSNazwaSerwera.Properties.ReadOnly = true;
			this.uxValidationProvider.SetRequired(this.uxSNazwaSerwera, true);
			// 
			// uxSNazwaBazy_Prompt
			// 
			resources.ApplyResources(this.uxSNazwaBazy_Prompt, "uxSNazwaBazy_Prompt");
			this.uxSNazwaBazy_Prompt.Name = "uxSNazwaBazy_Prompt";
			// 
			// uxSNazwaBazy
			// 
			resources.ApplyResources(this.uxSNazwaBazy, "uxSNazwaBazy");
			this.uxSNazwaBazy.Name = "uxSNazwaBazy";
			this.uxSNazwaBazy.Properties.MaxLength = 50;
			this.uxSNazwaBazy.Properties.ReadOnly = true;
			this.uxValidationProvider.SetRequired(this.uxSNazwaBazy, true);
			// 
			// uxLoginZintegrowany
			// 
			resources.ApplyResources(this.uxLoginZintegrowany, "uxLoginZintegrowany");
			this.uxLoginZintegrowany.Name = "uxLoginZintegrowany";
			this.uxLoginZintegrowany.Properties.AutoWidth = true;
			this.uxLoginZintegrowany.Properties.Caption = resources.GetString("uxLoginZintegrowany.Properties.Caption");
			this.uxLoginZintegrowany.Properties.ReadOnly = true;
			// 
			// uxBaz_Nieaktywna
			// 
			resources.ApplyResources(this.uxBaz_Nieaktywna, "uxBaz_Nieaktywna");
			this.uxBaz_Nieaktywna.Name = "uxBaz_Nieaktywna";
			this.uxBaz_Nieaktywna.Properties.AutoWidth = true;
			this.uxBaz_Nieaktywna.Properties.Caption = resources.GetString("uxBaz_Nieaktywna.Properties.Caption");
			this.uxBaz_Nieaktywna.Properties.ReadOnly = true;
			// 
			// BazEdycjaView
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxCurrentTab);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("BazEdycjaView.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "BazEdycjaView";
			this.SupportAnalyses = false;
			this.SupportPrinting = PrintingModes.None;
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxCurrentTab, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).EndInit();
			this.uxCurrentTab.ResumeLayout(false);
			this.uxCurrentTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nazwa.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Opis.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaSerwera.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaBazy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginZintegrowany.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginZintegrowany)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nieaktywna.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBaz_Nieaktywna)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Optima.Common.View.WinForms.Controls.OpPanel uxCurrentTab;
		private Optima.Common.View.WinForms.Controls.OpLabel uxBaz_Nazwa_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxBaz_Nazwa;
		private Optima.Common.View.WinForms.Controls.OpLabel uxBaz_Opis_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxBaz_Opis;
		private Optima.Common.View.WinForms.Controls.OpLabel uxSNazwaSerwera_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxSNazwaSerwera;
		private Optima.Common.View.WinForms.Controls.OpLabel uxSNazwaBazy_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxSNazwaBazy;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxLoginZintegrowany;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxBaz_Nieaktywna;
	}
}
