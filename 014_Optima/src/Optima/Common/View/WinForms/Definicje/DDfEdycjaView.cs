/*
 * Edits a document definition: its fields are bound to the form's controls through a binding
 * source, and its numbering schema is built from five drop-downs with a live sample text. The
 * schema string moves both ways: the Schemat setter parses it into drop-down values, and any
 * drop-down change rebuilds the string, refreshes the sample and asks the presenter to recheck the
 * operator series setting. The presenter is created only by the context constructor; it drives the
 * definition type and uses the setters here to switch fields to read-only or hidden. The drop-down
 * list is filled in Initialize and the handlers are attached in OnLoad, so Schemat and
 * NumerationParts index an empty list until Initialize has run. Ticking the inactive box runs a
 * check through the presenter, which can show a message, read a value from the database and write
 * it into other definition rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CALREBEXHeal;
using DevExpress.XtraEditors;
using Optima.Common.Enums;
using Optima.Common.View.Sessions;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Resources;
using Optima.Common.View.Enums;
using Optima.Common.View.Definicje;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Definicje
{
    [View(ViewId.DDfEdycja), Procedure(ProcedureId.DDfEdycja)]
    public class DDfEdycjaView : OpEditForm, IDDfEdycjaView
    {
        /// <summary>
        /// Assigned only by the context constructor, so with the parameterless constructor every
        /// member that calls the presenter would fail.
        /// </summary>
        private readonly DDfEdycjaPresenter presenter;
        private IDefinicjaDokumentu definicjaDokumentu;
        /// <summary>
        /// Current schema string; the Schemat setter and NumerationPartsEditValueChanged keep it in
        /// step with the five drop-downs.
        /// </summary>
        private string SchemaSymbol;
        /// <summary>
        /// Chooses the parser in Schemat and is passed to the title description and to
        /// CreateSample, so it should be set before the definition and schema are assigned.
        /// </summary>
        private OptimaType klasaDokumentu;
        private DocumentDefinitionType documentDefinitionType;
        /// <summary>
        /// The five schema drop-downs in schema order; index i holds schema position i.
        /// </summary>
        private readonly List<OpDropDown> numerationParts;

        public DDfEdycjaView()
        {
            SchemaSymbol = string.Empty;
            klasaDokumentu = OptimaType.FakturaSprzedazy;
            documentDefinitionType = DocumentDefinitionType.Standard;

            numerationParts = new List<OpDropDown>();

            InitializeComponent();
        }

        public DDfEdycjaView(ViewContext context) : base(context)
        {
            SchemaSymbol = string.Empty;
            klasaDokumentu = OptimaType.FakturaSprzedazy;
            documentDefinitionType = DocumentDefinitionType.Standard;

            numerationParts = new List<OpDropDown>();

            InitializeComponent();
            presenter = new DDfEdycjaPresenter(this);
            AttachPresenter(presenter);           
        }

        /// <summary>
        /// Binds the object, then sends its Numeracja through Schemat so the drop-downs and sample
        /// follow. Text is used as a format string, so a {0} in the title receives the document
        /// type description. ChangeTracker is reset last so these loads do not count as user edits.
        /// </summary>
        public IDefinicjaDokumentu DefinicjaDokumentu
        {
            set
            {
                definicjaDokumentu = value;
                documentDefinitionDataSource.DataSource = definicjaDokumentu;
                Schemat = definicjaDokumentu.Numeracja;
                Text = String.Format(Text, new NumerationSchemaUtils().GetOptimaTypeDescription(KlasaDokumentu));
                ChangeTracker.Reset();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DocumentDefinitionType DocumentDefinitionType
        {
            get { return documentDefinitionType; }
            set
            {
                documentDefinitionType = value;
                // Forwards the new type to the presenter, which must exist here.
                presenter.SetDocumentDefinitionType(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Schemat
        {
            get { return SchemaSymbol; }
            set
            {
                // An equal value returns at once, so assigning the current schema, including the
                // initial empty string, leaves the drop-downs and the sample untouched.
                if (SchemaSymbol == value) return;
                SchemaSymbol = value;
                NumerationSchemaPart[] p;
                if (KlasaDokumentu == OptimaType.Teczka)
                    p = new NumerationSchemaUtils().ParseNumerationSchemaETeczka(SchemaSymbol);
                else
                    p = new NumerationSchemaUtils().ParseNumerationSchema(SchemaSymbol);

                // At most five parts are applied; if the parser returns three, drop-downs four and
                // five keep whatever they held before.
                int partsCount = Math.Min(p.Length, 5);
                for (int j = 0; j < partsCount; j++)
                {
                    numerationParts[j].EditValue = p[j];
                    // Undefined shows as an empty selection, which NumerationParts reads back as
                    // None.
                    if (p[j] == NumerationSchemaPart.Undefined)
                        numerationParts[j].EditValue = null;
                }
                UpdatePreview();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptimaType KlasaDokumentu
        {
            get { return klasaDokumentu; }
            set { klasaDokumentu = value; }
        }

        public object NumerationPartDataSource
        {
            set { numerationParts.ForEach(d => d.DataSource = value); }
        }

        /// <summary>
        /// Always returns five entries, with None for empty drop-downs; choosing only the first two
        /// gives [a, b, None, None, None].
        /// </summary>
        public NumerationSchemaPart[] NumerationParts
        {
            get
            {
                NumerationSchemaPart[] result = new NumerationSchemaPart[5];
                for (int i = 0; i < 5; i++)
                    result[i] = numerationParts[i].EditValue == null ? NumerationSchemaPart.None : (NumerationSchemaPart)numerationParts[i].EditValue;
                return result;
            }
        }

        /// <summary>
        /// Only stored and returned in this class.
        /// </summary>
        private bool forceDisableEditing;
        public bool ForceDisableEditing
        {
            get { return forceDisableEditing; }
            set { forceDisableEditing = value; }
        }

        public int Kierunek
        {
            // Unboxes the radio value, which the radio items set to 1, -1 or 0; a null EditValue
            // cannot be unboxed to int.
            get { return (int)uxKierunek.EditValue; }
            set { uxKierunek.EditValue = value; }
        }

        public bool SymbolDisabled
        {
            set { uxSymbol_EditValue.ReadOnly = value; }
        }

        public bool NumerationPartsDisabled
        {
            set { numerationParts.ForEach(o => o.ReadOnly = value); }
        }

        public bool SeriaOperatoraVisible
        {
            set { uxSeriaOperatora_check.Visible = value; }
        }

        public bool SeriaOperatoraDisabled
        {
            set { uxSeriaOperatora_check.ReadOnly = value; }
        }

        public bool RodzajListyPlacVisible
        {
            set
            {
                uxSeriaOperatoraLP_prompt.Visible = value;
                uxSeriaOperatoraLP_edit.Visible = value;
            }
        }

        public object RodzajListyPlacDataSource
        {
            set { uxSeriaOperatoraLP_edit.DataSource = value; }
        }

        /// <summary>
        /// Re-reads the bound SeriaOperatora value into the check box, so it shows a change made on
        /// the bound object rather than through the control.
        /// </summary>
        public void RefreshSeriaOperatora()
        {
            uxSeriaOperatora_check.ReadDataBindingValue();
        }

        /// <summary>
        /// Reads the live text box rather than the bound object, so the sample reflects typing that
        /// has not been written back yet.
        /// </summary>
        public string Symbol { get { return uxSymbol_EditValue.Text; } }

        /// <summary>
        /// The order of the Add calls fixes the index order used by Schemat, NumerationParts and
        /// the rebuilt schema string.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            numerationParts.Add(uxSPrymitywN1);
            numerationParts.Add(uxSPrymitywN2);
            numerationParts.Add(uxSPrymitywN3);
            numerationParts.Add(uxSPrymitywN4);
            numerationParts.Add(uxSPrymitywN5);
        }

        /// <summary>
        /// Handlers are attached only here, so drop-down values set before load do not call
        /// MakeDirty or rebuild the schema.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            uxSymbol_EditValue.Validating += OnValidatingSymbol;
            ux_Nieaktywny.CheckedChanged += InactiveCheckChanged;
            ux_Nieaktywny.Validating += OnValidatingInactive;
            numerationParts.ForEach(o => o.EditValueChanged += NumerationPartsEditValueChanged);
            UpdatePreview();
        }

        /// <summary>
        /// Only a tick the user made runs the check; a failed check cancels validation, so focus
        /// stays on the check box.
        /// </summary>
        private void OnValidatingInactive(object sender, CancelEventArgs e)
        {
            if (ux_Nieaktywny.Checked && ux_Nieaktywny.IsModified)
            {
                if (ValidateDefaultDefinition() == false) e.Cancel = true;
            }
            else
            {
                ux_Nieaktywny.ErrorText = String.Empty;
                _isMsgNotShown = false;
            }
        }

        /// <summary>
        /// Runs the check on every tick so the error shows at once; the result is ignored here and
        /// the Validating handler does the blocking.
        /// </summary>
        void InactiveCheckChanged(object sender, EventArgs e)
        {
            if (ux_Nieaktywny.Checked)
                ValidateDefaultDefinition();
            else
            {
                ux_Nieaktywny.ErrorText = String.Empty;
                _isMsgNotShown = false;
            }
        }
        /// <summary>
        /// Set to true once the user has answered the message with anything but No, so the message
        /// is not repeated; it is cleared when the box is unticked or a check passes.
        /// </summary>
        private bool _isMsgNotShown;

        /// <summary>
        /// Passes whenever presenter.IsDefault returns false. Otherwise it fails unless the error
        /// is "zlecenie serwisowe", the PowDDfFilters license is missing, the message is not
        /// suppressed, the user answers No and a nonzero stored value is found for class 302 or
        /// 305.
        /// </summary>
        private bool ValidateDefaultDefinition()
        {
            bool valid = true;
            string error;
            if (presenter.IsDefault(out error))
            {
                valid = false;
                if (error == "zlecenie serwisowe" &&
                    !presenter.Context.LicenseManager.HasLicense(Licensing.License.PowDDfFilters))
                {
                    if (!_isMsgNotShown)
                    {
                        if (presenter.Context.MessageShower.ShowMessage(OptimaMessageId.AnotherDefinitionIsNotAvailable) == Logic.Messages.ViewResult.No)
                        {
                            // Class 302 reads Firma record 1269 and class 305 reads record 1273;
                            // any other class leaves powNumer at 0, so no query runs and the check
                            // fails.
                            int powNumer = 0;
                            int powID = 0;
                            if (definicjaDokumentu.Klasa == 302)
                                powNumer = 1269;
                            else if (definicjaDokumentu.Klasa == 305)
                                powNumer = 1273;
                            // The query returns Fir_Wartosc when the record exists and 0
                            // otherwise, and 0 leaves the check failed.
                            if (powNumer != 0)
                                powID = presenter.Context.Data.SqlUtils.GetSqlInt(String.Format("IF EXISTS (SELECT * FROM calrebex.Firma WHERE Fir_Numer = {0}) SELECT Fir_Wartosc FROM calrebex.Firma WHERE Fir_Numer = {1} ELSE SELECT 0", powNumer, powNumer));
                            if (powID != 0)
                            {
                                if (definicjaDokumentu.Klasa == 302)
                                {
                                    // Writes the value straight to DokDefinicje through SqlUtils,
                                    // not through the bound object, and then marks the edited
                                    // definition inactive.
                                    presenter.Context.Data.SqlUtils.ExecuteSqlQuery(String.Format("UPDATE calrebex.DokDefinicje SET DDf_PowDDfID  = {0} WHERE DDf_Klasa = 900302", powID));
                                    _isMsgNotShown = false;
                                    ux_Nieaktywny.ErrorText = String.Empty;
                                    definicjaDokumentu.Nieaktywna = 1;
                                    valid = true;
                                }
                                else if (definicjaDokumentu.Klasa == 305)
                                {
                                    presenter.Context.Data.SqlUtils.ExecuteSqlQuery(String.Format("UPDATE calrebex.DokDefinicje SET DDf_PowDDfID  = {0} WHERE DDf_Klasa = 900305", powID));
                                    _isMsgNotShown = false;
                                    ux_Nieaktywny.ErrorText = String.Empty;
                                    definicjaDokumentu.Nieaktywna = 1;
                                    valid = true;
                                }                              
                            }
                        }
                        else
                        {
                            // Any answer but No suppresses later messages and marks the form
                            // dirty, while valid stays false so the error text is still shown.
                            _isMsgNotShown = true;
                            MakeDirty();
                        }
                    }
                }
                else
                    _isMsgNotShown = false;
            }

            // The error text comes from a resource format that receives the reason returned by
            // IsDefault.
            if (!valid)
            {
                ux_Nieaktywny.ErrorText = String.Format(Properties.Resources.InactiveDefinitionManyTypes, error);
            }
            else
            {
                ux_Nieaktywny.ErrorText = String.Empty;
                _isMsgNotShown = false;
            }
            return valid;
        }

        /// <summary>
        /// A symbol containing '/' or '@', such as "FS/1", cancels validation without setting error
        /// text; any other symbol refreshes the sample.
        /// </summary>
        void OnValidatingSymbol(object sender, CancelEventArgs e)
        {
            if (uxSymbol_EditValue.Text.Contains("/") || uxSymbol_EditValue.Text.Contains("@"))
            {
                e.Cancel = true;
            }
            else UpdatePreview();
        }

        void NumerationPartsEditValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            // Writes the field directly rather than through Schemat, because the setter assigns
            // EditValue on the drop-downs and would raise this handler again.
            NumerationSchemaPart[] result = Array.ConvertAll(numerationParts.ToArray(), o => o.EditValue == null ? NumerationSchemaPart.None : (NumerationSchemaPart)o.EditValue);
            SchemaSymbol = new NumerationSchemaUtils().GetNumerationSchema(result);
            UpdatePreview();
            presenter.CheckSeriaOperatora();
        }

        /// <summary>
        /// Builds the sample from the schema string, the live symbol text and the document type.
        /// </summary>
        private void UpdatePreview()
        {
            uxSPrzyklad.Text = new NumerationSchemaUtils()
                .CreateSample(SchemaSymbol, Symbol, KlasaDokumentu);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DDfEdycjaView));
            this.opStempelControl1 = new Optima.Common.View.WinForms.Controls.OpStempelControl();
            this.documentDefinitionDataSource = new Optima.Common.View.WinForms.Components.OpBindingSource(this.components);
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxRibbonImages = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxSeriaOperatoraLP_prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSeriaOperatoraLP_edit = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxNazwa_EditValue = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxSeriaOperatora_check = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxKlasa_EditValue = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.ux_DDf_Symbol_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSymbol_EditValue = new Optima.Common.View.WinForms.Controls.OpTextBox();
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
            this.uxSPrzyklad = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxKierunekGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxKierunek = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxKierunek_RadioPrzychod = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKierunek_RadioRozchod = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxKierunek_RadioBrak = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opPanel1 = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.ux_Nieaktywny = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opStempelControl1)).BeginInit();
            this.opStempelControl1.InsertPanel.SuspendLayout();
            this.opStempelControl1.ModifyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentDefinitionDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatoraLP_edit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa_EditValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatora_check)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatora_check.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlasa_EditValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSymbol_EditValue.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny.Properties)).BeginInit();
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
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSeriaOperatoraLP_edit, resources.GetString("uxDDf_SeriaOperatora2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwa_EditValue, resources.GetString("uxDDf_Nazwa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSeriaOperatora_check, resources.GetString("uxDDf_SeriaOperatora.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKlasa_EditValue, resources.GetString("uxDDf_Klasa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSymbol_EditValue, resources.GetString("uxDDf_Symbol.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN1, resources.GetString("uxSPrymitywN1.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN2, resources.GetString("uxSPrymitywN2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN3, resources.GetString("uxSPrymitywN3.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN4, resources.GetString("uxSPrymitywN4.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSPrymitywN5, resources.GetString("uxSPrymitywN5.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ux_Nieaktywny, resources.GetString("ux_Nieaktywny.StatusMessage"));
            // 
            // uxRibbon
            // 
            ((DevExpress.XtraBars.BarItem)this.uxRibbon.ExpandCollapseItem).Id = 0;
            this.uxRibbon.Images = this.uxRibbonImages;
            this.uxRibbon.LargeImages = this.uxRibbonImages;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // opStempelControl1
            // 
            this.opStempelControl1.Appearance.Options.UseBackColor = true;
            this.opStempelControl1.ContainerControl = this;
            this.opStempelControl1.DataBindings.Add(new System.Windows.Forms.Binding("Stempel", this.documentDefinitionDataSource, "Stempel", true));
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
            // documentDefinitionDataSource
            // 
            this.documentDefinitionDataSource.ContainerControl = this;
            this.documentDefinitionDataSource.DataSource = typeof(CALREBEXHeal.IDefinicjaDokumentu);
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxSeriaOperatoraLP_prompt
            // 
            resources.ApplyResources(this.uxSeriaOperatoraLP_prompt, "uxPrompt10");
            this.uxSeriaOperatoraLP_prompt.Name = "uxPrompt10";
            // 
            // uxSeriaOperatoraLP_edit
            // 
            this.uxSeriaOperatoraLP_edit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentDefinitionDataSource, "SeriaOperatora", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxSeriaOperatoraLP_edit, "uxDDf_SeriaOperatora2");
            this.uxSeriaOperatoraLP_edit.Name = "uxDDf_SeriaOperatora2";
            this.uxSeriaOperatoraLP_edit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDDf_SeriaOperatora2.Properties.Buttons"))))});
            this.uxSeriaOperatoraLP_edit.Properties.DropDownRows = 10;
            this.uxSeriaOperatoraLP_edit.Properties.UseValueWithEmptyText = ((bool)(resources.GetObject("uxDDf_SeriaOperatora2.Properties.UseValueWithEmptyText")));
            this.uxSeriaOperatoraLP_edit.Properties.ValueWithEmptyText = resources.GetObject("uxDDf_SeriaOperatora2.Properties.ValueWithEmptyText");
            // 
            // uxNazwa_EditValue
            // 
            this.uxNazwa_EditValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.documentDefinitionDataSource, "Nazwa", true));
            resources.ApplyResources(this.uxNazwa_EditValue, "uxDDf_Nazwa");
            this.uxNazwa_EditValue.Name = "uxDDf_Nazwa";
            this.uxNazwa_EditValue.Properties.MaxLength = 256;
            this.uxValidationProvider.SetRequired(this.uxNazwa_EditValue, true);
            // 
            // uxSeriaOperatora_check
            // 
            this.uxSeriaOperatora_check.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentDefinitionDataSource, "SeriaOperatora", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxSeriaOperatora_check, "uxDDf_SeriaOperatora");
            this.uxSeriaOperatora_check.Name = "uxDDf_SeriaOperatora";
            this.uxSeriaOperatora_check.Properties.AutoWidth = true;
            this.uxSeriaOperatora_check.Properties.Caption = resources.GetString("uxDDf_SeriaOperatora.Properties.Caption");
            // 
            // uxKlasa_EditValue
            // 
            this.uxKlasa_EditValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.documentDefinitionDataSource, "Klasa", true));
            resources.ApplyResources(this.uxKlasa_EditValue, "uxDDf_Klasa");
            this.uxKlasa_EditValue.Name = "uxDDf_Klasa";
            this.uxKlasa_EditValue.Properties.Appearance.Options.UseTextOptions = true;
            this.uxKlasa_EditValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxKlasa_EditValue.Properties.DisplayFormat.FormatString = "d";
            this.uxKlasa_EditValue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxKlasa_EditValue.Properties.Mask.EditMask = resources.GetString("uxDDf_Klasa.Properties.Mask.EditMask");
            this.uxKlasa_EditValue.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("uxDDf_Klasa.Properties.Mask.MaskType")));
            this.uxKlasa_EditValue.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("uxDDf_Klasa.Properties.Mask.PlaceHolder")));
            this.uxKlasa_EditValue.Properties.MaxLength = 14;
            // 
            // ux_DDf_Symbol_Prompt
            // 
            this.ux_DDf_Symbol_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ux_DDf_Symbol_Prompt.Appearance.Font")));
            this.ux_DDf_Symbol_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.ux_DDf_Symbol_Prompt, "ux_DDf_Symbol_Prompt");
            this.ux_DDf_Symbol_Prompt.Name = "ux_DDf_Symbol_Prompt";
            // 
            // uxSymbol_EditValue
            // 
            this.uxSymbol_EditValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.documentDefinitionDataSource, "Symbol", true));
            resources.ApplyResources(this.uxSymbol_EditValue, "uxDDf_Symbol");
            this.uxSymbol_EditValue.Name = "uxDDf_Symbol";
            this.uxSymbol_EditValue.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxSymbol_EditValue.Properties.MaxLength = 5;
            this.uxValidationProvider.SetRequired(this.uxSymbol_EditValue, true);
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
            this.uxPrzyklad_Group.Controls.Add(this.uxSPrzyklad);
            resources.ApplyResources(this.uxPrzyklad_Group, "uxPrzyklad_Group");
            this.uxPrzyklad_Group.Name = "uxPrzyklad_Group";
            // 
            // uxSPrzyklad_Prompt
            // 
            resources.ApplyResources(this.uxSPrzyklad_Prompt, "uxSPrzyklad_Prompt");
            this.uxSPrzyklad_Prompt.Name = "uxSPrzyklad_Prompt";
            // 
            // uxSPrzyklad
            // 
            this.uxSPrzyklad.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSPrzyklad.Appearance.Font")));
            this.uxSPrzyklad.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxSPrzyklad, "uxSPrzyklad");
            this.uxSPrzyklad.Name = "uxSPrzyklad";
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
            this.uxKierunek.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentDefinitionDataSource, "Kierunek", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.uxKierunek, "uxKierunek");
            this.uxKierunek.Name = "uxKierunek";
            this.uxKierunek.Properties.Appearance.Options.UseBackColor = true;
            this.uxKierunek.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxKierunek_RadioPrzychod,
            this.uxKierunek_RadioRozchod,
            this.uxKierunek_RadioBrak});
            resources.ApplyResources(this.uxKierunek_RadioPrzychod, "uxKierunek_RadioPrzychod");
            this.uxKierunek_RadioPrzychod.Value = 1;
            resources.ApplyResources(this.uxKierunek_RadioRozchod, "uxKierunek_RadioRozchod");
            this.uxKierunek_RadioRozchod.Value = -1;
            resources.ApplyResources(this.uxKierunek_RadioBrak, "uxKierunek_RadioBrak");
            this.uxKierunek_RadioBrak.Value = 0;
            // 
            // opPanel1
            // 
            this.opPanel1.Controls.Add(this.ux_Nieaktywny);
            this.opPanel1.Controls.Add(this.ux_DDf_Symbol_Prompt);
            this.opPanel1.Controls.Add(this.uxSymbol_EditValue);
            this.opPanel1.Controls.Add(this.ux_DDf_Nazwa_Prompt);
            this.opPanel1.Controls.Add(this.uxNazwa_EditValue);
            this.opPanel1.Controls.Add(this.uxKlasa_EditValue);
            this.opPanel1.Controls.Add(this.uxSeriaOperatoraLP_prompt);
            this.opPanel1.Controls.Add(this.uxKierunekGroup);
            this.opPanel1.Controls.Add(this.uxSeriaOperatoraLP_edit);
            this.opPanel1.Controls.Add(this.uxSchemat_Group);
            this.opPanel1.Controls.Add(this.uxSeriaOperatora_check);
            this.opPanel1.Controls.Add(this.opStempelControl1);
            resources.ApplyResources(this.opPanel1, "opPanel1");
            this.opPanel1.Name = "opPanel1";
            // 
            // ux_Nieaktywny
            // 
            this.ux_Nieaktywny.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentDefinitionDataSource, "Nieaktywna", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.ux_Nieaktywny, "ux_Nieaktywny");
            this.ux_Nieaktywny.Name = "ux_Nieaktywny";
            this.ux_Nieaktywny.Properties.Caption = resources.GetString("ux_Nieaktywny.Properties.Caption");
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
            ((System.ComponentModel.ISupportInitialize)(this.documentDefinitionDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatoraLP_edit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa_EditValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatora_check.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeriaOperatora_check)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlasa_EditValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSymbol_EditValue.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxRibbonImages;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxKlasa_EditValue;
        private Optima.Common.View.WinForms.Controls.OpLabel ux_DDf_Symbol_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxSymbol_EditValue;
        private Optima.Common.View.WinForms.Controls.OpLabel ux_DDf_Nazwa_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwa_EditValue;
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
        private Optima.Common.View.WinForms.Controls.OpLabel uxSPrzyklad;
        private Optima.Common.View.WinForms.Controls.OpGroup uxKierunekGroup;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxKierunek;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioPrzychod;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioRozchod;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxKierunek_RadioBrak;
        /// <summary>
        /// Its DataSource is a type at design time and is replaced by the real object in
        /// DefinicjaDokumentu; the Nazwa, Symbol, Klasa, Kierunek, SeriaOperatora, Nieaktywna and
        /// Stempel fields are bound through it.
        /// </summary>
        private Optima.Common.View.WinForms.Components.OpBindingSource documentDefinitionDataSource;
        /// <summary>
        /// Bound to SeriaOperatora, as is uxSeriaOperatoraLP_edit, so both controls show and write
        /// the same property.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxSeriaOperatora_check;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSeriaOperatoraLP_edit;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSeriaOperatoraLP_prompt;
        private Optima.Common.View.WinForms.Controls.OpStempelControl opStempelControl1;
        private Optima.Common.View.WinForms.Controls.OpPanel opPanel1;
        private Optima.Common.View.WinForms.Controls.OpCheckBox ux_Nieaktywny;

        #endregion
        #region IView Members

        /// <summary>
        /// These explicit interface members forward to the form's own Shown, Load, Visible and
        /// Close.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add { Shown += value; }
            remove { Shown -= value; }
        }

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }

        #endregion
    }
}
