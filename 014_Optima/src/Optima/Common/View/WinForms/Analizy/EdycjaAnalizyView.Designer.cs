using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Analizy
{
	partial class EdycjaAnalizyView
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaAnalizyView));
            this.uxZapisz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAnuluj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxAutor = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxOpis_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOpis = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxModyfikacja = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxModyfikacja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWersja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWersja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxBlokady_Grupa = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxEdytujBlokade = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDodajBlokade = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsunBlokade = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxBlokady = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxBlokady_View = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxBlokady_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxBlokady_ComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.uxOczekiwanie_Grupa = new Optima.Common.View.WinForms.Controls.OpNewRadioGroup();
            this.uxTimeOut_Okreslony = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxTimeOut_Nieokreslony = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxTimeOut = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxTimeOut_Konfiguracja = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxTypObslugiZaznaczen_Grupa = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxZaznaczeniaGroup = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItem3 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem4 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem5 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxDefinicjaPrezentacjiWizard_Label3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDefinicjaPrezentacjiWizard_Label2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDefinicjaPrezentacjiWizard = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxDefinicjaPrezentacjiWizard_Label1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDefinicjaPrezentacji_Label2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDefinicjaPrezentacji_Label1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDefinicjaPrezentacji = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxZapytanie_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZapytanie = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxStandardowa = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxPrezentacja_Grupa = new Optima.Common.View.WinForms.Controls.OpNewRadioGroup();
            this.uxPrezentacjaWykres = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxPrezentacjaTabela = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxTyp_Grupa = new Optima.Common.View.WinForms.Controls.OpNewRadioGroup();
            this.uxTypSql = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxTypProcedura = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTabPage3 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxNazwaPliku = new Optima.Common.View.WinForms.Controls.OpButtonEdit();
            this.uxFormat_Grupa = new Optima.Common.View.WinForms.Controls.OpNewRadioGroup();
            this.uxFormatXML = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxFormatComa = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxFormat_Szablon = new Optima.Common.View.WinForms.Controls.OpButtonEdit();
            this.uxSzablon_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxFormatWMF = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxFormatExcel = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxDopisuj = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxEmail_CheckBox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxProgram = new Optima.Common.View.WinForms.Controls.OpButtonEdit();
            this.uxProgram_CheckBox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxKatalog_CheckBox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxEmail = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxKatalog = new Optima.Common.View.WinForms.Controls.OpButtonEdit();
            this.uxWyniki_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodglad = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxNazwaPliku_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxWarunekAutoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekAuto = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxWarunek = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxTest = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZabezpiecz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWizardWykresu = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxIdZrodla = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxIdWykresu = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_Grupa)).BeginInit();
            this.uxBlokady_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_ComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie_Grupa)).BeginInit();
            this.uxOczekiwanie_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Okreslony.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Nieokreslony.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Konfiguracja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypObslugiZaznaczen_Grupa)).BeginInit();
            this.uxTypObslugiZaznaczen_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZaznaczeniaGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicjaPrezentacjiWizard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicjaPrezentacji.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapytanie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacja_Grupa)).BeginInit();
            this.uxPrezentacja_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacjaWykres.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacjaTabela.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTyp_Grupa)).BeginInit();
            this.uxTyp_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypSql.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypProcedura.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).BeginInit();
            this.uxTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaPliku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormat_Grupa)).BeginInit();
            this.uxFormat_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatXML.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatComa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormat_Szablon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatWMF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatExcel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDopisuj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDopisuj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail_CheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail_CheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram_CheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram_CheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog_CheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog_CheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).BeginInit();
            this.opTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdWykresu.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZapisz, resources.GetString("uxZapisz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAnuluj, resources.GetString("uxAnuluj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAutor, resources.GetString("uxAutor.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpis, resources.GetString("uxOpis.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWersja, resources.GetString("uxWersja.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytujBlokade, resources.GetString("uxEdytujBlokade.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodajBlokade, resources.GetString("uxDodajBlokade.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsunBlokade, resources.GetString("uxUsunBlokade.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxBlokady, resources.GetString("uxBlokady.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTimeOut, resources.GetString("uxTimeOut.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDefinicjaPrezentacjiWizard, resources.GetString("uxDefinicjaPrezentacjiWizard.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDefinicjaPrezentacji, resources.GetString("uxDefinicjaPrezentacji.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZapytanie, resources.GetString("uxZapytanie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrezentacjaWykres, resources.GetString("uxPrezentacjaWykres.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrezentacjaTabela, resources.GetString("uxPrezentacjaTabela.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTypSql, resources.GetString("uxTypSql.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTypProcedura, resources.GetString("uxTypProcedura.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwa, resources.GetString("uxNazwa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwaPliku, resources.GetString("uxNazwaPliku.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFormat_Grupa, resources.GetString("uxFormat_Grupa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFormat_Szablon, resources.GetString("uxFormat_Szablon.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDopisuj, resources.GetString("uxDopisuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEmail_CheckBox, resources.GetString("uxEmail_CheckBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxProgram, resources.GetString("uxProgram.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxProgram_CheckBox, resources.GetString("uxProgram_CheckBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKatalog_CheckBox, resources.GetString("uxKatalog_CheckBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEmail, resources.GetString("uxEmail.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKatalog, resources.GetString("uxKatalog.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekAuto, resources.GetString("uxWarunekAuto.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunek, resources.GetString("uxWarunek.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTest, resources.GetString("uxTest.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZabezpiecz, resources.GetString("uxZabezpiecz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWizardWykresu, resources.GetString("uxWizardWykresu.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxZapisz
            // 
            resources.ApplyResources(this.uxZapisz, "uxZapisz");

            this.uxZapisz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZapisz.ImageOptions.Image")));
            this.uxZapisz.Name = "uxZapisz";
            this.uxZapisz.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // uxAnuluj
            // 
            resources.ApplyResources(this.uxAnuluj, "uxAnuluj");

            this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
            this.uxAnuluj.Name = "uxAnuluj";
            this.uxAnuluj.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage2;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2,
            this.uxTabPage3,
            this.opTabPage1});
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxAutor);
            this.uxTabPage2.Controls.Add(this.uxOpis_Label);
            this.uxTabPage2.Controls.Add(this.uxOpis);
            this.uxTabPage2.Controls.Add(this.uxModyfikacja);
            this.uxTabPage2.Controls.Add(this.uxModyfikacja_Label);
            this.uxTabPage2.Controls.Add(this.uxUtworzono);
            this.uxTabPage2.Controls.Add(this.uxUtworzono_Label);
            this.uxTabPage2.Controls.Add(this.uxWersja);
            this.uxTabPage2.Controls.Add(this.uxWersja_Label);
            this.uxTabPage2.Controls.Add(this.uxAutor_Label);
            this.uxTabPage2.Controls.Add(this.uxBlokady_Grupa);
            this.uxTabPage2.Controls.Add(this.uxOczekiwanie_Grupa);
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            this.uxTabPage2.Name = "uxTabPage2";
            this.uxTabPage2.TabContextId = 2;
            // 
            // uxAutor
            // 
            resources.ApplyResources(this.uxAutor, "uxAutor");
            this.uxAutor.MenuManager = this.uxRibbon;
            this.uxAutor.Name = "uxAutor";
            // 
            // uxOpis_Label
            // 
            resources.ApplyResources(this.uxOpis_Label, "uxOpis_Label");
            this.uxOpis_Label.Name = "uxOpis_Label";
            // 
            // uxOpis
            // 
            resources.ApplyResources(this.uxOpis, "uxOpis");
            this.uxOpis.MenuManager = this.uxRibbon;
            this.uxOpis.Name = "uxOpis";
            // 
            // uxModyfikacja
            // 
            resources.ApplyResources(this.uxModyfikacja, "uxModyfikacja");
            this.uxModyfikacja.Name = "uxModyfikacja";
            // 
            // uxModyfikacja_Label
            // 
            resources.ApplyResources(this.uxModyfikacja_Label, "uxModyfikacja_Label");
            this.uxModyfikacja_Label.Name = "uxModyfikacja_Label";
            // 
            // uxUtworzono
            // 
            resources.ApplyResources(this.uxUtworzono, "uxUtworzono");
            this.uxUtworzono.Name = "uxUtworzono";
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
            // uxBlokady_Grupa
            // 
            resources.ApplyResources(this.uxBlokady_Grupa, "uxBlokady_Grupa");
            this.uxBlokady_Grupa.Controls.Add(this.uxEdytujBlokade);
            this.uxBlokady_Grupa.Controls.Add(this.uxDodajBlokade);
            this.uxBlokady_Grupa.Controls.Add(this.uxUsunBlokade);
            this.uxBlokady_Grupa.Controls.Add(this.uxBlokady);
            this.uxBlokady_Grupa.Name = "uxBlokady_Grupa";
            // 
            // uxEdytujBlokade
            // 
            resources.ApplyResources(this.uxEdytujBlokade, "uxEdytujBlokade");

            this.uxEdytujBlokade.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdytujBlokade.ImageOptions.Image")));
            this.uxEdytujBlokade.Name = "uxEdytujBlokade";
            this.uxEdytujBlokade.Click += new System.EventHandler(this.OnShowEditorClick);
            // 
            // uxDodajBlokade
            // 
            resources.ApplyResources(this.uxDodajBlokade, "uxDodajBlokade");

            this.uxDodajBlokade.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodajBlokade.ImageOptions.Image")));
            this.uxDodajBlokade.Name = "uxDodajBlokade";
            this.uxDodajBlokade.Click += new System.EventHandler(this.OnAddRowClick);
            // 
            // uxUsunBlokade
            // 
            resources.ApplyResources(this.uxUsunBlokade, "uxUsunBlokade");

            this.uxUsunBlokade.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsunBlokade.ImageOptions.Image")));
            this.uxUsunBlokade.Name = "uxUsunBlokade";
            this.uxUsunBlokade.Click += new System.EventHandler(this.OnDeleteRowClick);
            // 
            // uxBlokady
            // 
            resources.ApplyResources(this.uxBlokady, "uxBlokady");
            this.uxBlokady.ContainerControl = this;
            this.uxBlokady.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("uxBlokady.EmbeddedNavigator.Margin")));
            this.uxBlokady.MainView = this.uxBlokady_View;
            this.uxBlokady.MenuManager = this.uxRibbon;
            this.uxBlokady.Name = "uxBlokady";
            this.uxBlokady.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxBlokady_ComboBox});
            this.uxBlokady.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxBlokady_View});
            // 
            // uxBlokady_View
            // 
            this.uxBlokady_View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxBlokady_Nazwa});
            this.uxBlokady_View.CustomizationFormBounds = new System.Drawing.Rectangle(667, 338, 208, 170);
            this.uxBlokady_View.GridControl = this.uxBlokady;
            this.uxBlokady_View.Name = "uxBlokady_View";
            this.uxBlokady_View.OptionsBehavior.AllowAddSerial = false;
            this.uxBlokady_View.OptionsBehavior.AllowGroupSummaries = false;
            this.uxBlokady_View.OptionsBehavior.AllowIncrementalSearch = false;
            this.uxBlokady_View.OptionsBehavior.AllowSummaries = false;
            this.uxBlokady_View.OptionsMenu.EnableColumnMenu = false;
            this.uxBlokady_View.OptionsMenu.EnableFooterMenu = false;
            this.uxBlokady_View.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxBlokady_View.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.uxBlokady_View.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxBlokady_View.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.uxBlokady_View.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanged);
            // 
            // uxBlokady_Nazwa
            // 
            resources.ApplyResources(this.uxBlokady_Nazwa, "uxBlokady_Nazwa");
            this.uxBlokady_Nazwa.ColumnEdit = this.uxBlokady_ComboBox;
            this.uxBlokady_Nazwa.FieldName = "Nazwa";
            this.uxBlokady_Nazwa.MinWidth = 10;
            this.uxBlokady_Nazwa.Name = "uxBlokady_Nazwa";
            this.uxBlokady_Nazwa.OptionsColumn.AllowEdit = true;
            this.uxBlokady_Nazwa.OptionsColumn.AllowShowHide = false;
            // 
            // uxBlokady_ComboBox
            // 
            resources.ApplyResources(this.uxBlokady_ComboBox, "uxBlokady_ComboBox");
            this.uxBlokady_ComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxBlokady_ComboBox.Buttons"))))});
            this.uxBlokady_ComboBox.Name = "uxBlokady_ComboBox";
            this.uxBlokady_ComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.uxBlokady_ComboBox.ValidateOnEnterKey = true;
            // 
            // uxOczekiwanie_Grupa
            // 
            this.uxOczekiwanie_Grupa.CollapsingEnabled = false;
            this.uxOczekiwanie_Grupa.Controls.Add(this.uxTimeOut_Okreslony);
            this.uxOczekiwanie_Grupa.Controls.Add(this.uxTimeOut_Nieokreslony);
            this.uxOczekiwanie_Grupa.Controls.Add(this.uxTimeOut);
            this.uxOczekiwanie_Grupa.Controls.Add(this.uxTimeOut_Konfiguracja);
            resources.ApplyResources(this.uxOczekiwanie_Grupa, "uxOczekiwanie_Grupa");
            this.uxOczekiwanie_Grupa.Name = "uxOczekiwanie_Grupa";
            this.uxOczekiwanie_Grupa.SelectedIndex = 2;
            this.uxOczekiwanie_Grupa.SelectedItem = this.uxTimeOut_Konfiguracja;
            this.uxOczekiwanie_Grupa.SelectedValue = true;
            // 
            // uxTimeOut_Okreslony
            // 
            resources.ApplyResources(this.uxTimeOut_Okreslony, "uxTimeOut_Okreslony");
            this.uxTimeOut_Okreslony.MenuManager = this.uxRibbon;
            this.uxTimeOut_Okreslony.Name = "uxTimeOut_Okreslony";
            this.uxTimeOut_Okreslony.Properties.Caption = resources.GetString("uxTimeOut_Okreslony.Properties.Caption");
            this.uxTimeOut_Okreslony.Properties.RadioGroupIndex = 3;
            this.uxTimeOut_Okreslony.TabStop = false;
            this.uxTimeOut_Okreslony.CheckedChanged += new System.EventHandler(this.OnFileNameOptionOneChecked);
            // 
            // uxTimeOut_Nieokreslony
            // 
            resources.ApplyResources(this.uxTimeOut_Nieokreslony, "uxTimeOut_Nieokreslony");
            this.uxTimeOut_Nieokreslony.MenuManager = this.uxRibbon;
            this.uxTimeOut_Nieokreslony.Name = "uxTimeOut_Nieokreslony";
            this.uxTimeOut_Nieokreslony.Properties.Caption = resources.GetString("uxTimeOut_Nieokreslony.Properties.Caption");
            this.uxTimeOut_Nieokreslony.Properties.RadioGroupIndex = 3;
            this.uxTimeOut_Nieokreslony.TabStop = false;
            // 
            // uxTimeOut
            // 
            resources.ApplyResources(this.uxTimeOut, "uxTimeOut");
            this.uxTimeOut.MenuManager = this.uxRibbon;
            this.uxTimeOut.Name = "uxTimeOut";
            this.uxTimeOut.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxTimeOut.Properties.IsFloatValue = false;
            this.uxTimeOut.Properties.Mask.EditMask = resources.GetString("uxTimeOut.Properties.Mask.EditMask");
            // 
            // uxTimeOut_Konfiguracja
            // 
            resources.ApplyResources(this.uxTimeOut_Konfiguracja, "uxTimeOut_Konfiguracja");
            this.uxTimeOut_Konfiguracja.MenuManager = this.uxRibbon;
            this.uxTimeOut_Konfiguracja.Name = "uxTimeOut_Konfiguracja";
            this.uxTimeOut_Konfiguracja.Properties.Caption = resources.GetString("uxTimeOut_Konfiguracja.Properties.Caption");
            this.uxTimeOut_Konfiguracja.Properties.RadioGroupIndex = 3;
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxTypObslugiZaznaczen_Grupa);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacjiWizard_Label3);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacjiWizard_Label2);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacjiWizard);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacjiWizard_Label1);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacji_Label2);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacji_Label1);
            this.uxTabPage1.Controls.Add(this.uxDefinicjaPrezentacji);
            this.uxTabPage1.Controls.Add(this.uxZapytanie_Label);
            this.uxTabPage1.Controls.Add(this.uxZapytanie);
            this.uxTabPage1.Controls.Add(this.uxStandardowa);
            this.uxTabPage1.Controls.Add(this.uxPrezentacja_Grupa);
            this.uxTabPage1.Controls.Add(this.uxTyp_Grupa);
            this.uxTabPage1.Controls.Add(this.uxNazwa);
            this.uxTabPage1.Controls.Add(this.uxNazwa_Label);
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            this.uxTabPage1.Name = "uxTabPage1";
            // 
            // uxTypObslugiZaznaczen_Grupa
            // 
            resources.ApplyResources(this.uxTypObslugiZaznaczen_Grupa, "uxTypObslugiZaznaczen_Grupa");
            this.uxTypObslugiZaznaczen_Grupa.CollapsingEnabled = false;
            this.uxTypObslugiZaznaczen_Grupa.Controls.Add(this.uxZaznaczeniaGroup);
            this.uxTypObslugiZaznaczen_Grupa.Name = "uxTypObslugiZaznaczen_Grupa";
            // 
            // uxZaznaczeniaGroup
            // 
            resources.ApplyResources(this.uxZaznaczeniaGroup, "uxZaznaczeniaGroup");
            this.uxZaznaczeniaGroup.Name = "uxZaznaczeniaGroup";
            this.uxZaznaczeniaGroup.Properties.Appearance.Options.UseBackColor = true;
            this.uxZaznaczeniaGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem3,
            this.opRadioGroupItem4,
            this.opRadioGroupItem5});
            this.uxZaznaczeniaGroup.SelectedIndexChanged += new System.EventHandler(this.OnSelectionModeChanged);
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            this.opRadioGroupItem3.Value = 0;
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            this.opRadioGroupItem4.Value = 1;
            // 
            // opRadioGroupItem5
            // 
            resources.ApplyResources(this.opRadioGroupItem5, "opRadioGroupItem5");
            this.opRadioGroupItem5.Value = 2;
            // 
            // uxDefinicjaPrezentacjiWizard_Label3
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacjiWizard_Label3, "uxDefinicjaPrezentacjiWizard_Label3");
            this.uxDefinicjaPrezentacjiWizard_Label3.Name = "uxDefinicjaPrezentacjiWizard_Label3";
            // 
            // uxDefinicjaPrezentacjiWizard_Label2
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacjiWizard_Label2, "uxDefinicjaPrezentacjiWizard_Label2");
            this.uxDefinicjaPrezentacjiWizard_Label2.Name = "uxDefinicjaPrezentacjiWizard_Label2";
            // 
            // uxDefinicjaPrezentacjiWizard
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacjiWizard, "uxDefinicjaPrezentacjiWizard");
            this.uxDefinicjaPrezentacjiWizard.MenuManager = this.uxRibbon;
            this.uxDefinicjaPrezentacjiWizard.Name = "uxDefinicjaPrezentacjiWizard";
            // 
            // uxDefinicjaPrezentacjiWizard_Label1
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacjiWizard_Label1, "uxDefinicjaPrezentacjiWizard_Label1");
            this.uxDefinicjaPrezentacjiWizard_Label1.Name = "uxDefinicjaPrezentacjiWizard_Label1";
            // 
            // uxDefinicjaPrezentacji_Label2
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacji_Label2, "uxDefinicjaPrezentacji_Label2");
            this.uxDefinicjaPrezentacji_Label2.Name = "uxDefinicjaPrezentacji_Label2";
            // 
            // uxDefinicjaPrezentacji_Label1
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacji_Label1, "uxDefinicjaPrezentacji_Label1");
            this.uxDefinicjaPrezentacji_Label1.Name = "uxDefinicjaPrezentacji_Label1";
            // 
            // uxDefinicjaPrezentacji
            // 
            resources.ApplyResources(this.uxDefinicjaPrezentacji, "uxDefinicjaPrezentacji");
            this.uxDefinicjaPrezentacji.MenuManager = this.uxRibbon;
            this.uxDefinicjaPrezentacji.Name = "uxDefinicjaPrezentacji";
            // 
            // uxZapytanie_Label
            // 
            this.uxZapytanie_Label.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxZapytanie_Label.Appearance.Font")));
            this.uxZapytanie_Label.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxZapytanie_Label, "uxZapytanie_Label");
            this.uxZapytanie_Label.Name = "uxZapytanie_Label";
            // 
            // uxZapytanie
            // 
            resources.ApplyResources(this.uxZapytanie, "uxZapytanie");
            this.uxZapytanie.MenuManager = this.uxRibbon;
            this.uxZapytanie.Name = "uxZapytanie";
            this.uxValidationProvider.SetRequired(this.uxZapytanie, true);
            // 
            // uxStandardowa
            // 
            resources.ApplyResources(this.uxStandardowa, "uxStandardowa");
            this.uxStandardowa.Name = "uxStandardowa";
            this.uxStandardowa.Properties.Caption = resources.GetString("uxStandardowa.Properties.Caption");
            // 
            // uxPrezentacja_Grupa
            // 
            resources.ApplyResources(this.uxPrezentacja_Grupa, "uxPrezentacja_Grupa");
            this.uxPrezentacja_Grupa.CollapsingEnabled = false;
            this.uxPrezentacja_Grupa.Controls.Add(this.uxPrezentacjaWykres);
            this.uxPrezentacja_Grupa.Controls.Add(this.uxPrezentacjaTabela);
            this.uxPrezentacja_Grupa.Name = "uxPrezentacja_Grupa";
            this.uxPrezentacja_Grupa.SelectedIndex = 0;
            this.uxPrezentacja_Grupa.SelectedItem = this.uxPrezentacjaWykres;
            this.uxPrezentacja_Grupa.SelectedValue = true;
            // 
            // uxPrezentacjaWykres
            // 
            resources.ApplyResources(this.uxPrezentacjaWykres, "uxPrezentacjaWykres");
            this.uxPrezentacjaWykres.MenuManager = this.uxRibbon;
            this.uxPrezentacjaWykres.Name = "uxPrezentacjaWykres";
            this.uxPrezentacjaWykres.Properties.Caption = resources.GetString("uxPrezentacjaWykres.Properties.Caption");
            this.uxPrezentacjaWykres.Properties.RadioGroupIndex = 2;
            // 
            // uxPrezentacjaTabela
            // 
            resources.ApplyResources(this.uxPrezentacjaTabela, "uxPrezentacjaTabela");
            this.uxPrezentacjaTabela.MenuManager = this.uxRibbon;
            this.uxPrezentacjaTabela.Name = "uxPrezentacjaTabela";
            this.uxPrezentacjaTabela.Properties.Caption = resources.GetString("uxPrezentacjaTabela.Properties.Caption");
            this.uxPrezentacjaTabela.Properties.RadioGroupIndex = 2;
            this.uxPrezentacjaTabela.TabStop = false;
            // 
            // uxTyp_Grupa
            // 
            this.uxTyp_Grupa.CollapsingEnabled = false;
            this.uxTyp_Grupa.Controls.Add(this.uxTypSql);
            this.uxTyp_Grupa.Controls.Add(this.uxTypProcedura);
            resources.ApplyResources(this.uxTyp_Grupa, "uxTyp_Grupa");
            this.uxTyp_Grupa.Name = "uxTyp_Grupa";
            this.uxTyp_Grupa.SelectedIndex = 0;
            this.uxTyp_Grupa.SelectedItem = this.uxTypSql;
            this.uxTyp_Grupa.SelectedValue = true;
            // 
            // uxTypSql
            // 
            resources.ApplyResources(this.uxTypSql, "uxTypSql");
            this.uxTypSql.MenuManager = this.uxRibbon;
            this.uxTypSql.Name = "uxTypSql";
            this.uxTypSql.Properties.Caption = resources.GetString("uxTypSql.Properties.Caption");
            this.uxTypSql.Properties.RadioGroupIndex = 1;
            // 
            // uxTypProcedura
            // 
            resources.ApplyResources(this.uxTypProcedura, "uxTypProcedura");
            this.uxTypProcedura.MenuManager = this.uxRibbon;
            this.uxTypProcedura.Name = "uxTypProcedura";
            this.uxTypProcedura.Properties.Caption = resources.GetString("uxTypProcedura.Properties.Caption");
            this.uxTypProcedura.Properties.RadioGroupIndex = 1;
            this.uxTypProcedura.TabStop = false;
            this.uxTypProcedura.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            this.uxNazwa.Properties.MaxLength = 50;
            this.uxValidationProvider.SetRequired(this.uxNazwa, true);
            this.uxNazwa.EditValueChanged += new System.EventHandler(this.UpdateFileNameWithExtensions);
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
            this.uxTabPage3.Controls.Add(this.uxNazwaPliku);
            this.uxTabPage3.Controls.Add(this.uxFormat_Grupa);
            this.uxTabPage3.Controls.Add(this.uxDopisuj);
            this.uxTabPage3.Controls.Add(this.uxEmail_CheckBox);
            this.uxTabPage3.Controls.Add(this.uxProgram);
            this.uxTabPage3.Controls.Add(this.uxProgram_CheckBox);
            this.uxTabPage3.Controls.Add(this.uxKatalog_CheckBox);
            this.uxTabPage3.Controls.Add(this.uxEmail);
            this.uxTabPage3.Controls.Add(this.uxKatalog);
            this.uxTabPage3.Controls.Add(this.uxWyniki_Label);
            this.uxTabPage3.Controls.Add(this.uxPodglad);
            this.uxTabPage3.Controls.Add(this.uxNazwaPliku_Label);
            resources.ApplyResources(this.uxTabPage3, "uxTabPage3");
            this.uxTabPage3.Name = "uxTabPage3";
            this.uxTabPage3.TabContextId = 3;
            // 
            // uxNazwaPliku
            // 
            resources.ApplyResources(this.uxNazwaPliku, "uxNazwaPliku");
            this.uxNazwaPliku.MenuManager = this.uxRibbon;
            this.uxNazwaPliku.Name = "uxNazwaPliku";
            this.uxNazwaPliku.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // uxFormat_Grupa
            // 
            resources.ApplyResources(this.uxFormat_Grupa, "uxFormat_Grupa");
            this.uxFormat_Grupa.CollapsingEnabled = false;
            this.uxFormat_Grupa.Controls.Add(this.uxFormatXML);
            this.uxFormat_Grupa.Controls.Add(this.uxFormatComa);
            this.uxFormat_Grupa.Controls.Add(this.uxFormat_Szablon);
            this.uxFormat_Grupa.Controls.Add(this.uxSzablon_Label);
            this.uxFormat_Grupa.Controls.Add(this.uxFormatWMF);
            this.uxFormat_Grupa.Controls.Add(this.uxFormatExcel);
            this.uxFormat_Grupa.Name = "uxFormat_Grupa";
            this.uxFormat_Grupa.SelectedIndex = 3;
            this.uxFormat_Grupa.SelectedItem = this.uxFormatExcel;
            this.uxFormat_Grupa.SelectedValue = true;
            // 
            // uxFormatXML
            // 
            resources.ApplyResources(this.uxFormatXML, "uxFormatXML");
            this.uxFormatXML.MenuManager = this.uxRibbon;
            this.uxFormatXML.Name = "uxFormatXML";
            this.uxFormatXML.Properties.Caption = resources.GetString("uxFormatXML.Properties.Caption");
            this.uxFormatXML.Properties.RadioGroupIndex = 4;
            this.uxFormatXML.TabStop = false;
            this.uxFormatXML.CheckedChanged += new System.EventHandler(this.OnXmlFormatChecked);
            // 
            // uxFormatComa
            // 
            resources.ApplyResources(this.uxFormatComa, "uxFormatComa");
            this.uxFormatComa.MenuManager = this.uxRibbon;
            this.uxFormatComa.Name = "uxFormatComa";
            this.uxFormatComa.Properties.Caption = resources.GetString("uxFormatComa.Properties.Caption");
            this.uxFormatComa.Properties.RadioGroupIndex = 4;
            this.uxFormatComa.TabStop = false;
            this.uxFormatComa.CheckedChanged += new System.EventHandler(this.OnTxtFormatChecked);
            // 
            // uxFormat_Szablon
            // 
            resources.ApplyResources(this.uxFormat_Szablon, "uxFormat_Szablon");
            this.uxFormat_Szablon.MenuManager = this.uxRibbon;
            this.uxFormat_Szablon.Name = "uxFormat_Szablon";
            this.uxFormat_Szablon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // uxSzablon_Label
            // 
            resources.ApplyResources(this.uxSzablon_Label, "uxSzablon_Label");
            this.uxSzablon_Label.Name = "uxSzablon_Label";
            // 
            // uxFormatWMF
            // 
            resources.ApplyResources(this.uxFormatWMF, "uxFormatWMF");
            this.uxFormatWMF.MenuManager = this.uxRibbon;
            this.uxFormatWMF.Name = "uxFormatWMF";
            this.uxFormatWMF.Properties.Caption = resources.GetString("uxFormatWMF.Properties.Caption");
            this.uxFormatWMF.Properties.RadioGroupIndex = 4;
            this.uxFormatWMF.TabStop = false;
            this.uxFormatWMF.CheckedChanged += new System.EventHandler(this.SetWmfExtension);
            // 
            // uxFormatExcel
            // 
            resources.ApplyResources(this.uxFormatExcel, "uxFormatExcel");
            this.uxFormatExcel.MenuManager = this.uxRibbon;
            this.uxFormatExcel.Name = "uxFormatExcel";
            this.uxFormatExcel.Properties.Caption = resources.GetString("uxFormatExcel.Properties.Caption");
            this.uxFormatExcel.Properties.RadioGroupIndex = 4;
            this.uxFormatExcel.CheckedChanged += new System.EventHandler(this.SetXlsExtension);
            // 
            // uxDopisuj
            // 
            resources.ApplyResources(this.uxDopisuj, "uxDopisuj");
            this.uxDopisuj.Name = "uxDopisuj";
            this.uxDopisuj.Properties.Caption = resources.GetString("uxDopisuj.Properties.Caption");
            // 
            // uxEmail_CheckBox
            // 
            resources.ApplyResources(this.uxEmail_CheckBox, "uxEmail_CheckBox");
            this.uxEmail_CheckBox.Name = "uxEmail_CheckBox";
            this.uxEmail_CheckBox.Properties.Caption = resources.GetString("uxEmail_CheckBox.Properties.Caption");
            this.uxEmail_CheckBox.CheckedChanged += new System.EventHandler(this.OnFileNameOptionFourChecked);
            // 
            // uxProgram
            // 
            resources.ApplyResources(this.uxProgram, "uxProgram");
            this.uxProgram.MenuManager = this.uxRibbon;
            this.uxProgram.Name = "uxProgram";
            this.uxProgram.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // uxProgram_CheckBox
            // 
            resources.ApplyResources(this.uxProgram_CheckBox, "uxProgram_CheckBox");
            this.uxProgram_CheckBox.Name = "uxProgram_CheckBox";
            this.uxProgram_CheckBox.Properties.Caption = resources.GetString("uxProgram_CheckBox.Properties.Caption");
            this.uxProgram_CheckBox.CheckedChanged += new System.EventHandler(this.OnFileNameOptionThreeChecked);
            // 
            // uxKatalog_CheckBox
            // 
            resources.ApplyResources(this.uxKatalog_CheckBox, "uxKatalog_CheckBox");
            this.uxKatalog_CheckBox.Name = "uxKatalog_CheckBox";
            this.uxKatalog_CheckBox.Properties.Caption = resources.GetString("uxKatalog_CheckBox.Properties.Caption");
            this.uxKatalog_CheckBox.CheckedChanged += new System.EventHandler(this.OnFileNameOptionTwoChecked);
            // 
            // uxEmail
            // 
            resources.ApplyResources(this.uxEmail, "uxEmail");
            this.uxEmail.MenuManager = this.uxRibbon;
            this.uxEmail.Name = "uxEmail";
            // 
            // uxKatalog
            // 
            resources.ApplyResources(this.uxKatalog, "uxKatalog");
            this.uxKatalog.MenuManager = this.uxRibbon;
            this.uxKatalog.Name = "uxKatalog";
            this.uxKatalog.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // uxWyniki_Label
            // 
            resources.ApplyResources(this.uxWyniki_Label, "uxWyniki_Label");
            this.uxWyniki_Label.Name = "uxWyniki_Label";
            // 
            // uxPodglad
            // 
            resources.ApplyResources(this.uxPodglad, "uxPodglad");
            this.uxPodglad.Name = "uxPodglad";
            this.uxPodglad.Properties.Caption = resources.GetString("uxPodglad.Properties.Caption");
            // 
            // uxNazwaPliku_Label
            // 
            resources.ApplyResources(this.uxNazwaPliku_Label, "uxNazwaPliku_Label");
            this.uxNazwaPliku_Label.Name = "uxNazwaPliku_Label";
            // 
            // opTabPage1
            // 
            this.opTabPage1.Controls.Add(this.uxWarunekAutoLabel);
            this.opTabPage1.Controls.Add(this.uxWarunekLabel);
            this.opTabPage1.Controls.Add(this.uxWarunekAuto);
            this.opTabPage1.Controls.Add(this.uxWarunek);
            this.opTabPage1.Name = "opTabPage1";
            resources.ApplyResources(this.opTabPage1, "opTabPage1");
            this.opTabPage1.TabContextId = 3;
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
            // uxWarunekAuto
            // 
            resources.ApplyResources(this.uxWarunekAuto, "uxWarunekAuto");
            this.uxWarunekAuto.MenuManager = this.uxRibbon;
            this.uxWarunekAuto.Name = "uxWarunekAuto";
            this.uxWarunekAuto.Properties.ReadOnly = true;
            // 
            // uxWarunek
            // 
            resources.ApplyResources(this.uxWarunek, "uxWarunek");
            this.uxWarunek.MenuManager = this.uxRibbon;
            this.uxWarunek.Name = "uxWarunek";
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");

            this.uxTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new System.EventHandler(this.OnCopyAnalysisClick);
            // 
            // uxZabezpiecz
            // 
            resources.ApplyResources(this.uxZabezpiecz, "uxZabezpiecz");

            this.uxZabezpiecz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZabezpiecz.ImageOptions.Image")));
            this.uxZabezpiecz.Name = "uxZabezpiecz";
            this.uxZabezpiecz.Click += new System.EventHandler(this.OnProtectEditClick);
            // 
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");

            this.uxZnajdz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new System.EventHandler(this.OnFindTextClick);
            // 
            // uxWizardWykresu
            // 
            resources.ApplyResources(this.uxWizardWykresu, "uxWizardWykresu");

            this.uxWizardWykresu.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWizardWykresu.ImageOptions.Image")));
            this.uxWizardWykresu.Name = "uxWizardWykresu";
            this.uxWizardWykresu.Click += new System.EventHandler(this.EditChartDesign);
            // 
            // uxIdZrodla
            // 
            resources.ApplyResources(this.uxIdZrodla, "uxIdZrodla");
            this.uxIdZrodla.MenuManager = this.uxRibbon;
            this.uxIdZrodla.Name = "uxIdZrodla";
            this.uxIdZrodla.Properties.ReadOnly = true;
            // 
            // uxIdWykresu
            // 
            resources.ApplyResources(this.uxIdWykresu, "uxIdWykresu");
            this.uxIdWykresu.MenuManager = this.uxRibbon;
            this.uxIdWykresu.Name = "uxIdWykresu";
            this.uxIdWykresu.Properties.ReadOnly = true;
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // EdycjaAnalizyView
            // 
            this.AcceptButton = this.uxZapisz;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxIdZrodla);
            this.Controls.Add(this.uxIdWykresu);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxWizardWykresu);
            this.Controls.Add(this.uxZnajdz);
            this.Controls.Add(this.uxZabezpiecz);
            this.Controls.Add(this.uxTest);
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxAnuluj);
            this.Controls.Add(this.uxZapisz);
            this.Name = "EdycjaAnalizyView";
            this.SupportAnalyses = false;
            this.SupportPrinting = Optima.Common.View.PrintingModes.None;
            this.TabControl = this.uxTabControl;
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxZapisz, 0);
            this.Controls.SetChildIndex(this.uxAnuluj, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxTest, 0);
            this.Controls.SetChildIndex(this.uxZabezpiecz, 0);
            this.Controls.SetChildIndex(this.uxZnajdz, 0);
            this.Controls.SetChildIndex(this.uxWizardWykresu, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.uxIdWykresu, 0);
            this.Controls.SetChildIndex(this.uxIdZrodla, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            this.uxTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_Grupa)).EndInit();
            this.uxBlokady_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBlokady_ComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOczekiwanie_Grupa)).EndInit();
            this.uxOczekiwanie_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Okreslony.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Nieokreslony.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeOut_Konfiguracja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypObslugiZaznaczen_Grupa)).EndInit();
            this.uxTypObslugiZaznaczen_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxZaznaczeniaGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicjaPrezentacjiWizard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicjaPrezentacji.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapytanie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacja_Grupa)).EndInit();
            this.uxPrezentacja_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacjaWykres.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrezentacjaTabela.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTyp_Grupa)).EndInit();
            this.uxTyp_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTypSql.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypProcedura.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).EndInit();
            this.uxTabPage3.ResumeLayout(false);
            this.uxTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaPliku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormat_Grupa)).EndInit();
            this.uxFormat_Grupa.ResumeLayout(false);
            this.uxFormat_Grupa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatXML.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatComa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormat_Szablon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatWMF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatExcel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDopisuj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDopisuj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail_CheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail_CheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram_CheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgram_CheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog_CheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog_CheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKatalog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).EndInit();
            this.opTabPage1.ResumeLayout(false);
            this.opTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdWykresu.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		// Designer fields: missing from the first commit; declared with the types InitializeComponent creates.
		private Optima.Common.View.WinForms.Controls.OpButton uxZapisz;
		private Optima.Common.View.WinForms.Controls.OpButton uxAnuluj;
		private Optima.Common.View.WinForms.Controls.OpTabControl uxTabControl;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage2;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxAutor;
		private Optima.Common.View.WinForms.Controls.OpLabel uxOpis_Label;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxOpis;
		private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikacja;
		private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikacja_Label;
		private Optima.Common.View.WinForms.Controls.OpLabel uxUtworzono;
		private Optima.Common.View.WinForms.Controls.OpLabel uxUtworzono_Label;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWersja;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWersja_Label;
		private Optima.Common.View.WinForms.Controls.OpLabel uxAutor_Label;
		private Optima.Common.View.WinForms.Controls.OpGroup uxBlokady_Grupa;
		private Optima.Common.View.WinForms.Controls.OpButton uxEdytujBlokade;
		private Optima.Common.View.WinForms.Controls.OpButton uxDodajBlokade;
		private Optima.Common.View.WinForms.Controls.OpButton uxUsunBlokade;
		private Optima.Common.View.WinForms.Controls.OpListGrid uxBlokady;
		private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxBlokady_View;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxBlokady_Nazwa;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox uxBlokady_ComboBox;
		private Optima.Common.View.WinForms.Controls.OpNewRadioGroup uxOczekiwanie_Grupa;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxTimeOut_Okreslony;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxTimeOut_Nieokreslony;
		private Optima.Common.View.WinForms.Controls.OpSpin uxTimeOut;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxTimeOut_Konfiguracja;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage1;
		private Optima.Common.View.WinForms.Controls.OpGroup uxTypObslugiZaznaczen_Grupa;
		private Optima.Common.View.WinForms.Controls.OpRadioGroup uxZaznaczeniaGroup;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem3;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem4;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem5;
		private Optima.Common.View.WinForms.Controls.OpLabel uxDefinicjaPrezentacjiWizard_Label3;
		private Optima.Common.View.WinForms.Controls.OpLabel uxDefinicjaPrezentacjiWizard_Label2;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxDefinicjaPrezentacjiWizard;
		private Optima.Common.View.WinForms.Controls.OpLabel uxDefinicjaPrezentacjiWizard_Label1;
		private Optima.Common.View.WinForms.Controls.OpLabel uxDefinicjaPrezentacji_Label2;
		private Optima.Common.View.WinForms.Controls.OpLabel uxDefinicjaPrezentacji_Label1;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxDefinicjaPrezentacji;
		private Optima.Common.View.WinForms.Controls.OpLabel uxZapytanie_Label;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxZapytanie;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxStandardowa;
		private Optima.Common.View.WinForms.Controls.OpNewRadioGroup uxPrezentacja_Grupa;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxPrezentacjaWykres;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxPrezentacjaTabela;
		private Optima.Common.View.WinForms.Controls.OpNewRadioGroup uxTyp_Grupa;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxTypSql;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxTypProcedura;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwa;
		private Optima.Common.View.WinForms.Controls.OpLabel uxNazwa_Label;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage3;
		private Optima.Common.View.WinForms.Controls.OpButtonEdit uxNazwaPliku;
		private Optima.Common.View.WinForms.Controls.OpNewRadioGroup uxFormat_Grupa;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxFormatXML;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxFormatComa;
		private Optima.Common.View.WinForms.Controls.OpButtonEdit uxFormat_Szablon;
		private Optima.Common.View.WinForms.Controls.OpLabel uxSzablon_Label;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxFormatWMF;
		private Optima.Common.View.WinForms.Controls.OpRadioButton uxFormatExcel;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxDopisuj;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxEmail_CheckBox;
		private Optima.Common.View.WinForms.Controls.OpButtonEdit uxProgram;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxProgram_CheckBox;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxKatalog_CheckBox;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxEmail;
		private Optima.Common.View.WinForms.Controls.OpButtonEdit uxKatalog;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWyniki_Label;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxPodglad;
		private Optima.Common.View.WinForms.Controls.OpLabel uxNazwaPliku_Label;
		private Optima.Common.View.WinForms.Controls.OpTabPage opTabPage1;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekAutoLabel;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekLabel;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxWarunekAuto;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxWarunek;
		private Optima.Common.View.WinForms.Controls.OpButton uxTest;
		private Optima.Common.View.WinForms.Controls.OpButton uxZabezpiecz;
		private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;
		private Optima.Common.View.WinForms.Controls.OpButton uxWizardWykresu;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxIdZrodla;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxIdWykresu;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
	}

}
