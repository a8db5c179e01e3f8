/*
 * Edits one dynamic parameter that sits in an analysis text between "@PAR" and "PAR@" tags, shown
 * as a wizard form. The context constructor creates the presenter and an empty DynamicParameter.
 * Init then supplies the analysis text and the caret. OnLoad finds the tagged span around the
 * caret, hands it to dynamicParameter and binds the editors to its properties, and from then on
 * those bindings write each edit straight back to the model. A few check boxes show or hide their
 * condition editors by hand, and focus handlers keep two flags for the query and list-text
 * editors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraWizard;
using DevExpress.Utils;

using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.WizardParametrDynamiczny)]
    [View(ViewId.WizardParametrDynamiczny)]
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        /// <summary>
        /// Created by the context constructor with this view passed in; the parameterless
        /// constructor leaves it null.
        /// </summary>
        WizardParametrDynamicznyPresenter presenter;
        /// <summary>
        /// Model that every binding made in OnLoad points at; only the context constructor creates
        /// it, so OnLoad needs that constructor to have run.
        /// </summary>
        DynamicParameter dynamicParameter;
        
        Boolean hasChanges;

        OpTextBox activeTextBox;
        String emptyText;
        String cachedExpression;
        Object savedValue;
        DevExpress.XtraEditors.BaseEdit valueEditor;
        OpButton generateButton;

        CallManager callManager;
        /// <summary>
        /// Holds the caret index given to Init; after a successful parse it holds the index of the
        /// opening '@' of the parameter instead.
        /// </summary>
        int cursorPosition;
        /// <summary>
        /// Index of the closing '@' of the parsed span, inclusive; equals cursorPosition when no
        /// complete parameter surrounds the caret.
        /// </summary>
        int endPosition;
        /// <summary>
        /// Full text that ParseParameterAtCursor searches; empty until Init sets it.
        /// </summary>
        String analysisText;
        /// <summary>
        /// Stored as passed to the context constructor, together with contextObjects.
        /// </summary>
        IDictionary<String, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> dynamicVariables;
        IList<Object> contextObjects;
        /// <summary>
        /// Starts true in both constructors and changes only through AskBeforeClose.
        /// </summary>
        bool askBeforeCloseValue;
        bool isLocked;
        bool isBusy;
        bool textAreaFocused;

        EventHandler lastEventHandler;
        System.ComponentModel.IContainer components = null;
        OpLabel infoLabel;
        OpLabel previewLabel;
        OpRadioGroupItem textTypeItem;
        OpRadioGroupItem numericTypeItem;
        OpGroup optionsGroup;
        OpRadioGroupItem sourceItem;
        OpRadioGroupItem manualItem;
        OpRadioGroupItem registryItem;
        OpRadioGroupItem expressionItem;
        OpRadioGroupItem listOptionItem;
        OpRadioGroupItem dropDownOptionItem;
        OpLabel rangeLabel;
        OpLabel complexValueLabel;
        OpLabel precisionLabel;
        OpTextBox codeTextBox;
        OpSpin maxLengthSpin;
        OpCheckBox upperCaseCheckBox;
        OpDropDown dataTypeDropDown;
        OpLabel valueStepLabel;
        OpLabel precisionCaptionLabel;
        OpLabel sizeLabel;
        OpDropDown validationTypeDropDown;
        OpLabel listLabel;
        OpListBox datePresetListBox;
        OpTextBox keyTextBox;
        OpTextBox labelTextBox;
        OpLabel sqlLabel;
        OpTextBox dataSourceTextBox;
        OpTextBox valueTextBox;
        OpLabel valueLabel;
        OpTextBox defaultTextBox;
        OpTextBox formatTextBox;
        OpLabel formatLabel;
        OpTextBox codeTextBox2;
        OpTextBox nameTextBox2;
        OpLabel nameLabel;
        OpTextBox queryTextBox;
        OpLabel filterLabel;
        OpDropDown sourceDropDown;
        OpLabel sourceLabel;
        OpDropDown typeDropDown;
        OpLabel typeLabel;
        OpListBox valueListBox;
        OpLabel validationLabel;
        OpLabel tipLabel;
        OpLabel messageLabel;
        OpLabel readFromRegistryLabel;
        OpLabel valueExpressionLabel;
        OpLabel captionLabel;
        OpLabel noteLabel;
        OpLabel hintLabel;
        OpLabel detailsLabel;
        OpGroup editorGroup;
        OpLabel errorLabel;
        OpButton codeButton;
        OpLabel commentLabel;
        OpLabel helpLabel;
        OpLabel groupNameLabel;
        OpLabel descriptionCaptionLabel;
        OpLabel selectionLabel;
        OpLabel comParam2Label;
        OpLabel promptLabel;
        OpRadioGroupItem dateTypeItem;
        OpListBox timePresetListBox;
        OpListBox extraPresetListBox;
        OpRadioGroupItem databaseTypeItem;

        /// <summary>
        /// Initializes fields and controls only; the presenter, the model and the focus handlers
        /// are set up solely by the context constructor.
        /// </summary>
        public WizardParametrDynamicznyView()
        {
            presenter = null;
            hasChanges = false;
            dynamicParameter = null;
            contextObjects = null;
            activeTextBox = null;
            emptyText = String.Empty;
            cachedExpression = null;
            savedValue = null;
            valueEditor = null;
            generateButton = null;
            callManager = null;
            analysisText = "";
            askBeforeCloseValue = true;
            isLocked = false;
            isBusy = false;
            textAreaFocused = false;

            InitializeComponent();
        }

        public WizardParametrDynamicznyView(ViewContext context,
            IDictionary<String, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne,
            IList<Object> zaznaczenia): base(context)
            {
            presenter = null;
            hasChanges = false;
            dynamicParameter = null;
            contextObjects = null;
            activeTextBox = null;
            emptyText = String.Empty;
            cachedExpression = null;
            savedValue = null;
            valueEditor = null;
            generateButton = null;
            callManager = null;
            analysisText = "";
            askBeforeCloseValue = true;
            isLocked = false;
            isBusy = false;
            textAreaFocused = false;

            InitializeComponent();

            dynamicVariables = zmienneDynamiczne;
            contextObjects = zaznaczenia;
            presenter = new WizardParametrDynamicznyPresenter(this);
            // Starts empty; ParseParameterAtCursor fills it by assigning Source when a complete
            // tagged parameter encloses the caret.
            dynamicParameter = new DynamicParameter();
            // isBusy and isLocked are true only while the query area or uxListaGenerycznaTekstSQL has
            // focus.
            uxSQLDropDown.GotFocus += new System.EventHandler(OnSqlEditorGotFocus);
            uxSQLDropDown.LostFocus += new System.EventHandler(OnSqlEditorLostFocus);
            uxListaGenerycznaTekstSQL.GotFocus += new System.EventHandler(OnNoteEditorGotFocus);
            uxListaGenerycznaTekstSQL.LostFocus += new System.EventHandler(OnNoteEditorLostFocus);
        }

        private void OnNoteEditorLostFocus(object a, EventArgs b)
        {
            isLocked = false;
        }

        private void OnNoteEditorGotFocus(object a, EventArgs b)
        {
            isLocked = true;
        }

        private void OnSqlEditorLostFocus(object a, EventArgs b)
        {
            isBusy = false;
        }

        private void OnSqlEditorGotFocus(object a, EventArgs b)
        {
            isBusy = true;
        }

        /// <summary>
        /// Only stores the values, but it must run before the form loads, because OnLoad parses
        /// analysisText at cursorPosition.
        /// </summary>
        public void Init(String TekstAnalizy, int PozycjaKursora)
        {
            analysisText = TekstAnalizy;
            cursorPosition = PozycjaKursora;
        }

        public Boolean AskBeforeClose
        {
            get
            {
                return askBeforeCloseValue;
            }
            set
            {
                askBeforeCloseValue = value;
            }
        }

        private void ParseParameterAtCursor()
        {
            try
            {
                int start = this.FindParameterStart(analysisText, cursorPosition);
                int end = this.FindParameterEnd(analysisText, cursorPosition);
                int counter = -1;

                // When no "@PAR" opens within a few characters of the caret, the last "@PAR"
                // before the caret is taken, so a caret deep inside a long parameter still finds
                // its start.
                if (start < 0)
                {
                    String tStart = analysisText.Substring(0, cursorPosition);
                    start = tStart.LastIndexOf("@PAR");
                }
                // When no closing tag is next to the caret, the first "PAR@" after it is used.
                // Adding the prefix length and 3 turns that index into the index of the closing
                // '@'. Example: in "x @PARabcPAR@ y" with caret 4, the tail "ARabcPAR@ y" has
                // "PAR@" at 5, so end = 4 + 5 + 3 = 12.
                if (end < 0)
                {
                    String tEnd = analysisText.Substring(cursorPosition);
                    String tStart = analysisText.Substring(0, cursorPosition);
                    end = tEnd.IndexOf("PAR@");
                    end = tStart.Length + end + 3;
                }
                // Inclusive of both ends, so the text keeps both tags; with start 2 and end 12
                // above this is "@PARabcPAR@".
                String expr = analysisText.Substring(start, end - start + 1);
                int opnTag = expr.IndexOf("PAR@");
                counter = expr.Length;
                // Accepts the span only when its first "PAR@" is its last four characters, i.e. no
                // closing tag appears earlier. For "@PARabcPAR@", length 11 and IndexOf 7 = 11 -
                // 4, so it passes; a span covering two parameters fails.
                if (opnTag == counter - 4)
                {
                    cursorPosition = start;
                    endPosition = end;
                    // Hands the whole tagged text, tags included, to the model before the
                    // following sync and apply steps run.
                    dynamicParameter.Source = expr;
                    SyncControlTypeSelection();
                    SyncPresetSelection();
                    ApplyExpressionSelection();
                    ApplyPresetSelection();
                    LoadOptionsIntoEditors();
                    SelectComplexValueItem();
                    RestoreLookupSelection();
                    // A non-empty condition expression switches the matching flag on, whatever the
                    // parse set.
                    if (!String.IsNullOrEmpty(dynamicParameter.DisableExpression)) dynamicParameter.Disabled = true;
                    if (!String.IsNullOrEmpty(dynamicParameter.HideExpression)) dynamicParameter.Hidden = true;
                    // decimal.MaxValue and decimal.MinValue mean "no bound". Any narrower bound
                    // turns HasValueRange on, and through the uxOgraniczZakres bindings that shows the
                    // min and max editors.
                    if (dynamicParameter.ValueRangeMax < decimal.MaxValue || dynamicParameter.ValueRangeMin > decimal.MinValue)
                    {
                        dynamicParameter.HasValueRange = true;
                    }
                }
                else
                {
                    // Not a single complete parameter: empty span at the caret, no parameter type
                    // selected and a default size of 20.
                    endPosition = cursorPosition;
                    uxTypParametruRadio.SelectedIndex = -1;
                    dynamicParameter.Size = 20;
                }
            }
            catch
            {
                endPosition = cursorPosition;
                uxTypParametruRadio.SelectedIndex = -1;
                dynamicParameter.Size = 20;
            }

            // Runs after both branches, so a date preset is selected even when none was restored.
            if (datePresetListBox.SelectedIndex < 0) datePresetListBox.SelectedIndex = 0;
            RefreshSource();
        }

        private int FindParameterStart(String param, int br)
        {
            int bk = br;
            for (int i = 0; i < 4; i++)
            {
                if (bk < 0) { bk = -1; break; }
                if (param[bk].Equals('@')) break;
                bk--;
            }
            if (bk >= 0)
            {
                // After four steps without '@', bk is br - 4, which this check still tests.
                // Substring throws when fewer than four characters follow bk.
                if (param.Substring(bk, 4).Equals("@PAR")) return bk;
            }
            return -1;
        }

        private int FindParameterEnd(String param, int br)
        {
            int bk = br;
            for (int i = 0; i < 4; i++)
            {
                if (bk < 0 || bk >= param.Length) { bk = -1; break; }
                if (param[bk].Equals('@')) break;
                bk++;
            }
            // Requires at least four characters before bk, so bk - 3 is a valid start for the
            // four-character check.
            if (bk-4 >= 0 && bk < param.Length)
            {
                if (param.Substring(bk-3, 4).Equals("PAR@")) return bk;
            }
            return -1;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Parsing runs before any binding is made, so each binding starts from the parsed
            // values.
            ParseParameterAtCursor();
            // Leaves the step editor bounded below by 0 with no practical upper limit.
            uxKrok.Properties.MinValue = 1;
            uxKrok.Properties.MinValue = 0;
            uxKrok.Properties.MaxValue = decimal.MaxValue;
            // The tag-derived expressions also switch their flags on, in addition to the checks
            // inside the parse.
            if (dynamicParameter.HasDISABLEExpression) dynamicParameter.Disabled = true;
            if (dynamicParameter.HasHIDEExpression) dynamicParameter.Hidden = true;
            if (dynamicParameter.HasUPPERExpression) dynamicParameter.UpperCase = true;
            uxNazwaParametru.Text = dynamicParameter.OrgName;
            // Validated and TextChanged share one handler, so the name is handled on every
            // keystroke and again on leaving the box.
            uxNazwaParametru.Validated += new System.EventHandler(OnNameTextChanged);
            uxNazwaParametru.TextChanged += new System.EventHandler(OnNameTextChanged);

            // Prompt is bound to both the label and the edit box, so the label mirrors what is
            // typed. OnPropertyChanged writes to the model on every change instead of waiting for
            // validation.
            Binding b = new Binding("Text", dynamicParameter, "Prompt");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            promptLabel.DataBindings.Add(b);
            b = new Binding("Text", dynamicParameter, "Prompt");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxPromptParametru.DataBindings.Add(b);
            // maxLengthSpin and uxRozmiarLiczba are both bound to Size, so editing either one updates the
            // other through dynamicParameter.
            b = new Binding("Value", dynamicParameter, "Size");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            maxLengthSpin.DataBindings.Add(b);
            maxLengthSpin.Validated += new System.EventHandler(OnMaxLengthChanged);


            //Uppercase
            if (dynamicParameter.HasUPPERExpression) { upperCaseCheckBox.Checked = true; dynamicParameter.UpperCase = true; }
            else upperCaseCheckBox.Checked = false;
            // The box was set before this handler was attached, so setting it fired nothing; the
            // handler is then called once with nulls to apply the initial state.
            upperCaseCheckBox.CheckedChanged += new System.EventHandler(OnUpperCaseCheckedChanged);
            OnUpperCaseCheckedChanged(null, null);
            b = new Binding("Text", dynamicParameter, "UpperCaseExpression");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            codeTextBox.DataBindings.Add(b);

            //Dziesietna
            b = new Binding("Value", dynamicParameter, "Size");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxRozmiarLiczba.DataBindings.Add(b);
            b = new Binding("Value", dynamicParameter, "DecimalPrecision");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxPrecyzja.DataBindings.Add(b);
            b = new Binding("Checked", dynamicParameter, "CanBeNegative");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxUjemneWartosci.DataBindings.Add(b);
            b = new Binding("Checked", dynamicParameter, "HasValueRange");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxOgraniczZakres.DataBindings.Add(b);
            // The range editors and their labels are visible only while uxOgraniczZakres is checked.
            // uxOgraniczZakres follows HasValueRange, so the parse step decides the initial visibility.
            b = new Binding("Visible", uxOgraniczZakres, "Checked");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMinimalna.DataBindings.Add(b);
            b = new Binding("Visible", uxOgraniczZakres, "Checked");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMaksymalna.DataBindings.Add(b);
            b = new Binding("Visible", uxOgraniczZakres, "Checked");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMinimalnaLabel.DataBindings.Add(b);
            b = new Binding("Visible", uxOgraniczZakres, "Checked");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMaksymalnaLabel.DataBindings.Add(b);
            b = new Binding("Value", dynamicParameter, "ValueRangeMin");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMinimalna.DataBindings.Add(b);
            b = new Binding("Value", dynamicParameter, "ValueRangeMax");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxMaksymalna.DataBindings.Add(b);
            b = new Binding("Value", dynamicParameter, "ValueStep");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxKrok.DataBindings.Add(b);

            // Wartosci
            b = new Binding("Text", dynamicParameter, "SQLQuery");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxSQLDropDown.DataBindings.Add(b);


            //Opcje
            //hide
            if (dynamicParameter.HasHIDEExpression) { uxUkryjParametr.Checked = true; dynamicParameter.Hidden = true; }
            // Same pattern as upper case, except that the box is not unchecked when no HIDE
            // expression exists, so it keeps its designer value.
            uxUkryjParametr.CheckedChanged += new System.EventHandler(OnHiddenCheckedChanged);
            OnHiddenCheckedChanged(null, null);
            
            //disable
            if (dynamicParameter.HasDISABLEExpression) { uxZablokujParametr.Checked = true; dynamicParameter.Disabled = true; }
            uxZablokujParametr.CheckedChanged += new System.EventHandler(OnDisableCheckedChanged);
            // Applies the initial disable state before the condition text box is bound below.
            OnDisableCheckedChanged(null, null);
            
            // aktualizacja textów
            b = new Binding("Text", dynamicParameter, "HideExpression");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxWarunekUkryj.DataBindings.Add(b);

            b = new Binding("Text", dynamicParameter, "DisableExpression");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxWarunekZablokuj.DataBindings.Add(b);

            b = new Binding("Text", dynamicParameter, "Msg");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxOpisNaPasku.DataBindings.Add(b);

            b = new Binding("Text", dynamicParameter, "Tip");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxOpisWDymku.DataBindings.Add(b);

            // Walidacja
            b = new Binding("Text", dynamicParameter, "ValidationExpression");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxWarunekPoprawnosci.DataBindings.Add(b);

            b = new Binding("Text", dynamicParameter, "ValidationErrorMessage");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxKomunikatBledu.DataBindings.Add(b);

            // Wartosc
            b = new Binding("Text", dynamicParameter, "ValueExpression");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxWartoscPoczatkowa.DataBindings.Add(b);

            b = new Binding("Checked", dynamicParameter, "ValueReadFromRegistry");
            b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            uxZapamietywanieWRejestrze.DataBindings.Add(b);

            // Each button's Tag holds the expression text box it sits next to.
            codeButton.Tag = codeTextBox;
            uxWarunekUkryjButton.Tag = uxWarunekUkryj;
            uxWarunekZablokujButton.Tag = uxWarunekZablokuj;
            uxEdytujWarunekPoprawnosci.Tag = uxWarunekPoprawnosci;
            uxEdytujWartoscPoczatkowa.Tag = uxWartoscPoczatkowa;
        }

        /// <summary>
        /// Shows the condition editor, its button and its label only while the box is checked, and
        /// keeps the Disabled flag in step with the box.
        /// </summary>
        private void OnDisableCheckedChanged(object sender, EventArgs e)
        {
            if (uxZablokujParametr.Checked == true)
            {
                this.uxWarunekZablokuj.Visible = true;
                this.uxWarunekZablokujButton.Visible = true;
                this.uxWarunekZablokujLabel.Visible = true;
                this.dynamicParameter.Disabled = true;
            }
            else
            {
                this.uxWarunekZablokuj.Visible = false;
                this.uxWarunekZablokujButton.Visible = false;
                this.uxWarunekZablokujLabel.Visible = false;
                ((System.Windows.Forms.Control)uxWarunekZablokuj).Text = "";
                this.dynamicParameter.Disabled = false;
            }
        }
    }
}
