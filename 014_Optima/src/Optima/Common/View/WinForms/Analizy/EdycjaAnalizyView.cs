/*
 * A Windows Forms edit form for one analysis definition, driven by an `EdycjaAnalizyPresenter`.
 * The `ViewContext` constructor builds the designer controls, points the working control fields at
 * them, then creates the call handler and the presenter and attaches it. `Init` must come next: it
 * chooses add or change mode from the analysis ID, stores the inputs, hands them to the presenter,
 * and then wires the text areas so that every edit is written straight back into the analysis
 * object. Lock conflicts are reported through the `ViewManager` dialogs, and the `ZamknieteOkno`
 * flag makes the form close itself as soon as it is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.WinForms.Analizy
{
    [View(ViewId.EdycjaAnalizy)]
    [Procedure(ProcedureId.EdycjaAnalizy)]
    public partial class EdycjaAnalizyView : OpEditForm, IEdycjaAnalizyView
    {
        #region Local vars
        /// <summary>
        /// Selection list received in Init and forwarded to presenter.Init together with the
        /// analysis.
        /// </summary>
        private IList<object> selections = null;
        /// <summary>
        /// Text control whose SelectionStart OnActivated sets to caretPosition when restoreCaret is
        /// true.
        /// </summary>
        private OpTextArea textEdit = null;
        private EdycjaAnalizyPresenter presenter = null;
        /// <summary>
        /// Dynamic variables keyed by name, received in Init and passed on to the presenter.
        /// </summary>
        private IDictionary<string, DynamicVariable> dynamicVariables;
        /// <summary>
        /// Analysis being edited; the TextChanged handlers write into it, so it must be set before
        /// they run, which Init ensures by attaching them last.
        /// </summary>
        private global::Optima.Common.Logic.Analizy.Analiza analysis;
        /// <summary>
        /// Filled in Init from presenter.SupervisorMode(), before presenter.Init runs.
        /// </summary>
        private bool supervisorMode = false;
        /// <summary>
        /// Backing field for ZamknieteOkno, read by OnShown.
        /// </summary>
        private bool closed = false;
        /// <summary>
        /// Stays -1 until Init stores the procedure ID passed to it; the same holds for the two IDs
        /// below.
        /// </summary>
        private int procedureId = -1;
        private int contractId = -1;
        private int parentAnalysisId = -1;
        private IRepozytoriumAnaliz repository;
        private Dictionary<string, int> variableCounts;
        private ICallManager callHandler = null;
        #endregion
        #region Controls
        private System.Windows.Forms.MenuItem menuItem01;
        private System.Windows.Forms.MenuItem menuItem02;
        private System.Windows.Forms.MenuItem menuItem03;
        private System.Windows.Forms.MenuItem menuItem04;
        private System.Windows.Forms.MenuItem menuItem05;
        private System.Windows.Forms.MenuItem menuItem06;
        private System.Windows.Forms.MenuItem menuItem07;
        private System.Windows.Forms.MenuItem menuItem08;
        private System.Windows.Forms.MenuItem menuItem09;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem menuItem21;
        private System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem menuItem25;
        private System.Windows.Forms.MenuItem menuItem26;
        private System.Windows.Forms.MenuItem menuItem27;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem menuItem29;
        private System.ComponentModel.IContainer components = null;
        private OpButton confirmButton;
        private OpButton cancelButton;
        private OpTabControl mainTabControl;
        private OpTabPage generalTabPage;
        private OpTabPage conditionsTabPage;
        private OpTabPage displayTabPage;
        private OpTextBox nameTextBox;
        private OpLabel nameLabel;
        private OpNewRadioGroup typeRadioGroup;
        private OpRadioButton typeRadioButton1;
        private OpRadioButton typeRadioButton2;
        private OpNewRadioGroup scopeRadioGroup;
        private OpRadioButton scopeRadioButton1;
        private OpRadioButton scopeRadioButton2;
        private OpCheckBox visibleCheckBox;
        private OpNewRadioGroup orderRadioGroup;
        private OpCheckBox orderCheckBox;
        private OpLabel sourceLabel;
        private OpRadioButton sourceRadioButton;
        private OpLabel ownerLabel;
        private OpButtonEdit ownerButtonEdit;
        private OpRadioButton formatRadioButton1;
        private OpRadioButton formatRadioButton2;
        private OpRadioButton formatRadioButton3;
        private OpCheckBox groupCheckBox1;
        private OpCheckBox groupCheckBox2;
        private OpCheckBox groupCheckBox3;
        private OpTextBox titleTextBox;
        private OpButtonEdit firstButtonEdit;
        private OpButtonEdit secondButtonEdit;
        private OpLabel limitLabel;
        private OpCheckBox limitCheckBox;
        private OpButton addButton;
        private OpButton removeButton;
        private OpTextArea queryTextArea;
        private OpLabel queryLabel;
        private OpLabel definitionLabel;
        private OpTextArea definitionTextArea;
        private OpLabel previewLabel;
        private OpGroup optionsGroup;
        private OpNewRadioGroup alignRadioGroup;
        private OpRadioButton alignRadioButton1;
        private OpRadioButton alignRadioButton2;
        private OpSpin countSpin;
        private OpRadioButton alignRadioButton3;
        private OpButton upButton;
        private OpButton downButton;
        private OpListGrid itemsListGrid;
        private OpGridListView itemsGridView;
        private OpGridColumn itemsGridColumn;
        private RepositoryItemComboBox itemsComboBox;
        private OpTextBox aliasTextBox;
        private OpLabel aliasLabel;
        private OpTextArea noteTextArea;
        private OpLabel noteLabel;
        private OpLabel periodLabel;
        private OpLabel startLabel;
        private OpLabel endLabel;
        private OpTextBox periodTextBox;
        private OpLabel unitLabel;
        private OpLabel formulaLabel;
        private OpButton formulaButton;
        private OpButtonEdit formulaButtonEdit;
        private OpButton clearButton;
        private OpLabel resultLabel;
        private OpLabel descriptionLabel;
        private OpTextArea chartDefinitionTextArea;
        private OpLabel totalLabel;
        private OpGroup rangeGroup;
        private OpRadioGroup rangeRadioGroup;
        private OpRadioGroupItem rangeItem1;
        private OpRadioGroupItem rangeItem2;
        private OpRadioGroupItem rangeItem3;
        private OpTabPage previewTabPage;
        private OpLabel headerLabel;
        private OpLabel footerLabel;
        private OpTextArea headerTextArea;
        private OpTextArea footerTextArea;
        private OpTextBox widthTextBox;
        private OpTextBox heightTextBox;
        private OpLabel widthLabel;
        private OpLabel heightLabel;
        #endregion
        #region ZmianaWezla Event
        /// <summary>
        /// Raised through OnZmianaWezlaEvent with ZmianaWezlaEventArgs.
        /// </summary>
        public event ZmianaWezlaEventHandler ZmianaWezlaEvent;
        /// <summary>
        /// With no subscribers the delegate is null, the call throws NullReferenceException, and
        /// the catch turns that into a no-op; a NullReferenceException thrown inside a subscriber
        /// is swallowed the same way.
        /// </summary>
        public virtual void OnZmianaWezlaEvent(ZmianaWezlaEventArgs e)
        {
            try
            {
                ZmianaWezlaEvent(this, e);
            }
            catch (NullReferenceException) { }
        }
        #endregion
        /// <summary>
        /// The control fields the editor's code uses are the designer's ux* controls.
        /// </summary>
        private void JoinDesignerControls()
        {
            // Must run after InitializeComponent, because the ux* controls it reads are created
            // there; each assignment makes a working field refer to the same control instance as
            // its designer field.
            confirmButton = uxZapisz;
            mainTabControl = uxTabControl;
            displayTabPage = uxTabPage3;
            removeButton = uxZabezpiecz;
            clearButton = uxWizardWykresu;
            nameTextBox = uxNazwa;
            visibleCheckBox = uxStandardowa;
            typeRadioButton1 = uxTypProcedura;
            typeRadioButton2 = uxTypSql;
            scopeRadioGroup = uxPrezentacja_Grupa;
            scopeRadioButton1 = uxPrezentacjaWykres;
            scopeRadioButton2 = uxPrezentacjaTabela;
            queryTextArea = uxZapytanie;
            previewLabel = uxZapytanie_Label;
            definitionTextArea = uxDefinicjaPrezentacji;
            chartDefinitionTextArea = uxDefinicjaPrezentacjiWizard;
            rangeRadioGroup = uxZaznaczeniaGroup;
            aliasTextBox = uxAutor;
            periodTextBox = uxWersja;
            noteTextArea = uxOpis;
            startLabel = uxUtworzono;
            noteLabel = uxModyfikacja;
            optionsGroup = uxBlokady_Grupa;
            itemsListGrid = uxBlokady;
            itemsComboBox = uxBlokady_ComboBox;
            alignRadioGroup = uxOczekiwanie_Grupa;
            alignRadioButton1 = uxTimeOut_Okreslony;
            alignRadioButton2 = uxTimeOut_Nieokreslony;
            alignRadioButton3 = uxTimeOut_Konfiguracja;
            countSpin = uxTimeOut;
            formulaButtonEdit = uxNazwaPliku;
            sourceRadioButton = uxFormatComa;
            formatRadioButton1 = uxFormatXML;
            formatRadioButton2 = uxFormatWMF;
            ownerButtonEdit = uxFormat_Szablon;
            limitCheckBox = uxPodglad;
            groupCheckBox1 = uxEmail_CheckBox;
            titleTextBox = uxEmail;
            groupCheckBox2 = uxProgram_CheckBox;
            firstButtonEdit = uxProgram;
            groupCheckBox3 = uxKatalog_CheckBox;
            secondButtonEdit = uxKatalog;
            footerTextArea = uxWarunek;
            headerTextArea = uxWarunekAuto;
            widthTextBox = uxIdZrodla;
            heightTextBox = uxIdWykresu;
        }
        /// <summary>
        /// Leaves presenter and callHandler null, so Init, which calls presenter.SupervisorMode and
        /// presenter.Init, needs the ViewContext constructor instead.
        /// </summary>
        public EdycjaAnalizyView()
        {
            InitializeComponent();
            JoinDesignerControls();
        }
        public EdycjaAnalizyView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            JoinDesignerControls();
            // The base(context) call must run first, since it supplies the ViewManager this
            // handler is built with.
            callHandler = new CallManager(this.ViewManager, this);
            // The presenter gets this form as its view and is then registered with the form
            // through AttachPresenter.
            presenter = new EdycjaAnalizyPresenter(this);
            AttachPresenter(presenter);
        }

        /// <summary>
        /// Expects a non-null analysis; a is read at once for its ID, and it is stored as the
        /// analysis that the text handlers update.
        /// </summary>
        public void Init(global::Optima.Common.Logic.Analizy.Analiza a, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra)
        {
            // ID 0 marks an unsaved analysis, so for example ID 0 gives EditMode.Add and ID 15
            // gives EditMode.Change.
            if (a.ID == 0) EditMode = EditMode.Add; else EditMode = EditMode.Change;
            analysis = a;
            dynamicVariables = zmienneDynamiczne;
            selections = zaznaczenia;
            procedureId = procID;
            contractId = kontID;
            parentAnalysisId = nadAnlID;
            supervisorMode = presenter.SupervisorMode();
            repository = ra;

            // The analysis is flagged as being edited before the presenter receives it.
            analysis.TrybEdycji = true;
            presenter.Init(a, dynamicVariables, selections, repository);
            // Handlers are attached after every field is assigned; calling Init a second time
            // would attach them again, so each text change would then write the same value twice.
            queryTextArea.MouseDown += OnQueryTextAreaMouseDown;
            definitionTextArea.MouseDown += OnDefinitionTextAreaMouseDown;
            queryTextArea.TextChanged += OnQueryTextChanged;
            definitionTextArea.TextChanged += OnDefinitionTextChanged;
        }
        public void BladBlokadaEdycji(string Operator)
        {
            // Warning-only message with the locking operator's name put into the resource text; it
            // returns nothing to the caller.
            this.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Warning, string.Format(Analizy_Resources.Analiza_została_zablokowana_do_edycji_przez_operatora_Może_go_edytować_ten_operator_lub_administrator, Operator));
        }

        public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            // Question dialog asking whether to go on editing an analysis locked by another
            // operator.
            DialogResult Wynik = this.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Question, string.Format(Analizy_Resources.Analiza_została_zablokowana_do_edycji_przez_operatora_Administrator_może_go_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian, Operator));
            // Both OK and Yes count as consent, so the result does not depend on which buttons the
            // dialog shows; any other result, such as No or Cancel, gives false.
            if (Wynik == System.Windows.Forms.DialogResult.OK || Wynik == System.Windows.Forms.DialogResult.Yes) return true;
            else return false;
        }
        /// <summary>
        /// Read by OnShown; setting it to true before the form is shown makes the form close right
        /// after it appears.
        /// </summary>
        public bool ZamknieteOkno { get { return closed; } set { closed = value; } }
        /// <summary>
        /// The base OnShown runs first, so the Shown event is raised before Close is called.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ZamknieteOkno)
                Close();
        }
        /// <summary>
        /// When true, the next activation moves the caret in textEdit to caretPosition and then
        /// clears this flag, so the caret is restored only once.
        /// </summary>
        bool restoreCaret = false;
        /// <summary>
        /// Starts at -1, as does caretPosition below.
        /// </summary>
        int foundIndex = -1;
        int caretPosition = -1;
        /// <summary>
        /// The base handler runs first, and then the caret is restored; this needs textEdit to be
        /// set whenever restoreCaret is true.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (restoreCaret)
            {
                textEdit.SelectionStart = caretPosition;
                restoreCaret = false;
            }
        }
        #region Zdarzenia
        /// <summary>
        /// Copies the whole text on every change, so the analysis's DefinicjaPrezentacji always
        /// matches the text area and needs no separate copy step before saving.
        /// </summary>
        private void OnDefinitionTextChanged(object sender, EventArgs e)
        {
            analysis.DefinicjaPrezentacji = definitionTextArea.Text;
        }
        /// <summary>
        /// Keeps the analysis's Zapytanie equal to the query text area after each keystroke, in the
        /// same way.
        /// </summary>
        private void OnQueryTextChanged(object sender, EventArgs e)
        {
            analysis.Zapytanie = queryTextArea.Text;
        }
        /// <summary>
        /// Attached in Init but has an empty body, so mouse presses in the query area change
        /// nothing.
        /// </summary>
        private void OnQueryTextAreaMouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Attached in Init alongside the query-area handler, and likewise has an empty body.
        /// </summary>
        private void OnDefinitionTextAreaMouseDown(object sender, MouseEventArgs e)
        {
        }
        #endregion
        #region IEdycjaAnalizyView Members
        /// <summary>
        /// Backing field for FormularzZabezpieczonyHaslem, which has no setter; it starts as false.
        /// </summary>
        private bool passwordProtected = false;
        public bool FormularzZabezpieczonyHaslem { get { return passwordProtected; } }
        /// <summary>
        /// Starts as an empty string; queryText below starts the same way.
        /// </summary>
        private string pendingDefinition = "";
        /// <summary>
        /// Starts at 0, as does selectedIndex.
        /// </summary>
        private int pageIndex = 0;
        private int selectedIndex = 0;
        private string queryText = "";
        /// <summary>
        /// Starts as false, as does caseSensitive.
        /// </summary>
        private bool hasChanges = false;
        private bool caseSensitive = false;
        #endregion
    }
}
