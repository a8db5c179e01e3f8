namespace Optima.Common.View.WinForms
{
    partial class DDfEdycjaView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DDfEdycjaView));
            this.opStempelControl1 = new Optima.Common.View.WinForms.Controls.OpStempelControl();
            this.uxBindingSource = new Optima.Common.View.WinForms.Components.OpBindingSource(this.components);
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxDDf_SeriaOperatoraPrompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDDf_SeriaOperatora2 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxDDf_Nazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxDDf_SeriaOperatora = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxDDf_Klasa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.ux_DDf_Symbol_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDDf_Symbol = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.ux_DDf_Nazwa_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSchemat_Group = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxSPrymitywN1_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSPrymitywN1 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSPrymitywN2_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSPrymitywN2 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSPrymitywN3_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSPrymitywN3 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSPrymitywN4_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSPrymitywN4 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSPrymitywN5_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSPrymitywN5 = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxPrzyklad_Group = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxSPrzyklad_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDDf_Przyklad = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxKierunekGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxKierunek = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxKierunek_RadioPrzychod = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKierunek_RadioRozchod = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKierunek_RadioBrak = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opPanel1 = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxDDf_Nieaktywny = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opStempelControl1)).BeginInit();
            this.opStempelControl1.InsertPanel.SuspendLayout();
            this.opStempelControl1.ModifyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Klasa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Symbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchemat_Group)).BeginInit();
            this.uxSchemat_Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrzyklad_Group)).BeginInit();
            this.uxPrzyklad_Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKierunekGroup)).BeginInit();
            this.uxKierunekGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKierunek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
            this.opPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nieaktywny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nieaktywny.Properties)).BeginInit();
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
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_SeriaOperatora2, resources.GetString("uxDDf_SeriaOperatora2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_Nazwa, resources.GetString("uxDDf_Nazwa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_SeriaOperatora, resources.GetString("uxDDf_SeriaOperatora.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_Klasa, resources.GetString("uxDDf_Klasa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_Symbol, resources.GetString("uxDDf_Symbol.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN1, resources.GetString("uxSPrymitywN1.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN2, resources.GetString("uxSPrymitywN2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN3, resources.GetString("uxSPrymitywN3.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN4, resources.GetString("uxSPrymitywN4.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN5, resources.GetString("uxSPrymitywN5.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDDf_Nieaktywny, resources.GetString("ux_Nieaktywny.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // opStempelControl1
            // 
            this.opStempelControl1.Appearance.Options.UseBackColor = true;
            this.opStempelControl1.ContainerControl = this;
            this.opStempelControl1.DataBindings.Add(new System.Windows.Forms.Binding("Stempel", this.uxBindingSource, "Stempel", true));
            resources.ApplyResources(this.opStempelControl1.InsertDateEdit, "opStempelControl1.InsertDateEdit");
            resources.ApplyResources(this.opStempelControl1.InsertEditor, "opStempelControl1.InsertEditor");
            resources.ApplyResources(this.opStempelControl1.InsertLabel, "opStempelControl1.InsertLabel");
            resources.ApplyResources(this.opStempelControl1.InsertPanel, "opStempelControl1.InsertPanel");
            resources.ApplyResources(this.opStempelControl1, "opStempelControl1");
            resources.ApplyResources(this.opStempelControl1.ModifyDateEdit, "opStempelControl1.ModifyDateEdit");
            resources.ApplyResources(this.opStempelControl1.ModifyEditor, "opStempelControl1.ModifyEditor");
            resources.ApplyResources(this.opStempelControl1.ModifyLabel, "opStempelControl1.ModifyLabel");
            resources.ApplyResources(this.opStempelControl1.ModifyPanel, "opStempelControl1.ModifyPanel");
            this.opStempelControl1.Name = "opStempelControl1";
            // 
            // uxBindingSource
            // 
            this.uxBindingSource.ContainerControl = this;
            this.uxBindingSource.DataSource = typeof(CDNHeal.IDefinicjaDokumentu);
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxDDf_SeriaOperatoraPrompt
            // 
            resources.ApplyResources(this.uxDDf_SeriaOperatoraPrompt, "uxPrompt10");
            this.uxDDf_SeriaOperatoraPrompt.Name = "uxPrompt10";
            // 
            // uxDDf_SeriaOperatora2
            // 
            this.uxDDf_SeriaOperatora2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxBindingSource, "SeriaOperatora", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxDDf_SeriaOperatora2, "uxDDf_SeriaOperatora2");
            this.uxDDf_SeriaOperatora2.Name = "uxDDf_SeriaOperatora2";
            this.uxDDf_SeriaOperatora2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDDf_SeriaOperatora2.Properties.Buttons"))))});
            this.uxDDf_SeriaOperatora2.Properties.DropDownRows = 10;
            this.uxDDf_SeriaOperatora2.Properties.UseValueWithEmptyText = ((bool)(resources.GetObject("uxDDf_SeriaOperatora2.Properties.UseValueWithEmptyText")));
            this.uxDDf_SeriaOperatora2.Properties.ValueWithEmptyText = resources.GetObject("uxDDf_SeriaOperatora2.Properties.ValueWithEmptyText");
            // 
            // uxDDf_Nazwa
            // 
            this.uxDDf_Nazwa.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.uxBindingSource, "Nazwa", true));
            resources.ApplyResources(this.uxDDf_Nazwa, "uxDDf_Nazwa");
            this.uxDDf_Nazwa.Name = "uxDDf_Nazwa";
            this.uxDDf_Nazwa.Properties.MaxLength = 256;
            this.uxValidationProvider.SetRequired(this.uxDDf_Nazwa, true);
            // 
            // uxDDf_SeriaOperatora
            // 
            this.uxDDf_SeriaOperatora.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxBindingSource, "SeriaOperatora", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxDDf_SeriaOperatora, "uxDDf_SeriaOperatora");
            this.uxDDf_SeriaOperatora.Name = "uxDDf_SeriaOperatora";
            this.uxDDf_SeriaOperatora.Properties.AutoWidth = true;
            this.uxDDf_SeriaOperatora.Properties.Caption = resources.GetString("uxDDf_SeriaOperatora.Properties.Caption");
            // 
            // uxDDf_Klasa
            // 
            this.uxDDf_Klasa.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.uxBindingSource, "Klasa", true));
            resources.ApplyResources(this.uxDDf_Klasa, "uxDDf_Klasa");
            this.uxDDf_Klasa.Name = "uxDDf_Klasa";
            this.uxDDf_Klasa.Properties.Appearance.Options.UseTextOptions = true;
            this.uxDDf_Klasa.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxDDf_Klasa.Properties.DisplayFormat.FormatString = "d";
            this.uxDDf_Klasa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxDDf_Klasa.Properties.Mask.EditMask = resources.GetString("uxDDf_Klasa.Properties.Mask.EditMask");
            this.uxDDf_Klasa.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("uxDDf_Klasa.Properties.Mask.MaskType")));
            this.uxDDf_Klasa.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("uxDDf_Klasa.Properties.Mask.PlaceHolder")));
            this.uxDDf_Klasa.Properties.MaxLength = 14;
            // 
            // ux_DDf_Symbol_Prompt
            // 
            this.ux_DDf_Symbol_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ux_DDf_Symbol_Prompt.Appearance.Font")));
            this.ux_DDf_Symbol_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.ux_DDf_Symbol_Prompt, "ux_DDf_Symbol_Prompt");
            this.ux_DDf_Symbol_Prompt.Name = "ux_DDf_Symbol_Prompt";
            // 
            // uxDDf_Symbol
            // 
            this.uxDDf_Symbol.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.uxBindingSource, "Symbol", true));
            resources.ApplyResources(this.uxDDf_Symbol, "uxDDf_Symbol");
            this.uxDDf_Symbol.Name = "uxDDf_Symbol";
            this.uxDDf_Symbol.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxDDf_Symbol.Properties.MaxLength = 5;
            this.uxValidationProvider.SetRequired(this.uxDDf_Symbol, true);
            // 
            // ux_DDf_Nazwa_Prompt
            // 
            this.ux_DDf_Nazwa_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ux_DDf_Nazwa_Prompt.Appearance.Font")));
            this.ux_DDf_Nazwa_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.ux_DDf_Nazwa_Prompt, "ux_DDf_Nazwa_Prompt");
            this.ux_DDf_Nazwa_Prompt.Name = "ux_DDf_Nazwa_Prompt";
            // 
            // uxSchemat_Group
            // 
            this.uxSchemat_Group.CollapsingEnabled = false;
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN1_Prompt);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN1);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN2_Prompt);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN2);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN3_Prompt);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN3);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN4_Prompt);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN4);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN5_Prompt);
            this.uxSchemat_Group.Controls.Add(this.uxSPrymitywN5);
            this.uxSchemat_Group.Controls.Add(this.uxPrzyklad_Group);
            resources.ApplyResources(this.uxSchemat_Group, "uxSchemat_Group");
            this.uxSchemat_Group.Name = "uxSchemat_Group";
            // 
            // uxSPrymitywN1_Prompt
            // 
            resources.ApplyResources(this.uxSPrymitywN1_Prompt, "uxSPrymitywN1_Prompt");
            this.uxSPrymitywN1_Prompt.Name = "uxSPrymitywN1_Prompt";
            // 
            // uxSPrymitywN1
            // 
            resources.ApplyResources(this.uxSPrymitywN1, "uxSPrymitywN1");
            this.uxSPrymitywN1.Name = "uxSPrymitywN1";
            this.uxSPrymitywN1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSPrymitywN1.Properties.Buttons"))))});
            this.uxSPrymitywN1.Properties.DropDownRows = 10;
            // 
            // uxSPrymitywN2_Prompt
            // 
            resources.ApplyResources(this.uxSPrymitywN2_Prompt, "uxSPrymitywN2_Prompt");
            this.uxSPrymitywN2_Prompt.Name = "uxSPrymitywN2_Prompt";
            // 
            // uxSPrymitywN2
            // 
            resources.ApplyResources(this.uxSPrymitywN2, "uxSPrymitywN2");
            this.uxSPrymitywN2.Name = "uxSPrymitywN2";
            this.uxSPrymitywN2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSPrymitywN2.Properties.Buttons"))))});
            this.uxSPrymitywN2.Properties.DropDownRows = 10;
            // 
            // uxSPrymitywN3_Prompt
            // 
            resources.ApplyResources(this.uxSPrymitywN3_Prompt, "uxSPrymitywN3_Prompt");
            this.uxSPrymitywN3_Prompt.Name = "uxSPrymitywN3_Prompt";
            // 
            // uxSPrymitywN3
            // 
            resources.ApplyResources(this.uxSPrymitywN3, "uxSPrymitywN3");
            this.uxSPrymitywN3.Name = "uxSPrymitywN3";
            this.uxSPrymitywN3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSPrymitywN3.Properties.Buttons"))))});
            this.uxSPrymitywN3.Properties.DropDownRows = 10;
            // 
            // uxSPrymitywN4_Prompt
            // 
            resources.ApplyResources(this.uxSPrymitywN4_Prompt, "uxSPrymitywN4_Prompt");
            this.uxSPrymitywN4_Prompt.Name = "uxSPrymitywN4_Prompt";
            // 
            // uxSPrymitywN4
            // 
            resources.ApplyResources(this.uxSPrymitywN4, "uxSPrymitywN4");
            this.uxSPrymitywN4.Name = "uxSPrymitywN4";
            this.uxSPrymitywN4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSPrymitywN4.Properties.Buttons"))))});
            this.uxSPrymitywN4.Properties.DropDownRows = 10;
            // 
            // uxSPrymitywN5_Prompt
            // 
            resources.ApplyResources(this.uxSPrymitywN5_Prompt, "uxSPrymitywN5_Prompt");
            this.uxSPrymitywN5_Prompt.Name = "uxSPrymitywN5_Prompt";
            // 
            // uxSPrymitywN5
            // 
            resources.ApplyResources(this.uxSPrymitywN5, "uxSPrymitywN5");
            this.uxSPrymitywN5.Name = "uxSPrymitywN5";
            this.uxSPrymitywN5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSPrymitywN5.Properties.Buttons"))))});
            this.uxSPrymitywN5.Properties.DropDownRows = 10;
            // 
            // uxPrzyklad_Group
            // 
            this.uxPrzyklad_Group.Controls.Add(this.uxSPrzyklad_Prompt);
            this.uxPrzyklad_Group.Controls.Add(this.uxDDf_Przyklad);
            resources.ApplyResources(this.uxPrzyklad_Group, "uxPrzyklad_Group");
            this.uxPrzyklad_Group.Name = "uxPrzyklad_Group";
            // 
            // uxSPrzyklad_Prompt
            // 
            resources.ApplyResources(this.uxSPrzyklad_Prompt, "uxSPrzyklad_Prompt");
            this.uxSPrzyklad_Prompt.Name = "uxSPrzyklad_Prompt";
            // 
            // uxDDf_Przyklad
            // 
            this.uxDDf_Przyklad.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSPrzyklad.Appearance.Font")));
            this.uxDDf_Przyklad.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxDDf_Przyklad, "uxSPrzyklad");
            this.uxDDf_Przyklad.Name = "uxSPrzyklad";
            // 
            // uxKierunekGroup
            // 
            this.uxKierunekGroup.CollapsingEnabled = false;
            this.uxKierunekGroup.Controls.Add(this.uxKierunek);
            resources.ApplyResources(this.uxKierunekGroup, "uxKierunekGroup");
            this.uxKierunekGroup.Name = "uxKierunekGroup";
            // 
            // uxKierunek
            // 
            this.uxKierunek.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxBindingSource, "Kierunek", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxKierunek, "uxKierunek");
            this.uxKierunek.Name = "uxKierunek";
            this.uxKierunek.Properties.Appearance.Options.UseBackColor = true;
            this.uxKierunek.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxKierunek_RadioPrzychod,
            this.uxKierunek_RadioRozchod,
            this.uxKierunek_RadioBrak});
            // 
            // uxKierunek_RadioPrzychod
            // 
            resources.ApplyResources(this.uxKierunek_RadioPrzychod, "uxKierunek_RadioPrzychod");
            this.uxKierunek_RadioPrzychod.Value = 1;
            // 
            // uxKierunek_RadioRozchod
            // 
            resources.ApplyResources(this.uxKierunek_RadioRozchod, "uxKierunek_RadioRozchod");
            this.uxKierunek_RadioRozchod.Value = -1;
            // 
            // uxKierunek_RadioBrak
            // 
            resources.ApplyResources(this.uxKierunek_RadioBrak, "uxKierunek_RadioBrak");
            this.uxKierunek_RadioBrak.Value = 0;
            // 
            // opPanel1
            // 
            this.opPanel1.Controls.Add(this.uxDDf_Nieaktywny);
            this.opPanel1.Controls.Add(this.ux_DDf_Symbol_Prompt);
            this.opPanel1.Controls.Add(this.uxDDf_Symbol);
            this.opPanel1.Controls.Add(this.ux_DDf_Nazwa_Prompt);
            this.opPanel1.Controls.Add(this.uxDDf_Nazwa);
            this.opPanel1.Controls.Add(this.uxDDf_Klasa);
            this.opPanel1.Controls.Add(this.uxDDf_SeriaOperatoraPrompt);
            this.opPanel1.Controls.Add(this.uxKierunekGroup);
            this.opPanel1.Controls.Add(this.uxDDf_SeriaOperatora2);
            this.opPanel1.Controls.Add(this.uxSchemat_Group);
            this.opPanel1.Controls.Add(this.uxDDf_SeriaOperatora);
            this.opPanel1.Controls.Add(this.opStempelControl1);
            resources.ApplyResources(this.opPanel1, "opPanel1");
            this.opPanel1.Name = "opPanel1";
            // 
            // uxDDf_Nieaktywny
            // 
            this.uxDDf_Nieaktywny.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.uxBindingSource, "Nieaktywna", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxDDf_Nieaktywny, "ux_Nieaktywny");
            this.uxDDf_Nieaktywny.Name = "ux_Nieaktywny";
            this.uxDDf_Nieaktywny.Properties.Caption = resources.GetString("ux_Nieaktywny.Properties.Caption");
            // 
            // DDfEdycjaView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.opPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "DDfEdycjaView";
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.opPanel1, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            this.opStempelControl1.InsertPanel.ResumeLayout(false);
            this.opStempelControl1.ModifyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opStempelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_SeriaOperatora)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Klasa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Symbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchemat_Group)).EndInit();
            this.uxSchemat_Group.ResumeLayout(false);
            this.uxSchemat_Group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSPrymitywN5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPrzyklad_Group)).EndInit();
            this.uxPrzyklad_Group.ResumeLayout(false);
            this.uxPrzyklad_Group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKierunekGroup)).EndInit();
            this.uxKierunekGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxKierunek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
            this.opPanel1.ResumeLayout(false);
            this.opPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nieaktywny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDDf_Nieaktywny)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxDDf_Klasa;
        private Optima.Common.View.WinForms.Controls.OpLabel ux_DDf_Symbol_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxDDf_Symbol;
        private Optima.Common.View.WinForms.Controls.OpLabel ux_DDf_Nazwa_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxDDf_Nazwa;
        private Optima.Common.View.WinForms.Controls.OpGroup uxSchemat_Group;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrymitywN1_Prompt;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSPrymitywN1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrymitywN2_Prompt;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSPrymitywN2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrymitywN3_Prompt;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSPrymitywN3;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrymitywN4_Prompt;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSPrymitywN4;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrymitywN5_Prompt;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSPrymitywN5;
        private Optima.Common.View.WinForms.Controls.OpPanel uxPrzyklad_Group;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrzyklad_Prompt;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDDf_Przyklad;
        private Optima.Common.View.WinForms.Controls.OpGroup uxKierunekGroup;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxKierunek;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioPrzychod;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioRozchod;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioBrak;
        private Optima.Common.View.WinForms.Components.OpBindingSource uxBindingSource;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxDDf_SeriaOperatora;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxDDf_SeriaOperatora2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDDf_SeriaOperatoraPrompt;
        private Optima.Common.View.WinForms.Controls.OpStempelControl opStempelControl1;
        private Optima.Common.View.WinForms.Controls.OpPanel opPanel1;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxDDf_Nieaktywny;
    }
}
