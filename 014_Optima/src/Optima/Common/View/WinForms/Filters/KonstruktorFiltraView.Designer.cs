using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Filters.Resources;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Filters
{
	partial class KonstruktorFiltraView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonstruktorFiltraView));
			this.uxSNazwaCien_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSNazwaCien = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxFilterBindingSource = new Optima.Common.View.WinForms.Components.OpBindingSource();
			this.uxCurrentTab = new Optima.Common.View.WinForms.Controls.OpTabControl();
			this.uxTab__Ogolne = new Optima.Common.View.WinForms.Controls.OpTabPage();
			this.uxTextArea = new Optima.Common.View.WinForms.Controls.OpTextArea();
			this.uxFilterBuilderControl = new OpFilterBuilderControl();
			this.uxTab__Zaawansowane = new Optima.Common.View.WinForms.Controls.OpTabPage();
			this.uxSFiltrDrvE_Prompt1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSFiltrDrvE_Prompt2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSFiltrDrvE = new Optima.Common.View.WinForms.Controls.OpTextArea();
			this.uxTab__Opcje = new Optima.Common.View.WinForms.Controls.OpTabPage();
			this.uxTypCienGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
			this.uxTypRadioGroup = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
			this.uxTypItem1 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.uxTypItem2 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.uxTypItem3 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.uxTypItem4 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.uxSStanowiskoSt = new Optima.Common.View.WinForms.Controls.OpDropDown();
			this.uxSStanowiskoOb = new Optima.Common.View.WinForms.Controls.OpDropDown();
			this.uxChroniony = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxBDomyslny = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxZeruj = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
			this.uxPopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu();
			this.uxInsertColumnButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertParamButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertReferenceButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertFileButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertEmptyLineButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertTextButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertExpressionButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertFunctionButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertTextParamButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			this.uxInsertTextParamRefButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaCien.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxFilterBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).BeginInit();
			this.uxCurrentTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Ogolne)).BeginInit();
			this.uxTab__Ogolne.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTextArea.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Zaawansowane)).BeginInit();
			this.uxTab__Zaawansowane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxSFiltrDrvE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Opcje)).BeginInit();
			this.uxTab__Opcje.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTypCienGroup)).BeginInit();
			this.uxTypCienGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTypRadioGroup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSStanowiskoSt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSStanowiskoOb.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChroniony)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChroniony.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBDomyslny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBDomyslny.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.Image = "Wybor32";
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
			this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			this.uxRibbonToolsPage.Visible = false;
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSNazwaCien, resources.GetString("uxSNazwaCien.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSFiltrDrvE, resources.GetString("uxSFiltrDrvE.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxTypCienGroup, resources.GetString("uxTypCienGroup.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSStanowiskoSt, resources.GetString("uxSStanowiskoSt.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSStanowiskoOb, resources.GetString("uxSStanowiskoOb.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxChroniony, resources.GetString("uxChroniony.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBDomyslny, resources.GetString("uxBDomyslny.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxZeruj, resources.GetString("uxZeruj.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uxInsertColumnButton,
            this.uxInsertParamButton,
            this.uxInsertReferenceButton,
            this.uxInsertFileButton,
            this.uxInsertEmptyLineButton,
            this.uxInsertTextButton,
            this.uxInsertExpressionButton,
            this.uxInsertFunctionButton,
            this.uxInsertTextParamButton,
            this.uxInsertTextParamRefButton});
			this.uxRibbon.MaxItemId = 20;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxSNazwaCien_Prompt
			// 
			this.uxSNazwaCien_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSNazwaCien_Prompt.Appearance.Font")));
			this.uxSNazwaCien_Prompt.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxSNazwaCien_Prompt, "uxSNazwaCien_Prompt");
			this.uxSNazwaCien_Prompt.Name = "uxSNazwaCien_Prompt";
			// 
			// uxSNazwaCien
			// 
			resources.ApplyResources(this.uxSNazwaCien, "uxSNazwaCien");
			this.uxSNazwaCien.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.uxSNazwaCien.Name = "uxSNazwaCien";
			this.uxSNazwaCien.Properties.MaxLength = 80;
			this.uxValidationProvider.SetRequired(this.uxSNazwaCien, true);
			// 
			// uxFilterBindingSource
			// 
			this.uxFilterBindingSource.AllowNew = false;
			this.uxFilterBindingSource.ContainerControl = this;
			this.uxFilterBindingSource.DataSource = typeof(Optima.Common.Logic.Filters.IFilter);
			// 
			// uxCurrentTab
			// 
			resources.ApplyResources(this.uxCurrentTab, "uxCurrentTab");
			this.uxCurrentTab.Name = "uxCurrentTab";
			this.uxCurrentTab.SelectedTabPage = this.uxTab__Ogolne;
			this.uxCurrentTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTab__Ogolne,
            this.uxTab__Zaawansowane,
            this.uxTab__Opcje});
			// 
			// uxTab__Ogolne
			// 
			this.uxTab__Ogolne.Controls.Add(this.uxTextArea);
			this.uxTab__Ogolne.Controls.Add(this.uxFilterBuilderControl);
			this.uxTab__Ogolne.Name = "uxTab__Ogolne";
			resources.ApplyResources(this.uxTab__Ogolne, "uxTab__Ogolne");
			// 
			// uxTextArea
			// 
			resources.ApplyResources(this.uxTextArea, "uxTextArea");
			this.uxTextArea.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "SQLExpressionAdvanced", true));
			this.uxTextArea.Name = "uxTextArea";
			this.uxTextArea.Properties.ReadOnly = true;
			this.uxTextArea.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxFilterBuilderControl
			// 
			resources.ApplyResources(this.uxFilterBuilderControl, "uxFilterBuilderControl");
			this.uxFilterBuilderControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.uxFilterBuilderControl.Name = "uxFilterBuilderControl";
			// 
			// uxTab__Zaawansowane
			// 
			this.uxTab__Zaawansowane.Controls.Add(this.uxSFiltrDrvE_Prompt1);
			this.uxTab__Zaawansowane.Controls.Add(this.uxSFiltrDrvE_Prompt2);
			this.uxTab__Zaawansowane.Controls.Add(this.uxSFiltrDrvE);
			this.uxTab__Zaawansowane.Name = "uxTab__Zaawansowane";
			resources.ApplyResources(this.uxTab__Zaawansowane, "uxTab__Zaawansowane");
			this.uxTab__Zaawansowane.TabContextId = 2;
			// 
			// uxSFiltrDrvE_Prompt1
			// 
			resources.ApplyResources(this.uxSFiltrDrvE_Prompt1, "uxSFiltrDrvE_Prompt1");
			this.uxSFiltrDrvE_Prompt1.Name = "uxSFiltrDrvE_Prompt1";
			// 
			// uxSFiltrDrvE_Prompt2
			// 
			resources.ApplyResources(this.uxSFiltrDrvE_Prompt2, "uxSFiltrDrvE_Prompt2");
			this.uxSFiltrDrvE_Prompt2.Name = "uxSFiltrDrvE_Prompt2";
			// 
			// uxSFiltrDrvE
			// 
			resources.ApplyResources(this.uxSFiltrDrvE, "uxSFiltrDrvE");
			this.uxSFiltrDrvE.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "SQLExpressionAdvanced", true));
			this.uxSFiltrDrvE.Name = "uxSFiltrDrvE";
			this.uxRibbon.SetPopupContextMenu(this.uxSFiltrDrvE, this.uxPopupMenu);
			this.uxSFiltrDrvE.Properties.TrimEndControlInput = false;
			// 
			// uxTab__Opcje
			// 
			this.uxTab__Opcje.Controls.Add(this.uxTypCienGroup);
			this.uxTab__Opcje.Controls.Add(this.uxChroniony);
			this.uxTab__Opcje.Controls.Add(this.uxBDomyslny);
			this.uxTab__Opcje.Name = "uxTab__Opcje";
			resources.ApplyResources(this.uxTab__Opcje, "uxTab__Opcje");
			this.uxTab__Opcje.TabContextId = 3;
			// 
			// uxTypCienGroup
			// 
			resources.ApplyResources(this.uxTypCienGroup, "uxTypCienGroup");
			this.uxTypCienGroup.CollapsingEnabled = false;
			this.uxTypCienGroup.Controls.Add(this.uxTypRadioGroup);
			this.uxTypCienGroup.Controls.Add(this.uxSStanowiskoSt);
			this.uxTypCienGroup.Controls.Add(this.uxSStanowiskoOb);
			this.uxTypCienGroup.Name = "uxTypCienGroup";
			// 
			// uxTypRadioGroup
			// 
			this.uxTypRadioGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "Type", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			resources.ApplyResources(this.uxTypRadioGroup, "uxTypRadioGroup");
			this.uxTypRadioGroup.Name = "uxTypRadioGroup";
			this.uxTypRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxTypRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.uxTypRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.uxTypRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxTypItem1,
            this.uxTypItem2,
            this.uxTypItem3,
            this.uxTypItem4});
			// 
			// uxTypItem1
			// 
			resources.ApplyResources(this.uxTypItem1, "uxTypItem1");
			this.uxTypItem1.Value = 1;
			// 
			// uxTypItem2
			// 
			resources.ApplyResources(this.uxTypItem2, "uxTypItem2");
			this.uxTypItem2.Value = 2;
			// 
			// uxTypItem3
			// 
			resources.ApplyResources(this.uxTypItem3, "uxTypItem3");
			this.uxTypItem3.Value = 3;
			// 
			// uxTypItem4
			// 
			resources.ApplyResources(this.uxTypItem4, "uxTypItem4");
			this.uxTypItem4.Value = 4;
			// 
			// uxSStanowiskoSt
			// 
			resources.ApplyResources(this.uxSStanowiskoSt, "uxSStanowiskoSt");
			this.uxSStanowiskoSt.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "OwnerId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.uxSStanowiskoSt.Name = "uxSStanowiskoSt";
			this.uxSStanowiskoSt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSStanowiskoSt.Properties.Buttons")))),
});
			this.uxSStanowiskoSt.Properties.DropDownRows = 10;
			this.uxSStanowiskoSt.Properties.UseValueWithEmptyText = ((bool)(resources.GetObject("uxSStanowiskoSt.Properties.UseValueWithEmptyText")));
			this.uxSStanowiskoSt.Properties.ValueWithEmptyText = resources.GetObject("uxSStanowiskoSt.Properties.ValueWithEmptyText");
			// 
			// uxSStanowiskoOb
			// 
			resources.ApplyResources(this.uxSStanowiskoOb, "uxSStanowiskoOb");
			this.uxSStanowiskoOb.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxFilterBindingSource, "OwnerId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.uxSStanowiskoOb.Name = "uxSStanowiskoOb";
			this.uxSStanowiskoOb.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSStanowiskoOb.Properties.Buttons")))),
});
			this.uxSStanowiskoOb.Properties.DropDownRows = 10;
			this.uxSStanowiskoOb.Properties.UseValueWithEmptyText = ((bool)(resources.GetObject("uxSStanowiskoOb.Properties.UseValueWithEmptyText")));
			this.uxSStanowiskoOb.Properties.ValueWithEmptyText = resources.GetObject("uxSStanowiskoOb.Properties.ValueWithEmptyText");
			// 
			// uxChroniony
			// 
			resources.ApplyResources(this.uxChroniony, "uxChroniony");
			this.uxChroniony.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.uxFilterBindingSource, "IsProtected", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.uxChroniony.Name = "uxChroniony";
			this.uxChroniony.Properties.AutoWidth = true;
			this.uxChroniony.Properties.Caption = resources.GetString("uxChroniony.Properties.Caption");
			// 
			// uxBDomyslny
			// 
			resources.ApplyResources(this.uxBDomyslny, "uxBDomyslny");
			this.uxBDomyslny.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.uxFilterBindingSource, "IsStandard", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.uxBDomyslny.Name = "uxBDomyslny";
			this.uxBDomyslny.Properties.AutoWidth = true;
			this.uxBDomyslny.Properties.Caption = resources.GetString("uxBDomyslny.Properties.Caption");
			// 
			// uxZeruj
			// 
			resources.ApplyResources(this.uxZeruj, "uxZeruj");
			this.uxZeruj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZeruj.ImageOptions.Image")));
			this.uxZeruj.Name = "uxZeruj";
			// 
			// uxRibbonPageGroup
			// 
			this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			// 
			// uxPopupMenu
			// 
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertColumnButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertParamButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertReferenceButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertFileButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertEmptyLineButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertTextButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertExpressionButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertFunctionButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertTextParamButton);
			this.uxPopupMenu.ItemLinks.Add(this.uxInsertTextParamRefButton);
			this.uxPopupMenu.Name = "uxPopupMenu";
			this.uxPopupMenu.Ribbon = this.uxRibbon;
			// 
			// uxInsertColumnButton
			// 
			resources.ApplyResources(this.uxInsertColumnButton, "uxInsertColumnButton");
			this.uxInsertColumnButton.Id = 10;
			this.uxInsertColumnButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.K));
			this.uxInsertColumnButton.Name = "uxInsertColumnButton";
			// 
			// uxInsertParamButton
			// 
			resources.ApplyResources(this.uxInsertParamButton, "uxInsertParamButton");
			this.uxInsertParamButton.Id = 11;
			this.uxInsertParamButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
			this.uxInsertParamButton.Name = "uxInsertParamButton";
			// 
			// uxInsertReferenceButton
			// 
			resources.ApplyResources(this.uxInsertReferenceButton, "uxInsertReferenceButton");
			this.uxInsertReferenceButton.Id = 12;
			this.uxInsertReferenceButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
			this.uxInsertReferenceButton.Name = "uxInsertReferenceButton";
			// 
			// uxInsertFileButton
			// 
			resources.ApplyResources(this.uxInsertFileButton, "uxInsertFileButton");
			this.uxInsertFileButton.Id = 13;
			this.uxInsertFileButton.Name = "uxInsertFileButton";
			// 
			// uxInsertEmptyLineButton
			// 
			resources.ApplyResources(this.uxInsertEmptyLineButton, "uxInsertEmptyLineButton");
			this.uxInsertEmptyLineButton.Id = 14;
			this.uxInsertEmptyLineButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L));
			this.uxInsertEmptyLineButton.Name = "uxInsertEmptyLineButton";
			// 
			// uxInsertTextButton
			// 
			resources.ApplyResources(this.uxInsertTextButton, "uxInsertTextButton");
			this.uxInsertTextButton.Id = 15;
			this.uxInsertTextButton.Name = "uxInsertTextButton";
			// 
			// uxInsertExpressionButton
			// 
			resources.ApplyResources(this.uxInsertExpressionButton, "uxInsertExpressionButton");
			this.uxInsertExpressionButton.Id = 16;
			this.uxInsertExpressionButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.W));
			this.uxInsertExpressionButton.Name = "uxInsertExpressionButton";
			// 
			// uxInsertFunctionButton
			// 
			resources.ApplyResources(this.uxInsertFunctionButton, "uxInsertFunctionButton");
			this.uxInsertFunctionButton.Id = 17;
			this.uxInsertFunctionButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.N));
			this.uxInsertFunctionButton.Name = "uxInsertFunctionButton";
			// 
			// uxInsertTextParamButton
			// 
			resources.ApplyResources(this.uxInsertTextParamButton, "uxInsertTextParamButton");
			this.uxInsertTextParamButton.Id = 18;
			this.uxInsertTextParamButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.T));
			this.uxInsertTextParamButton.Name = "uxInsertTextParamButton";
			// 
			// uxInsertTextParamRefButton
			// 
			resources.ApplyResources(this.uxInsertTextParamRefButton, "uxInsertTextParamRefButton");
			this.uxInsertTextParamRefButton.Id = 19;
			this.uxInsertTextParamRefButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.O));
			this.uxInsertTextParamRefButton.Name = "uxInsertTextParamRefButton";
			// 
			// KonstruktorFiltraView
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxSNazwaCien_Prompt);
			this.Controls.Add(this.uxSNazwaCien);
			this.Controls.Add(this.uxCurrentTab);
			this.Controls.Add(this.uxZeruj);
			this.MinimumSize = this.Size;
			this.Name = "KonstruktorFiltraView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxZeruj, 0);
			this.Controls.SetChildIndex(this.uxCurrentTab, 0);
			this.Controls.SetChildIndex(this.uxSNazwaCien, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSNazwaCien_Prompt, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSNazwaCien.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxFilterBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).EndInit();
			this.uxCurrentTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Ogolne)).EndInit();
			this.uxTab__Ogolne.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxTextArea.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Zaawansowane)).EndInit();
			this.uxTab__Zaawansowane.ResumeLayout(false);
			this.uxTab__Zaawansowane.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxSFiltrDrvE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTab__Opcje)).EndInit();
			this.uxTab__Opcje.ResumeLayout(false);
			this.uxTab__Opcje.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTypCienGroup)).EndInit();
			this.uxTypCienGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxTypRadioGroup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSStanowiskoSt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSStanowiskoOb.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChroniony.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChroniony)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBDomyslny.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBDomyslny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}


		#endregion

		private Optima.Common.View.WinForms.Controls.OpLabel uxSNazwaCien_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxSNazwaCien;
		private Optima.Common.View.WinForms.Controls.OpTabControl uxCurrentTab;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTab__Ogolne;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTab__Zaawansowane;
		private Optima.Common.View.WinForms.Controls.OpLabel uxSFiltrDrvE_Prompt1;
		private Optima.Common.View.WinForms.Controls.OpLabel uxSFiltrDrvE_Prompt2;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxSFiltrDrvE;
		private Optima.Common.View.WinForms.Controls.OpTabPage uxTab__Opcje;
		private Optima.Common.View.WinForms.Controls.OpGroup uxTypCienGroup;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxBDomyslny;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxSStanowiskoSt;
		private Optima.Common.View.WinForms.Controls.OpDropDown uxSStanowiskoOb;
        private OpCheckBox uxChroniony;
        private OpButton uxZeruj;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpTextArea uxTextArea;
        private OpFilterBuilderControl uxFilterBuilderControl;
        private OpBindingSource uxFilterBindingSource;
        private OpPopupMenu uxPopupMenu;
        private OpRibbonButton uxInsertColumnButton;
        private OpRibbonButton uxInsertParamButton;
        private OpRibbonButton uxInsertReferenceButton;
        private OpRibbonButton uxInsertFileButton;
        private OpRibbonButton uxInsertEmptyLineButton;
        private OpRibbonButton uxInsertTextButton;
        private OpRibbonButton uxInsertExpressionButton;
        private OpRibbonButton uxInsertFunctionButton;
        private OpRibbonButton uxInsertTextParamButton;
        private OpRibbonButton uxInsertTextParamRefButton;
        private OpRadioGroup uxTypRadioGroup;
        private OpRadioGroupItem uxTypItem1;
        private OpRadioGroupItem uxTypItem2;
        private OpRadioGroupItem uxTypItem3;
        private OpRadioGroupItem uxTypItem4;
    }
}
