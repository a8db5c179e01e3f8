using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.View;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using DevExpress.XtraEditors;
namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class EdycjaWydrukuView
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaWydrukuView));
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxWydrukID = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.lengthTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.buttonThree = new Optima.Common.View.WinForms.Controls.OpButton();
            this.buttonFour = new Optima.Common.View.WinForms.Controls.OpButton();
            this.buttonFive = new Optima.Common.View.WinForms.Controls.OpButton();
            this.buttonSix = new Optima.Common.View.WinForms.Controls.OpButton();
            this.checkBoxFive = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.checkBoxSix = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.checkBoxThree = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.checkBoxFour = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.definitionTextArea = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxArchiwizacjaWydrukuGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.dropDownFive = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.checkBoxTen = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxKopiaElektronicznaGdzie = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxKopiaElektronicznaGdzie_Baza = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKopiaElektronicznaGdzie_iBard24 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKopiaElektroniczna = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxExportGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxWzorzecNazwyPlikuWynikowego = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPodpisCyfrowy = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.checkBoxNine = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxWzorzecNazwyPlikuEksportu_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxFormatEksportuLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.dropDownThree = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxDrukowanieGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxDrukarkaDomyslnaLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.dropDownOne = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxIloscKopiLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.optionCheckBoxTwo = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.numericSpinThree = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.checkBoxSeven = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxDuplexLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.dropDownTwo = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxMarginesLLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.numericSpinOne = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.numericSpinTwo = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxMarginesGLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodstawoweGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.radioGroupThree = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.podtypTekstowy = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.podtypKaskadowy = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.podtypInny = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxPodtyp_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTyp_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.radioGroupOne = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItemCrystal = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemGenRap = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemXML = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemsPrint = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemsDeklaracje = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.optionCheckBoxOne = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxNazwa_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.nameTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxObslugaGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.flyoutPanel = new Optima.Common.View.WinForms.Controls.OpFlyoutPanel();
            this.uxPotrzebneHasloPopupControl = new DevExpress.Utils.FlyoutPanelControl();
            this.uxPotrzebneHasloPopupLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxKolejka_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.checkBoxEight = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.radioGroupFour = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItem6 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem7 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem8 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxOdswiezDanePoWykonaniu = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxZaznaczenia_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.radioGroupTwo = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItem3 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem4 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem5 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.dropDownFour = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxTabPage3 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxUtworzono = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxModyfikacja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxModyfikacja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.buttonTwo = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opLabel10 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.textAreaThree = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxOpis_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.textAreaTwo = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.textBoxTwo = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.textBoxThree = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWersja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodlaczeniaTab = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.opLabel11 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekAutoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekAuto = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.textAreaFour = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxPodlaczenia = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.opTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxZmienneDynamiczne_Label1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZmienneDynamiczne = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxParametryNazwa_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryTyp_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryWartosc_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.opTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.opSublistGrid1 = new Optima.Common.View.WinForms.Controls.OpSublistGrid();
            this.opGridSublistView1 = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
            this.opGridColumn2 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.opGridColumn3 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.opGridColumn4 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxTest = new Optima.Common.View.WinForms.Controls.OpButton();
            this.unlockButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.definitionTextArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxArchiwizacjaWydrukuGroup)).BeginInit();
            this.uxArchiwizacjaWydrukuGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektronicznaGdzie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExportGroup)).BeginInit();
            this.uxExportGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecNazwyPlikuWynikowego.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpisCyfrowy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpisCyfrowy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukowanieGroup)).BeginInit();
            this.uxDrukowanieGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSeven.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSeven)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodstawoweGroup)).BeginInit();
            this.uxPodstawoweGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxObslugaGroup)).BeginInit();
            this.uxObslugaGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).BeginInit();
            this.flyoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPotrzebneHasloPopupControl)).BeginInit();
            this.uxPotrzebneHasloPopupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupFour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).BeginInit();
            this.uxTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxThree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczeniaTab)).BeginInit();
            this.uxPodlaczeniaTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaFour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).BeginInit();
            this.opTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZmienneDynamiczne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).BeginInit();
            this.opTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opSublistGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridSublistView1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStandardRibbonPageGroup
            // 
            this.uxStandardRibbonPageGroup.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKopiaElektronicznaGdzie, resources.GetString("uxKopiaElektronicznaGdzie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWzorzecNazwyPlikuWynikowego, resources.GetString("uxWzorzecNazwyPlikuWynikowego.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.checkBoxNine, resources.GetString("uxLaczPDF.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2,
            this.uxTabPage3,
            this.uxPodlaczeniaTab,
            this.opTabPage1,
            this.opTabPage2});
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxWydrukID);
            this.uxTabPage2.Controls.Add(this.lengthTextBox);
            this.uxTabPage2.Controls.Add(this.buttonThree);
            this.uxTabPage2.Controls.Add(this.buttonFour);
            this.uxTabPage2.Controls.Add(this.buttonFive);
            this.uxTabPage2.Controls.Add(this.buttonSix);
            this.uxTabPage2.Controls.Add(this.checkBoxFive);
            this.uxTabPage2.Controls.Add(this.checkBoxSix);
            this.uxTabPage2.Controls.Add(this.checkBoxThree);
            this.uxTabPage2.Controls.Add(this.checkBoxFour);
            this.uxTabPage2.Controls.Add(this.definitionTextArea);
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            this.uxTabPage2.Name = "uxTabPage2";
            // 
            // uxWydrukID
            // 
            resources.ApplyResources(this.uxWydrukID, "uxWydrukID");
            this.uxWydrukID.Name = "uxWydrukID";
            // 
            // lengthTextBox
            // 
            resources.ApplyResources(this.lengthTextBox, "uxDlugosc");
            this.lengthTextBox.MenuManager = this.uxRibbon;
            this.lengthTextBox.Name = "uxDlugosc";
            this.lengthTextBox.Properties.ReadOnly = true;
            // 
            // buttonThree
            // 
            resources.ApplyResources(this.buttonThree, "uxWyczyscDefinicje");
            this.buttonThree.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWyczyscDefinicje.ImageOptions.Image")));
            this.buttonThree.Name = "uxWyczyscDefinicje";
            this.buttonThree.Click += new System.EventHandler(this.ClearDefinition);
            // 
            // buttonFour
            // 
            resources.ApplyResources(this.buttonFour, "uxEdycjaDefinicji");
            this.buttonFour.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdycjaDefinicji.ImageOptions.Image")));
            this.buttonFour.Name = "uxEdycjaDefinicji";
            this.buttonFour.Click += new System.EventHandler(this.EditDefinition);
            // 
            // buttonFive
            // 
            resources.ApplyResources(this.buttonFive, "uxImportDefinicji");
            this.buttonFive.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxImportDefinicji.ImageOptions.Image")));
            this.buttonFive.Name = "uxImportDefinicji";
            this.buttonFive.Click += new System.EventHandler(this.ImportDefinition);
            // 
            // buttonSix
            // 
            resources.ApplyResources(this.buttonSix, "uxExportDefinicji");
            this.buttonSix.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportDefinicji.ImageOptions.Image")));
            this.buttonSix.Name = "uxExportDefinicji";
            this.buttonSix.Click += new System.EventHandler(this.ExportDefinition);
            // 
            // checkBoxFive
            // 
            resources.ApplyResources(this.checkBoxFive, "uxKompresuj");
            this.checkBoxFive.Name = "uxKompresuj";
            this.checkBoxFive.Properties.Caption = resources.GetString("uxKompresuj.Properties.Caption");
            // 
            // checkBoxSix
            // 
            resources.ApplyResources(this.checkBoxSix, "uxUkryjDefinicje");
            this.checkBoxSix.Name = "uxUkryjDefinicje";
            this.checkBoxSix.Properties.Caption = resources.GetString("uxUkryjDefinicje.Properties.Caption");
            // 
            // checkBoxThree
            // 
            resources.ApplyResources(this.checkBoxThree, "uxIgnorujKlucz");
            this.checkBoxThree.Name = "uxIgnorujKlucz";
            this.checkBoxThree.Properties.Caption = resources.GetString("uxIgnorujKlucz.Properties.Caption");
            // 
            // checkBoxFour
            // 
            resources.ApplyResources(this.checkBoxFour, "uxIgnorujFiltr");
            this.checkBoxFour.Name = "uxIgnorujFiltr";
            this.checkBoxFour.Properties.Caption = resources.GetString("uxIgnorujFiltr.Properties.Caption");
            // 
            // definitionTextArea
            // 
            resources.ApplyResources(this.definitionTextArea, "uxDefinicja");
            this.definitionTextArea.MenuManager = this.uxRibbon;
            this.definitionTextArea.Name = "uxDefinicja";
            this.definitionTextArea.GotFocus += new System.EventHandler(this.OnDefinitionEnter);
            this.definitionTextArea.Validated += new System.EventHandler(this.UpdateDefinitionView);
            this.definitionTextArea.Validating += new System.ComponentModel.CancelEventHandler(this.OnDefinitionTextAreaValidating);
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxArchiwizacjaWydrukuGroup);
            this.uxTabPage1.Controls.Add(this.uxExportGroup);
            this.uxTabPage1.Controls.Add(this.uxDrukowanieGroup);
            this.uxTabPage1.Controls.Add(this.uxPodstawoweGroup);
            this.uxTabPage1.Controls.Add(this.uxObslugaGroup);
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            this.uxTabPage1.Name = "uxTabPage1";
            // 
            // uxArchiwizacjaWydrukuGroup
            // 
            resources.ApplyResources(this.uxArchiwizacjaWydrukuGroup, "uxArchiwizacjaWydrukuGroup");
            this.uxArchiwizacjaWydrukuGroup.CollapsingEnabled = false;
            this.uxArchiwizacjaWydrukuGroup.Controls.Add(this.dropDownFive);
            this.uxArchiwizacjaWydrukuGroup.Controls.Add(this.checkBoxTen);
            this.uxArchiwizacjaWydrukuGroup.Controls.Add(this.uxKopiaElektronicznaGdzie);
            this.uxArchiwizacjaWydrukuGroup.Controls.Add(this.uxKopiaElektroniczna);
            this.uxArchiwizacjaWydrukuGroup.Name = "uxArchiwizacjaWydrukuGroup";
            // 
            // dropDownFive
            // 
            resources.ApplyResources(this.dropDownFive, "uxETeczkaCzesc");
            this.dropDownFive.MenuManager = this.uxRibbon;
            this.dropDownFive.Name = "uxETeczkaCzesc";
            this.dropDownFive.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxETeczkaCzesc.Properties.Buttons"))))});
            // 
            // checkBoxTen
            // 
            resources.ApplyResources(this.checkBoxTen, "uxETeczka");
            this.checkBoxTen.Name = "uxETeczka";
            this.checkBoxTen.Properties.Caption = resources.GetString("uxETeczka.Properties.Caption");
            this.checkBoxTen.CheckedChanged += new System.EventHandler(this.OnFolderCheckChanged);
            // 
            // uxKopiaElektronicznaGdzie
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie, "uxKopiaElektronicznaGdzie");
            this.uxKopiaElektronicznaGdzie.Name = "uxKopiaElektronicznaGdzie";
            this.uxKopiaElektronicznaGdzie.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxKopiaElektronicznaGdzie.Properties.Appearance.Options.UseBackColor = true;
            this.uxKopiaElektronicznaGdzie.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxKopiaElektronicznaGdzie.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxKopiaElektronicznaGdzie_Baza,
            this.uxKopiaElektronicznaGdzie_iBard24});
            this.uxKopiaElektroniczna.SetStateOnChecked(this.uxKopiaElektronicznaGdzie, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.Enabled);
            this.uxKopiaElektronicznaGdzie.SelectedIndexChanged += new System.EventHandler(this.RadioChange);
            // 
            // uxKopiaElektronicznaGdzie_Baza
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie_Baza, "uxKopiaElektronicznaGdzie_Baza");
            this.uxKopiaElektronicznaGdzie_Baza.Value = ((object)(0));
            // 
            // uxKopiaElektronicznaGdzie_iBard24
            // 
            resources.ApplyResources(this.uxKopiaElektronicznaGdzie_iBard24, "uxKopiaElektronicznaGdzie_iBard24");
            this.uxKopiaElektronicznaGdzie_iBard24.Value = ((object)(1));
            // 
            // uxKopiaElektroniczna
            // 
            this.uxKopiaElektroniczna.AllowManageOtherControlsState = true;
            resources.ApplyResources(this.uxKopiaElektroniczna, "uxKopiaElektroniczna");
            this.uxKopiaElektroniczna.Name = "uxKopiaElektroniczna";
            this.uxKopiaElektroniczna.Properties.AutoWidth = true;
            this.uxKopiaElektroniczna.Properties.Caption = resources.GetString("uxKopiaElektroniczna.Properties.Caption");
            // 
            // uxExportGroup
            // 
            resources.ApplyResources(this.uxExportGroup, "uxExportGroup");
            this.uxExportGroup.CollapsingEnabled = false;
            this.uxExportGroup.Controls.Add(this.uxWzorzecNazwyPlikuWynikowego);
            this.uxExportGroup.Controls.Add(this.uxPodpisCyfrowy);
            this.uxExportGroup.Controls.Add(this.checkBoxNine);
            this.uxExportGroup.Controls.Add(this.uxWzorzecNazwyPlikuEksportu_Label);
            this.uxExportGroup.Controls.Add(this.uxFormatEksportuLabel);
            this.uxExportGroup.Controls.Add(this.dropDownThree);
            this.uxExportGroup.Name = "uxExportGroup";
            // 
            // uxWzorzecNazwyPlikuWynikowego
            // 
            resources.ApplyResources(this.uxWzorzecNazwyPlikuWynikowego, "uxWzorzecNazwyPlikuWynikowego");
            this.uxWzorzecNazwyPlikuWynikowego.MenuManager = this.uxRibbon;
            this.uxWzorzecNazwyPlikuWynikowego.Name = "uxWzorzecNazwyPlikuWynikowego";
            this.uxWzorzecNazwyPlikuWynikowego.Properties.MaxLength = 1024;
            this.uxWzorzecNazwyPlikuWynikowego.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateOutputFileNamePattern);
            // 
            // uxPodpisCyfrowy
            // 
            resources.ApplyResources(this.uxPodpisCyfrowy, "uxPodpisCyfrowy");
            this.uxPodpisCyfrowy.Name = "uxPodpisCyfrowy";
            this.uxPodpisCyfrowy.Properties.Caption = resources.GetString("uxPodpisCyfrowy.Properties.Caption");
            // 
            // checkBoxNine
            // 
            resources.ApplyResources(this.checkBoxNine, "uxLaczPDF");
            this.checkBoxNine.Name = "uxLaczPDF";
            this.checkBoxNine.Properties.Caption = resources.GetString("uxLaczPDF.Properties.Caption");
            this.checkBoxNine.CheckedChanged += new System.EventHandler(this.OnPdfCheckChanged);
            // 
            // uxWzorzecNazwyPlikuEksportu_Label
            // 
            resources.ApplyResources(this.uxWzorzecNazwyPlikuEksportu_Label, "uxWzorzecNazwyPlikuEksportu_Label");
            this.uxWzorzecNazwyPlikuEksportu_Label.Name = "uxWzorzecNazwyPlikuEksportu_Label";
            // 
            // uxFormatEksportuLabel
            // 
            resources.ApplyResources(this.uxFormatEksportuLabel, "uxFormatEksportuLabel");
            this.uxFormatEksportuLabel.Name = "uxFormatEksportuLabel";
            // 
            // dropDownThree
            // 
            resources.ApplyResources(this.dropDownThree, "uxFormatEksportu");
            this.dropDownThree.MenuManager = this.uxRibbon;
            this.dropDownThree.Name = "uxFormatEksportu";
            this.dropDownThree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxFormatEksportu.Properties.Buttons"))))});
            this.dropDownThree.SelectedValueChanged += new System.EventHandler(this.ShowBeakIfNeeded);
            // 
            // uxDrukowanieGroup
            // 
            this.uxDrukowanieGroup.CollapsingEnabled = false;
            this.uxDrukowanieGroup.Controls.Add(this.uxDrukarkaDomyslnaLabel);
            this.uxDrukowanieGroup.Controls.Add(this.dropDownOne);
            this.uxDrukowanieGroup.Controls.Add(this.uxIloscKopiLabel);
            this.uxDrukowanieGroup.Controls.Add(this.optionCheckBoxTwo);
            this.uxDrukowanieGroup.Controls.Add(this.numericSpinThree);
            this.uxDrukowanieGroup.Controls.Add(this.checkBoxSeven);
            this.uxDrukowanieGroup.Controls.Add(this.uxDuplexLabel);
            this.uxDrukowanieGroup.Controls.Add(this.dropDownTwo);
            this.uxDrukowanieGroup.Controls.Add(this.uxMarginesLLabel);
            this.uxDrukowanieGroup.Controls.Add(this.numericSpinOne);
            this.uxDrukowanieGroup.Controls.Add(this.numericSpinTwo);
            this.uxDrukowanieGroup.Controls.Add(this.uxMarginesGLabel);
            resources.ApplyResources(this.uxDrukowanieGroup, "uxDrukowanieGroup");
            this.uxDrukowanieGroup.Name = "uxDrukowanieGroup";
            // 
            // uxDrukarkaDomyslnaLabel
            // 
            resources.ApplyResources(this.uxDrukarkaDomyslnaLabel, "uxDrukarkaDomyslnaLabel");
            this.uxDrukarkaDomyslnaLabel.Name = "uxDrukarkaDomyslnaLabel";
            // 
            // dropDownOne
            // 
            resources.ApplyResources(this.dropDownOne, "uxDrukarkaDomyslna");
            this.dropDownOne.MenuManager = this.uxRibbon;
            this.dropDownOne.Name = "uxDrukarkaDomyslna";
            this.dropDownOne.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDrukarkaDomyslna.Properties.Buttons"))))});
            // 
            // uxIloscKopiLabel
            // 
            resources.ApplyResources(this.uxIloscKopiLabel, "uxIloscKopiLabel");
            this.uxIloscKopiLabel.Name = "uxIloscKopiLabel";
            // 
            // optionCheckBoxTwo
            // 
            resources.ApplyResources(this.optionCheckBoxTwo, "uxSortujKopie");
            this.optionCheckBoxTwo.Name = "uxSortujKopie";
            this.optionCheckBoxTwo.Properties.Caption = resources.GetString("uxSortujKopie.Properties.Caption");
            // 
            // numericSpinThree
            // 
            resources.ApplyResources(this.numericSpinThree, "uxIloscKopiWydruku");
            this.numericSpinThree.MenuManager = this.uxRibbon;
            this.numericSpinThree.Name = "uxIloscKopiWydruku";
            this.numericSpinThree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericSpinThree.Properties.IsFloatValue = false;
            this.numericSpinThree.Properties.Mask.EditMask = resources.GetString("uxIloscKopiWydruku.Properties.Mask.EditMask");
            this.numericSpinThree.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBoxSeven
            // 
            resources.ApplyResources(this.checkBoxSeven, "uxEco");
            this.checkBoxSeven.MenuManager = this.uxRibbon;
            this.checkBoxSeven.Name = "uxEco";
            this.checkBoxSeven.Properties.Caption = resources.GetString("uxEco.Properties.Caption");
            // 
            // uxDuplexLabel
            // 
            resources.ApplyResources(this.uxDuplexLabel, "uxDuplexLabel");
            this.uxDuplexLabel.Name = "uxDuplexLabel";
            // 
            // dropDownTwo
            // 
            resources.ApplyResources(this.dropDownTwo, "uxDuplex");
            this.dropDownTwo.MenuManager = this.uxRibbon;
            this.dropDownTwo.Name = "uxDuplex";
            this.dropDownTwo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDuplex.Properties.Buttons"))))});
            // 
            // uxMarginesLLabel
            // 
            resources.ApplyResources(this.uxMarginesLLabel, "uxMarginesLLabel");
            this.uxMarginesLLabel.Name = "uxMarginesLLabel";
            // 
            // numericSpinOne
            // 
            resources.ApplyResources(this.numericSpinOne, "uxMarginesG");
            this.numericSpinOne.MenuManager = this.uxRibbon;
            this.numericSpinOne.Name = "uxMarginesG";
            this.numericSpinOne.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericSpinOne.Properties.IsFloatValue = false;
            this.numericSpinOne.Properties.Mask.EditMask = resources.GetString("uxMarginesG.Properties.Mask.EditMask");
            this.numericSpinOne.Properties.MaxLength = 5;
            this.numericSpinOne.Properties.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericSpinOne.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // numericSpinTwo
            // 
            resources.ApplyResources(this.numericSpinTwo, "uxMarginesL");
            this.numericSpinTwo.MenuManager = this.uxRibbon;
            this.numericSpinTwo.Name = "uxMarginesL";
            this.numericSpinTwo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericSpinTwo.Properties.IsFloatValue = false;
            this.numericSpinTwo.Properties.Mask.EditMask = resources.GetString("uxMarginesL.Properties.Mask.EditMask");
            this.numericSpinTwo.Properties.MaxLength = 5;
            this.numericSpinTwo.Properties.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericSpinTwo.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // uxMarginesGLabel
            // 
            resources.ApplyResources(this.uxMarginesGLabel, "uxMarginesGLabel");
            this.uxMarginesGLabel.Name = "uxMarginesGLabel";
            // 
            // uxPodstawoweGroup
            // 
            resources.ApplyResources(this.uxPodstawoweGroup, "uxPodstawoweGroup");
            this.uxPodstawoweGroup.CollapsingEnabled = false;
            this.uxPodstawoweGroup.Controls.Add(this.radioGroupThree);
            this.uxPodstawoweGroup.Controls.Add(this.uxPodtyp_Label);
            this.uxPodstawoweGroup.Controls.Add(this.uxTyp_Label);
            this.uxPodstawoweGroup.Controls.Add(this.radioGroupOne);
            this.uxPodstawoweGroup.Controls.Add(this.optionCheckBoxOne);
            this.uxPodstawoweGroup.Controls.Add(this.uxNazwa_Label);
            this.uxPodstawoweGroup.Controls.Add(this.nameTextBox);
            this.uxPodstawoweGroup.Name = "uxPodstawoweGroup";
            // 
            // radioGroupThree
            // 
            resources.ApplyResources(this.radioGroupThree, "uxPodtyp");
            this.radioGroupThree.Name = "uxPodtyp";
            this.radioGroupThree.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupThree.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupThree.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupThree.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.podtypTekstowy,
            this.podtypKaskadowy,
            this.podtypInny});
            // 
            // podtypTekstowy
            // 
            resources.ApplyResources(this.podtypTekstowy, "podtypTekstowy");
            // 
            // podtypKaskadowy
            // 
            resources.ApplyResources(this.podtypKaskadowy, "podtypKaskadowy");
            // 
            // podtypInny
            // 
            resources.ApplyResources(this.podtypInny, "podtypInny");
            // 
            // uxPodtyp_Label
            // 
            resources.ApplyResources(this.uxPodtyp_Label, "uxPodtyp_Label");
            this.uxPodtyp_Label.Name = "uxPodtyp_Label";
            // 
            // uxTyp_Label
            // 
            this.uxTyp_Label.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTyp_Label.Appearance.Font")));
            this.uxTyp_Label.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxTyp_Label, "uxTyp_Label");
            this.uxTyp_Label.Name = "uxTyp_Label";
            // 
            // radioGroupOne
            // 
            resources.ApplyResources(this.radioGroupOne, "uxTypWydruku");
            this.radioGroupOne.Name = "uxTypWydruku";
            this.radioGroupOne.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupOne.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupOne.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupOne.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItemCrystal,
            this.opRadioGroupItemGenRap,
            this.opRadioGroupItemXML,
            this.opRadioGroupItemsPrint,
            this.opRadioGroupItemsDeklaracje});
            this.radioGroupOne.SelectedIndexChanged += new System.EventHandler(this.OnPrintoutTypeChanged);
            // 
            // opRadioGroupItemCrystal
            // 
            resources.ApplyResources(this.opRadioGroupItemCrystal, "opRadioGroupItemCrystal");
            this.opRadioGroupItemCrystal.Value = ((object)(1));
            // 
            // opRadioGroupItemGenRap
            // 
            resources.ApplyResources(this.opRadioGroupItemGenRap, "opRadioGroupItemGenRap");
            this.opRadioGroupItemGenRap.Value = ((object)(3));
            // 
            // opRadioGroupItemXML
            // 
            resources.ApplyResources(this.opRadioGroupItemXML, "opRadioGroupItemXML");
            this.opRadioGroupItemXML.Value = ((object)(2));
            // 
            // opRadioGroupItemsPrint
            // 
            resources.ApplyResources(this.opRadioGroupItemsPrint, "opRadioGroupItemsPrint");
            this.opRadioGroupItemsPrint.Value = ((object)(4));
            // 
            // opRadioGroupItemsDeklaracje
            // 
            resources.ApplyResources(this.opRadioGroupItemsDeklaracje, "opRadioGroupItemsDeklaracje");
            this.opRadioGroupItemsDeklaracje.Value = ((object)(6));
            // 
            // optionCheckBoxOne
            // 
            resources.ApplyResources(this.optionCheckBoxOne, "uxSeryjny");
            this.optionCheckBoxOne.Name = "uxSeryjny";
            this.optionCheckBoxOne.Properties.Caption = resources.GetString("uxSeryjny.Properties.Caption");
            // 
            // uxNazwa_Label
            // 
            this.uxNazwa_Label.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNazwa_Label.Appearance.Font")));
            this.uxNazwa_Label.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNazwa_Label, "uxNazwa_Label");
            this.uxNazwa_Label.Name = "uxNazwa_Label";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "uxNazwa");
            this.nameTextBox.MenuManager = this.uxRibbon;
            this.nameTextBox.Name = "uxNazwa";
            this.nameTextBox.Properties.MaxLength = 50;
            this.nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnExpressionTextAreaValidating);
            // 
            // uxObslugaGroup
            // 
            resources.ApplyResources(this.uxObslugaGroup, "uxObslugaGroup");
            this.uxObslugaGroup.CollapsingEnabled = false;
            this.uxObslugaGroup.Controls.Add(this.flyoutPanel);
            this.uxObslugaGroup.Controls.Add(this.uxKolejka_Label);
            this.uxObslugaGroup.Controls.Add(this.checkBoxEight);
            this.uxObslugaGroup.Controls.Add(this.radioGroupFour);
            this.uxObslugaGroup.Controls.Add(this.uxOdswiezDanePoWykonaniu);
            this.uxObslugaGroup.Controls.Add(this.uxZaznaczenia_Label);
            this.uxObslugaGroup.Controls.Add(this.radioGroupTwo);
            this.uxObslugaGroup.Controls.Add(this.opLabel4);
            this.uxObslugaGroup.Controls.Add(this.dropDownFour);
            this.uxObslugaGroup.Name = "uxObslugaGroup";
            // 
            // flyoutPanel
            // 
            this.flyoutPanel.Controls.Add(this.uxPotrzebneHasloPopupControl);
            resources.ApplyResources(this.flyoutPanel, "uxPotrzebneHasloPopup");
            this.flyoutPanel.Name = "uxPotrzebneHasloPopup";
            resources.ApplyResources(buttonImageOptions1, "buttonImageOptions1");
            this.flyoutPanel.OptionsButtonPanel.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.Utils.PeekFormButton(resources.GetString("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons"), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons1"))), buttonImageOptions1, ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons2"))), resources.GetString("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons3"), ((int)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons4"))), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons5"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons6"))), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons7"))), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons8"))), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons9"))), resources.GetString("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons10"), ((int)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons11"))), ((bool)(resources.GetObject("uxPotrzebneHasloPopup.OptionsButtonPanel.Buttons12"))))});
            this.flyoutPanel.OwnerControl = this.dropDownThree;
            // 
            // uxPotrzebneHasloPopupControl
            // 
            this.uxPotrzebneHasloPopupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxPotrzebneHasloPopupControl.Controls.Add(this.uxPotrzebneHasloPopupLabel);
            resources.ApplyResources(this.uxPotrzebneHasloPopupControl, "uxPotrzebneHasloPopupControl");
            this.uxPotrzebneHasloPopupControl.FlyoutPanel = this.flyoutPanel;
            this.uxPotrzebneHasloPopupControl.Name = "uxPotrzebneHasloPopupControl";
            // 
            // uxPotrzebneHasloPopupLabel
            // 
            resources.ApplyResources(this.uxPotrzebneHasloPopupLabel, "uxPotrzebneHasloPopupLabel");
            this.uxPotrzebneHasloPopupLabel.Name = "uxPotrzebneHasloPopupLabel";
            // 
            // uxKolejka_Label
            // 
            resources.ApplyResources(this.uxKolejka_Label, "uxKolejka_Label");
            this.uxKolejka_Label.Name = "uxKolejka_Label";
            // 
            // checkBoxEight
            // 
            resources.ApplyResources(this.checkBoxEight, "uxDaneFirmyJednostkaSamorzadowa");
            this.checkBoxEight.Name = "uxDaneFirmyJednostkaSamorzadowa";
            this.checkBoxEight.Properties.AutoWidth = true;
            this.checkBoxEight.Properties.Caption = resources.GetString("uxDaneFirmyJednostkaSamorzadowa.Properties.Caption");
            // 
            // radioGroupFour
            // 
            resources.ApplyResources(this.radioGroupFour, "uxKolejka");
            this.radioGroupFour.Name = "uxKolejka";
            this.radioGroupFour.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupFour.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupFour.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupFour.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem6,
            this.opRadioGroupItem7,
            this.opRadioGroupItem8});
            this.radioGroupFour.SelectedIndexChanged += new System.EventHandler(this.OnQueueHandlingChanged);
            // 
            // opRadioGroupItem6
            // 
            resources.ApplyResources(this.opRadioGroupItem6, "opRadioGroupItem6");
            // 
            // opRadioGroupItem7
            // 
            resources.ApplyResources(this.opRadioGroupItem7, "opRadioGroupItem7");
            // 
            // opRadioGroupItem8
            // 
            resources.ApplyResources(this.opRadioGroupItem8, "opRadioGroupItem8");
            // 
            // uxOdswiezDanePoWykonaniu
            // 
            resources.ApplyResources(this.uxOdswiezDanePoWykonaniu, "uxOdswiezDanePoWykonaniu");
            this.uxOdswiezDanePoWykonaniu.Name = "uxOdswiezDanePoWykonaniu";
            this.uxOdswiezDanePoWykonaniu.Properties.Caption = resources.GetString("uxOdswiezDanePoWykonaniu.Properties.Caption");
            // 
            // uxZaznaczenia_Label
            // 
            resources.ApplyResources(this.uxZaznaczenia_Label, "uxZaznaczenia_Label");
            this.uxZaznaczenia_Label.Name = "uxZaznaczenia_Label";
            // 
            // radioGroupTwo
            // 
            resources.ApplyResources(this.radioGroupTwo, "uxZaznaczenia");
            this.radioGroupTwo.Name = "uxZaznaczenia";
            this.radioGroupTwo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupTwo.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupTwo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupTwo.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem3,
            this.opRadioGroupItem4,
            this.opRadioGroupItem5});
            this.radioGroupTwo.SelectedIndexChanged += new System.EventHandler(this.OnSelectionHandlingChanged);
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            this.opRadioGroupItem3.Value = ((object)(0));
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            this.opRadioGroupItem4.Value = ((object)(1));
            // 
            // opRadioGroupItem5
            // 
            resources.ApplyResources(this.opRadioGroupItem5, "opRadioGroupItem5");
            this.opRadioGroupItem5.Value = ((object)(2));
            // 
            // opLabel4
            // 
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // dropDownFour
            // 
            resources.ApplyResources(this.dropDownFour, "uxDomyslnyTypUrzadzenia");
            this.dropDownFour.MenuManager = this.uxRibbon;
            this.dropDownFour.Name = "uxDomyslnyTypUrzadzenia";
            this.dropDownFour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDomyslnyTypUrzadzenia.Properties.Buttons"))))});
            // 
            // uxTabPage3
            // 
            this.uxTabPage3.Controls.Add(this.uxUtworzono);
            this.uxTabPage3.Controls.Add(this.uxModyfikacja);
            this.uxTabPage3.Controls.Add(this.uxModyfikacja_Label);
            this.uxTabPage3.Controls.Add(this.uxUtworzono_Label);
            this.uxTabPage3.Controls.Add(this.buttonTwo);
            this.uxTabPage3.Controls.Add(this.opLabel10);
            this.uxTabPage3.Controls.Add(this.textAreaThree);
            this.uxTabPage3.Controls.Add(this.uxOpis_Label);
            this.uxTabPage3.Controls.Add(this.textAreaTwo);
            this.uxTabPage3.Controls.Add(this.textBoxTwo);
            this.uxTabPage3.Controls.Add(this.textBoxThree);
            this.uxTabPage3.Controls.Add(this.uxWersja_Label);
            this.uxTabPage3.Controls.Add(this.uxAutor_Label);
            resources.ApplyResources(this.uxTabPage3, "uxTabPage3");
            this.uxTabPage3.Name = "uxTabPage3";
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
            // buttonTwo
            // 
            resources.ApplyResources(this.buttonTwo, "uxImportParametrow");
            this.buttonTwo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxImportParametrow.ImageOptions.Image")));
            this.buttonTwo.Name = "uxImportParametrow";
            this.buttonTwo.Click += new System.EventHandler(this.LoadDynamicParameters);
            // 
            // opLabel10
            // 
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            // 
            // textAreaThree
            // 
            resources.ApplyResources(this.textAreaThree, "uxParametry");
            this.textAreaThree.MenuManager = this.uxRibbon;
            this.textAreaThree.Name = "uxParametry";
            // 
            // uxOpis_Label
            // 
            resources.ApplyResources(this.uxOpis_Label, "uxOpis_Label");
            this.uxOpis_Label.Name = "uxOpis_Label";
            // 
            // textAreaTwo
            // 
            resources.ApplyResources(this.textAreaTwo, "uxOpis");
            this.textAreaTwo.MenuManager = this.uxRibbon;
            this.textAreaTwo.Name = "uxOpis";
            // 
            // textBoxTwo
            // 
            resources.ApplyResources(this.textBoxTwo, "uxAutor");
            this.textBoxTwo.MenuManager = this.uxRibbon;
            this.textBoxTwo.Name = "uxAutor";
            // 
            // textBoxThree
            // 
            resources.ApplyResources(this.textBoxThree, "uxWersja");
            this.textBoxThree.MenuManager = this.uxRibbon;
            this.textBoxThree.Name = "uxWersja";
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
            // uxPodlaczeniaTab
            // 
            this.uxPodlaczeniaTab.Controls.Add(this.opLabel11);
            this.uxPodlaczeniaTab.Controls.Add(this.uxWarunekAutoLabel);
            this.uxPodlaczeniaTab.Controls.Add(this.uxWarunekLabel);
            this.uxPodlaczeniaTab.Controls.Add(this.uxWarunekAuto);
            this.uxPodlaczeniaTab.Controls.Add(this.textAreaFour);
            this.uxPodlaczeniaTab.Controls.Add(this.uxPodlaczenia);
            this.uxPodlaczeniaTab.Name = "uxPodlaczeniaTab";
            resources.ApplyResources(this.uxPodlaczeniaTab, "uxPodlaczeniaTab");
            // 
            // opLabel11
            // 
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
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
            // textAreaFour
            // 
            resources.ApplyResources(this.textAreaFour, "uxWarunek");
            this.textAreaFour.MenuManager = this.uxRibbon;
            this.textAreaFour.Name = "uxWarunek";
            // 
            // uxPodlaczenia
            // 
            resources.ApplyResources(this.uxPodlaczenia, "uxPodlaczenia");
            this.uxPodlaczenia.MenuManager = this.uxRibbon;
            this.uxPodlaczenia.Name = "uxPodlaczenia";
            this.uxPodlaczenia.Properties.ReadOnly = true;
            this.uxPodlaczenia.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // opTabPage1
            // 
            this.opTabPage1.Controls.Add(this.uxZmienneDynamiczne_Label1);
            this.opTabPage1.Controls.Add(this.uxZmienneDynamiczne);
            this.opTabPage1.Name = "opTabPage1";
            resources.ApplyResources(this.opTabPage1, "opTabPage1");
            // 
            // uxZmienneDynamiczne_Label1
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne_Label1, "uxZmienneDynamiczne_Label1");
            this.uxZmienneDynamiczne_Label1.Name = "uxZmienneDynamiczne_Label1";
            // 
            // uxZmienneDynamiczne
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne, "uxZmienneDynamiczne");
            this.uxZmienneDynamiczne.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxParametryNazwa_Kol,
            this.uxParametryTyp_Kol,
            this.uxParametryWartosc_Kol});
            this.uxZmienneDynamiczne.ContainerControl = this;
            this.uxZmienneDynamiczne.FocusedNodeIsDirty = false;
            this.uxZmienneDynamiczne.Name = "uxZmienneDynamiczne";
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAcceptItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAddItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAddSerial = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowCloneItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowDeleteItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowEditItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowItemPreview = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowSelectItems = false;
            // 
            // uxParametryNazwa_Kol
            // 
            resources.ApplyResources(this.uxParametryNazwa_Kol, "uxParametryNazwa_Kol");
            this.uxParametryNazwa_Kol.FieldName = "Nazwa";
            this.uxParametryNazwa_Kol.Name = "uxParametryNazwa_Kol";
            this.uxParametryNazwa_Kol.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // uxParametryTyp_Kol
            // 
            resources.ApplyResources(this.uxParametryTyp_Kol, "uxParametryTyp_Kol");
            this.uxParametryTyp_Kol.FieldName = "Typ";
            this.uxParametryTyp_Kol.Name = "uxParametryTyp_Kol";
            // 
            // uxParametryWartosc_Kol
            // 
            resources.ApplyResources(this.uxParametryWartosc_Kol, "uxParametryWartosc_Kol");
            this.uxParametryWartosc_Kol.FieldName = "Wartość";
            this.uxParametryWartosc_Kol.Name = "uxParametryWartosc_Kol";
            // 
            // opTabPage2
            // 
            this.opTabPage2.Controls.Add(this.opSublistGrid1);
            this.opTabPage2.Name = "opTabPage2";
            resources.ApplyResources(this.opTabPage2, "opTabPage2");
            // 
            // opSublistGrid1
            // 
            resources.ApplyResources(this.opSublistGrid1, "opSublistGrid1");
            this.opSublistGrid1.ContainerControl = this;
            this.opSublistGrid1.MainView = this.opGridSublistView1;
            this.opSublistGrid1.MenuManager = this.uxRibbon;
            this.opSublistGrid1.Name = "opSublistGrid1";
            this.opSublistGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.opGridSublistView1});
            // 
            // opGridSublistView1
            // 
            this.opGridSublistView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.opGridColumn2,
            this.opGridColumn3,
            this.opGridColumn4});
            this.opGridSublistView1.GridControl = this.opSublistGrid1;
            this.opGridSublistView1.Name = "opGridSublistView1";
            this.opGridSublistView1.OptionsBehavior.AllowAcceptRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.opGridSublistView1.OptionsBehavior.AllowAddSerial = false;
            this.opGridSublistView1.OptionsBehavior.AllowCloneRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.opGridSublistView1.OptionsBehavior.AllowEditRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowRowPreview = false;
            this.opGridSublistView1.OptionsBehavior.Editable = false;
            this.opGridSublistView1.OptionsBehavior.ReadOnly = true;
            // 
            // opGridColumn2
            // 
            resources.ApplyResources(this.opGridColumn2, "opGridColumn2");
            this.opGridColumn2.FieldName = "Nazwa";
            this.opGridColumn2.Name = "opGridColumn2";
            // 
            // opGridColumn3
            // 
            resources.ApplyResources(this.opGridColumn3, "opGridColumn3");
            this.opGridColumn3.FieldName = "Typ";
            this.opGridColumn3.Name = "opGridColumn3";
            // 
            // opGridColumn4
            // 
            resources.ApplyResources(this.opGridColumn4, "opGridColumn4");
            this.opGridColumn4.FieldName = "Wartosc";
            this.opGridColumn4.Name = "opGridColumn4";
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");
            this.uxTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new System.EventHandler(this.RefreshDynamicVariables);
            // 
            // unlockButton
            // 
            resources.ApplyResources(this.unlockButton, "uxZabezpiecz");
            this.unlockButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZabezpiecz.ImageOptions.Image")));
            this.unlockButton.Name = "uxZabezpiecz";
            this.unlockButton.Click += new System.EventHandler(this.OnPasswordButtonClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog, "openFileDialog1");
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.LoadDefinitionFromFile);
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog1");
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveDefinitionToFile);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.unlockButton);
            this.Controls.Add(this.uxTest);
            this.Controls.Add(this.uxTabControl);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("EdycjaWydrukuView.IconOptions.Icon")));
            this.Name = "EdycjaWydrukuView";
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxTest, 0);
            this.Controls.SetChildIndex(this.unlockButton, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            this.uxTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.definitionTextArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxArchiwizacjaWydrukuGroup)).EndInit();
            this.uxArchiwizacjaWydrukuGroup.ResumeLayout(false);
            this.uxArchiwizacjaWydrukuGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektronicznaGdzie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKopiaElektroniczna)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExportGroup)).EndInit();
            this.uxExportGroup.ResumeLayout(false);
            this.uxExportGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecNazwyPlikuWynikowego.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpisCyfrowy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodpisCyfrowy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukowanieGroup)).EndInit();
            this.uxDrukowanieGroup.ResumeLayout(false);
            this.uxDrukowanieGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSeven.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSeven)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSpinTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodstawoweGroup)).EndInit();
            this.uxPodstawoweGroup.ResumeLayout(false);
            this.uxPodstawoweGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionCheckBoxOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxObslugaGroup)).EndInit();
            this.uxObslugaGroup.ResumeLayout(false);
            this.uxObslugaGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).EndInit();
            this.flyoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxPotrzebneHasloPopupControl)).EndInit();
            this.uxPotrzebneHasloPopupControl.ResumeLayout(false);
            this.uxPotrzebneHasloPopupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupFour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).EndInit();
            this.uxTabPage3.ResumeLayout(false);
            this.uxTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxThree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczeniaTab)).EndInit();
            this.uxPodlaczeniaTab.ResumeLayout(false);
            this.uxPodlaczeniaTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textAreaFour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).EndInit();
            this.opTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxZmienneDynamiczne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).EndInit();
            this.opTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opSublistGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridSublistView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Deklaracje

        private Controls.OpTabControl uxTabControl;
        private Controls.OpTabPage uxTabPage1, uxTabPage2, uxTabPage3,
            uxPodlaczeniaTab,
            opTabPage1,
            opTabPage2;
        private Controls.OpCheckBox checkBoxEight, checkBoxTen, checkBoxFour, checkBoxThree,
            uxKopiaElektroniczna, checkBoxFive,
            optionCheckBoxOne, checkBoxSix,
            uxPodpisCyfrowy, checkBoxNine,
            checkBoxSeven,
            optionCheckBoxTwo,
            uxOdswiezDanePoWykonaniu;
        private Controls.OpButton buttonFour,
            buttonSix, buttonFive, buttonTwo,
            uxTest,
            buttonThree, unlockButton;
        private Controls.OpDropDown dropDownThree,
            dropDownFour,
            dropDownOne,
            dropDownTwo,
            dropDownFive;
        private Controls.OpLabel
            uxFormatEksportuLabel, uxAutor_Label, uxWersja_Label, uxKolejka_Label, uxMarginesLLabel, uxMarginesGLabel,
            uxIloscKopiLabel, uxDrukarkaDomyslnaLabel, uxDuplexLabel, uxZaznaczenia_Label, uxTyp_Label, uxNazwa_Label, uxPodtyp_Label,
                uxWzorzecNazwyPlikuEksportu_Label,
            uxModyfikacja_Label,
            uxUtworzono_Label,
            uxOpis_Label, uxWarunekLabel, uxWarunekAutoLabel;
        private Controls.OpTextBox 
            lengthTextBox, 
            textBoxTwo, textBoxThree, nameTextBox, 
            uxWzorzecNazwyPlikuWynikowego,
                uxModyfikacja, uxUtworzono;
        private Controls.OpTextArea definitionTextArea, textAreaTwo, uxPodlaczenia, textAreaFour, 
            uxWarunekAuto;
        private Controls.OpRadioGroup radioGroupFour, uxKopiaElektronicznaGdzie,
            radioGroupTwo, 
            radioGroupOne,
            radioGroupThree;
        private Controls.OpRadioGroupItem opRadioGroupItem3, opRadioGroupItem4, opRadioGroupItem5,
            opRadioGroupItem6, opRadioGroupItem7, opRadioGroupItem8,
            uxKopiaElektronicznaGdzie_iBard24, uxKopiaElektronicznaGdzie_Baza,
            opRadioGroupItemCrystal, opRadioGroupItemXML, opRadioGroupItemGenRap, opRadioGroupItemsDeklaracje, opRadioGroupItemsPrint,
            podtypTekstowy, podtypKaskadowy, podtypInny;
        private Controls.OpLabel opLabel10, opLabel4, opLabel11,
                uxWydrukID;

        private Controls.OpTextArea textAreaThree;
        private Controls.OpGroup uxPodstawoweGroup, uxObslugaGroup, uxExportGroup, uxDrukowanieGroup,
            uxArchiwizacjaWydrukuGroup;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxZmienneDynamiczne;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryNazwa_Kol, uxParametryTyp_Kol, uxParametryWartosc_Kol;
        private Optima.Common.View.WinForms.Controls.OpLabel uxZmienneDynamiczne_Label1;
        private Controls.OpSpin numericSpinTwo,
                                numericSpinOne,
                                numericSpinThree;
        private Controls.OpSublistGrid opSublistGrid1;
        private Controls.GridViews.OpGridSublistView opGridSublistView1;
        private Controls.OpGridColumn opGridColumn2, opGridColumn3, opGridColumn4;

        private Controls.OpFlyoutPanel flyoutPanel;
        private DevExpress.Utils.FlyoutPanelControl uxPotrzebneHasloPopupControl;
        private Controls.OpLabel uxPotrzebneHasloPopupLabel;
        #endregion

        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
    }
}
