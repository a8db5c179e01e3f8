namespace Optima.Common.View.WinForms.Wydruki
{
    partial class EdycjaZestawuWydrukowView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaZestawuWydrukowView));
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxKopiaElektronicznaGdzie = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxKopiaElektronicznaGdzie_Baza = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKopiaElektronicznaGdzie_iBard24 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxPodpiszCyfrowo = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxKopiaElektroniczna = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUtworzono = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxModyfikacja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxAutor = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxModyfikacja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWersja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWersja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxStandardowy = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxOpisLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekAutoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOpis = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxWarunekAuto = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxWarunek = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxIdZestawuWydrukow = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxIdZrodla = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTabPage3 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxPodlaczenia = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxOczekiwanie3 = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxOczekiwanie2 = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxOczekiwanie3_Spin = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxOczekiwanie1 = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxZabezpiecz = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektronicznaGdzie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpiszCyfrowo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpiszCyfrowo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZestawuWydrukow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).BeginInit();
            this.uxTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie3_Spin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStandardRibbonPageGroup
            // 
            this.uxStandardRibbonPageGroup.Visible = false;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage3});
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxKopiaElektronicznaGdzie);
            this.uxTabPage1.Controls.Add(this.uxPodpiszCyfrowo);
            this.uxTabPage1.Controls.Add(this.uxKopiaElektroniczna);
            this.uxTabPage1.Controls.Add(this.uxUtworzono);
            this.uxTabPage1.Controls.Add(this.uxModyfikacja);
            this.uxTabPage1.Controls.Add(this.uxAutor);
            this.uxTabPage1.Controls.Add(this.uxModyfikacja_Label);
            this.uxTabPage1.Controls.Add(this.uxUtworzono_Label);
            this.uxTabPage1.Controls.Add(this.uxWersja);
            this.uxTabPage1.Controls.Add(this.uxWersja_Label);
            this.uxTabPage1.Controls.Add(this.uxAutor_Label);
            this.uxTabPage1.Controls.Add(this.uxStandardowy);
            this.uxTabPage1.Controls.Add(this.uxOpisLabel);
            this.uxTabPage1.Controls.Add(this.uxWarunekAutoLabel);
            this.uxTabPage1.Controls.Add(this.uxWarunekLabel);
            this.uxTabPage1.Controls.Add(this.uxOpis);
            this.uxTabPage1.Controls.Add(this.uxWarunekAuto);
            this.uxTabPage1.Controls.Add(this.uxWarunek);
            this.uxTabPage1.Controls.Add(this.opLabel2);
            this.uxTabPage1.Controls.Add(this.uxIdZestawuWydrukow);
            this.uxTabPage1.Controls.Add(this.uxIdZrodla);
            this.uxTabPage1.Controls.Add(this.opLabel1);
            this.uxTabPage1.Controls.Add(this.uxNazwa);
            this.uxTabPage1.Controls.Add(this.uxNazwa_Label);
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            this.uxTabPage1.Name = "uxTabPage1";
            // 
            // uxKopiaElektronicznaGdzie
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie, "uxKopiaElektronicznaGdzie");
            this.uxKopiaElektronicznaGdzie.Name = "uxKopiaElektronicznaGdzie";
            this.uxKopiaElektronicznaGdzie.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxKopiaElektronicznaGdzie.Properties.Appearance.Options.UseBackColor = true;
            this.uxKopiaElektronicznaGdzie.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxKopiaElektronicznaGdzie_Baza,
            this.uxKopiaElektronicznaGdzie_iBard24});
            this.uxKopiaElektroniczna.SetStateOnChecked(this.uxKopiaElektronicznaGdzie, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.Enabled);
            this.uxKopiaElektronicznaGdzie.SelectedIndexChanged += new System.EventHandler(this.uxKopiaElektronicznaGdzie_SelectedIndexChanged);
            // 
            // uxKopiaElektronicznaGdzie_Baza
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie_Baza, "uxKopiaElektronicznaGdzie_Baza");
            this.uxKopiaElektronicznaGdzie_Baza.Value = 0;
            // 
            // uxKopiaElektronicznaGdzie_iBard24
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie_iBard24, "uxKopiaElektronicznaGdzie_iBard24");
            this.uxKopiaElektronicznaGdzie_iBard24.Value = 1;
            // 
            // uxPodpiszCyfrowo
            // 
            resources.ApplyResources(this.uxPodpiszCyfrowo, "uxPodpiszCyfrowo");
            this.uxPodpiszCyfrowo.Name = "uxPodpiszCyfrowo";
            this.uxPodpiszCyfrowo.Properties.Caption = resources.GetString("uxPodpiszCyfrowo.Properties.Caption");
            // 
            // uxKopiaElektroniczna
            // 
            this.uxKopiaElektroniczna.AllowManageOtherControlsState = true;
            resources.ApplyResources(this.uxKopiaElektroniczna, "uxKopiaElektroniczna");
            this.uxKopiaElektroniczna.Name = "uxKopiaElektroniczna";
            this.uxKopiaElektroniczna.Properties.Caption = resources.GetString("uxKopiaElektroniczna.Properties.Caption");
            // 
            // uxUtworzono
            // 
            resources.ApplyResources(this.uxUtworzono, "uxUtworzono");
            this.uxUtworzono.MenuManager = this.uxRibbon;
            this.uxUtworzono.Name = "uxUtworzono";
            this.uxUtworzono.Properties.ReadOnly = true;
            // 
            // uxModyfikacja
            // 
            resources.ApplyResources(this.uxModyfikacja, "uxModyfikacja");
            this.uxModyfikacja.MenuManager = this.uxRibbon;
            this.uxModyfikacja.Name = "uxModyfikacja";
            this.uxModyfikacja.Properties.ReadOnly = true;
            // 
            // uxAutor
            // 
            resources.ApplyResources(this.uxAutor, "uxAutor");
            this.uxAutor.MenuManager = this.uxRibbon;
            this.uxAutor.Name = "uxAutor";
            // 
            // uxModyfikacja_Label
            // 
            resources.ApplyResources(this.uxModyfikacja_Label, "uxModyfikacja_Label");
            this.uxModyfikacja_Label.Name = "uxModyfikacja_Label";
            // 
            // uxUtworzono_Label
            // 
            resources.ApplyResources(this.uxUtworzono_Label, "uxUtworzono_Label");
            this.uxUtworzono_Label.Name = "uxUtworzono_Label";
            // 
            // uxWersja
            // 
            resources.ApplyResources(this.uxWersja, "uxWersja");
            this.uxWersja.MenuManager = this.uxRibbon;
            this.uxWersja.Name = "uxWersja";
            // 
            // uxWersja_Label
            // 
            resources.ApplyResources(this.uxWersja_Label, "uxWersja_Label");
            this.uxWersja_Label.Name = "uxWersja_Label";
            // 
            // uxAutor_Label
            // 
            resources.ApplyResources(this.uxAutor_Label, "uxAutor_Label");
            this.uxAutor_Label.Name = "uxAutor_Label";
            // 
            // uxStandardowy
            // 
            resources.ApplyResources(this.uxStandardowy, "uxStandardowy");
            this.uxStandardowy.Name = "uxStandardowy";
            this.uxStandardowy.Properties.Caption = resources.GetString("uxStandardowy.Properties.Caption");
            // 
            // uxOpisLabel
            // 
            resources.ApplyResources(this.uxOpisLabel, "uxOpisLabel");
            this.uxOpisLabel.Name = "uxOpisLabel";
            // 
            // uxWarunekAutoLabel
            // 
            resources.ApplyResources(this.uxWarunekAutoLabel, "uxWarunekAutoLabel");
            this.uxWarunekAutoLabel.Name = "uxWarunekAutoLabel";
            // 
            // uxWarunekLabel
            // 
            resources.ApplyResources(this.uxWarunekLabel, "uxWarunekLabel");
            this.uxWarunekLabel.Name = "uxWarunekLabel";
            // 
            // uxOpis
            // 
            resources.ApplyResources(this.uxOpis, "uxOpis");
            this.uxOpis.MenuManager = this.uxRibbon;
            this.uxOpis.Name = "uxOpis";
            // 
            // uxWarunekAuto
            // 
            resources.ApplyResources(this.uxWarunekAuto, "uxWarunekAuto");
            this.uxWarunekAuto.MenuManager = this.uxRibbon;
            this.uxWarunekAuto.Name = "uxWarunekAuto";
            this.uxWarunekAuto.Properties.ReadOnly = true;
            this.uxWarunekAuto.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxWarunek
            // 
            resources.ApplyResources(this.uxWarunek, "uxWarunek");
            this.uxWarunek.MenuManager = this.uxRibbon;
            this.uxWarunek.Name = "uxWarunek";
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxIdZestawuWydrukow
            // 
            resources.ApplyResources(this.uxIdZestawuWydrukow, "uxIdZestawuWydrukow");
            this.uxIdZestawuWydrukow.MenuManager = this.uxRibbon;
            this.uxIdZestawuWydrukow.Name = "uxIdZestawuWydrukow";
            this.uxIdZestawuWydrukow.Properties.ReadOnly = true;
            // 
            // uxIdZrodla
            // 
            resources.ApplyResources(this.uxIdZrodla, "uxIdZrodla");
            this.uxIdZrodla.MenuManager = this.uxRibbon;
            this.uxIdZrodla.Name = "uxIdZrodla";
            this.uxIdZrodla.Properties.ReadOnly = true;
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            this.uxNazwa.Properties.MaxLength = 50;
            // 
            // uxNazwa_Label
            // 
            this.uxNazwa_Label.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNazwa_Label.Appearance.Font")));
            this.uxNazwa_Label.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNazwa_Label, "uxNazwa_Label");
            this.uxNazwa_Label.Name = "uxNazwa_Label";
            // 
            // uxTabPage3
            // 
            this.uxTabPage3.Controls.Add(this.uxPodlaczenia);
            resources.ApplyResources(this.uxTabPage3, "uxTabPage3");
            this.uxTabPage3.Name = "uxTabPage3";
            // 
            // uxPodlaczenia
            // 
            resources.ApplyResources(this.uxPodlaczenia, "uxPodlaczenia");
            this.uxPodlaczenia.MenuManager = this.uxRibbon;
            this.uxPodlaczenia.Name = "uxPodlaczenia";
            this.uxPodlaczenia.Properties.ReadOnly = true;
            // 
            // uxOczekiwanie3
            // 
            resources.ApplyResources(this.uxOczekiwanie3, "uxOczekiwanie3");
            this.uxOczekiwanie3.MenuManager = this.uxRibbon;
            this.uxOczekiwanie3.Name = "uxOczekiwanie3";
            this.uxOczekiwanie3.Properties.Caption = resources.GetString("uxOczekiwanie3.Properties.Caption");
            // 
            // uxOczekiwanie2
            // 
            resources.ApplyResources(this.uxOczekiwanie2, "uxOczekiwanie2");
            this.uxOczekiwanie2.MenuManager = this.uxRibbon;
            this.uxOczekiwanie2.Name = "uxOczekiwanie2";
            this.uxOczekiwanie2.Properties.Caption = resources.GetString("uxOczekiwanie2.Properties.Caption");
            // 
            // uxOczekiwanie3_Spin
            // 
            resources.ApplyResources(this.uxOczekiwanie3_Spin, "uxOczekiwanie3_Spin");
            this.uxOczekiwanie3_Spin.MenuManager = this.uxRibbon;
            this.uxOczekiwanie3_Spin.Name = "uxOczekiwanie3_Spin";
            this.uxOczekiwanie3_Spin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxOczekiwanie3_Spin.Properties.IsFloatValue = false;
            this.uxOczekiwanie3_Spin.Properties.Mask.EditMask = resources.GetString("uxOczekiwanie3_Spin.Properties.Mask.EditMask");
            // 
            // uxOczekiwanie1
            // 
            resources.ApplyResources(this.uxOczekiwanie1, "uxOczekiwanie1");
            this.uxOczekiwanie1.MenuManager = this.uxRibbon;
            this.uxOczekiwanie1.Name = "uxOczekiwanie1";
            this.uxOczekiwanie1.Properties.Caption = resources.GetString("uxOczekiwanie1.Properties.Caption");
            // 
            // uxZabezpiecz
            // 
            resources.ApplyResources(this.uxZabezpiecz, "uxZabezpiecz");
            this.uxZabezpiecz.Image = "Passwd32";
            this.uxZabezpiecz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZabezpiecz.ImageOptions.Image")));
            this.uxZabezpiecz.Name = "uxZabezpiecz";
            this.uxZabezpiecz.Click += new System.EventHandler(this.uxZabezpiecz_Click);
            // 
            // EdycjaZestawuWydrukowView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxZabezpiecz);
            this.Controls.Add(this.uxTabControl);
            this.Name = "EdycjaZestawuWydrukowView";
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.None;
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxZabezpiecz, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektronicznaGdzie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpiszCyfrowo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpiszCyfrowo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZestawuWydrukow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).EndInit();
            this.uxTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie3_Spin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Optima.Common.View.WinForms.Controls.OpTabControl uxTabControl;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage1;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage3;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwa;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNazwa_Label;
        private Optima.Common.View.WinForms.Controls.OpRadioButton uxOczekiwanie3;
        private Optima.Common.View.WinForms.Controls.OpRadioButton uxOczekiwanie2;
        private Optima.Common.View.WinForms.Controls.OpSpin uxOczekiwanie3_Spin;
        private Optima.Common.View.WinForms.Controls.OpRadioButton uxOczekiwanie1;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxOpis;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxWarunekAuto;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxWarunek;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxIdZestawuWydrukow;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxIdZrodla;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxOpisLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekAutoLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekLabel;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxStandardowy;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUtworzono;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxModyfikacja;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxAutor;
        private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikacja_Label;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUtworzono_Label;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWersja;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWersja_Label;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAutor_Label;
        private Optima.Common.View.WinForms.Controls.OpButton uxZabezpiecz;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxPodlaczenia;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxKopiaElektroniczna;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxPodpiszCyfrowo;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxKopiaElektronicznaGdzie;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKopiaElektronicznaGdzie_Baza;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKopiaElektronicznaGdzie_iBard24;
    }
}
