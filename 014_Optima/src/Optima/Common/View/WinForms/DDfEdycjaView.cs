/*
 * A DevExpress edit form for one document definition (IDefinicjaDokumentu), whose simple fields
 * are bound through uxBindingSource while the numbering schema is handled by hand. The schema is
 * kept as a string in schemat and shown as five dropdowns: the Schemat setter parses the string
 * into the dropdowns, and editing any dropdown rebuilds the string from all five. Each change then
 * refreshes a sample number built from schemat, the symbol text and KlasaDokumentu. Initialize
 * must fill the dropdown list before Schemat or NumerationParts are used, and KlasaDokumentu
 * should be set before DefinicjaDokumentu because it picks the parser, the sample and the title.
 * Ticking the inactive box runs a check through the presenter that may ask the user, update
 * related rows by SQL and block leaving the box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.Enums;
using Optima.Common.View;
using Optima.Common.View.Definicje;
using Optima.Common.View.Enums;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using CDNHeal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Licensing;
using Optima.Common.Logic.Messages;
using Optima.Common.Properties;
using System.ComponentModel;
using Optima.Common.View.WinForms.Common;
using License = Optima.Common.Licensing.License;

namespace Optima.Common.View.WinForms
{
    [View(ViewId.DDfEdycjaView)]
    [Procedure(ProcedureId.DictionaryDocumentDefinition)]
    public partial class DDfEdycjaView : OpEditForm, IDDfEdycjaView
    {
        /// <summary>
        /// Null when the parameterless constructor is used, so DocumentDefinitionType and the
        /// inactive-box check only work on forms built with a ViewContext.
        /// </summary>
        private readonly DDfEdycjaPresenter presenter;

        private IDefinicjaDokumentu definicjaDokumentu;

        /// <summary>
        /// Schema text that mirrors the five dropdowns; the dropdown handler writes this field
        /// directly rather than through Schemat, so a dropdown edit does not trigger a re-parse.
        /// </summary>
        private string schemat = String.Empty;

        private OptimaType klasaDokumentu = OptimaType.OptimaObjectType_DefinicjaDokumentu;

        private DocumentDefinitionType documentDefinitionType = DocumentDefinitionType.Firm;

        private bool forceDisableEditing;

        /// <summary>
        /// Holds uxSPrymitywN1..N5 in that order once Initialize has run; Schemat and
        /// NumerationParts index 0..4 and throw if it is still empty.
        /// </summary>
        private readonly List<OpDropDown> wzorzecNumerowaniaParts = new List<OpDropDown>();

        /// <summary>
        /// Set when the user declines the inactive-definition prompt so it is not asked again;
        /// cleared when the box is unticked or a check passes.
        /// </summary>
        private bool inactiveMaxDocDefinitionCheckingApproved = false;


        #region Konstruktory

        public DDfEdycjaView()
        {
            presenter = null;
            definicjaDokumentu = null;
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent runs first so the presenter is created against a view whose controls
        /// already exist.
        /// </summary>
        public DDfEdycjaView(ViewContext context)
            : base(context)
        {
            InitializeComponent();

            presenter = new DDfEdycjaPresenter(this);
            AttachPresenter(presenter);
        }
        #endregion

        #region Properties

        /// <summary>
        /// value must not be null, since its Numeracja is read at once; ChangeTracker.Reset comes
        /// last so loading the object and filling the dropdowns do not count as user edits.
        /// </summary>
        public IDefinicjaDokumentu DefinicjaDokumentu
        {
            set
            {
                definicjaDokumentu = value;
                uxBindingSource.DataSource = definicjaDokumentu;
                Schemat = definicjaDokumentu.Numeracja;
                // Text serves as a format string whose placeholder receives the description of
                // KlasaDokumentu.
                Text = String.Format(Text, new NumerationSchemaUtils().GetOptimaTypeDescription(KlasaDokumentu));
                ChangeTracker.Reset();
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DocumentDefinitionType DocumentDefinitionType
        {
            get { return documentDefinitionType; }
            // Forwards the type to the presenter, so this setter needs the context constructor.
            set
            {
                documentDefinitionType = value;
                presenter.SetDocumentDefinitionType(value);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Schemat
        {
            get { return schemat; }
            // Once OnLoad has attached the handlers, each dropdown assignment here also raises
            // EditValueChanged, which rebuilds schemat from the dropdowns and marks the form
            // dirty.
            set
            {
                if (schemat != value)
                {
                    schemat = value;
                    NumerationSchemaPart[] parts;
                    // Electronic case file schemes need their own parser (as in NumerationSchemaUtils.CreateSample).
                    if(KlasaDokumentu==OptimaType.ETeczka)
                        parts = new NumerationSchemaUtils().ParseNumerationSchemaETeczka(schemat);
                    else
                        parts = new NumerationSchemaUtils().ParseNumerationSchema(schemat);

                    // At most five parts are shown; if the parser returns three, only the first
                    // three dropdowns are set and the last two keep their earlier values.
                    var c = Math.Min(parts.Length, 5);
                    for (var i = 0; i < c; i++)
                    {
                        wzorzecNumerowaniaParts[i].EditValue = parts[i];
                        // An empty part (Nieznaleziony: its schema text is empty) is shown as a blank dropdown rather than as a selectable
                        // item.
                        if (parts[i] == NumerationSchemaPart.Nieznaleziony)
                        {
                            wzorzecNumerowaniaParts[i].EditValue = null;
                        }
                            

                    }
                    RefreshControls();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptimaType KlasaDokumentu
        {
            get { return klasaDokumentu; }
            set { klasaDokumentu = value; }
        }

        /// <summary>
        /// All five dropdowns share one item list.
        /// </summary>
        public object NumerationPartDataSource
        {
            set { wzorzecNumerowaniaParts.ForEach(d => d.DataSource = value); }
        }

        public NumerationSchemaPart[] NumerationParts
        {
            get
            {
                // Always five entries; a blank dropdown yields the enum's default (zero) value.
                var parts = new NumerationSchemaPart[5];
                for (var i = 0; i < 5; i++)
                {
                    var c = wzorzecNumerowaniaParts[i];
                    parts[i] = c.EditValue == null ? default(NumerationSchemaPart) : (NumerationSchemaPart)c.EditValue;
                }
                return parts;
            }
        }

        public bool ForceDisableEditing
        {
            get { return forceDisableEditing; }
            set { forceDisableEditing = value; }
        }

        /// <summary>
        /// The radio items carry 1, -1 and 0, so the getter casts EditValue straight to int.
        /// </summary>
        public int Kierunek
        {
            get { return (int)uxKierunek.EditValue; }
            set { uxKierunek.EditValue = value; }
        }

        public bool SymbolDisabled
        {
            set { uxDDf_Symbol.ReadOnly = value; }
        }

        public bool NumerationPartsDisabled
        {
            set { wzorzecNumerowaniaParts.ForEach(o => o.ReadOnly = value); }
        }

        /// <summary>
        /// uxDDf_SeriaOperatora and uxDDf_SeriaOperatora2 are both bound to the same SeriaOperatora
        /// property.
        /// </summary>
        public bool SeriaOperatoraVisible
        {
			set { uxDDf_SeriaOperatora.Visible = value; }
        }

		public bool SeriaOperatoraDisabled
		{
			set { uxDDf_SeriaOperatora.ReadOnly = value; }
		}

        /// <summary>
        /// Prompt and dropdown are shown or hidden together.
        /// </summary>
        public bool RodzajListyPlacVisible
        {
            set
            {
                uxDDf_SeriaOperatoraPrompt.Visible = value;
                uxDDf_SeriaOperatora2.Visible = value;
            }
        }

        public object RodzajListyPlacDataSource
        {
            set { uxDDf_SeriaOperatora2.DataSource = value; }
        }

        /// <summary>
        /// Pulls the bound SeriaOperatora value back into the checkbox, for when the object changes
        /// outside the control.
        /// </summary>
        public void RefreshSeriaOperatora()
        {
            uxDDf_SeriaOperatora.ReadDataBindingValue();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the text box, not the bound property, so the sample follows typing that is not yet
        /// committed.
        /// </summary>
        public string Symbol
        {
            get { return uxDDf_Symbol.Text; }
        }
        #endregion

        #region Public Methods
        public override void Initialize()
        {
            base.Initialize();
            // List order fixes the schema order: index 0 is the first schema part.
            wzorzecNumerowaniaParts.Add(uxSPrymitywN1);
            wzorzecNumerowaniaParts.Add(uxSPrymitywN2);
            wzorzecNumerowaniaParts.Add(uxSPrymitywN3);
            wzorzecNumerowaniaParts.Add(uxSPrymitywN4);
            wzorzecNumerowaniaParts.Add(uxSPrymitywN5);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Handlers are attached after base.OnLoad; RefreshControls then shows the sample for
            // whatever schema is loaded.
            uxDDf_Symbol.Validating += uxDDf_SymbolValidating;
            uxDDf_Nieaktywny.Validating += ux_NieaktywnyValidating;
            uxDDf_Nieaktywny.CheckedChanged += _ux_NieActiveCheckedChanged;
            wzorzecNumerowaniaParts.ForEach(d => d.EditValueChanged += UxSPrymitywN1EditValueChanged);
            RefreshControls();
        }

        private void ux_NieaktywnyValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a fresh tick is checked; a failed check cancels validation and keeps focus on
            // the box.
            if (uxDDf_Nieaktywny.Checked && uxDDf_Nieaktywny.IsModified)
            {
                if (!_isInactiveMaxDocDefinition())
                    e.Cancel = true;
            }
            else
            {
                uxDDf_Nieaktywny.ErrorText = string.Empty;
                inactiveMaxDocDefinitionCheckingApproved = false;
            }
        }

        private void _ux_NieActiveCheckedChanged(object sender, EventArgs e)
        {
            // Runs the check at once only to show the error text; the result is acted on later in
            // Validating.
            if (uxDDf_Nieaktywny.Checked)
                _isInactiveMaxDocDefinition();
            else
            {
                uxDDf_Nieaktywny.ErrorText = string.Empty;
                inactiveMaxDocDefinitionCheckingApproved = false;
            }
        }

        /// <summary>
        /// Returns true unless the presenter reports this definition as a default one; in that case
        /// it fails, except on the path where the user agrees to the prompt and a related setting
        /// is found.
        /// </summary>
        private bool _isInactiveMaxDocDefinition()
        {
            bool isPassed = true;
            string definitionType = string.Empty;
            if (presenter.IsDefault(out definitionType))
            {
                isPassed = false;
                // The prompt is offered only for the "zlecenie serwisowe" type when License.Optima
                // is missing; any other default type fails straight away.
                if (definitionType == "zlecenie serwisowe" && !presenter.Context.LicenseManager.HasLicense(License.Optima))
                {
                    if (!inactiveMaxDocDefinitionCheckingApproved)
                    {
                        if (presenter.Context.MessageShower.ShowMessage(OptimaMessageId.InactiveMaxDocDefinition) ==
                            ViewResult.Yes)
                        {
                            int relatedType = 0;
                            int powDdfId = 0;
                            // Only these two classes get a related setting number; any other class
                            // leaves relatedType at 0, so no query runs and the check fails.
                            if (definicjaDokumentu.Klasa == 302)
                                relatedType = 1269;
                            else if (definicjaDokumentu.Klasa == 305)
                                relatedType = 1273;
                            // The query returns the setting's Fir_Wartosc, or 0 when no such row
                            // exists.
                            if (relatedType != 0)
                                powDdfId = presenter.Context.Data.SqlUtils.GetSqlInt($"IF EXISTS (SELECT * FROM cdn.Firma WHERE Fir_Numer = {relatedType}) SELECT Fir_Wartosc FROM cdn.Firma WHERE Fir_Numer = {relatedType} ELSE SELECT 0");
                            // A zero result leaves isPassed false even after the user answered
                            // Yes.
                            if (powDdfId != 0)
                            {
                                if (definicjaDokumentu.Klasa == 302)
                                {
                                    presenter
                                        .Context.Data.SqlUtils
                                        .ExecuteSqlQuery($"UPDATE cdn.DokDefinicje SET DDf_PowDDfID  = {powDdfId} WHERE DDf_Klasa = 900302");
                                    inactiveMaxDocDefinitionCheckingApproved = false;
                                    uxDDf_Nieaktywny.ErrorText = string.Empty;
                                    definicjaDokumentu.Nieaktywna = 1;
                                    isPassed = true;
                                }
                                else if (definicjaDokumentu.Klasa == 305)
                                {
                                    presenter
                                        .Context.Data.SqlUtils
                                        .ExecuteSqlQuery($"UPDATE cdn.DokDefinicje SET DDf_PowDDfID  = {powDdfId} WHERE DDf_Klasa = 900305");
                                    inactiveMaxDocDefinitionCheckingApproved = false;
                                    uxDDf_Nieaktywny.ErrorText = string.Empty;
                                    definicjaDokumentu.Nieaktywna = 1;
                                    isPassed = true;
                                }
                            }
                        }
                        else
                        {
                            // Declining records the answer and marks the form dirty, but the check
                            // still fails and shows the error.
                            inactiveMaxDocDefinitionCheckingApproved = true;
                            MakeDirty();
                        }
                    }
                }
                else
                    inactiveMaxDocDefinitionCheckingApproved = false;
            }
            // The error text embeds the definition type returned by IsDefault.
            if(!isPassed)
                uxDDf_Nieaktywny.ErrorText = String.Format(Properties.Resources.InactiveDefinitionManyTypes, definitionType);
            else
            {
                uxDDf_Nieaktywny.ErrorText = string.Empty;
                inactiveMaxDocDefinitionCheckingApproved = false;
            }
            return isPassed;
        }

        private void uxDDf_SymbolValidating(object sender, CancelEventArgs e)
        {
            // A symbol containing "/" or "@" (e.g. "FA/1") cancels validation; any other value
            // refreshes the sample with the new symbol.
            if (uxDDf_Symbol.Text.Contains("/") || uxDDf_Symbol.Text.Contains("@"))
            {
                e.Cancel = true;
            }
            else
            {
                RefreshControls();
            }
        }

        /// <summary>
        /// Shared by all five dropdowns: the schema is rebuilt from every dropdown, not just the
        /// sender.
        /// </summary>
        private void UxSPrymitywN1EditValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            // użycie ConverAll jest konieczne, łatwiej niż przygotować series.ToArray<NumerationSchemaPart>()
            var parts = Array.ConvertAll(wzorzecNumerowaniaParts.ToArray(),
                o => o.EditValue == null ? default(NumerationSchemaPart) : (NumerationSchemaPart)o.EditValue);
            
            schemat = new NumerationSchemaUtils().GetNumerationSchema(parts);
            RefreshControls();
            // After the schema changes, the presenter re-checks the operator-series setting.
            presenter.CheckSeriaOperatora();
        }

        private void RefreshControls()
        {
            // The sample depends on the schema, the current symbol text and the class, so each of
            // these changes calls this.
            uxDDf_Przyklad.Text = new NumerationSchemaUtils().CreateSample(schemat, Symbol, KlasaDokumentu);
        }
        #endregion
    }
}
