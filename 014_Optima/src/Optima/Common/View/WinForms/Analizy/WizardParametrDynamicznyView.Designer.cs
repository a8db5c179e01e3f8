using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms;
using DevExpress.XtraBars;

namespace Optima.Common.View.WinForms.Analizy
{
    partial class WizardParametrDynamicznyView
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WizardParametrDynamicznyView));
            this.uxWizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.opLabel26 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNazwa = new DevExpress.XtraWizard.WizardPage();
            this.opLabel25 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNazwaParametru = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.uxWizardPageTekst = new DevExpress.XtraWizard.WizardPage();
            this.opLabel27 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPromptParametru = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageTyp = new DevExpress.XtraWizard.WizardPage();
            this.opGroup1 = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxTypParametruRadio = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItemText = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemTextM = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem1 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem2 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem3 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem4 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem5 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem6 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemCzas = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItemDataCzas = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxWizardPageUstawieniaText = new DevExpress.XtraWizard.WizardPage();
            this.codeButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWzorzecTekst = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.codeTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.maxLengthSpin = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.upperCaseCheckBox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.complexValueLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageUstawieniaSpin = new DevExpress.XtraWizard.WizardPage();
            this.uxWzorzecLiczba = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.opLabel11 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOgraniczZakres = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUjemneWartosci = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxKrok = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.opLabel10 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxMaksymalna = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxMaksymalnaLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxMinimalna = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxMinimalnaLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPrecyzja = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRozmiarLiczba = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.opLabel6 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageUstawieniaData = new DevExpress.XtraWizard.WizardPage();
            this.datePresetListBox = new Optima.Common.View.WinForms.Controls.OpListBox();
            this.uxWizardPageUstawieniaOpcje = new DevExpress.XtraWizard.WizardPage();
            this.uxWzorzecOpcje = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.opLabel17 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartoscOpcja5 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxTekstOpcja5 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel16 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartoscOpcja4 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxTekstOpcja4 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel15 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartoscOpcja3 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxTekstOpcja3 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel14 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartoscOpcja2 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxTekstOpcja2 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel13 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartoscOpcja1 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxTekstOpcja1 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel12 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageUstawieniaDropDown = new DevExpress.XtraWizard.WizardPage();
            this.uxWzorzecSQLDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.opLabel18 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSQLDropDown = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxWizardPageUstawieniaLookUp = new DevExpress.XtraWizard.WizardPage();
            this.uxListaCOMParametr3Tekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxListaCOMParametr3Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaCOMParametr2Tekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxListaCOMParametr2Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaCOMParametr1Tekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxListaCOMclsidTekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxListaCOMParametr1Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaCOMclsidLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaGenerycznaCheckUkryjKol = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxListaGenerycznaCheckKonfiguracyjna = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxListaGenerycznaTytulTekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxListaGenerycznaTytulLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaGenerycznaLabelSQL = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxListaGenerycznaTekstSQL = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxListaLookUp = new Optima.Common.View.WinForms.Controls.OpListBox();
            this.uxWizardPageUstawieniaWspolne = new DevExpress.XtraWizard.WizardPage();
            this.uxKomunikatBledu = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxLabelKomunikatBledu = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekUkryjLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekZablokujLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWarunekZablokujButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWarunekZablokuj = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWarunekUkryjButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWarunekUkryj = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxEdytujWarunekPoprawnosci = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWarunekPoprawnosci = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel21 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOpisWDymku = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel20 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOpisNaPasku = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel19 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZablokujParametr = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUkryjParametr = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxWizardPageWartoscPoczatkowa = new DevExpress.XtraWizard.WizardPage();
            this.opLabel29 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel28 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZapamietywanieWRejestrze = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxEdytujWartoscPoczatkowa = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWartoscPoczatkowa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel24 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageUstawieniaCzas = new DevExpress.XtraWizard.WizardPage();
            this.timePresetListBox = new Optima.Common.View.WinForms.Controls.OpListBox();
            this.uxWizardPageUstawieniaDataCzas = new DevExpress.XtraWizard.WizardPage();
            this.extraPresetListBox = new Optima.Common.View.WinForms.Controls.OpListBox();
            this.editorGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.promptLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZrodloParametru = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxKoniec = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPoprzedniaStrona = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxNastepnaStrona = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardControl1)).BeginInit();
            this.uxWizardControl1.SuspendLayout();
            this.welcomeWizardPage1.SuspendLayout();
            this.uxWizardPageNazwa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaParametru.Properties)).BeginInit();
            this.uxWizardPageTekst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPromptParametru.Properties)).BeginInit();
            this.uxWizardPageTyp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).BeginInit();
            this.opGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypParametruRadio.Properties)).BeginInit();
            this.uxWizardPageUstawieniaText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecTekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxLengthSpin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperCaseCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperCaseCheckBox.Properties)).BeginInit();
            this.uxWizardPageUstawieniaSpin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecLiczba.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczZakres)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczZakres.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUjemneWartosci)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUjemneWartosci.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKrok.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMaksymalna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMinimalna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrecyzja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRozmiarLiczba.Properties)).BeginInit();
            this.uxWizardPageUstawieniaData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datePresetListBox)).BeginInit();
            this.uxWizardPageUstawieniaOpcje.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecOpcje.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja1.Properties)).BeginInit();
            this.uxWizardPageUstawieniaDropDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecSQLDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSQLDropDown.Properties)).BeginInit();
            this.uxWizardPageUstawieniaLookUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr3Tekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr2Tekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr1Tekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMclsidTekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckUkryjKol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckUkryjKol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckKonfiguracyjna)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckKonfiguracyjna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaTytulTekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaTekstSQL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaLookUp)).BeginInit();
            this.uxWizardPageUstawieniaWspolne.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKomunikatBledu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekZablokuj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekUkryj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekPoprawnosci.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisWDymku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisNaPasku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZablokujParametr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZablokujParametr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjParametr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjParametr.Properties)).BeginInit();
            this.uxWizardPageWartoscPoczatkowa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapamietywanieWRejestrze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapamietywanieWRejestrze.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscPoczatkowa.Properties)).BeginInit();
            this.uxWizardPageUstawieniaCzas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timePresetListBox)).BeginInit();
            this.uxWizardPageUstawieniaDataCzas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extraPresetListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorGroup)).BeginInit();
            this.editorGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZrodloParametru.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwaParametru, resources.GetString("uxNazwaParametru.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPromptParametru, resources.GetString("uxPromptParametru.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.codeButton, resources.GetString("uxEdytujWarunekWielkieLitery.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWzorzecTekst, resources.GetString("uxWzorzecTekst.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.codeTextBox, resources.GetString("uxWarunekWielkieLitery.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.maxLengthSpin, resources.GetString("uxDlugoscTekstu.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.upperCaseCheckBox, resources.GetString("uxTylkoWielkieLitery.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWzorzecLiczba, resources.GetString("uxWzorzecLiczba.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOgraniczZakres, resources.GetString("uxOgraniczZakres.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUjemneWartosci, resources.GetString("uxUjemneWartosci.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKrok, resources.GetString("uxKrok.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxMaksymalna, resources.GetString("uxMaksymalna.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxMinimalna, resources.GetString("uxMinimalna.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrecyzja, resources.GetString("uxPrecyzja.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRozmiarLiczba, resources.GetString("uxRozmiarLiczba.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.datePresetListBox, resources.GetString("uxWartoscData.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWzorzecOpcje, resources.GetString("uxWzorzecOpcje.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscOpcja5, resources.GetString("uxWartoscOpcja5.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekstOpcja5, resources.GetString("uxTekstOpcja5.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscOpcja4, resources.GetString("uxWartoscOpcja4.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekstOpcja4, resources.GetString("uxTekstOpcja4.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscOpcja3, resources.GetString("uxWartoscOpcja3.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekstOpcja3, resources.GetString("uxTekstOpcja3.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscOpcja2, resources.GetString("uxWartoscOpcja2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekstOpcja2, resources.GetString("uxTekstOpcja2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscOpcja1, resources.GetString("uxWartoscOpcja1.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekstOpcja1, resources.GetString("uxTekstOpcja1.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWzorzecSQLDropDown, resources.GetString("uxWzorzecSQLDropDown.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaLookUp, resources.GetString("uxListaLookUp.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKomunikatBledu, resources.GetString("uxKomunikatBledu.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekZablokujButton, resources.GetString("uxWarunekZablokujButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekZablokuj, resources.GetString("uxWarunekZablokuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekUkryjButton, resources.GetString("uxWarunekUkryjButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekUkryj, resources.GetString("uxWarunekUkryj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytujWarunekPoprawnosci, resources.GetString("uxEdytujWarunekPoprawnosci.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunekPoprawnosci, resources.GetString("uxWarunekPoprawnosci.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpisWDymku, resources.GetString("uxOpisWDymku.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpisNaPasku, resources.GetString("uxOpisNaPasku.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZablokujParametr, resources.GetString("uxZablokujParametr.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUkryjParametr, resources.GetString("uxUkryjParametr.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytujWartoscPoczatkowa, resources.GetString("uxEdytujWartoscPoczatkowa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartoscPoczatkowa, resources.GetString("uxWartoscPoczatkowa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.timePresetListBox, resources.GetString("uxWartoscCzas.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.extraPresetListBox, resources.GetString("uxWartoscDataCzas.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxWizardControl1
            // 
            resources.ApplyResources(this.uxWizardControl1, "wizardControl1");
            this.uxWizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageNazwa);
            this.uxWizardControl1.Controls.Add(this.completionWizardPage1);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageTekst);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageTyp);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaText);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaSpin);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaData);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaOpcje);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaDropDown);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaLookUp);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaWspolne);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageWartoscPoczatkowa);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaCzas);
            this.uxWizardControl1.Controls.Add(this.uxWizardPageUstawieniaDataCzas);
            this.uxWizardControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxWizardControl1.Name = "wizardControl1";
            this.uxWizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.uxWizardPageNazwa,
            this.uxWizardPageTekst,
            this.uxWizardPageTyp,
            this.uxWizardPageUstawieniaText,
            this.uxWizardPageUstawieniaSpin,
            this.uxWizardPageUstawieniaData,
            this.uxWizardPageUstawieniaOpcje,
            this.uxWizardPageUstawieniaDropDown,
            this.uxWizardPageUstawieniaLookUp,
            this.uxWizardPageUstawieniaCzas,
            this.uxWizardPageUstawieniaDataCzas,
            this.uxWizardPageUstawieniaWspolne,
            this.uxWizardPageWartoscPoczatkowa,
            this.completionWizardPage1});
            this.uxWizardControl1.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.OnWizardPageChanged);
            this.uxWizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.OnWizardPageChanging);
            this.uxWizardControl1.CancelClick += new System.ComponentModel.CancelEventHandler(this.OnCancelled);
            this.uxWizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.CompleteWizard);
            this.uxWizardControl1.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.OnCommandButtonClick);
            this.uxWizardControl1.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.OnFinishButtonClick);
            this.uxWizardControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.AllowBack = false;
            this.welcomeWizardPage1.AllowCancel = false;
            this.welcomeWizardPage1.Controls.Add(this.opLabel26);
            resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            // 
            // opLabel26
            // 
            resources.ApplyResources(this.opLabel26, "opLabel26");
            this.opLabel26.Name = "opLabel26";
            // 
            // uxWizardPageNazwa
            // 
            this.uxWizardPageNazwa.AllowBack = false;
            this.uxWizardPageNazwa.AllowCancel = false;
            this.uxWizardPageNazwa.Controls.Add(this.opLabel25);
            this.uxWizardPageNazwa.Controls.Add(this.opLabel1);
            this.uxWizardPageNazwa.Controls.Add(this.uxNazwaParametru);
            resources.ApplyResources(this.uxWizardPageNazwa, "wp_krok1_Nazwa");
            this.uxWizardPageNazwa.Name = "wp_krok1_Nazwa";
            this.uxWizardPageNazwa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // opLabel25
            // 
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel1.Appearance.Font")));
            this.opLabel1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxNazwaParametru
            // 
            resources.ApplyResources(this.uxNazwaParametru, "uxNazwaParametru");
            this.uxNazwaParametru.MenuManager = this.uxRibbon;
            this.uxNazwaParametru.Name = "uxNazwaParametru";
            this.uxNazwaParametru.Properties.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxNazwaParametru.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxNazwaParametru.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.AllowBack = false;
            this.completionWizardPage1.AllowCancel = false;
            resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxWizardPageTekst
            // 
            this.uxWizardPageTekst.AllowBack = false;
            this.uxWizardPageTekst.AllowCancel = false;
            this.uxWizardPageTekst.Controls.Add(this.opLabel27);
            this.uxWizardPageTekst.Controls.Add(this.uxPromptParametru);
            this.uxWizardPageTekst.Controls.Add(this.opLabel2);
            resources.ApplyResources(this.uxWizardPageTekst, "wp_krok2_Prompt");
            this.uxWizardPageTekst.Name = "wp_krok2_Prompt";
            this.uxWizardPageTekst.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // opLabel27
            // 
            resources.ApplyResources(this.opLabel27, "opLabel27");
            this.opLabel27.Name = "opLabel27";
            // 
            // uxPromptParametru
            // 
            resources.ApplyResources(this.uxPromptParametru, "uxPromptParametru");
            this.uxPromptParametru.MenuManager = this.uxRibbon;
            this.uxPromptParametru.Name = "uxPromptParametru";
            this.uxPromptParametru.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxPromptParametru.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel2
            // 
            this.opLabel2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel2.Appearance.Font")));
            this.opLabel2.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxWizardPageTyp
            // 
            this.uxWizardPageTyp.AllowBack = false;
            this.uxWizardPageTyp.AllowCancel = false;
            this.uxWizardPageTyp.Controls.Add(this.opGroup1);
            resources.ApplyResources(this.uxWizardPageTyp, "wp_krok3_Typ");
            this.uxWizardPageTyp.Name = "wp_krok3_Typ";
            this.uxWizardPageTyp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // opGroup1
            // 
            this.opGroup1.CollapsingEnabled = false;
            this.opGroup1.Controls.Add(this.uxTypParametruRadio);
            resources.ApplyResources(this.opGroup1, "opGroup1");
            this.opGroup1.Name = "opGroup1";
            // 
            // uxTypParametruRadio
            // 
            resources.ApplyResources(this.uxTypParametruRadio, "uxTypParametruRadio");
            this.uxTypParametruRadio.Name = "uxTypParametruRadio";
            this.uxTypParametruRadio.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxTypParametruRadio.Properties.Appearance.Options.UseBackColor = true;
            this.uxTypParametruRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItemText,
            this.opRadioGroupItemTextM,
            this.opRadioGroupItem1,
            this.opRadioGroupItem2,
            this.opRadioGroupItem3,
            this.opRadioGroupItem4,
            this.opRadioGroupItem5,
            this.opRadioGroupItem6,
            this.opRadioGroupItemCzas,
            this.opRadioGroupItemDataCzas});
            this.uxTypParametruRadio.SelectedIndexChanged += new System.EventHandler(this.OnControlTypeChanged);
            // 
            // opRadioGroupItemText
            // 
            resources.ApplyResources(this.opRadioGroupItemText, "opRadioGroupItemText");
            // 
            // opRadioGroupItemTextM
            // 
            resources.ApplyResources(this.opRadioGroupItemTextM, "opRadioGroupItemTextM");
            // 
            // opRadioGroupItem1
            // 
            resources.ApplyResources(this.opRadioGroupItem1, "opRadioGroupItem1");
            // 
            // opRadioGroupItem2
            // 
            resources.ApplyResources(this.opRadioGroupItem2, "opRadioGroupItem2");
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            // 
            // opRadioGroupItem5
            // 
            resources.ApplyResources(this.opRadioGroupItem5, "opRadioGroupItem5");
            // 
            // opRadioGroupItem6
            // 
            resources.ApplyResources(this.opRadioGroupItem6, "opRadioGroupItem6");
            // 
            // opRadioGroupItemCzas
            // 
            resources.ApplyResources(this.opRadioGroupItemCzas, "opRadioGroupItemCzas");
            // 
            // opRadioGroupItemDataCzas
            // 
            resources.ApplyResources(this.opRadioGroupItemDataCzas, "opRadioGroupItemDataCzas");
            // 
            // uxWizardPageUstawieniaText
            // 
            this.uxWizardPageUstawieniaText.AllowBack = false;
            this.uxWizardPageUstawieniaText.AllowCancel = false;
            this.uxWizardPageUstawieniaText.Controls.Add(this.codeButton);
            this.uxWizardPageUstawieniaText.Controls.Add(this.uxWzorzecTekst);
            this.uxWizardPageUstawieniaText.Controls.Add(this.codeTextBox);
            this.uxWizardPageUstawieniaText.Controls.Add(this.maxLengthSpin);
            this.uxWizardPageUstawieniaText.Controls.Add(this.upperCaseCheckBox);
            this.uxWizardPageUstawieniaText.Controls.Add(this.opLabel5);
            this.uxWizardPageUstawieniaText.Controls.Add(this.complexValueLabel);
            this.uxWizardPageUstawieniaText.Controls.Add(this.opLabel3);
            resources.ApplyResources(this.uxWizardPageUstawieniaText, "wp_krok4_UstawieniaText");
            this.uxWizardPageUstawieniaText.Name = "wp_krok4_UstawieniaText";
            this.uxWizardPageUstawieniaText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // codeButton
            // 
            resources.ApplyResources(this.codeButton, "uxEdytujWarunekWielkieLitery");
            this.codeButton.Name = "uxEdytujWarunekWielkieLitery";
            this.codeButton.Click += new System.EventHandler(this.OnOpenExpressionBuilder);
            // 
            // uxWzorzecTekst
            // 
            resources.ApplyResources(this.uxWzorzecTekst, "uxWzorzecTekst");
            this.uxWzorzecTekst.MenuManager = this.uxRibbon;
            this.uxWzorzecTekst.Name = "uxWzorzecTekst";
            this.uxWzorzecTekst.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxWzorzecTekst.Properties.Buttons"))))});
            this.uxWzorzecTekst.Properties.Items.AddRange(new object[] {
            resources.GetString("uxWzorzecTekst.Properties.Items"),
            resources.GetString("uxWzorzecTekst.Properties.Items1"),
            resources.GetString("uxWzorzecTekst.Properties.Items2"),
            resources.GetString("uxWzorzecTekst.Properties.Items3")});
            this.uxWzorzecTekst.SelectedIndexChanged += new System.EventHandler(this.OnLengthPresetSelected);
            // 
            // codeTextBox
            // 
            resources.ApplyResources(this.codeTextBox, "uxWarunekWielkieLitery");
            this.codeTextBox.MenuManager = this.uxRibbon;
            this.codeTextBox.Name = "uxWarunekWielkieLitery";
            this.codeTextBox.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.codeTextBox.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // maxLengthSpin
            // 
            resources.ApplyResources(this.maxLengthSpin, "uxDlugoscTekstu");
            this.maxLengthSpin.MenuManager = this.uxRibbon;
            this.maxLengthSpin.Name = "uxDlugoscTekstu";
            this.maxLengthSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxLengthSpin.Properties.IsFloatValue = false;
            this.maxLengthSpin.Properties.Mask.EditMask = resources.GetString("uxDlugoscTekstu.Properties.Mask.EditMask");
            this.maxLengthSpin.Properties.MaxValue = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.maxLengthSpin.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxLengthSpin.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.maxLengthSpin.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // upperCaseCheckBox
            // 
            resources.ApplyResources(this.upperCaseCheckBox, "uxTylkoWielkieLitery");
            this.upperCaseCheckBox.Name = "uxTylkoWielkieLitery";
            this.upperCaseCheckBox.Properties.Caption = resources.GetString("uxTylkoWielkieLitery.Properties.Caption");
            this.upperCaseCheckBox.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // complexValueLabel
            // 
            resources.ApplyResources(this.complexValueLabel, "uxWarunekWielkieLiteryLabel");
            this.complexValueLabel.Name = "uxWarunekWielkieLiteryLabel";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // uxWizardPageUstawieniaSpin
            // 
            this.uxWizardPageUstawieniaSpin.AllowBack = false;
            this.uxWizardPageUstawieniaSpin.AllowCancel = false;
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxWzorzecLiczba);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.opLabel11);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxOgraniczZakres);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxUjemneWartosci);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxKrok);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.opLabel10);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxMaksymalna);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxMaksymalnaLabel);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxMinimalna);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxMinimalnaLabel);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxPrecyzja);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.opLabel7);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.uxRozmiarLiczba);
            this.uxWizardPageUstawieniaSpin.Controls.Add(this.opLabel6);
            resources.ApplyResources(this.uxWizardPageUstawieniaSpin, "wp_krok4_UstawieniaSpin");
            this.uxWizardPageUstawieniaSpin.Name = "wp_krok4_UstawieniaSpin";
            this.uxWizardPageUstawieniaSpin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxWzorzecLiczba
            // 
            resources.ApplyResources(this.uxWzorzecLiczba, "uxWzorzecLiczba");
            this.uxWzorzecLiczba.MenuManager = this.uxRibbon;
            this.uxWzorzecLiczba.Name = "uxWzorzecLiczba";
            this.uxWzorzecLiczba.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxWzorzecLiczba.Properties.Buttons"))))});
            this.uxWzorzecLiczba.Properties.Items.AddRange(new object[] {
            resources.GetString("uxWzorzecLiczba.Properties.Items"),
            resources.GetString("uxWzorzecLiczba.Properties.Items1"),
            resources.GetString("uxWzorzecLiczba.Properties.Items2"),
            resources.GetString("uxWzorzecLiczba.Properties.Items3")});
            this.uxWzorzecLiczba.SelectedIndexChanged += new System.EventHandler(this.ApplyPresetValues);
            // 
            // opLabel11
            // 
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            // 
            // uxOgraniczZakres
            // 
            resources.ApplyResources(this.uxOgraniczZakres, "uxOgraniczZakres");
            this.uxOgraniczZakres.Name = "uxOgraniczZakres";
            this.uxOgraniczZakres.Properties.Caption = resources.GetString("uxOgraniczZakres.Properties.Caption");
            this.uxOgraniczZakres.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxUjemneWartosci
            // 
            resources.ApplyResources(this.uxUjemneWartosci, "uxUjemneWartosci");
            this.uxUjemneWartosci.Name = "uxUjemneWartosci";
            this.uxUjemneWartosci.Properties.Caption = resources.GetString("uxUjemneWartosci.Properties.Caption");
            this.uxUjemneWartosci.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxKrok
            // 
            resources.ApplyResources(this.uxKrok, "uxKrok");
            this.uxKrok.MenuManager = this.uxRibbon;
            this.uxKrok.Name = "uxKrok";
            this.uxKrok.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxKrok.Leave += new System.EventHandler(this.ApplySpinLimits);
            this.uxKrok.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel10
            // 
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            // 
            // uxMaksymalna
            // 
            resources.ApplyResources(this.uxMaksymalna, "uxMaksymalna");
            this.uxMaksymalna.MenuManager = this.uxRibbon;
            this.uxMaksymalna.Name = "uxMaksymalna";
            this.uxMaksymalna.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxMaksymalna.Leave += new System.EventHandler(this.ApplySpinLimits);
            this.uxMaksymalna.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxMaksymalnaLabel
            // 
            resources.ApplyResources(this.uxMaksymalnaLabel, "uxMaksymalnaLabel");
            this.uxMaksymalnaLabel.Name = "uxMaksymalnaLabel";
            // 
            // uxMinimalna
            // 
            resources.ApplyResources(this.uxMinimalna, "uxMinimalna");
            this.uxMinimalna.MenuManager = this.uxRibbon;
            this.uxMinimalna.Name = "uxMinimalna";
            this.uxMinimalna.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxMinimalna.Leave += new System.EventHandler(this.ApplySpinLimits);
            this.uxMinimalna.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxMinimalnaLabel
            // 
            resources.ApplyResources(this.uxMinimalnaLabel, "uxMinimalnaLabel");
            this.uxMinimalnaLabel.Name = "uxMinimalnaLabel";
            // 
            // uxPrecyzja
            // 
            resources.ApplyResources(this.uxPrecyzja, "uxPrecyzja");
            this.uxPrecyzja.MenuManager = this.uxRibbon;
            this.uxPrecyzja.Name = "uxPrecyzja";
            this.uxPrecyzja.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxPrecyzja.Properties.IsFloatValue = false;
            this.uxPrecyzja.Properties.Mask.EditMask = resources.GetString("uxPrecyzja.Properties.Mask.EditMask");
            this.uxPrecyzja.Properties.MaxValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.uxPrecyzja.EditValueChanged += new System.EventHandler(this.UpdateEditMask);
            this.uxPrecyzja.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxPrecyzja.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel7
            // 
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // uxRozmiarLiczba
            // 
            resources.ApplyResources(this.uxRozmiarLiczba, "uxRozmiarLiczba");
            this.uxRozmiarLiczba.MenuManager = this.uxRibbon;
            this.uxRozmiarLiczba.Name = "uxRozmiarLiczba";
            this.uxRozmiarLiczba.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxRozmiarLiczba.Properties.IsFloatValue = false;
            this.uxRozmiarLiczba.Properties.Mask.EditMask = resources.GetString("uxRozmiarLiczba.Properties.Mask.EditMask");
            this.uxRozmiarLiczba.Properties.MaxValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.uxRozmiarLiczba.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.uxRozmiarLiczba.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxRozmiarLiczba.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel6
            // 
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            // 
            // uxWizardPageUstawieniaData
            // 
            this.uxWizardPageUstawieniaData.AllowBack = false;
            this.uxWizardPageUstawieniaData.AllowCancel = false;
            this.uxWizardPageUstawieniaData.Controls.Add(this.datePresetListBox);
            resources.ApplyResources(this.uxWizardPageUstawieniaData, "wp_krok4_UstawieniaData");
            this.uxWizardPageUstawieniaData.Name = "wp_krok4_UstawieniaData";
            this.uxWizardPageUstawieniaData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // datePresetListBox
            // 
            this.datePresetListBox.Items.AddRange(new object[] {
            resources.GetString("uxWartoscData.Items"),
            resources.GetString("uxWartoscData.Items1"),
            resources.GetString("uxWartoscData.Items2"),
            resources.GetString("uxWartoscData.Items3"),
            resources.GetString("uxWartoscData.Items4"),
            resources.GetString("uxWartoscData.Items5"),
            resources.GetString("uxWartoscData.Items6")});
            resources.ApplyResources(this.datePresetListBox, "uxWartoscData");
            this.datePresetListBox.Name = "uxWartoscData";
            this.datePresetListBox.SelectedIndexChanged += new System.EventHandler(this.OnDatePresetSelected);
            // 
            // uxWizardPageUstawieniaOpcje
            // 
            this.uxWizardPageUstawieniaOpcje.AllowBack = false;
            this.uxWizardPageUstawieniaOpcje.AllowCancel = false;
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWzorzecOpcje);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel17);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWartoscOpcja5);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxTekstOpcja5);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel16);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWartoscOpcja4);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxTekstOpcja4);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel15);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWartoscOpcja3);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxTekstOpcja3);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel14);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWartoscOpcja2);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxTekstOpcja2);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel13);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxWartoscOpcja1);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.uxTekstOpcja1);
            this.uxWizardPageUstawieniaOpcje.Controls.Add(this.opLabel12);
            resources.ApplyResources(this.uxWizardPageUstawieniaOpcje, "wp_krok4_UstawieniaOpcje");
            this.uxWizardPageUstawieniaOpcje.Name = "wp_krok4_UstawieniaOpcje";
            this.uxWizardPageUstawieniaOpcje.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxWzorzecOpcje
            // 
            resources.ApplyResources(this.uxWzorzecOpcje, "uxWzorzecOpcje");
            this.uxWzorzecOpcje.MenuManager = this.uxRibbon;
            this.uxWzorzecOpcje.Name = "uxWzorzecOpcje";
            this.uxWzorzecOpcje.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxWzorzecOpcje.Properties.Buttons"))))});
            this.uxWzorzecOpcje.Properties.Items.AddRange(new object[] {
            resources.GetString("uxWzorzecOpcje.Properties.Items"),
            resources.GetString("uxWzorzecOpcje.Properties.Items1")});
            this.uxWzorzecOpcje.SelectedIndexChanged += new System.EventHandler(this.FillNettoBruttoOptions);
            // 
            // opLabel17
            // 
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // uxWartoscOpcja5
            // 
            resources.ApplyResources(this.uxWartoscOpcja5, "uxWartoscOpcja5");
            this.uxWartoscOpcja5.MenuManager = this.uxRibbon;
            this.uxWartoscOpcja5.Name = "uxWartoscOpcja5";
            this.uxWartoscOpcja5.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // uxTekstOpcja5
            // 
            resources.ApplyResources(this.uxTekstOpcja5, "uxTekstOpcja5");
            this.uxTekstOpcja5.MenuManager = this.uxRibbon;
            this.uxTekstOpcja5.Name = "uxTekstOpcja5";
            this.uxTekstOpcja5.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // opLabel16
            // 
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // uxWartoscOpcja4
            // 
            resources.ApplyResources(this.uxWartoscOpcja4, "uxWartoscOpcja4");
            this.uxWartoscOpcja4.MenuManager = this.uxRibbon;
            this.uxWartoscOpcja4.Name = "uxWartoscOpcja4";
            this.uxWartoscOpcja4.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // uxTekstOpcja4
            // 
            resources.ApplyResources(this.uxTekstOpcja4, "uxTekstOpcja4");
            this.uxTekstOpcja4.MenuManager = this.uxRibbon;
            this.uxTekstOpcja4.Name = "uxTekstOpcja4";
            this.uxTekstOpcja4.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // opLabel15
            // 
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // uxWartoscOpcja3
            // 
            resources.ApplyResources(this.uxWartoscOpcja3, "uxWartoscOpcja3");
            this.uxWartoscOpcja3.MenuManager = this.uxRibbon;
            this.uxWartoscOpcja3.Name = "uxWartoscOpcja3";
            this.uxWartoscOpcja3.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // uxTekstOpcja3
            // 
            resources.ApplyResources(this.uxTekstOpcja3, "uxTekstOpcja3");
            this.uxTekstOpcja3.MenuManager = this.uxRibbon;
            this.uxTekstOpcja3.Name = "uxTekstOpcja3";
            this.uxTekstOpcja3.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // opLabel14
            // 
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // uxWartoscOpcja2
            // 
            resources.ApplyResources(this.uxWartoscOpcja2, "uxWartoscOpcja2");
            this.uxWartoscOpcja2.MenuManager = this.uxRibbon;
            this.uxWartoscOpcja2.Name = "uxWartoscOpcja2";
            this.uxWartoscOpcja2.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // uxTekstOpcja2
            // 
            resources.ApplyResources(this.uxTekstOpcja2, "uxTekstOpcja2");
            this.uxTekstOpcja2.MenuManager = this.uxRibbon;
            this.uxTekstOpcja2.Name = "uxTekstOpcja2";
            this.uxTekstOpcja2.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // opLabel13
            // 
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            // 
            // uxWartoscOpcja1
            // 
            resources.ApplyResources(this.uxWartoscOpcja1, "uxWartoscOpcja1");
            this.uxWartoscOpcja1.MenuManager = this.uxRibbon;
            this.uxWartoscOpcja1.Name = "uxWartoscOpcja1";
            this.uxWartoscOpcja1.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // uxTekstOpcja1
            // 
            resources.ApplyResources(this.uxTekstOpcja1, "uxTekstOpcja1");
            this.uxTekstOpcja1.MenuManager = this.uxRibbon;
            this.uxTekstOpcja1.Name = "uxTekstOpcja1";
            this.uxTekstOpcja1.Leave += new System.EventHandler(this.OnSaveOptionsClick);
            // 
            // opLabel12
            // 
            resources.ApplyResources(this.opLabel12, "opLabel12");
            this.opLabel12.Name = "opLabel12";
            // 
            // uxWizardPageUstawieniaDropDown
            // 
            this.uxWizardPageUstawieniaDropDown.AllowBack = false;
            this.uxWizardPageUstawieniaDropDown.AllowCancel = false;
            this.uxWizardPageUstawieniaDropDown.Controls.Add(this.uxWzorzecSQLDropDown);
            this.uxWizardPageUstawieniaDropDown.Controls.Add(this.opLabel18);
            this.uxWizardPageUstawieniaDropDown.Controls.Add(this.uxSQLDropDown);
            resources.ApplyResources(this.uxWizardPageUstawieniaDropDown, "wp_krok4_UstawieniaDropDown");
            this.uxWizardPageUstawieniaDropDown.Name = "wp_krok4_UstawieniaDropDown";
            this.uxWizardPageUstawieniaDropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxWzorzecSQLDropDown
            // 
            resources.ApplyResources(this.uxWzorzecSQLDropDown, "uxWzorzecSQLDropDown");
            this.uxWzorzecSQLDropDown.MenuManager = this.uxRibbon;
            this.uxWzorzecSQLDropDown.Name = "uxWzorzecSQLDropDown";
            this.uxWzorzecSQLDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxWzorzecSQLDropDown.Properties.Buttons"))))});
            this.uxWzorzecSQLDropDown.Properties.Items.AddRange(new object[] {
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items"),
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items1"),
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items2"),
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items3"),
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items4"),
            resources.GetString("uxWzorzecSQLDropDown.Properties.Items5")});
            this.uxWzorzecSQLDropDown.SelectedIndexChanged += new System.EventHandler(this.OnSourceTypeChanged);
            // 
            // opLabel18
            // 
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // uxSQLDropDown
            // 
            resources.ApplyResources(this.uxSQLDropDown, "uxSQLDropDown");
            this.uxSQLDropDown.MenuManager = this.uxRibbon;
            this.uxSQLDropDown.Name = "uxSQLDropDown";
            this.uxSQLDropDown.Leave += new System.EventHandler(this.ResetComplexValue);
            // 
            // uxWizardPageUstawieniaLookUp
            // 
            this.uxWizardPageUstawieniaLookUp.AllowBack = false;
            this.uxWizardPageUstawieniaLookUp.AllowCancel = false;
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr3Tekst);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr3Label);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr2Tekst);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr2Label);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr1Tekst);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMclsidTekst);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMParametr1Label);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaCOMclsidLabel);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaCheckUkryjKol);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaCheckKonfiguracyjna);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaTytulTekst);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaTytulLabel);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaLabelSQL);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaGenerycznaTekstSQL);
            this.uxWizardPageUstawieniaLookUp.Controls.Add(this.uxListaLookUp);
            resources.ApplyResources(this.uxWizardPageUstawieniaLookUp, "wp_krok4_UstawieniaLookUp");
            this.uxWizardPageUstawieniaLookUp.Name = "wp_krok4_UstawieniaLookUp";
            this.uxWizardPageUstawieniaLookUp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxListaCOMParametr3Tekst
            // 
            resources.ApplyResources(this.uxListaCOMParametr3Tekst, "uxListaCOMParametr3Tekst");
            this.uxListaCOMParametr3Tekst.MenuManager = this.uxRibbon;
            this.uxListaCOMParametr3Tekst.Name = "uxListaCOMParametr3Tekst";
            this.uxListaCOMParametr3Tekst.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaCOMParametr3Label
            // 
            resources.ApplyResources(this.uxListaCOMParametr3Label, "uxListaCOMParametr3Label");
            this.uxListaCOMParametr3Label.Name = "uxListaCOMParametr3Label";
            // 
            // uxListaCOMParametr2Tekst
            // 
            resources.ApplyResources(this.uxListaCOMParametr2Tekst, "uxListaCOMParametr2Tekst");
            this.uxListaCOMParametr2Tekst.MenuManager = this.uxRibbon;
            this.uxListaCOMParametr2Tekst.Name = "uxListaCOMParametr2Tekst";
            this.uxListaCOMParametr2Tekst.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaCOMParametr2Label
            // 
            resources.ApplyResources(this.uxListaCOMParametr2Label, "uxListaCOMParametr2Label");
            this.uxListaCOMParametr2Label.Name = "uxListaCOMParametr2Label";
            // 
            // uxListaCOMParametr1Tekst
            // 
            resources.ApplyResources(this.uxListaCOMParametr1Tekst, "uxListaCOMParametr1Tekst");
            this.uxListaCOMParametr1Tekst.MenuManager = this.uxRibbon;
            this.uxListaCOMParametr1Tekst.Name = "uxListaCOMParametr1Tekst";
            this.uxListaCOMParametr1Tekst.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaCOMclsidTekst
            // 
            resources.ApplyResources(this.uxListaCOMclsidTekst, "uxListaCOMclsidTekst");
            this.uxListaCOMclsidTekst.MenuManager = this.uxRibbon;
            this.uxListaCOMclsidTekst.Name = "uxListaCOMclsidTekst";
            this.uxListaCOMclsidTekst.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaCOMParametr1Label
            // 
            resources.ApplyResources(this.uxListaCOMParametr1Label, "uxListaCOMParametr1Label");
            this.uxListaCOMParametr1Label.Name = "uxListaCOMParametr1Label";
            // 
            // uxListaCOMclsidLabel
            // 
            resources.ApplyResources(this.uxListaCOMclsidLabel, "uxListaCOMclsidLabel");
            this.uxListaCOMclsidLabel.Name = "uxListaCOMclsidLabel";
            // 
            // uxListaGenerycznaCheckUkryjKol
            // 
            resources.ApplyResources(this.uxListaGenerycznaCheckUkryjKol, "uxListaGenerycznaCheckUkryjKol");
            this.uxListaGenerycznaCheckUkryjKol.Name = "uxListaGenerycznaCheckUkryjKol";
            this.uxListaGenerycznaCheckUkryjKol.Properties.Caption = resources.GetString("uxListaGenerycznaCheckUkryjKol.Properties.Caption");
            this.uxListaGenerycznaCheckUkryjKol.CheckStateChanged += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaGenerycznaCheckKonfiguracyjna
            // 
            resources.ApplyResources(this.uxListaGenerycznaCheckKonfiguracyjna, "uxListaGenerycznaCheckKonfiguracyjna");
            this.uxListaGenerycznaCheckKonfiguracyjna.Name = "uxListaGenerycznaCheckKonfiguracyjna";
            this.uxListaGenerycznaCheckKonfiguracyjna.Properties.Caption = resources.GetString("uxListaGenerycznaCheckKonfiguracyjna.Properties.Caption");
            this.uxListaGenerycznaCheckKonfiguracyjna.CheckStateChanged += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaGenerycznaTytulTekst
            // 
            resources.ApplyResources(this.uxListaGenerycznaTytulTekst, "uxListaGenerycznaTytulTekst");
            this.uxListaGenerycznaTytulTekst.MenuManager = this.uxRibbon;
            this.uxListaGenerycznaTytulTekst.Name = "uxListaGenerycznaTytulTekst";
            this.uxListaGenerycznaTytulTekst.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaGenerycznaTytulLabel
            // 
            resources.ApplyResources(this.uxListaGenerycznaTytulLabel, "uxListaGenerycznaTytulLabel");
            this.uxListaGenerycznaTytulLabel.Name = "uxListaGenerycznaTytulLabel";
            // 
            // uxListaGenerycznaLabelSQL
            // 
            resources.ApplyResources(this.uxListaGenerycznaLabelSQL, "uxListaGenerycznaLabelSQL");
            this.uxListaGenerycznaLabelSQL.Name = "uxListaGenerycznaLabelSQL";
            // 
            // uxListaGenerycznaTekstSQL
            // 
            resources.ApplyResources(this.uxListaGenerycznaTekstSQL, "uxListaGenerycznaTekstSQL");
            this.uxListaGenerycznaTekstSQL.MenuManager = this.uxRibbon;
            this.uxListaGenerycznaTekstSQL.Name = "uxListaGenerycznaTekstSQL";
            this.uxListaGenerycznaTekstSQL.Leave += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxListaLookUp
            // 
            this.uxListaLookUp.Items.AddRange(new object[] {
            resources.GetString("uxListaLookUp.Items"),
            resources.GetString("uxListaLookUp.Items1"),
            resources.GetString("uxListaLookUp.Items2"),
            resources.GetString("uxListaLookUp.Items3"),
            resources.GetString("uxListaLookUp.Items4"),
            resources.GetString("uxListaLookUp.Items5"),
            resources.GetString("uxListaLookUp.Items6"),
            resources.GetString("uxListaLookUp.Items7"),
            resources.GetString("uxListaLookUp.Items8"),
            resources.GetString("uxListaLookUp.Items9"),
            resources.GetString("uxListaLookUp.Items10"),
            resources.GetString("uxListaLookUp.Items11"),
            resources.GetString("uxListaLookUp.Items12"),
            resources.GetString("uxListaLookUp.Items13"),
            resources.GetString("uxListaLookUp.Items14"),
            resources.GetString("uxListaLookUp.Items15"),
            resources.GetString("uxListaLookUp.Items16"),
            resources.GetString("uxListaLookUp.Items17"),
            resources.GetString("uxListaLookUp.Items18"),
            resources.GetString("uxListaLookUp.Items19"),
            resources.GetString("uxListaLookUp.Items20"),
            resources.GetString("uxListaLookUp.Items21")});
            resources.ApplyResources(this.uxListaLookUp, "uxListaLookUp");
            this.uxListaLookUp.Name = "uxListaLookUp";
            this.uxListaLookUp.SelectedIndexChanged += new System.EventHandler(this.BuildLookupFromSelection);
            // 
            // uxWizardPageUstawieniaWspolne
            // 
            this.uxWizardPageUstawieniaWspolne.AllowBack = false;
            this.uxWizardPageUstawieniaWspolne.AllowCancel = false;
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxKomunikatBledu);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxLabelKomunikatBledu);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekUkryjLabel);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekZablokujLabel);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekZablokujButton);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekZablokuj);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekUkryjButton);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekUkryj);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxEdytujWarunekPoprawnosci);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxWarunekPoprawnosci);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.opLabel21);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxOpisWDymku);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.opLabel20);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxOpisNaPasku);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.opLabel19);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxZablokujParametr);
            this.uxWizardPageUstawieniaWspolne.Controls.Add(this.uxUkryjParametr);
            resources.ApplyResources(this.uxWizardPageUstawieniaWspolne, "wp_krok5_UstawieniaWspolne");
            this.uxWizardPageUstawieniaWspolne.Name = "wp_krok5_UstawieniaWspolne";
            this.uxWizardPageUstawieniaWspolne.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // uxKomunikatBledu
            // 
            resources.ApplyResources(this.uxKomunikatBledu, "uxKomunikatBledu");
            this.uxKomunikatBledu.MenuManager = this.uxRibbon;
            this.uxKomunikatBledu.Name = "uxKomunikatBledu";
            this.uxKomunikatBledu.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxKomunikatBledu.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxLabelKomunikatBledu
            // 
            resources.ApplyResources(this.uxLabelKomunikatBledu, "uxLabelKomunikatBledu");
            this.uxLabelKomunikatBledu.Name = "uxLabelKomunikatBledu";
            // 
            // uxWarunekUkryjLabel
            // 
            resources.ApplyResources(this.uxWarunekUkryjLabel, "uxWarunekUkryjLabel");
            this.uxWarunekUkryjLabel.Name = "uxWarunekUkryjLabel";
            // 
            // uxWarunekZablokujLabel
            // 
            resources.ApplyResources(this.uxWarunekZablokujLabel, "uxWarunekZablokujLabel");
            this.uxWarunekZablokujLabel.Name = "uxWarunekZablokujLabel";
            // 
            // uxWarunekZablokujButton
            // 
            resources.ApplyResources(this.uxWarunekZablokujButton, "uxWarunekZablokujButton");
            this.uxWarunekZablokujButton.Name = "uxWarunekZablokujButton";
            this.uxWarunekZablokujButton.Click += new System.EventHandler(this.OnOpenExpressionBuilder);
            // 
            // uxWarunekZablokuj
            // 
            resources.ApplyResources(this.uxWarunekZablokuj, "uxWarunekZablokuj");
            this.uxWarunekZablokuj.MenuManager = this.uxRibbon;
            this.uxWarunekZablokuj.Name = "uxWarunekZablokuj";
            this.uxWarunekZablokuj.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxWarunekZablokuj.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxWarunekUkryjButton
            // 
            resources.ApplyResources(this.uxWarunekUkryjButton, "uxWarunekUkryjButton");
            this.uxWarunekUkryjButton.Name = "uxWarunekUkryjButton";
            this.uxWarunekUkryjButton.Click += new System.EventHandler(this.OnOpenExpressionBuilder);
            // 
            // uxWarunekUkryj
            // 
            resources.ApplyResources(this.uxWarunekUkryj, "uxWarunekUkryj");
            this.uxWarunekUkryj.MenuManager = this.uxRibbon;
            this.uxWarunekUkryj.Name = "uxWarunekUkryj";
            this.uxWarunekUkryj.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxWarunekUkryj.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxEdytujWarunekPoprawnosci
            // 
            resources.ApplyResources(this.uxEdytujWarunekPoprawnosci, "uxEdytujWarunekPoprawnosci");
            this.uxEdytujWarunekPoprawnosci.Name = "uxEdytujWarunekPoprawnosci";
            this.uxEdytujWarunekPoprawnosci.Click += new System.EventHandler(this.OnOpenExpressionBuilder);
            // 
            // uxWarunekPoprawnosci
            // 
            resources.ApplyResources(this.uxWarunekPoprawnosci, "uxWarunekPoprawnosci");
            this.uxWarunekPoprawnosci.MenuManager = this.uxRibbon;
            this.uxWarunekPoprawnosci.Name = "uxWarunekPoprawnosci";
            this.uxWarunekPoprawnosci.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxWarunekPoprawnosci.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel21
            // 
            resources.ApplyResources(this.opLabel21, "opLabel21");
            this.opLabel21.Name = "opLabel21";
            // 
            // uxOpisWDymku
            // 
            resources.ApplyResources(this.uxOpisWDymku, "uxOpisWDymku");
            this.uxOpisWDymku.MenuManager = this.uxRibbon;
            this.uxOpisWDymku.Name = "uxOpisWDymku";
            this.uxOpisWDymku.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxOpisWDymku.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel20
            // 
            resources.ApplyResources(this.opLabel20, "opLabel20");
            this.opLabel20.Name = "opLabel20";
            // 
            // uxOpisNaPasku
            // 
            resources.ApplyResources(this.uxOpisNaPasku, "uxOpisNaPasku");
            this.uxOpisNaPasku.MenuManager = this.uxRibbon;
            this.uxOpisNaPasku.Name = "uxOpisNaPasku";
            this.uxOpisNaPasku.Leave += new System.EventHandler(this.OnSourceRefresh);
            this.uxOpisNaPasku.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel19
            // 
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // uxZablokujParametr
            // 
            resources.ApplyResources(this.uxZablokujParametr, "uxZablokujParametr");
            this.uxZablokujParametr.Name = "uxZablokujParametr";
            this.uxZablokujParametr.Properties.Caption = resources.GetString("uxZablokujParametr.Properties.Caption");
            this.uxZablokujParametr.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxUkryjParametr
            // 
            resources.ApplyResources(this.uxUkryjParametr, "uxUkryjParametr");
            this.uxUkryjParametr.Name = "uxUkryjParametr";
            this.uxUkryjParametr.Properties.Caption = resources.GetString("uxUkryjParametr.Properties.Caption");
            this.uxUkryjParametr.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxWizardPageWartoscPoczatkowa
            // 
            this.uxWizardPageWartoscPoczatkowa.AllowBack = false;
            this.uxWizardPageWartoscPoczatkowa.AllowCancel = false;
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.opLabel29);
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.opLabel28);
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.uxZapamietywanieWRejestrze);
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.uxEdytujWartoscPoczatkowa);
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.uxWartoscPoczatkowa);
            this.uxWizardPageWartoscPoczatkowa.Controls.Add(this.opLabel24);
            resources.ApplyResources(this.uxWizardPageWartoscPoczatkowa, "wp_krok6_WartoscPoczatkowa");
            this.uxWizardPageWartoscPoczatkowa.Name = "wp_krok6_WartoscPoczatkowa";
            this.uxWizardPageWartoscPoczatkowa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            // 
            // opLabel29
            // 
            resources.ApplyResources(this.opLabel29, "opLabel29");
            this.opLabel29.Name = "opLabel29";
            // 
            // opLabel28
            // 
            resources.ApplyResources(this.opLabel28, "opLabel28");
            this.opLabel28.Name = "opLabel28";
            // 
            // uxZapamietywanieWRejestrze
            // 
            resources.ApplyResources(this.uxZapamietywanieWRejestrze, "uxZapamietywanieWRejestrze");
            this.uxZapamietywanieWRejestrze.Name = "uxZapamietywanieWRejestrze";
            this.uxZapamietywanieWRejestrze.Properties.Caption = resources.GetString("uxZapamietywanieWRejestrze.Properties.Caption");
            this.uxZapamietywanieWRejestrze.CheckStateChanged += new System.EventHandler(this.OnSourceRefresh);
            // 
            // uxEdytujWartoscPoczatkowa
            // 
            resources.ApplyResources(this.uxEdytujWartoscPoczatkowa, "uxEdytujWartoscPoczatkowa");
            this.uxEdytujWartoscPoczatkowa.Name = "uxEdytujWartoscPoczatkowa";
            this.uxEdytujWartoscPoczatkowa.Click += new System.EventHandler(this.OnOpenExpressionBuilder);
            // 
            // uxWartoscPoczatkowa
            // 
            resources.ApplyResources(this.uxWartoscPoczatkowa, "uxWartoscPoczatkowa");
            this.uxWartoscPoczatkowa.MenuManager = this.uxRibbon;
            this.uxWartoscPoczatkowa.Name = "uxWartoscPoczatkowa";
            this.uxWartoscPoczatkowa.Leave += new System.EventHandler(this.OnExpressionTextChanged);
            this.uxWartoscPoczatkowa.Validated += new System.EventHandler(this.OnSourceRefresh);
            // 
            // opLabel24
            // 
            resources.ApplyResources(this.opLabel24, "opLabel24");
            this.opLabel24.Name = "opLabel24";
            // 
            // uxWizardPageUstawieniaCzas
            // 
            this.uxWizardPageUstawieniaCzas.Controls.Add(this.timePresetListBox);
            resources.ApplyResources(this.uxWizardPageUstawieniaCzas, "wp_krok4_UstawieniaCzas");
            this.uxWizardPageUstawieniaCzas.Name = "wp_krok4_UstawieniaCzas";
            // 
            // timePresetListBox
            // 
            this.timePresetListBox.Items.AddRange(new object[] {
            resources.GetString("uxWartoscCzas.Items"),
            resources.GetString("uxWartoscCzas.Items1"),
            resources.GetString("uxWartoscCzas.Items2")});
            resources.ApplyResources(this.timePresetListBox, "uxWartoscCzas");
            this.timePresetListBox.Name = "uxWartoscCzas";
            this.timePresetListBox.SelectedIndexChanged += new System.EventHandler(this.OnTimePresetSelected);
            // 
            // uxWizardPageUstawieniaDataCzas
            // 
            this.uxWizardPageUstawieniaDataCzas.Controls.Add(this.extraPresetListBox);
            resources.ApplyResources(this.uxWizardPageUstawieniaDataCzas, "wp_krok4_UstawieniaDataCzas");
            this.uxWizardPageUstawieniaDataCzas.Name = "wp_krok4_UstawieniaDataCzas";
            // 
            // extraPresetListBox
            // 
            this.extraPresetListBox.Items.AddRange(new object[] {
            resources.GetString("uxWartoscDataCzas.Items"),
            resources.GetString("uxWartoscDataCzas.Items1"),
            resources.GetString("uxWartoscDataCzas.Items2"),
            resources.GetString("uxWartoscDataCzas.Items3"),
            resources.GetString("uxWartoscDataCzas.Items4"),
            resources.GetString("uxWartoscDataCzas.Items5"),
            resources.GetString("uxWartoscDataCzas.Items6")});
            resources.ApplyResources(this.extraPresetListBox, "uxWartoscDataCzas");
            this.extraPresetListBox.Name = "uxWartoscDataCzas";
            this.extraPresetListBox.SelectedValueChanged += new System.EventHandler(this.OnPresetSelectionChanged);
            // 
            // editorGroup
            // 
            resources.ApplyResources(this.editorGroup, "uxPodgladKontrolki");
            this.editorGroup.CollapsingEnabled = false;
            this.editorGroup.Controls.Add(this.promptLabel);
            this.editorGroup.Controls.Add(this.uxZrodloParametru);
            this.editorGroup.Controls.Add(this.uxKoniec);
            this.editorGroup.Controls.Add(this.uxPoprzedniaStrona);
            this.editorGroup.Controls.Add(this.uxNastepnaStrona);
            this.editorGroup.Name = "uxPodgladKontrolki";
            // 
            // promptLabel
            // 
            resources.ApplyResources(this.promptLabel, "uxKontrolkaLabel");
            this.promptLabel.Name = "uxKontrolkaLabel";
            this.promptLabel.SizeChanged += new System.EventHandler(this.UpdateEditorLayout);
            // 
            // uxZrodloParametru
            // 
            resources.ApplyResources(this.uxZrodloParametru, "uxZrodloParametru");
            this.uxZrodloParametru.MenuManager = this.uxRibbon;
            this.uxZrodloParametru.Name = "uxZrodloParametru";
            this.uxZrodloParametru.Properties.ReadOnly = true;
            this.uxZrodloParametru.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxKoniec
            // 
            resources.ApplyResources(this.uxKoniec, "uxKoniec");
            this.uxKoniec.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxKoniec.ImageOptions.Image")));
            this.uxKoniec.Name = "uxKoniec";
            this.uxKoniec.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // uxPoprzedniaStrona
            // 
            resources.ApplyResources(this.uxPoprzedniaStrona, "uxPoprzedniaStrona");
            this.uxPoprzedniaStrona.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPoprzedniaStrona.ImageOptions.Image")));
            this.uxPoprzedniaStrona.Name = "uxPoprzedniaStrona";
            this.uxPoprzedniaStrona.Click += new System.EventHandler(this.OnPreviousClick);
            // 
            // uxNastepnaStrona
            // 
            resources.ApplyResources(this.uxNastepnaStrona, "uxNastepnaStrona");
            this.uxNastepnaStrona.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxNastepnaStrona.ImageOptions.Image")));
            this.uxNastepnaStrona.Name = "uxNastepnaStrona";
            this.uxNastepnaStrona.Click += new System.EventHandler(this.OnNextClick);
            // 
            // WizardParametrDynamicznyView
            // 
            this.AcceptButton = this.uxNastepnaStrona;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editorGroup);
            this.Controls.Add(this.uxWizardControl1);
            this.Name = "WizardParametrDynamicznyView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingConfirm);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnWizardKeyDown);
            this.Controls.SetChildIndex(this.uxWizardControl1, 0);
            this.Controls.SetChildIndex(this.editorGroup, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardControl1)).EndInit();
            this.uxWizardControl1.ResumeLayout(false);
            this.welcomeWizardPage1.ResumeLayout(false);
            this.uxWizardPageNazwa.ResumeLayout(false);
            this.uxWizardPageNazwa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaParametru.Properties)).EndInit();
            this.uxWizardPageTekst.ResumeLayout(false);
            this.uxWizardPageTekst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPromptParametru.Properties)).EndInit();
            this.uxWizardPageTyp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).EndInit();
            this.opGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTypParametruRadio.Properties)).EndInit();
            this.uxWizardPageUstawieniaText.ResumeLayout(false);
            this.uxWizardPageUstawieniaText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecTekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxLengthSpin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperCaseCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperCaseCheckBox)).EndInit();
            this.uxWizardPageUstawieniaSpin.ResumeLayout(false);
            this.uxWizardPageUstawieniaSpin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecLiczba.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczZakres.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczZakres)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUjemneWartosci.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUjemneWartosci)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKrok.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMaksymalna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMinimalna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrecyzja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRozmiarLiczba.Properties)).EndInit();
            this.uxWizardPageUstawieniaData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.datePresetListBox)).EndInit();
            this.uxWizardPageUstawieniaOpcje.ResumeLayout(false);
            this.uxWizardPageUstawieniaOpcje.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecOpcje.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscOpcja1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekstOpcja1.Properties)).EndInit();
            this.uxWizardPageUstawieniaDropDown.ResumeLayout(false);
            this.uxWizardPageUstawieniaDropDown.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWzorzecSQLDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSQLDropDown.Properties)).EndInit();
            this.uxWizardPageUstawieniaLookUp.ResumeLayout(false);
            this.uxWizardPageUstawieniaLookUp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr3Tekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr2Tekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMParametr1Tekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaCOMclsidTekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckUkryjKol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckUkryjKol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckKonfiguracyjna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaCheckKonfiguracyjna)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaTytulTekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaGenerycznaTekstSQL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaLookUp)).EndInit();
            this.uxWizardPageUstawieniaWspolne.ResumeLayout(false);
            this.uxWizardPageUstawieniaWspolne.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKomunikatBledu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekZablokuj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekUkryj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunekPoprawnosci.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisWDymku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisNaPasku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZablokujParametr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZablokujParametr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjParametr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjParametr)).EndInit();
            this.uxWizardPageWartoscPoczatkowa.ResumeLayout(false);
            this.uxWizardPageWartoscPoczatkowa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapamietywanieWRejestrze.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapamietywanieWRejestrze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartoscPoczatkowa.Properties)).EndInit();
            this.uxWizardPageUstawieniaCzas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timePresetListBox)).EndInit();
            this.uxWizardPageUstawieniaDataCzas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extraPresetListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorGroup)).EndInit();
            this.editorGroup.ResumeLayout(false);
            this.editorGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZrodloParametru.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		// Designer fields: missing from the first commit; declared with the types InitializeComponent creates.
		private DevExpress.XtraWizard.WizardControl uxWizardControl1;
		private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel26;
		private DevExpress.XtraWizard.WizardPage uxWizardPageNazwa;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel25;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwaParametru;
		private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
		private DevExpress.XtraWizard.WizardPage uxWizardPageTekst;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel27;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxPromptParametru;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
		private DevExpress.XtraWizard.WizardPage uxWizardPageTyp;
		private Optima.Common.View.WinForms.Controls.OpGroup opGroup1;
		private Optima.Common.View.WinForms.Controls.OpRadioGroup uxTypParametruRadio;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItemText;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItemTextM;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem1;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem2;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem3;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem4;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem5;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItem6;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItemCzas;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem opRadioGroupItemDataCzas;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaText;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxWzorzecTekst;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaSpin;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxWzorzecLiczba;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel11;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxOgraniczZakres;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxUjemneWartosci;
		private Optima.Common.View.WinForms.Controls.OpSpin uxKrok;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel10;
		private Optima.Common.View.WinForms.Controls.OpSpin uxMaksymalna;
		private Optima.Common.View.WinForms.Controls.OpLabel uxMaksymalnaLabel;
		private Optima.Common.View.WinForms.Controls.OpSpin uxMinimalna;
		private Optima.Common.View.WinForms.Controls.OpLabel uxMinimalnaLabel;
		private Optima.Common.View.WinForms.Controls.OpSpin uxPrecyzja;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel7;
		private Optima.Common.View.WinForms.Controls.OpSpin uxRozmiarLiczba;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel6;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaData;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaOpcje;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxWzorzecOpcje;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel17;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscOpcja5;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxTekstOpcja5;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel16;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscOpcja4;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxTekstOpcja4;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel15;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscOpcja3;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxTekstOpcja3;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel14;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscOpcja2;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxTekstOpcja2;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel13;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscOpcja1;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxTekstOpcja1;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel12;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaDropDown;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxWzorzecSQLDropDown;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel18;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxSQLDropDown;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaLookUp;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxListaCOMParametr3Tekst;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaCOMParametr3Label;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxListaCOMParametr2Tekst;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaCOMParametr2Label;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxListaCOMParametr1Tekst;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxListaCOMclsidTekst;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaCOMParametr1Label;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaCOMclsidLabel;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxListaGenerycznaCheckUkryjKol;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxListaGenerycznaCheckKonfiguracyjna;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxListaGenerycznaTytulTekst;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaGenerycznaTytulLabel;
		private Optima.Common.View.WinForms.Controls.OpLabel uxListaGenerycznaLabelSQL;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxListaGenerycznaTekstSQL;
		private Optima.Common.View.WinForms.Controls.OpListBox uxListaLookUp;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaWspolne;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxKomunikatBledu;
		private Optima.Common.View.WinForms.Controls.OpLabel uxLabelKomunikatBledu;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekUkryjLabel;
		private Optima.Common.View.WinForms.Controls.OpLabel uxWarunekZablokujLabel;
		private Optima.Common.View.WinForms.Controls.OpButton uxWarunekZablokujButton;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWarunekZablokuj;
		private Optima.Common.View.WinForms.Controls.OpButton uxWarunekUkryjButton;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWarunekUkryj;
		private Optima.Common.View.WinForms.Controls.OpButton uxEdytujWarunekPoprawnosci;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWarunekPoprawnosci;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel21;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxOpisWDymku;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel20;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxOpisNaPasku;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel19;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxZablokujParametr;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxUkryjParametr;
		private DevExpress.XtraWizard.WizardPage uxWizardPageWartoscPoczatkowa;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel29;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel28;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxZapamietywanieWRejestrze;
		private Optima.Common.View.WinForms.Controls.OpButton uxEdytujWartoscPoczatkowa;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxWartoscPoczatkowa;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel24;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaCzas;
		private DevExpress.XtraWizard.WizardPage uxWizardPageUstawieniaDataCzas;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxZrodloParametru;
		private Optima.Common.View.WinForms.Controls.OpButton uxKoniec;
		private Optima.Common.View.WinForms.Controls.OpButton uxPoprzedniaStrona;
		private Optima.Common.View.WinForms.Controls.OpButton uxNastepnaStrona;
	}
}
