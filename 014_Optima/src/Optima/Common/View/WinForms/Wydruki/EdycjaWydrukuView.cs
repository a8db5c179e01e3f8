/*
 * Edits a single printout definition in a WinForms form: the context constructor stores the
 * printout context arguments and print view, builds a call manager and presenter, and attaches the
 * presenter. Init must be called next, because it receives the printout, dynamic variables,
 * selection, printout set and repository and hands them to the presenter. Init also checks the
 * sPrint driver, extends the variable dictionary and fills the dynamic-variable tree. The
 * remaining members report edit locks held by another operator, let the window close itself once
 * shown, and put the editor caret back when the form is reactivated.
 */
namespace Optima.Common.View.WinForms.Wydruki
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using Logic;
    using Logic.Wydruki;
    using Presenters;
    using WinForms;
    using WinForms.Controls;
    using WinForms.Controls.GridViews;

    [View(ViewId._4204_EdycjaWydruku)]
    [Procedure(ProcedureId._4204_EdycjaWydruku)]
    public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
    {
        /// <summary>
        /// Set only by the context constructor; the parameterless constructor leaves it null.
        /// </summary>
        private Optima.Common.View.Wydruki.PrintoutsContextEventArgs printoutContext;

        /// <summary>
        /// Copied from args.ApplicationFilter in the context constructor, so it stays empty when
        /// the parameterless constructor is used.
        /// </summary>
        private string applicationFilter = "";

        /// <summary>
        /// Keyed by variable name. Init stores the caller's dictionary here and then adds the
        /// printout name entries and company stamp variables to it.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, Logic.DynamicParametersLanguage.DynamicVariable>
            dynamicVariables;

        /// <summary>
        /// Caller's selection from Init, passed unchanged to the presenter and to the
        /// dynamic-variable tree.
        /// </summary>
        private System.Collections.Generic.IList<object> selectedItems = null;

        /// <summary>
        /// Stays null unless the context constructor ran, and Init and ShowPrinterMissingMessage
        /// both dereference it.
        /// </summary>
        private EdycjaWydrukuPresenter presenter = null;

        /// <summary>
        /// Refers to the same object as Item after Init, and EdytowanyElement returns it.
        /// </summary>
        private Logic.Wydruki.Wydruk printout;

        private ZestawWydrukow printoutSet;

        /// <summary>
        /// Result of presenter.SupervisorMode(), read once in Init, which uses it to show or enable
        /// newItem.
        /// </summary>
        private bool isSupervisor;

        private IRepozytoriumWydrukow z_repozytoriumWydrukow;

        private bool isLocked = false;

        private Logic.DynamicParametersLanguage.ICallManager callManager = null;

        /// <summary>
        /// Caret position that OnActivated writes back to the editor, but only while
        /// restoreSelection is true.
        /// </summary>
        private int selectionStart;

        private IPrintView printView;

        /// <summary>
        /// Backing field of ZamknieteOkno, which OnShown reads.
        /// </summary>
        private bool isWindowClosed = false;


        /// <summary>
        /// Created in Init from the printout's own dynamic variables, not from the dynamicVariables
        /// dictionary.
        /// </summary>
        private DrzewoZmiennychDynamicznych dynamicVariablesTree = null;

        private string searchText = "";
        private int lastIndex = 0;
        private int pendingIndex = 0;
        private string z_ostatnioZmienionaZawartoscEditora = "";
        private bool isDirty = false;
        private bool isRefreshing = false;
        private int selectedIndex = -1;
        /// <summary>
        /// One-shot flag: OnActivated clears it after restoring selectionStart.
        /// </summary>
        private bool restoreSelection = false;
        private bool exportEnabled = false;
        /// <summary>
        /// Cached result of the sPrint installation check. It is meaningful only once
        /// isInstallChecked is true.
        /// </summary>
        private bool isSprintInstalled = false;
        private bool isInstallChecked = false;
        private bool allowEdit = true;
        private bool allowSave = true;
        private System.Windows.Forms.Timer refreshTimer;
        private object dialogSender;
        private string nazwaSzukanegoObiektu = "";
        private object z_zPosObsDrzewo;
        private bool mandatoryWarning = true;

        private OpTabControl tabControl;
        private OpTabPage mainTabPage;
        private OpTabPage contentTabPage;
        private OpTabPage optionsTabPage;
        private OpLabel nameLabel;
        private OpButton okButton;
        private OpLabel copiesLabel;
        private OpLabel marginLabel;
        private OpLabel topMarginLabel;
        private OpLabel paperSizeLabel;
        private OpLabel widthLabel;
        private OpLabel fileNameLabel;
        private OpLabel titleLabel;
        private OpLabel noteLabel;
        private OpTextBox variableNameTextBox;
        private OpTextBox variableValueTextBox;
        private OpLabel variableNameLabel;
        private OpLabel variableValueLabel;
        private OpGroup orientationGroup;
        private OpRadioGroupItem portraitItem;
        private OpRadioGroupItem landscapeItem;
        private OpRadioGroupItem autoItem;
        private OpTabPage variablesTabPage;
        private OpTextArea scriptTextArea;
        private OpLabel printerLabel;
        private OpGroup printerGroup;
        private OpLabel trayLabel;
        private OpLabel paperLabel;
        private OpLabel sourceLabel;
        private OpLabel orderLabel;
        private OpLabel modeLabel;
        private OpTextArea headerTextArea;
        private OpRadioGroupItem leftItem;
        private OpRadioGroupItem centerItem;
        private OpRadioGroupItem rightItem;
        private OpTabPage previewTabPage;
        private OpTabPage treeTabPage;
        private OpLabel treeLabel;
        private OpTreeList variableTreeList;
        private OpSublistGrid sublistGrid;
        private OpGridSublistView sublistGridView;
        private OpGridColumn nameColumn;
        private OpGridColumn valueColumn;
        private OpGridColumn typeColumn;
        private OpRadioGroupItem sortByNameItem;
        private OpRadioGroupItem sortByDateItem;
        private OpRadioGroupItem sortByTypeItem;
        private OpTreeListColumn treeNameColumn;
        private OpTreeListColumn treeValueColumn;
        private OpTreeListColumn treeTypeColumn;
        private OpCheckBox expandAllCheckBox;
        private OpCheckBox collapseAllCheckBox;
        private OpRadioGroupItem staticItem;
        private OpRadioGroupItem dynamicItem;
        private OpRadioGroupItem mixedItem;
        private OpCheckBox includeImagesCheckBox;
        private OpRadioGroup encodingRadioGroup;
        private OpRadioGroupItem utf8Item;
        private OpRadioGroupItem ansiItem;
        private OpTextBox searchTextBox;
        private OpLabel searchLabel;
        private OpLabel commentLabel;
        private OpLabel scaleLabel;
        private OpLabel ratioLabel;
        private OpLabel spacingLabel;
        private OpGroup spacingGroup;
        private OpGroup marginGroup;
        private OpLabel pagesLabel;
        private OpGroup pagesGroup;
        private DevExpress.Utils.FlyoutPanelControl flyoutPanelControl;
        private OpLabel flyoutLabel;
        private OpRadioGroupItem zoomItem;
        private OpRadioGroupItem newItem;

        /// <summary>
        /// Standardowy konstruktor widoku
        /// </summary>
        public EdycjaWydrukuView() :
            base()
        {
            // Only builds the controls. presenter and callManager stay null here, so Init needs an
            // instance made by the context constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor widoku używany w właściwym działaniu programu.
        /// </summary>
        /// <param name="context">Kontekst widoku.</param>
        /// <param name="args">Argumenty kontekstu wydruków</param>
        public EdycjaWydrukuView(ViewContext context, Optima.Common.View.Wydruki.PrintoutsContextEventArgs args,
            Optima.Common.Logic.Wydruki.IPrintView PrintView) :
            base(context)
        {
            // args is dereferenced right away for ApplicationFilter, so it must not be null. These
            // fields are assigned before the controls are created.
            printoutContext = args;
            printView = PrintView;
            applicationFilter = args.ApplicationFilter;
            InitializeComponent();
            // The call manager gets this view and the view manager once the controls exist. The
            // presenter is created afterwards and attached to the form.
            callManager = new CallManager(ViewManager, this);
            presenter = new EdycjaWydrukuPresenter(this);
            AttachPresenter(presenter);
        }

        /// <summary>
        /// Menedżer wywołań używany przez widok
        /// </summary>
        public global::Optima.Common.Logic.DynamicParametersLanguage.ICallManager CallManager
        {
            get { return callManager; }
        }

        /// <summary>
        /// Metoda inicjująca podstawowe elementy, zmienne i dane.
        /// </summary>
        public void Init(Logic.Wydruki.Wydruk w, System.Collections.Generic.IDictionary<string, Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, System.Collections.Generic.IList<object> zaznaczenia, ZestawWydrukow zw, IRepozytoriumWydrukow rw, int procId, int konId)
        {
            // Item and printout end up referring to the same Wydruk instance.
            Item = w;
            printout = w;
            // Only sPrint printouts are checked. If the driver is missing, a message is shown and
            // Init still continues with the rest of the setup.
            if (w.Typ == TypWydruku.sPrint)
            {
                if (!CheckSprintInstalled())
                    ShowPrinterMissingMessage();
            }
            this.dynamicVariables = zmienneDynamiczne;
            // The dictionary is passed by ref, so the call can replace the dictionary the field
            // refers to. It runs before the field is handed to the presenter.
            WydrukiNarzedziaLogic.DodajNazwyWydrukuDoZmiennychDynamicznych(ref this.dynamicVariables, w.Nazwa, w.NazwaZestawu);
            this.selectedItems = zaznaczenia;
            this.printoutSet = zw;
            isSupervisor = presenter.SupervisorMode();
            z_repozytoriumWydrukow = rw;
            // Edit mode is switched on for the printout before presenter.Init receives it.
            printout.TrybEdycji = true;
            presenter.Init(w, zw, this.dynamicVariables, this.selectedItems, rw, procId, konId);
            dynamicVariablesTree = new DrzewoZmiennychDynamicznych(Context, uxZmienneDynamiczne, w.ZmienneDynamiczneWydruku, selectedItems, true);
            // A new service instance bound to OptimaContext.Instance loads company stamp variables
            // into dynamicVariables. This happens after the presenter and the tree have already
            // been set up.
            new Logic.Services.AnalizyWydrukiService(Logic.OptimaContext.Instance).LadujZmienneDynamicznePieczatkiFirmy(dynamicVariables, Logic.Services.AnalizyWydrukiService.DynamicVariableContext.Printouts, ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy);
            // With ID equal to 0, newItem is shown only to a supervisor. With any other ID it
            // stays visible but is enabled only for a supervisor.
            if (printout.ID == 0)
                newItem.Visible = isSupervisor;
            else
                newItem.Enabled = isSupervisor;
        }

        /// <summary>
        /// Lazy cache: the first call queries the installation and every later call returns the
        /// stored answer. A negative result is cached too, so it is not checked again for this
        /// form.
        /// </summary>
        private bool CheckSprintInstalled()
        {
            if (!isInstallChecked)
            {
                isSprintInstalled = Optima.Common.Logic.Wydruki.LegacySPrint.WykonywaczWydrukuDedykowany_sPrint2.CheckInstalation();
                isInstallChecked = true;
            }

            return isSprintInstalled;
        }

        private void ShowPrinterMissingMessage()
        {
            // Goes through the presenter context's message shower, while the lock messages below
            // use ViewManager.
            presenter.Context.MessageShower.ShowMessage(OptimaMessageId.BrakSterownikaSPrint2);
        }

        /// <summary>
        /// Wyświetla komunikat o błędzie informujący, że wydruk został zablokowany do edycji przez innego operatora.
        /// </summary>
        /// <param name="Operator">Operator, który zablokował wydruk do edycji.
        /// </param>
        public void BladBlokadaEdycji(string Operator)
        {
            // The operator name replaces the {0} placeholder in the resource text, and the message
            // is shown as an error.
            ViewManager.ShowMessage(Optima.Common.Messages.MessageType.Error,
                String.Format(Properties.Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Może_go_edytować_ten_operator_lub_administrator, Operator));
        }

        /// <summary>
        /// Wyświetla pytanie, czy edytować wydruk zablokowany do edycji przez innego operatora.
        /// </summary>
        /// <param name="Operator">Operator, który zablokował wydruk do edycji.
        /// </param>
        /// <returns>true, jeśli użytkownik potwierdził edycję</returns>
        public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            DialogResult ret =
                ViewManager.ShowMessage(Optima.Common.Messages.MessageType.Question,
                    String.Format(
                        Properties.Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Administrator_może_go_edytować_ale_operator_0_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian,
                        Operator));
            // Only OK or Yes count as confirmation. Any other dialog result, such as No or Cancel,
            // returns false.
            if (ret == DialogResult.OK || ret == DialogResult.Yes)
                return true;
            else
                return false;
        }

        /// <summary>
        /// If this is set to true before the form appears, OnShown closes the form right after it
        /// is shown.
        /// </summary>
        public bool ZamknieteOkno
        {
            get { return isWindowClosed; }
            set { isWindowClosed = value; }
        }
        
        /// <summary>
        /// Zwraca edytowany element (zwraca element edytowany, jaki pojawił się po otwarciu okna edycji).
        /// </summary>
        public Logic.Wydruki.Wydruk EdytowanyElement
        {
            get { return printout; }
        }

        /// <summary>
        /// Metoda reagująca na załadowanie formularza.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// After base.OnShown, the form closes itself if ZamknieteOkno was set. Code after Close
        /// still runs, so exportEnabled becomes true in either case.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ZamknieteOkno)
                Close();
            // Export is enabled only after the form has been shown at least once.
            exportEnabled = true;
        }

        /// <summary>
        /// Metoda przywracająca pozycję kursora do edytora tekstowego po aktywacji widoku na ekranie
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The caret is restored only on the first activation after restoreSelection was set.
            // Later activations leave the caret where the user put it.
            if (restoreSelection)
            {
                // Only the start position is written back, so the caret returns to that spot
                // without any selected text length being restored.
                textAreaThree.SelectionStart = selectionStart;
                restoreSelection = false;
            }
        }
    }
}
