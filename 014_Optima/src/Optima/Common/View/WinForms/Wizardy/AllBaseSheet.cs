/*
 * Hosts a DevExpress wizard form that runs database restore and backup flows through a presenter,
 * showing only the pages a caller registers. Initialize creates the active-page list, so it must
 * run first. A caller then calls AddPage for each page in display order and finishes with
 * EndAddPage, which fills and selects the first page, pushes its name onto PageStack and hooks the
 * page-change events. On each forward move OnSelectedPageChanging does four things in order: it
 * copies control values into the presenter with UpdatePageData, checks them with ValidatePage,
 * runs the page's leave action in OnNextPage, and fills the next page with SetPageData. Backward
 * moves skip validation and pop PageStack. Button state comes from AllowNext and its siblings,
 * recomputed whenever a watched control changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Optima.Common.Helpers;
using Optima.Common.View.Common;
using Optima.Common.View.Extensions;
using Optima.Common.View.Helpers;
using Optima.Common.View.Managers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Wizardy
{
    /// <summary>
    /// Specific AllBaseSheet class
    /// </summary>
    public class AllBaseSheet : OpForm, IBaseSheet
    {
        #region vars
        /// <summary>
        /// Adres serwisu kopii zapasowych w chmurze
        /// </summary>
        private static string ibardUrl = "https://www.ibard.com";

        /// <summary>
        /// Presenter widoku
        /// </summary>
        protected BaseSheetPresenter presenter;

        /// <summary>
        /// Active pages
        /// </summary>
        protected List<DevExpress.XtraWizard.WizardPage> activePages;

        /// <summary>
        /// Current page index
        /// </summary>
        protected int pageIndex = 0;

        /// <summary>
        /// Current page number
        /// </summary>
        public int PageIndex { get => pageIndex; set => pageIndex = this.GetPageIndex(value); }

        /// <summary>
        /// Pozycja lokalizacji przycisku nextButton w zależności od dostępności przcisku prevButton
        /// </summary>
        private Point nextButtonLocationWhenPrevIsVisible = new Point(0, 0);

        /// <summary>
        /// Pozycja lokalizacji przycisku prevButton w zależności od dostępności przcisku nextButton
        /// </summary>
        private Point prevButtonLocationWhenNextIsVisible = new Point(0, 0);

        /// <summary>
        /// Pozycja lokalizacji przycisku nextButton w zależności od braku dostęcznosci przcisku prevButton
        /// </summary>
        private Point nextButtonLocationWhenPrevUnvissible = new Point(0, 0);

        /// <summary>
        /// Pozycja lokalizacji przycisku prevButton w zależności od dostępności niedostęnosci nextButton
        /// </summary>
        private Point prevButtonLocationWhenNextUnvissible = new Point(0, 0);

        /// <summary>
        /// Indykator mówiący czy wizard został zakończony
        /// </summary>
        private bool finished = false;

        /// <summary>
        ///  Indykator mówiący czy wizard został zakończony
        /// </summary>
        public bool Finished { get => finished; set => finished = value; }

        /// <summary>
        /// Indykator mówiący czy lista serwerów została pobrana
        /// </summary>
        private bool isConfigServerServerValidated;
        #endregion

        #region controls
        /// <summary>
        /// Holds the non-visual components built in InitializeComponent, such as the popup menu,
        /// tooltip controller and binding source. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpPopupMenu uxPopupMenu;
        private OpRibbonSubItem opRibbonSubItem1;
        private OpRibbonButton uxZestawienie;
        private OpRibbonSubItem opRibbonSubItem2;
        private OpRibbonSubItem opRibbonSubItem3;
        private OpRibbonSubItem opRibbonSubItem4;
        /// <summary>
        /// Server name and credentials page. Leaving it forward requires presenter.SqlServerOk
        /// after CheckServerName. Any watched control change while it is shown calls
        /// presenter.ResetSqlSettings.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage page_ConfigServer;
        private OpBindingSource opBindingSource1;
        private DevExpress.XtraWizard.WizardPage page_ServerAutenticationMethod;
        private DevExpress.XtraWizard.WizardPage page_RestoreConfirmation;
        private OpLabel label_configServerErpName;
        private OpGroup group_Uprawnienia;
        private OpLabel label_userPass;
        private OpLabel label_userName;
        private OpTextBox text_serverPassword;
        private OpTextBox text_serverUserName;
        /// <summary>
        /// Its items carry value 1 for radio_AutoryzacjaNT and 2 for radio_AutoryzacjaSQL. Every
        /// value other than 1 is stored as NoTrustedConnection = true.
        /// </summary>
        private OpRadioGroup radioGroupe_autentication;
        private OpRadioGroupItem radio_AutoryzacjaNT;
        private OpRadioGroupItem radio_AutoryzacjaSQL;
        private OpLabel label_uprawnieni;
        /// <summary>
        /// OnLoad fills it twice, first with local servers and then with the awaited full list. Its
        /// Validating event, not EditValueChanged, drives the shared change handler.
        /// </summary>
        private OpDropDown drop_configServerServerNames;
        private OpLabel label_serverSql;
        private OpLabel label_restoreDatabaseInfo;
        /// <summary>
        /// On page_RestoreConfirmation, Next stays disabled until this box is checked. Its state
        /// becomes presenter.ReplaceDatabase.
        /// </summary>
        private OpCheckBox pageConfig_check_YesRestoreBackup;
        private OpGroup group_userPermission;
        private OpTextBox text_Server_Password;
        private OpTextBox text_Server_UserName;
        private OpLabel label_rcPassword;
        private OpLabel label_rcUserName;
        /// <summary>
        /// Uses the same 1/2 value scheme as radioGroupe_autentication. UpdatePageData copies its
        /// choice to both the firm and the config connection settings.
        /// </summary>
        private OpRadioGroup radio_Server_Autentication;
        private OpRadioGroupItem radio_DomainNT;
        private OpRadioGroupItem radio_serverSQL;
        private OpLabel label_rcInfo1;
        /// <summary>
        /// Listed in mainWizard.Pages, but AddPage has no case that adds it, so it never enters
        /// activePages.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage page_firstFakePage;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraWizard.WizardPage page_RestoreFirmStartPage;
        private OpLabel label_configInfo2;
        private OpLabel label_configInfo1;
        private DevExpress.XtraWizard.WizardPage page_SourceFileName;
        private OpLabel label_backupFileInfo1;
        private OpLabel opLabel3;
        private OpLabel label_enterBackupFileName;
        /// <summary>
        /// Set to Open mode in Initialize. For a non-local firm server, its file dialog is replaced
        /// by a server-side browser in sourceFilePicker_DialogShowing.
        /// </summary>
        private OpMultiSourceFilePicker sourceFilePicker;
        private DevExpress.XtraWizard.WizardPage page_DatabaseName;
        private OpLabel label_databaseInfo3;
        private OpLabel label_databaseName;
        private OpTextBox text_databaseName;
        private DevExpress.XtraWizard.WizardPage page_Summary;
        private OpLabel label_testInfo1;
        /// <summary>
        /// Its state is loaded from and written back to presenter.DisableAnotherOperator on the
        /// restore summary page.
        /// </summary>
        private OpCheckBox page_Summary_check_deleteOtherSessions;
        private OpGroup group_configSqlServerInfo;
        private OpLabel page_Summary_label_configBackapFileName_Value;
        private OpLabel page_Summary_label_configDatabaseName_Value;
        private OpLabel page_Summary_label_configServerSql_value;
        private OpLabel label_configBackapFileName;
        private OpLabel label_configDaatabaseName;
        private OpLabel label_configServerSql;
        private OpLabel page_Summary_label_Summary_Info;
        /// <summary>
        /// Navigation runs through its SelectedPageChanging and SelectedPageChanged events (hooked
        /// in EndAddPage) and its CustomizeCommandButtons event (hooked in InitializeComponent).
        /// </summary>
        public OpWizard mainWizard;
        private OpLabel opLabel1;
        private OpLabel label_configInfo3;
        private DevExpress.XtraWizard.WizardPage page_backupFirmStartPage;
        private OpLabel label_backupInfo3;
        private OpLabel label_backupInfo2;
        private OpLabel label_backupInfo1;
        private DevExpress.XtraWizard.WizardPage page_backupVerify;
        private DevExpress.XtraWizard.WizardPage page_backupSummary;
        private OpTextArea opTextArea1;
        private OpLabel opLabel10;
        private OpCheckBox checkBackUpVerify;
        private OpLabel opLabel9;
        private OpGroup group_BackupSummary;
        private OpLabel page_backupSummary_label_BackupSummary_Configuration_FileName;
        private OpLabel page_backupSummary_label_BackupSummary_Configuration;
        private OpLabel page_backupSummary_label_BackupSummary_FileName;
        private OpLabel page_backupSummary_label_BackupSummary_Database;
        private OpLabel page_backupSummary_label_BackupSummary_Info;
        private OpLabel label_BackupTestPage_07;
        private OpLabel label_BackupTestPage_06;
        private OpLabel label_BackupTestPage_05;
        private OpLabel label_BackupTestPage_04;
        private OpLabel label_BackupTestPage_03;
        private OpLabel label_BackupTestPage_02;
        private DevExpress.XtraWizard.WizardPage page_backupContent;
        /// <summary>
        /// Items carry values 0, 1 and 2. UpdatePageData casts EditValue straight to
        /// BackupModeEnum, and SetPageData writes Convert.ToInt32 of the enum back, so the enum's
        /// numbers must match these item values.
        /// </summary>
        private OpRadioGroup radioGroupe_backupMode;
        private OpRadioGroupItem backupModeMainAndConfig;
        private OpRadioGroupItem backupModeOnlyMain;
        /// <summary>
        /// Exposed through the BackupModeOnlyConfig property so code outside the form can reach
        /// this item.
        /// </summary>
        private OpRadioGroupItem backupModeOnlyConfig;
        private OpLabel opLabel4;
        private DevExpress.XtraWizard.WizardPage page_backupLocalOrIBard;
        private OpRadioGroup opRadioGroup1;
        private OpRadioGroupItem opRadioGroupItem1;
        private OpRadioGroupItem opRadioGroupItem2;
        private OpLabel opLabel8;
        private OpLabel opLabel7;
        private DevExpress.XtraWizard.WizardPage page_FirmDestinationFileName;
        /// <summary>
        /// Set to Save mode in Initialize. After load, its Validated event shows a warning when the
        /// chosen file already exists.
        /// </summary>
        private OpMultiSourceFilePicker page_firmDestinationFilePicker;
        private OpLabel opLabel2;
        private OpLabel opLabel5;
        private OpLabel opLabel11;
        private DevExpress.XtraWizard.WizardPage page_ConfigDestinationFileName;
        /// <summary>
        /// Existence checks for this picker use the config server (presenter.ConfigBaseServer), not
        /// the firm server.
        /// </summary>
        private OpMultiSourceFilePicker page_configDestinationFilePicker;
        private OpLabel opLabel12;
        private OpLabel opLabel13;
        private OpLabel opLabel14;
        private DevExpress.XtraWizard.WizardPage page_ServerConfigAutenticationMethod;
        private OpGroup group_userConfigPermission;
        private OpTextBox text_ServerConfig_Password;
        private OpTextBox text_ServerConfig_UserName;
        private OpLabel opLabel15;
        private OpLabel opLabel16;
        /// <summary>
        /// Item values are 1 and 2 here too. The choice affects only the config connection
        /// settings, not the firm ones.
        /// </summary>
        private OpRadioGroup radio_ServerConfig_Autentication;
        private OpRadioGroupItem opRadioGroupItem3;
        private OpRadioGroupItem opRadioGroupItem4;
        private OpLabel opLabel17;
        private OpLabel opLabel18;
        private OpLabel opLabel19;
        private DevExpress.XtraWizard.WizardPage page_NoErpBaseRestoreConfirmation;
        private OpLabel label_NoErpBaseInfo;
        /// <summary>
        /// On page_NoErpBaseRestoreConfirmation, Next is enabled only while this box is checked.
        /// </summary>
        private OpCheckBox page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup;
        /// <summary>
        /// Clicking either image runs the same handler as the link labels.
        /// </summary>
        private OpImage ibardImage1;
        private OpImage ibardImage2;
        private System.Windows.Forms.LinkLabel ibardLink1;
        private System.Windows.Forms.LinkLabel ibardLink2;
        private OpTextArea text_databaseDescription;
        #endregion

        #region ctor
        /// <summary>
        /// Parameterless constructor. Neither presenter nor activePages is set here; activePages is
        /// created in Initialize.
        /// </summary>
        public AllBaseSheet()
            : base()
        {
            #region PageInit
            // A point of (0,0) means "not yet computed". mainWizard_CustomizeCommandButtons fills
            // each position the first time it finds it at (0,0).
            nextButtonLocationWhenPrevIsVisible = new Point(0, 0);
            prevButtonLocationWhenNextIsVisible = new Point(0, 0);
            nextButtonLocationWhenPrevUnvissible = new Point(0, 0);
            prevButtonLocationWhenNextUnvissible = new Point(0, 0);
            #endregion
            // Creates all controls; nothing that touches a control can run before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Takes the view context and passes it to the base form. Otherwise it prepares state the
        /// same way as the parameterless constructor.
        /// </summary>
        public AllBaseSheet(ViewContext context)
            : base(context)
        {
            #region PageInit
            nextButtonLocationWhenPrevIsVisible = new Point(0, 0);
            prevButtonLocationWhenNextIsVisible = new Point(0, 0);
            nextButtonLocationWhenPrevUnvissible = new Point(0, 0);
            prevButtonLocationWhenNextUnvissible = new Point(0, 0);
            #endregion
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Sprawdzenie czy trwa tryb desingowy edytora. Stara wersja ma niefunkcjocnujący (nie działający prawidłowo) parametr Visual Studio Designer Mode
        /// </summary>
        public static bool IsInDesignMode()
        {
            // Design mode is judged by the host process name, not by the DesignMode property.
            // OnLoad uses this to skip every presenter call.
            Process process = Process.GetCurrentProcess();
            // Only a process named exactly devenv counts as design time.
            if (process.ProcessName == "devenv")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Pomocnicze wywołanie widoku
        /// </summary>
        /// <param name="_parent"></param>
        public virtual void Open(Object _parent)
        {
            // A parent that is not a Form, or a null parent, gives a null owner, because the as
            // cast returns null for other types.
            Form form = _parent != null ? _parent as Form : null;
            // Shows this sheet modally through ViewManager.
            ViewManager.ShowModalDialog(form, this);
        }

        /// <summary>
        /// Pobranie indexu aktualnej strony na podstawie nazwy
        /// </summary>
        /// <param name="_pageName"></param>
        /// <param name="_default"></param>
        /// <returns></returns>
        protected virtual int GetPageIndexFromName(string _pageName, int _default)
        {
            // Starts from the fallback. First throws when no active page has the name, and the
            // empty catch leaves _default in place.
            int _retVal = _default;
            try
            {
                // Pairs each page with its position in activePages. With pages [A, B, C] and name
                // B the result is 1; with duplicate names the first match wins.
                _retVal = activePages
                    .Select((item, i) => new { item = item, i = i })
                    .Where(x => x.item.Name == _pageName)
                    .First().i;
            }
            catch { }
            return _retVal;
        }

        /// <summary>
        /// Pobranie indexu aktualnej strony na podstawie nazwy
        /// </summary>
        /// <param name="_pageNames"></param>
        /// <param name="_default"></param>
        /// <returns></returns>
        protected virtual int GetPageIndexFromName(string[] _pageNames, int _default)
        {
            // Tries the names in array order and returns the index of the first one found among
            // the active pages. Names [X, C] over pages [A, B, C] give 2 after X fails. If no name
            // matches, _default is returned.
            int _retVal = _default;
            // i holds the number of names and j walks through them.
            for (int i = _pageNames.Count(), j = 0; j < i; j++)
            {
                try
                {
                    _retVal = activePages
                        .Select((item, k) => new { item = item, k = k })
                        .Where(x => x.item.Name == _pageNames[j])
                        .First().k;

                    // Stops at the first name that resolves, so earlier names in the array take
                    // priority.
                    break;
                }
                catch
                {
                    // A failed lookup for this name moves on to the next one.
                    continue;
                }
            }

            return _retVal;
        }

        /// <summary>
        /// Pobranie indexu aktualnej strony
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual int GetPageIndex(int value)
        {
            // The base mapping ignores the requested value and returns 0. The PageIndex setter
            // therefore stores 0 unless a subclass overrides this method. Both PageIndex + 1 and
            // PageIndex - 1 in OnSelectedPageChanging pass through it.
            int _retVal = 0;
            return _retVal;
        }

        /// <summary>
        /// Pobranie indexu wstecz
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual int GetPageIndex_Backward(int value)
        {
            // Peek reads the top name without removing it and throws on an empty stack, so
            // EndAddPage must already have pushed the first page.
            string _currentPage = PageStack.Peek();
            // Returns the position of the top page in activePages; the value argument is not used.
            // First throws if that page is not in activePages.
            int _retVal = activePages
                .Select((item, i) => new { item = item, i = i })
                .Where(x => x.item.Name == _currentPage)
                .First().i;

            return _retVal;
        }

        #region Interface IBaseSheet - allow to divercity from presenter
        /// <summary>
        /// Method used to create Optima access
        /// </summary>
        public IOptimaAccess OptimaAccess
        {
            get
            {
                // Without a presenter the getter returns null and the setter drops the value.
                if (presenter != null)
                {
                    return presenter.OptimaAccess;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (presenter != null)
                {
                    presenter.OptimaAccess = value;
                }
            }
        }

        /// <summary>
        /// Operator id metoda wymagana przez interface
        /// </summary>
        public int OperatorId
        {
            get
            {
                // Without a presenter reads return 0 and writes are ignored.
                if (presenter != null)
                {
                    return presenter.OperatorID;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (presenter != null)
                {
                    presenter.OperatorID = value;
                }
            }
        }
        #endregion Interface IBaseSheet

        /// <summary>
        /// Inicjalizacja widoku i podpięcie zdarzeń kontrolek
        /// </summary>
        public override void Initialize()
        {
            // A fresh empty list is created each time Initialize runs. AddPage calls must come
            // after Initialize, or they find no list.
            activePages = new List<DevExpress.XtraWizard.WizardPage>();
            base.Initialize();
            // Hook for the backup-content page. It does nothing in this class.
            Initialize_page_backupContent();
            UpdateCtrls();

            // The server dropdown reacts when it validates on losing focus, not on every
            // keystroke. The handler never sets Cancel, so focus can always leave.
            drop_configServerServerNames.Validating += new CancelEventHandler(OnWizardControls_EditValueChanged);
            // All three authentication groups share one handler. It stores the choice in the
            // presenter and reloads the page, so the credential boxes' ReadOnly state follows the
            // radio.
            radioGroupe_autentication.EditValueChanged += new EventHandler(OnAuthenticationRadio_EditValueChanged);
            radio_Server_Autentication.EditValueChanged += new EventHandler(OnAuthenticationRadio_EditValueChanged);
            radio_ServerConfig_Autentication.EditValueChanged += new EventHandler(OnAuthenticationRadio_EditValueChanged);
            text_databaseName.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);

            // The restore source must be an existing file, so that picker opens; the two
            // destination pickers save new files.
            sourceFilePicker.Mode = FilePickerMode.Open;
            page_firmDestinationFilePicker.Mode = FilePickerMode.Save;
            page_configDestinationFilePicker.Mode = FilePickerMode.Save;

            // Path changes in any picker run the shared handler, which recomputes the presenter
            // values and the Next button.
            sourceFilePicker.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);
            page_firmDestinationFilePicker.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);
            page_configDestinationFilePicker.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);

            // Each picker gets its own DialogShowing handler, which may replace the local dialog
            // with a browser on the SQL server.
            sourceFilePicker.DialogShowing += new CancelEventHandler(sourceFilePicker_DialogShowing);
            page_firmDestinationFilePicker.DialogShowing += new CancelEventHandler(firmDestinationFilePicker_DialogShowing);
            page_configDestinationFilePicker.DialogShowing += new CancelEventHandler(page_configDestinationFilePicker_DialogShowing);

            // Toggling either confirmation box re-runs AllowNext through the shared handler, so
            // Next enables as soon as the box is ticked.
            pageConfig_check_YesRestoreBackup.CheckedChanged += new EventHandler(OnWizardControls_EditValueChanged);
            page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.CheckedChanged += new EventHandler(OnWizardControls_EditValueChanged);

            sourceFilePicker.Filter = Properties.Resources.wizardy_baz_danych_file_filter;
            page_firmDestinationFilePicker.Filter = Properties.Resources.wizardy_baz_danych_file_filter;
            page_configDestinationFilePicker.Filter = Properties.Resources.wizardy_baz_danych_file_filter;

            // Reads presenter.ErpName with no null check, so presenter must be set before
            // Initialize runs.
            label_NoErpBaseInfo.Text = string.Format(Properties.Wizardy.NoErpDatabase, presenter.ErpName);

            // Both links and both images open ibardUrl.
            ibardLink1.LinkClicked += new LinkLabelLinkClickedEventHandler(OnIbardLink_LinkClicked);
            ibardLink2.LinkClicked += new LinkLabelLinkClickedEventHandler(OnIbardLink_LinkClicked);
            ibardImage1.Click += new EventHandler(OnIbardImage_Click);
            ibardImage2.Click += new EventHandler(OnIbardImage_Click);
        }

        /// <summary>
        /// Podpięcie walidacji plików docelowych po załadowaniu widoku
        /// </summary>
        protected internal override void OnAfterLoad()
        {
            // Destination existence warnings are attached only once the form has finished loading,
            // not in Initialize.
            base.OnAfterLoad();
            page_firmDestinationFilePicker.Validated += new EventHandler(OnDestinationFilePicker_Validated);
            page_configDestinationFilePicker.Validated += new EventHandler(OnDestinationFilePicker_Validated);
        }

        /// <summary>
        /// Ostrzeżenie, gdy plik docelowy już istnieje
        /// </summary>
        private void OnDestinationFilePicker_Validated(object sender, EventArgs e)
        {
            // The sender tells which picker fired. Only page_configDestinationFilePicker sets
            // isConfig, which switches the check to the config server.
            OpMultiSourceFilePicker pickerControl = sender as OpMultiSourceFilePicker;
            bool isConfig = page_configDestinationFilePicker == pickerControl;
            if (pickerControl != null)
            {
                // True when the chosen file already exists, checked on the SQL server for a remote
                // server and on the local disk otherwise.
                bool fileExists = CheckIfPathIsReadyForConfigPath(pickerControl, isConfig);
                // Sets the FileExists warning when the file exists and clears every error message
                // otherwise. It does not block Next, since AllowNext checks only for a non-empty
                // path.
                SetTextError(pickerControl, Properties.Wizardy.FileExists, fileExists);
            }
        }

        private void OnIbardImage_Click(object sender, EventArgs e)
        {
            // Forwards to the link handler with null event args; that handler does not read them.
            OnIbardLink_LinkClicked(sender, null);
        }

        private void OnIbardLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the address through UrlRunner with the presenter's context and an empty second
            // argument.
            new UrlRunner(presenter.Context).Run(ibardUrl, "");
        }

        /// <summary>
        /// Dodanie strony kreatora do listy aktywnych stron
        /// </summary>
        public virtual void AddPage(WizardPagesEnum page)
        {
            // The call order sets the page order. Adding a page twice puts it in the list twice,
            // and name lookups then return the first copy. Enum values with no case are ignored.
            switch (page)
            {
                case WizardPagesEnum.NoErpBaseRestoreConfirmation:
                    activePages.Add(page_NoErpBaseRestoreConfirmation);
                    break;

                case WizardPagesEnum.ConfigServer:
                    activePages.Add(page_ConfigServer);
                    break;

                case WizardPagesEnum.RestoreFirmStartPage:
                    activePages.Add(page_RestoreFirmStartPage);
                    break;

                case WizardPagesEnum.SourceFileName:
                    activePages.Add(page_SourceFileName);
                    break;

                case WizardPagesEnum.FirmDestinationFileName:
                    activePages.Add(page_FirmDestinationFileName);
                    break;

                case WizardPagesEnum.ConfigDestinationFileName:
                    activePages.Add(page_ConfigDestinationFileName);
                    break;

                case WizardPagesEnum.ServerAutenticationMethod:
                    activePages.Add(page_ServerAutenticationMethod);
                    break;

                case WizardPagesEnum.ServerConfigAutenticationMethod:
                    activePages.Add(page_ServerConfigAutenticationMethod);
                    break;

                case WizardPagesEnum.RestoreConfirmation:
                    activePages.Add(page_RestoreConfirmation);
                    break;

                case WizardPagesEnum.DatabaseName:
                    activePages.Add(page_DatabaseName);
                    break;

                case WizardPagesEnum.Summary:
                    activePages.Add(page_Summary);
                    break;

                case WizardPagesEnum.backupFirmStartPage:
                    activePages.Add(page_backupFirmStartPage);
                    break;

                case WizardPagesEnum.backupVerify:
                    activePages.Add(page_backupVerify);
                    break;

                case WizardPagesEnum.backupSummary:
                    activePages.Add(page_backupSummary);
                    break;

                case WizardPagesEnum.backupContent:
                    activePages.Add(page_backupContent);
                    break;

                case WizardPagesEnum.backupLocalOrIBard:
                    activePages.Add(page_backupLocalOrIBard);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Akcja przejścia ze strony ConfigServer
        /// </summary>
        private void page_pageConfigServer_NextClick()
        { }

        /// <summary>
        ///  Akcja przejścia ze strony pageServerAutenticationMethod
        /// </summary>
        private void page_pageServerAutenticationMethod_NextClick()
        { }

        /// <summary>
        /// Akcja przejścia ze strony ServerConfigAutenticationMethod
        /// </summary>
        private void page_pageConfigServerAutenticationMethod_NextClick()
        { }

        /// <summary>
        /// Akcja przejścia ze strony RestoreConfirmation
        /// </summary>
        private void page_RestoreConfirmation_NextClick()
        { }

        /// <summary>
        /// Akcja przejścia ze strony SourceFileName
        /// </summary>
        private void page_SourceFileName_NextClick()
        {
            // Runs when leaving the source-file page forward, after ValidatePage has accepted a
            // non-empty path.
            presenter.CheckFirmFile();
        }

        /// <summary>
        /// Inicjalizacja strony kopi zapasowej
        /// </summary>
        protected void Initialize_page_backupContent()
        {
        }

        /// <summary>
        /// Przeliczenie danych strony po zmianie sposobu autentykacji
        /// </summary>
        private void OnAuthenticationRadio_EditValueChanged(object sender, EventArgs e)
        {
            // UpdatePageData runs first, so the presenter holds the new radio value. SetPageData
            // then reads it back, toggles ReadOnly on the user and password boxes, and for SQL
            // login reloads stored credentials.
            UpdatePageData(PageIndex);
            SetPageData(PageIndex);
        }

        private void OnConfigServerServer_Validated(object sender, EventArgs e)
        {
            // Write2Log has an empty body, so this call has no effect.
            Write2Log("OnConfigServerServer_Validated");
        }

        /// <summary>
        /// Obsługa zmiany strony kreatora (walidacja, stos stron)
        /// </summary>
        private void OnSelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            // Only forward moves commit and validate. Backward moves skip validation so the user
            // can always step back.
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // Control values are pushed to the presenter first, because ValidatePage reads
                // presenter state such as SqlServerOk.
                UpdatePageData(PageIndex);
                Write2Log("Start OnSelectedPageChanging");
                bool isValid = false;
                try
                {
                    // An exception during validation is shown to the user and counts as a failed
                    // page; it does not escape the event.
                    isValid = ValidatePage(PageIndex);
                }
                catch (Exception ex)
                {
                    isValid = false;
                    presenter.Context.MessageShower.ShowMessage(ex);
                }
                Write2Log(string.Format("stop OnSelectedPageChanging({0})", isValid));
                // Cancelling the event stops the wizard's own move. e.Page is also reset to the
                // current page.
                e.Cancel = !isValid;
                if (!isValid)
                {
                    e.Page = GetSelectedPage();
                    return;
                }

                // The leave action runs only after validation passes, while PageIndex still points
                // at the page being left.
                OnNextPage(PageIndex);
                // The advance goes through the PageIndex setter, so the stored index is whatever
                // GetPageIndex returns for the new value.
                PageIndex = PageIndex + 1;
                // Pushes the destination page name so the stack mirrors the path taken. A move
                // from index 0 to 1 leaves [page0, page1] on the stack.
                PageStack.Push(activePages[PageIndex].Name);
                OnBeforeShowPage();
            }
            else if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
            {
                // Removes the page being left, so the previous page's name is on top again.
                PageStack.Pop();
                PageIndex = PageIndex - 1;
            }

            // Fills the destination page from the presenter. The wizard's target is then forced to
            // activePages[PageIndex], so pages outside activePages are never shown.
            SetPageData(PageIndex);
            e.Page = GetSelectedPage();
            // Recomputes the Allow flags for the page now selected.
            UpdateWizardButton();
        }

        /// <summary>
        /// Pobranie aktualnej strony
        /// </summary>
        private DevExpress.XtraWizard.WizardPage GetSelectedPage()
        {
            // Indexes activePages directly, which throws if PageIndex is outside the list.
            return activePages[PageIndex];
        }

        /// <summary>
        /// Odświeżenie danych aktualnej strony
        /// </summary>
        protected virtual void UpdateCtrls()
        {
            // Writes control values to the presenter and immediately reads them back. This brings
            // the radios and read-only states in line with the stored values.
            UpdatePageData(PageIndex);
            SetPageData(PageIndex);
        }

        /// <summary>
        /// Załadowanie widoku i pobranie listy serwerów SQL
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            // Nothing below runs inside the devenv process, including the presenter calls.
            if (IsInDesignMode())
            {
                return;
            }

            base.OnLoad(e);
            UpdateCtrls();

            // Local servers fill the list first, so the dropdown has entries while the awaited
            // calls below run.
            List<string> localServers = presenter.LocalSqlServerDataSource();
            drop_configServerServerNames.DataSource = localServers;
            // A remembered config server takes priority. Otherwise the first local server is
            // selected; with no local servers the box stays empty.
            if (presenter.ConfigBaseServer != string.Empty)
            {
                drop_configServerServerNames.EditValue = presenter.ConfigBaseServer;
            }
            else if (localServers.Count > 0)
            {
                drop_configServerServerNames.SelectedIndex = 0;
            }

            // Tests whatever server name the box now shows, before the full list is fetched.
            await presenter.TestSqlServer(drop_configServerServerNames.Text);
            // Passes the form's cancellation token, so the fetch can be cancelled through the
            // form's token source.
            List<string> servers = await presenter.SqlServerDataSourceAsync(FormCancellationTokenSource.Token);
            // If cancellation was requested during the awaits, the loaded list is discarded and no
            // controls are touched.
            if (FormCancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            // Replaces the list with the full result. Setting isConfigServerServerValidated stops
            // OnPageChanged from showing the waiting hint, and any hint already showing is hidden.
            drop_configServerServerNames.DataSource = servers;
            isConfigServerServerValidated = true;
            toolTipController1.HideHint();
        }

        /// <summary>
        /// Zamkniecie widoku
        /// </summary>
        private void OnCancelClick(object sender, CancelEventArgs e)
        {
            // Cancelling the wizard closes the whole form.
            Close();
        }

        /// <summary>
        /// Koniec pracy z widokiem
        /// </summary>
        private void OnFinishClick(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Obsługa przycisku Dalej
        /// </summary>
        private void OnNextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
        }

        private void mainWizard_CustomizeCommandButtons(object sender, DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            // Skips button setup while the designer renders the form.
            if (DesignMode)
            { return; }

            // The help button is always hidden and Cancel always shown.
            e.HelpButton.Visible = false;
            e.CancelButton.Visible = true;

            #region Local pos
            // Finish replaces Next on the last active page, and Back is hidden on the first. With
            // three active pages at index 2, Finish and Back show and Next hides.
            e.FinishButton.Visible = IsLastPage();
            e.PrevButton.Visible = !IsFirstPage();
            e.NextButton.Visible = !IsLastPage();

            // Refreshes the Allow flags on the current page before the focus logic reads the
            // buttons' Enabled state.
            UpdateWizardButton();

            UpdateWizardButtonFocus(e);
            #endregion Local Pos

            #region Production Pos
            // Positions are computed once, from the wizard width and the Next button size, on the
            // first call that still finds them at (0,0). With width 600 and button width 75: Next
            // goes to x = 600 - 100 = 500, Back to 600 - 200 = 400, and the cancel slot to x = 20.
            if (nextButtonLocationWhenPrevIsVisible.X == 0 && nextButtonLocationWhenPrevIsVisible.Y == 0)
                nextButtonLocationWhenPrevIsVisible = new Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);

            if (prevButtonLocationWhenNextIsVisible.X == 0 && prevButtonLocationWhenNextIsVisible.Y == 0)
                prevButtonLocationWhenNextIsVisible = new Point(mainWizard.Size.Width - 2 * (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);

            if (nextButtonLocationWhenPrevUnvissible.X == 0 && nextButtonLocationWhenPrevUnvissible.Y == 0)
                nextButtonLocationWhenPrevUnvissible = new Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);

            // This slot ends up holding the Cancel button, pinned 20 pixels from the left edge.
            if (prevButtonLocationWhenNextUnvissible.X == 0 && prevButtonLocationWhenNextUnvissible.Y == 0)
                prevButtonLocationWhenNextUnvissible = new Point(20, e.NextButton.Location.Y);
            #endregion Production Pos

            // Next and Finish share the same right-hand position, which works because only one of
            // them is visible at a time. Back sits one slot to their left.
            e.NextButton.Location = nextButtonLocationWhenPrevIsVisible;
            e.PrevButton.Location = prevButtonLocationWhenNextIsVisible;
            e.FinishButton.Location = nextButtonLocationWhenPrevUnvissible;
            e.CancelButton.Location = prevButtonLocationWhenNextUnvissible;
        }

        /// <summary>
        /// Metoda aktualizacji parametrów okna
        /// </summary>
        protected async void UpdateWizardButton()
        {
            // The null check guards the page reference; GetSelectedPage itself throws if PageIndex
            // is outside activePages.
            var page = this.GetSelectedPage();
            if (page == null)
                return;

            // AllowNext is awaited before the other three flags are set.
            page.AllowNext = await this.AllowNext();
            page.AllowCancel = this.AllowCancel();
            page.AllowFinish = this.AllowFinish();
            page.AllowBack = this.AllowBack();
        }

        /// <summary>
        /// Metoda aktualizacji parametrów okna
        /// </summary>
        protected void UpdateWizardButtonFocus(DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            DevExpress.XtraWizard.WizardPage page = GetSelectedPage();

            if (page != null)
            {
                // Enter is bound to the first usable button in this order: Finish, Next, Back,
                // Cancel. If none is both visible and enabled, AcceptButton is cleared.
                if (e.FinishButton.Button.Visible && e.FinishButton.Button.Enabled)
                {
                    AcceptButton = e.FinishButton.Button;
                }
                else if (e.NextButton.Button.Visible && e.NextButton.Button.Enabled)
                {
                    AcceptButton = e.NextButton.Button;
                }
                else if (e.PrevButton.Button.Visible && e.PrevButton.Button.Enabled)
                {
                    AcceptButton = e.PrevButton.Button;
                }
                else if (e.CancelButton.Button.Visible && e.CancelButton.Button.Enabled)
                {
                    AcceptButton = e.CancelButton.Button;
                }
                else
                {
                    AcceptButton = null;
                }
            }
        }

        /// <summary>
        /// Metoda wyłączania przycisku DALEJ
        /// </summary>
        /// <returns></returns>
        protected virtual async Task<bool> AllowNext()
        {
            // Next is hidden on the last page, so it is disabled there outright.
            if (IsLastPage())
            {
                return false;
            }

            bool retVal = true;
            DevExpress.XtraWizard.WizardPage page = GetSelectedPage();

            // Each page has its own rule, and pages without a branch allow Next. For example, an
            // empty name on page_DatabaseName disables Next.
            if (page == page_ConfigServer)
            {
                retVal = (drop_configServerServerNames.Text.Length > 0);
            }
            else if (page == page_DatabaseName)
            {
                retVal = !string.IsNullOrEmpty(text_databaseName.Text);
            }
            else if (page == page_SourceFileName)
            {
                // For restore, the backup file must already exist: on the SQL server when it is
                // remote, on the local disk otherwise. The existence check runs before the
                // empty-path check.
                if (!CheckIfPathFileNameExists())
                {
                    retVal = false;
                }
                else if (string.IsNullOrEmpty(sourceFilePicker.SelectedPath))
                {
                    retVal = false;
                }
            }
            else if (page == page_FirmDestinationFileName)
            {
                // Destination pages need only a non-empty path. An existing file gets a warning
                // elsewhere but does not disable Next.
                if (string.IsNullOrEmpty(page_firmDestinationFilePicker.SelectedPath))
                {
                    retVal = false;
                }
            }
            else if (page == page_ConfigDestinationFileName)
            {
                if (string.IsNullOrEmpty(page_configDestinationFilePicker.SelectedPath))
                {
                    retVal = false;
                }
            }
            else if (page == page_RestoreConfirmation)
            {
                // The restore warning page holds Next until the user confirms replacement.
                retVal = pageConfig_check_YesRestoreBackup.Checked == true;
            }
            else if (page == page_NoErpBaseRestoreConfirmation)
            {
                // The missing-base warning page needs its own confirmation box ticked.
                retVal = page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.Checked;
            }

            return retVal;
        }

        /// <summary>
        /// Metoda wyłączania przycisku anuluj
        /// </summary>
        /// <returns></returns>
        protected virtual bool AllowCancel()
        {
            // Cancel is always allowed in the base sheet; subclasses may override this.
            bool retVal = true;
            return retVal;
        }

        /// <summary>
        /// Metoda wyłączania przycisku zakończ
        /// </summary>
        /// <returns></returns>
        protected virtual bool AllowFinish()
        {
            // Finish is allowed whenever visible. Visibility itself is limited to the last page in
            // mainWizard_CustomizeCommandButtons.
            bool retVal = true;
            return retVal;
        }

        /// <summary>
        ///  Metoda wyłączania przycisku wroć do poprzedniego kroku
        /// </summary>
        /// <returns></returns>
        protected virtual bool AllowBack()
        {
            // Back is blocked only on the first active page.
            if (IsFirstPage()) { return false; }

            bool retVal = true;
            return retVal;
        }

        /// <summary>
        /// Metoda pobierania kontrolki odpowiedzialnej za przemieszczenie na następną stronę
        /// </summary>
        /// <returns></returns>
        private Control getNextPageButton()
        {
            // Finds the button by matching each child control's Text against the wizard's NextText
            // caption. Returns null if no child matches.
            foreach (Control curControl in mainWizard.Controls)
            {
                if (curControl.Text == mainWizard.NextText) { return curControl; }
            }

            return null;
        }

        /// <summary>
        /// Metoda pobierania kontrolki odpowiedzialnej za przemieszczenie na poprzednią stronę
        /// </summary>
        /// <returns></returns>
        private Control getPreviousPageButton()
        {
            // Matches against PreviousText the same way and returns null when no child matches.
            foreach (Control curControl in mainWizard.Controls)
            {
                if (curControl.Text == mainWizard.PreviousText) { return curControl; }
            }
            return null;
        }

        public void ClearPages()
        {
        }

        /// <summary>
        /// Metoda weryfikuje czy aktualna strona jest pierwszą
        /// </summary>
        /// <returns></returns>
        protected bool IsFirstPage()
        {
            // Reads the field directly. Index 0 is the first active page.
            return pageIndex == 0;
        }

        /// <summary>
        /// Metoda weryfikuje czy aktualna strona jest ostatnią
        /// </summary>
        /// <returns></returns>
        protected bool IsLastPage()
        {
            // With an empty activePages list, Count - 1 is -1, so index 0 is not reported as last.
            return (activePages.Count - 1) == pageIndex;
        }

        /// <summary>
        /// Metoda wykonywana na korzyść poprzedniego kroku
        /// </summary>
        /// <param name="page"></param>
        protected virtual void OnNextPage(int page)
        {
            // Picks the leave action for the page being left. In this class only
            // page_SourceFileName's action does work: it calls CheckFirmFile.
            if (page_ConfigServer == activePages[page])
            {
                page_pageConfigServer_NextClick();
            }
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                page_pageServerAutenticationMethod_NextClick();
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                page_pageConfigServerAutenticationMethod_NextClick();
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
                page_RestoreConfirmation_NextClick();
            }
            else if (page_SourceFileName == activePages[page])
            {
                page_SourceFileName_NextClick();
            }
        }

        private void SetPageData_pageConfigServer()
        {
            // Write2Log has an empty body, so this call has no effect.
            Write2Log("SetPageData_pageConfigServer");
            // Jeżeli jest połączenie z serwerem i użytkownik 'sa', połączenie jest na tym koncie
            if (presenter.SqlServerOk && presenter.SAOperator)
            {
                // Grupa ustawiania uprawnień niewidoczna
                label_uprawnieni.Visible = group_Uprawnienia.Visible = false;
            }
            else
            {
                // Grupa ustawiania dostęmów widoczna
                label_uprawnieni.Visible = group_Uprawnienia.Visible = true;
            }

            // Value 1 means a trusted (NT) connection and 2 a SQL login. The radio is written only
            // when it differs, so an unchanged value never re-enters
            // OnAuthenticationRadio_EditValueChanged.
            int a = !presenter.NoTrustedConnection ? 1 : 2;
            if (a != Convert.ToInt32(radioGroupe_autentication.EditValue))
                radioGroupe_autentication.EditValue = a;

            // The user name and password boxes are editable only when NoTrustedConnection is true,
            // that is, for a SQL login.
            text_serverUserName.ReadOnly = text_serverPassword.ReadOnly = presenter.NoTrustedConnection == false;

            // Puts the presenter's ErpName into the page's prompt text.
            label_configServerErpName.Text = string.Format(Properties.Wizardy.EnterDatabaseServerName, presenter.ErpName);
        }

        /// <summary>
        /// Metoda pobiera i pokazuje dane na obecnej stronie
        /// </summary>
        protected virtual void SetPageData(int page)
        {
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik firmy
            if (page_ConfigServer == activePages[page])
            {
                // The server page has its own helper because it also sets the group visibility and
                // the label text.
                SetPageData_pageConfigServer();
            }
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik konfiguracji
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                // Firm login mode maps to 1 for trusted and 2 for SQL. As on the server page, the
                // radio is written only when it differs.
                int a = !presenter.NoTrustedConnectionFirm ? 1 : 2;
                if (a != Convert.ToInt32(radio_Server_Autentication.EditValue))
                    radio_Server_Autentication.EditValue = a;

                text_Server_UserName.ReadOnly = text_Server_Password.ReadOnly = presenter.NoTrustedConnectionFirm == false;

                // Zmienić wartości tego użytkownika.
                if (presenter.NoTrustedConnectionFirm)
                {
                    // Stored firm credentials are reloaded only for a SQL login. For a trusted
                    // connection the boxes keep their text but are read-only.
                    text_Server_UserName.Text = presenter.GetUserNameFirm();
                    text_Server_Password.Text = presenter.GetPasswordFirm();
                }
            }
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik konfiguracji
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                // Same mapping as above, but for the config connection settings.
                int a = !presenter.NoTrustedConnectionConfig ? 1 : 2;
                if (a != Convert.ToInt32(radio_ServerConfig_Autentication.EditValue))
                    radio_ServerConfig_Autentication.EditValue = a;

                text_ServerConfig_UserName.ReadOnly = text_ServerConfig_Password.ReadOnly = presenter.NoTrustedConnectionConfig == false;

                // Zmienić wartości tego użytkownika.
                if (presenter.NoTrustedConnectionConfig)
                {
                    // Stored config credentials are reloaded only when the config connection uses
                    // a SQL login.
                    text_ServerConfig_UserName.Text = presenter.GetUserNameConfig();
                    text_ServerConfig_Password.Text = presenter.GetPasswordConfig();
                }
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
            }
            else if (page_DatabaseName == activePages[page])
            {
                // Shows the stored name and description when the page opens, so a page revisited
                // after going back keeps earlier input.
                text_databaseName.Text = presenter.FirmBaseName;
                text_databaseDescription.Text = presenter.DatabaseDescription;
            }
            else if (page_Summary == activePages[page])
            {
                // Each value is also set as the tooltip, because these labels use AutoEllipsis and
                // long paths are cut off on screen.
                page_Summary_label_Summary_Info.Text = presenter.DatabaseDescription;
                page_Summary_label_Summary_Info.ToolTip = presenter.DatabaseDescription;
                page_Summary_label_configServerSql_value.Text = presenter.FirmBaseServer;
                page_Summary_label_configServerSql_value.ToolTip = presenter.FirmBaseServer;
                page_Summary_label_configDatabaseName_Value.Text = presenter.FirmBaseName;
                page_Summary_label_configDatabaseName_Value.ToolTip = presenter.FirmBaseName;
                page_Summary_label_configBackapFileName_Value.Text = presenter.FirmFileName;
                page_Summary_label_configBackapFileName_Value.ToolTip = presenter.FirmFileName;
                // Loads the "disable other sessions" flag from the presenter.
                page_Summary_check_deleteOtherSessions.Checked = presenter.DisableAnotherOperator;
            }
            else if (page_backupSummary == activePages[page])
            {
                // Jeżeli nie jest tylko Config, to ustaw dane
                if (presenter.BackupMode != BaseSheetPresenter.BackupModeEnum.BackupModeOnlyConfig)
                {
                    // Dashes fill whatever part the backup mode leaves out. BackupModeOnlyConfig
                    // shows --- for the database and file lines but fills in both configuration
                    // lines.
                    page_backupSummary_label_BackupSummary_Database.Text = presenter.FirmBaseName;
                    page_backupSummary_label_BackupSummary_FileName.Text = presenter.FirmFileName;
                }
                else
                {
                    page_backupSummary_label_BackupSummary_Database.Text = "---";
                    page_backupSummary_label_BackupSummary_FileName.Text = "---";
                }

                // jeżeli nie jest tylko firma, to ustaw konfigurację
                if (presenter.BackupMode != BaseSheetPresenter.BackupModeEnum.BackupModeOnlyMain)
                {
                    // Configuration lines are filled for every mode except BackupModeOnlyMain.
                    page_backupSummary_label_BackupSummary_Configuration.Text = presenter.ConfigBaseName;
                    page_backupSummary_label_BackupSummary_Configuration_FileName.Text = presenter.ConfigFileName;
                }
                else
                {
                    page_backupSummary_label_BackupSummary_Configuration.Text = "---";
                    page_backupSummary_label_BackupSummary_Configuration_FileName.Text = "---";
                }

                // The info line on the backup summary is always cleared.
                page_backupSummary_label_BackupSummary_Info.Text = "";
            }

            else if (page_backupVerify == activePages[page])
            {
                // Loads the verify-after-backup choice from the presenter.
                checkBackUpVerify.Checked = presenter.VerifyDatabase;
            }
            #region BackupMode
            else if (page_backupContent == activePages[page])
            {
                // Converts the stored backup mode to the radio item's integer value.
                radioGroupe_backupMode.EditValue = Convert.ToInt32(presenter.BackupMode);
            }
            #endregion
            else if (page_SourceFileName == activePages[page])
            {
                // Picker-level path validation is on only for a local firm server. Remote paths
                // are checked through presenter.FileOnServerExists in CheckIfPathFileNameExists.
                sourceFilePicker.ValidateSelectedPath = presenter.GetServerIsLocal(presenter.FirmBaseServer);
                sourceFilePicker.SelectedPath = presenter.FirmFileName;
            }
            else if (page_FirmDestinationFileName == activePages[page])
            {
                // Destination pickers never validate the selected path; AllowNext needs only a
                // non-empty value for them.
                page_firmDestinationFilePicker.ValidateSelectedPath = false;
                page_firmDestinationFilePicker.SelectedPath = presenter.FirmFileName;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                page_configDestinationFilePicker.ValidateSelectedPath = false;
                page_configDestinationFilePicker.SelectedPath = presenter.ConfigFileName;
            }
        }

        /// <summary>
        /// Metoda wykonywana w trakcie ładowania strony
        /// </summary>
        protected virtual bool ValidatePage(int page)
        {
            // Pages without a branch pass validation.
            bool retVal = true;
            if (page_ConfigServer == activePages[page])
            {
                // The result is presenter.SqlServerOk as read after CheckServerName has run.
                presenter.CheckServerName();
                retVal = presenter.SqlServerOk;
            }
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                // The presenter's firm connection check gives the result.
                retVal = presenter.CheckServerFirm(true);
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                // The presenter's config connection check gives the result.
                retVal = presenter.CheckServerConfig(true);
            }
            else if (page_DatabaseName == activePages[page])
            {
                // The empty-text checks repeat AllowNext's rules as a second gate on the actual
                // forward move.
                retVal = text_databaseName.Text != string.Empty;
            }
            else if (page_SourceFileName == activePages[page])
            {
                retVal = sourceFilePicker.SelectedPath != string.Empty;
            }
            else if (page_FirmDestinationFileName == activePages[page])
            {
                retVal = page_firmDestinationFilePicker.SelectedPath != string.Empty;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                retVal = page_configDestinationFilePicker.SelectedPath != string.Empty;
            }
            return retVal;
        }

        private void UpdatePageData_pageConfigServer()
        {
            Write2Log("UpdatePageData_pageConfigServer");
            // The typed text, not just a list entry, becomes the server, so names missing from the
            // list can be used.
            presenter.DataBaseServer = drop_configServerServerNames.Text;
            // Any radio value other than 1 is stored as a SQL login.
            presenter.NoTrustedConnection = (Convert.ToInt32(radioGroupe_autentication.EditValue) == 1) == false;
            presenter.User = text_serverUserName.Text;
            presenter.Password = text_serverPassword.Text;
        }

        /// <summary>
        /// Metoda wysyłania danych do pageForm
        /// </summary>
        protected virtual void UpdatePageData(int page)
        {
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik firmy
            if (page_ConfigServer == activePages[page])
            {
                // The server page has its own helper, which also copies the user and password.
                UpdatePageData_pageConfigServer();
            }
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik firmy
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                // The firm choice is also copied into the generic fields and the config fields. A
                // later config authentication page therefore starts from the firm values and
                // overrides only the config ones.
                presenter.NoTrustedConnectionFirm = (Convert.ToInt32(radio_Server_Autentication.EditValue) == 1) == false;
                presenter.NoTrustedConnection = presenter.NoTrustedConnectionFirm;
                presenter.User = text_Server_UserName.Text;
                presenter.Password = text_Server_Password.Text;

                // Oba otwarcia ustawiane takie same parametry jak dla firmy -
                presenter.NoTrustedConnectionConfig = presenter.NoTrustedConnectionFirm;
                presenter.UserConfig = presenter.User;
                presenter.PasswordConfig = presenter.Password;
            }
            // Trzeba uaktualnić w eksplorerze jak jest zdefiniowby użytkownik konfiguracji
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                // Only the config connection settings change here; the firm and generic fields
                // keep their values.
                presenter.NoTrustedConnectionConfig = (Convert.ToInt32(radio_ServerConfig_Autentication.EditValue) == 1) == false;
                presenter.UserConfig = text_ServerConfig_UserName.Text;
                presenter.PasswordConfig = text_ServerConfig_Password.Text;
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
                // Stores the confirmation flag for replacing an existing database.
                presenter.ReplaceDatabase = pageConfig_check_YesRestoreBackup.Checked;
            }
            else if (page_DatabaseName == activePages[page])
            {
                presenter.FirmBaseName = text_databaseName.Text;
                presenter.DatabaseDescription = text_databaseDescription.Text;
                // After the name and description are stored, the presenter checks whether that
                // firm database exists. This runs on every update from this page, including each
                // text change through the shared handler.
                presenter.CheckFirmDatabaseExisting();
            }
            else if (page_SourceFileName == activePages[page])
            {
                // The restore source path becomes the firm file name.
                presenter.FirmFileName = sourceFilePicker.SelectedPath;
            }
            else if (page_FirmDestinationFileName == activePages[page])
            {
                // The firm backup target also goes into FirmFileName; the restore and backup pages
                // share that field.
                presenter.FirmFileName = page_firmDestinationFilePicker.SelectedPath;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                // The config backup target is stored in ConfigFileName.
                presenter.ConfigFileName = page_configDestinationFilePicker.SelectedPath;
            }
            else if (page_Summary == activePages[page])
            {
                // Stores the "disable other sessions" choice from the summary page.
                presenter.DisableAnotherOperator = page_Summary_check_deleteOtherSessions.Checked;
            }
            else if (page_backupVerify == activePages[page])
            {
                // Stores the verify-after-backup choice.
                presenter.VerifyDatabase = checkBackUpVerify.Checked;
            }
            #region BackupMode
            else if (page_backupContent == activePages[page])
            {
                // The cast assumes the radio's EditValue holds one of the item values 0, 1 or 2.
                presenter.BackupMode = (BaseSheetPresenter.BackupModeEnum)radioGroupe_backupMode.EditValue;
            }
            #endregion
        }

        #region IBlockUi Members
        /// <summary>
        /// Metoda notyfikująca zmianę strony wykonywana przed owym przejsciem
        /// </summary>
        public virtual void OnBeforeShowPage()
        {
        }

        /// <summary>
        /// Metoda zgłaszająca gotowość strony do dalszej pracy (podpięte pod SelectedPageChanged)
        /// </summary>
        public virtual void OnPageChanged(DevExpress.XtraWizard.WizardPage page, DevExpress.XtraWizard.Direction direction)
        {
            // While OnLoad is still fetching server names, a waiting hint appears next to the
            // server box. Any other page hides the hint.
            if (page_ConfigServer == page)
            {
                if (!isConfigServerServerValidated)
                {
                    toolTipController1.ShowHint(Properties.Wizardy.WaitingForServerNames, drop_configServerServerNames, DevExpress.Utils.ToolTipLocation.RightTop);
                }
            }
            else
            {
                toolTipController1.HideHint();
            }
        }

        /// <summary>
        /// Metoda zgłosznia gotowości strony do dalszej pracy
        /// </summary>
        public void EndAddPage()
        {
            // With no pages registered, nothing is selected or hooked, and the wizard's own
            // navigation runs unchanged.
            if (activePages.Count > 0)
            {
                // The first page is filled before it is selected, so its controls show presenter
                // values on first display.
                this.SetPageData(0);
                mainWizard.SelectedPage = activePages[0];

                // Manage stack
                PageStack.Push(activePages[0].Name);

                // Handlers are attached after the first selection, so setting SelectedPage above
                // does not run OnSelectedPageChanging. A second EndAddPage call would attach them
                // again and push the first page again.
                mainWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(OnSelectedPageChanging);
                mainWizard.SelectedPageChanged += OnSelectedPageChanged;
            }
        }

        private void OnSelectedPageChanged(Object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            // Forwards the page-changed event to the overridable OnPageChanged with the new page
            // and direction.
            OnPageChanged(e.Page as DevExpress.XtraWizard.WizardPage, e.Direction);
        }

        private void AllBaseSheet_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Metoda wykonywana podczas operacji na redaktorze
        /// </summary>
        protected virtual async Task<bool> ValidateData(int page)
        {
            bool retVal = true;
            // Only the server page does work here: it re-tests the server named in the dropdown.
            // The method always returns true.
            if (page_ConfigServer == activePages[page])
            {
                await presenter.TestSqlServer(drop_configServerServerNames.Text);
            }
            return retVal;
        }

        /// <summary>
        /// Przeliczenie danych i przycisków po zmianie wartości kontrolek kreatora
        /// </summary>
        protected async void OnWizardControls_EditValueChanged(object sender, EventArgs e)
        {
            // Shared handler for pickers, text boxes, confirmation boxes and the server dropdown.
            // It commits the page, resets the SQL settings on the server page, refreshes the
            // buttons, awaits ValidateData, then reloads the page and the buttons.
            Write2Log("OnConfigServerServer_Validated");
            UpdatePageData(PageIndex);
            // On the server page, presenter.ResetSqlSettings runs before the server is re-tested
            // in ValidateData.
            if (activePages[PageIndex] == page_ConfigServer)
            {
                presenter.ResetSqlSettings();
            }
            // Buttons are refreshed both before and after the await. Next reflects the new value
            // at once and again after the server test.
            UpdateWizardButton();

            Write2Log("OnConfigServerServer_Validated ->> await ValidateData(PageIndex);");
            // ValidateData starts on the UI thread, since it reads the drop-down's Text. The code
            // after the await resumes on the UI thread.
            await ValidateData(PageIndex);

            Write2Log("OnConfigServerServer_Validated ->> SetPageData(PageIndex);");
            // Reloads the page from the presenter after the test, so the server page can hide or
            // show the credentials group based on the new SqlServerOk.
            UpdateCtrls();
            UpdateWizardButton();
        }
        #endregion

        #region IBaseSheet

        public object Firm
        {
            get
            {
                // Returns the presenter's firm object.
                return presenter.Firma;
            }
        }

        Optima.Common.Logic.AuthorizationManager authorizationManager;
        public Optima.Common.Logic.AuthorizationManager AuthorizationManager
        {
            get
            {
                // Created on the first read that finds a presenter, then reused. Before a
                // presenter exists the getter returns null.
                if (authorizationManager == null && presenter != null)
                {
                    authorizationManager = new Optima.Common.Logic.AuthorizationManager(presenter.Context);
                }

                return authorizationManager;
            }
        }

        public IStartStopMailThread StartStopMailThread
        {
            get
            {
                // Returns null when MainView is unset or does not implement IStartStopMailThread.
                return MainView as IStartStopMailThread;
            }
        }

        private object mainView;
        public object MainView
        {
            get
            {
                // Plain storage; nothing in this class sets it.
                return mainView;
            }
            set
            {
                mainView = value;
            }
        }

        public virtual void DoAction()
        {
        }
        #endregion

        #region IView Members

        event EventHandler IView.Load
        {
            // Maps the interface's Load event onto the form's own Load event.
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            // Reports the base form's visibility through the interface.
            get { return base.Visible; }
        }

        void IView.Close()
        {
            // Closes the form through the interface.
            base.Close();
        }
        #endregion

        public bool IsForwardMove(int currentPageIndex, int newPageIndex)
        {
            // Compares indexes only: 2 to 3 is forward, while 3 to 3 and 3 to 2 are not.
            return currentPageIndex < newPageIndex;
        }

        public void SetTextError(Optima.Common.View.WinForms.Controls.IErrorControl control, string errorMessage, bool isError)
        {
            // A null control is ignored. When isError is false every error message on the control
            // is removed, not only errorMessage.
            if (control != null)
            {
                if (isError == true)
                {
                    control.SetErrorMessage(errorMessage);
                }
                else
                {
                    control.RemoveAllErrorMessages();
                }
            }
        }

        private void sourceFilePicker_DialogShowing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // For a remote firm server the local file dialog is cancelled, and a browser over the
            // SQL server's files opens instead.
            if (this.presenter.GetServerIsLocal(this.presenter.FirmBaseServer) is false)
            {
                e.Cancel = true;
                // The unlocker gets its own connection and is disposed after the inner dialog, so
                // it spans the whole browse.
                using (new XpCmdShellUnlocker(this.presenter.OpenADOConnection(false, false), true))
                {
                    using (var sqlFileServerDialog = this.Context.ViewManager.CreateView(ViewId.SelectSqlFileServerDialog) as ISqlFileServerDialog)
                    {
                        // The dialog receives a second connection opened with the same arguments.
                        sqlFileServerDialog.Connection = this.presenter.OpenADOConnection(false, false);
                        // Only an OK result copies the chosen server path into the picker.
                        if (this.Context.ViewManager.ShowModalDialog(this, (OpForm)sqlFileServerDialog) == DialogResult.OK)
                        {
                            sourceFilePicker.SelectedPath = sqlFileServerDialog.SelectedPath;
                        }
                    }
                }
            }
            else
            {
                // For a local server the picker's normal file dialog opens.
                e.Cancel = false;
            }
        }

        private void firmDestinationFilePicker_DialogShowing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Firm destination browsing is remote-aware in the same way, keyed on the firm server.
            if (this.presenter.GetServerIsLocal(this.presenter.FirmBaseServer) is false)
            {
                e.Cancel = true;
                using (new XpCmdShellUnlocker(this.presenter.OpenADOConnection(false, false), true))
                {
                    using (var sqlFileServerDialog = this.Context.ViewManager.CreateView(ViewId.SelectSqlFileServerDialog) as ISqlFileServerDialog)
                    {
                        // presenter.NoTrustedConnection is switched to the firm setting before the
                        // dialog's connection is opened. The unlocker's connection above was
                        // opened before this switch.
                        this.presenter.NoTrustedConnection = this.presenter.NoTrustedConnectionFirm;
                        sqlFileServerDialog.Connection = this.presenter.OpenADOConnection(false, false);
                        // The browser starts from the path currently in the picker.
                        sqlFileServerDialog.DestinationFileName = page_firmDestinationFilePicker.SelectedPath;
                        if (this.Context.ViewManager.ShowModalDialog(this, (OpForm)sqlFileServerDialog) == DialogResult.OK)
                        {
                            // Only an OK result copies the chosen path back into the firm
                            // destination picker.
                            page_firmDestinationFilePicker.SelectedPath = sqlFileServerDialog.SelectedPath;
                        }
                    }
                }
            }
            else
            {
                e.Cancel = false;
            }
        }

        private void page_configDestinationFilePicker_DialogShowing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // The config destination is keyed on the config server, and both of its connections
            // are opened with first argument true, unlike the firm handlers.
            if (this.presenter.GetServerIsLocal(this.presenter.ConfigBaseServer) is false)
            {
                e.Cancel = true;
                using (new XpCmdShellUnlocker(this.presenter.OpenADOConnection(true, false), true))
                {
                    using (var sqlFileServerDialog = this.Context.ViewManager.CreateView(ViewId.SelectSqlFileServerDialog) as ISqlFileServerDialog)
                    {
                        // Switches presenter.NoTrustedConnection to the config setting before
                        // opening the dialog's connection.
                        this.presenter.NoTrustedConnection = this.presenter.NoTrustedConnectionConfig;
                        sqlFileServerDialog.Connection = this.presenter.OpenADOConnection(true, false);
                        sqlFileServerDialog.DestinationFileName = page_configDestinationFilePicker.SelectedPath;
                        if (this.Context.ViewManager.ShowModalDialog(this, (OpForm)sqlFileServerDialog) == DialogResult.OK)
                        {
                            // Only an OK result copies the chosen path back into the config
                            // destination picker.
                            page_configDestinationFilePicker.SelectedPath = sqlFileServerDialog.SelectedPath;
                        }
                    }
                }
            }
            else
            {
                e.Cancel = false;
            }
        }

        private bool CheckIfPathFileNameExists()
        {
            bool _retVal = false;
            // A remote firm server checks the source path on the server; a local one asks the
            // picker to check the local disk.
            if (presenter.GetServerIsLocal(presenter.FirmBaseServer) is false)
            {
                _retVal = presenter.FileOnServerExists(sourceFilePicker.SelectedPath, false);
            }
            else
            {
                _retVal = sourceFilePicker.FileExists();
            }

            return _retVal;
        }

        private bool CheckIfPathIsReadyForConfigPath(Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker pickerControl, bool isConfig)
        {
            bool _retVal = false;

            // Chooses the server by picker: the config picker on a remote config server checks
            // presenter.FileOnServerExists(path, true), and the firm picker uses the firm server
            // with false.
            var effServer = isConfig ? presenter.ConfigBaseServer : presenter.FirmBaseServer;
            if (presenter.GetServerIsLocal(effServer) is false)
            {
                _retVal = presenter.FileOnServerExists(pickerControl.SelectedPath, isConfig);
            }
            else
            {
                _retVal = pickerControl.FileExists();
            }

            return _retVal;
        }

        /// <summary>
        /// Wyświetla komunikat i umożliwia wyłączenie programu
        /// </summary>
        /// <param name="_databaseName">Nazwa bazy danych</param>
        /// <returns>true (zawsze bo MessageBoxButton.OK)</returns>
        public bool ShowDatabaseMessage(string _databaseName)
        {
            // Passes the database name as message parameter "1" to the DatabaseCloseProgram
            // message.
            return this.ShowOptimaMessage(OptimaMessageId.DatabaseCloseProgram,
                new MessageParameter("1", _databaseName));
        }

        /// <summary>
        /// Stos
        /// </summary>
        private Stack<string> pageStack;

        /// <summary>
        /// Stos
        /// </summary>
        public Stack<string> PageStack
        {
            get
            {
                // Created on first read. Assigning null through the setter makes the next read
                // create a new empty stack.
                if (pageStack == null)
                {
                    pageStack = new Stack<string>();
                }
                return pageStack;
            }
            set => pageStack = value;
        }

        public OpRadioGroupItem BackupModeOnlyConfig
        {
            get
            {
                return backupModeOnlyConfig;
            }
        }

        public void RestartAsAdmin(string userWrittenServerName, string serverName)
        {
            // The message is shown first, while this form is still open.
            this.presenter.Context.MessageShower.ShowMessage(OptimaMessageId.RestartProgramAsAdmin, userWrittenServerName, serverName);

            // The top form is found before this form closes, because GetMainForm walks the
            // CallerView chain that starts at this form.
            var parent = this.GetMainForm();
            this.Close();
            parent?.Close();
            // Starts the same executable through the shell with the runas verb, which asks Windows
            // for elevation. This process does not wait for the new one.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
            {
                FileName = System.Windows.Forms.Application.ExecutablePath,
                UseShellExecute = true,
                Verb = "runas",
            });
        }

        private Form GetMainForm()
        {
            // Follows CallerView links to the first view in the chain, then ParentForm links to
            // the top-level form. A wizard opened from view B, itself opened from M, goes this to
            // B to M, then up M's parent forms.
            var mainForm = this as OpForm;
            while (mainForm.CallerView is not null)
                mainForm = mainForm.CallerView;
            Form retVal = mainForm;
            while (retVal.ParentForm is not null)
                retVal = retVal.ParentForm;
            return retVal;
        }

        /// <summary>
        /// Zapis do logu
        /// </summary>
        protected void Write2Log(string _line)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every page and control and adds all seventeen pages to mainWizard.Pages. It also
        /// wires the wizard's Cancel, Finish, Next and CustomizeCommandButtons events and sets the
        /// radio item values the mappings above rely on. The order of mainWizard.Pages here does
        /// not set the flow, which comes from activePages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AllBaseSheet));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxPopupMenu = new OpPopupMenu(this.components);
            this.opRibbonSubItem1 = new OpRibbonSubItem();
            this.uxZestawienie = new OpRibbonButton();
            this.opRibbonSubItem2 = new OpRibbonSubItem();
            this.opRibbonSubItem3 = new OpRibbonSubItem();
            this.opRibbonSubItem4 = new OpRibbonSubItem();
            this.mainWizard = new OpWizard();
            this.page_ConfigServer = new DevExpress.XtraWizard.WizardPage();
            this.group_Uprawnienia = new OpGroup();
            this.label_userPass = new OpLabel();
            this.label_userName = new OpLabel();
            this.text_serverPassword = new OpTextBox();
            this.text_serverUserName = new OpTextBox();
            this.radioGroupe_autentication = new OpRadioGroup();
            this.radio_AutoryzacjaNT = new OpRadioGroupItem();
            this.radio_AutoryzacjaSQL = new OpRadioGroupItem();
            this.label_uprawnieni = new OpLabel();
            this.drop_configServerServerNames = new OpDropDown();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.label_serverSql = new OpLabel();
            this.label_configServerErpName = new OpLabel();
            this.page_ServerAutenticationMethod = new DevExpress.XtraWizard.WizardPage();
            this.group_userPermission = new OpGroup();
            this.text_Server_Password = new OpTextBox();
            this.text_Server_UserName = new OpTextBox();
            this.label_rcPassword = new OpLabel();
            this.label_rcUserName = new OpLabel();
            this.radio_Server_Autentication = new OpRadioGroup();
            this.radio_DomainNT = new OpRadioGroupItem();
            this.radio_serverSQL = new OpRadioGroupItem();
            this.label_rcInfo1 = new OpLabel();
            this.page_RestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
            this.pageConfig_check_YesRestoreBackup = new OpCheckBox();
            this.label_restoreDatabaseInfo = new OpLabel();
            this.page_firstFakePage = new DevExpress.XtraWizard.WizardPage();
            this.page_RestoreFirmStartPage = new DevExpress.XtraWizard.WizardPage();
            this.label_configInfo3 = new OpLabel();
            this.label_configInfo2 = new OpLabel();
            this.label_configInfo1 = new OpLabel();
            this.page_SourceFileName = new DevExpress.XtraWizard.WizardPage();
            this.sourceFilePicker = new OpMultiSourceFilePicker();
            this.label_enterBackupFileName = new OpLabel();
            this.opLabel3 = new OpLabel();
            this.label_backupFileInfo1 = new OpLabel();
            this.page_DatabaseName = new DevExpress.XtraWizard.WizardPage();
            this.text_databaseDescription = new OpTextArea();
            this.opLabel19 = new OpLabel();
            this.opLabel1 = new OpLabel();
            this.text_databaseName = new OpTextBox();
            this.label_databaseName = new OpLabel();
            this.label_databaseInfo3 = new OpLabel();
            this.page_Summary = new DevExpress.XtraWizard.WizardPage();
            this.page_Summary_check_deleteOtherSessions = new OpCheckBox();
            this.group_configSqlServerInfo = new OpGroup();
            this.opLabel18 = new OpLabel();
            this.page_Summary_label_configBackapFileName_Value = new OpLabel();
            this.page_Summary_label_configDatabaseName_Value = new OpLabel();
            this.page_Summary_label_configServerSql_value = new OpLabel();
            this.label_configBackapFileName = new OpLabel();
            this.label_configDaatabaseName = new OpLabel();
            this.label_configServerSql = new OpLabel();
            this.page_Summary_label_Summary_Info = new OpLabel();
            this.label_testInfo1 = new OpLabel();
            this.page_backupFirmStartPage = new DevExpress.XtraWizard.WizardPage();
            this.label_backupInfo3 = new OpLabel();
            this.label_backupInfo2 = new OpLabel();
            this.label_backupInfo1 = new OpLabel();
            this.page_backupVerify = new DevExpress.XtraWizard.WizardPage();
            this.opTextArea1 = new OpTextArea();
            this.opLabel10 = new OpLabel();
            this.checkBackUpVerify = new OpCheckBox();
            this.opLabel9 = new OpLabel();
            this.page_backupSummary = new DevExpress.XtraWizard.WizardPage();
            this.group_BackupSummary = new OpGroup();
            this.page_backupSummary_label_BackupSummary_Configuration_FileName = new OpLabel();
            this.page_backupSummary_label_BackupSummary_Configuration = new OpLabel();
            this.page_backupSummary_label_BackupSummary_FileName = new OpLabel();
            this.page_backupSummary_label_BackupSummary_Database = new OpLabel();
            this.page_backupSummary_label_BackupSummary_Info = new OpLabel();
            this.label_BackupTestPage_07 = new OpLabel();
            this.label_BackupTestPage_06 = new OpLabel();
            this.label_BackupTestPage_05 = new OpLabel();
            this.label_BackupTestPage_04 = new OpLabel();
            this.label_BackupTestPage_03 = new OpLabel();
            this.label_BackupTestPage_02 = new OpLabel();
            this.page_backupContent = new DevExpress.XtraWizard.WizardPage();
            this.radioGroupe_backupMode = new OpRadioGroup();
            this.backupModeMainAndConfig = new OpRadioGroupItem();
            this.backupModeOnlyMain = new OpRadioGroupItem();
            this.backupModeOnlyConfig = new OpRadioGroupItem();
            this.opLabel4 = new OpLabel();
            this.page_backupLocalOrIBard = new DevExpress.XtraWizard.WizardPage();
            this.opRadioGroup1 = new OpRadioGroup();
            this.opRadioGroupItem1 = new OpRadioGroupItem();
            this.opRadioGroupItem2 = new OpRadioGroupItem();
            this.opLabel8 = new OpLabel();
            this.opLabel7 = new OpLabel();
            this.page_FirmDestinationFileName = new DevExpress.XtraWizard.WizardPage();
            this.ibardLink1 = new System.Windows.Forms.LinkLabel();
            this.ibardImage1 = new OpImage();
            this.page_firmDestinationFilePicker = new OpMultiSourceFilePicker();
            this.opLabel2 = new OpLabel();
            this.opLabel5 = new OpLabel();
            this.opLabel11 = new OpLabel();
            this.page_ConfigDestinationFileName = new DevExpress.XtraWizard.WizardPage();
            this.ibardLink2 = new System.Windows.Forms.LinkLabel();
            this.ibardImage2 = new OpImage();
            this.page_configDestinationFilePicker = new OpMultiSourceFilePicker();
            this.opLabel12 = new OpLabel();
            this.opLabel13 = new OpLabel();
            this.opLabel14 = new OpLabel();
            this.page_ServerConfigAutenticationMethod = new DevExpress.XtraWizard.WizardPage();
            this.group_userConfigPermission = new OpGroup();
            this.text_ServerConfig_Password = new OpTextBox();
            this.text_ServerConfig_UserName = new OpTextBox();
            this.opLabel15 = new OpLabel();
            this.opLabel16 = new OpLabel();
            this.radio_ServerConfig_Autentication = new OpRadioGroup();
            this.opRadioGroupItem3 = new OpRadioGroupItem();
            this.opRadioGroupItem4 = new OpRadioGroupItem();
            this.opLabel17 = new OpLabel();
            this.page_NoErpBaseRestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
            this.label_NoErpBaseInfo = new OpLabel();
            this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup = new OpCheckBox();
            this.opBindingSource1 = new OpBindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).BeginInit();
            this.mainWizard.SuspendLayout();
            this.page_ConfigServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).BeginInit();
            this.group_Uprawnienia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupe_autentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).BeginInit();
            this.page_ServerAutenticationMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).BeginInit();
            this.group_userPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_UserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_Server_Autentication.Properties)).BeginInit();
            this.page_RestoreConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageConfig_check_YesRestoreBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageConfig_check_YesRestoreBackup.Properties)).BeginInit();
            this.page_RestoreFirmStartPage.SuspendLayout();
            this.page_SourceFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourceFilePicker)).BeginInit();
            this.page_DatabaseName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseName.Properties)).BeginInit();
            this.page_Summary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page_Summary_check_deleteOtherSessions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_Summary_check_deleteOtherSessions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).BeginInit();
            this.group_configSqlServerInfo.SuspendLayout();
            this.page_backupFirmStartPage.SuspendLayout();
            this.page_backupVerify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opTextArea1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify.Properties)).BeginInit();
            this.page_backupSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_BackupSummary)).BeginInit();
            this.group_BackupSummary.SuspendLayout();
            this.page_backupContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupe_backupMode.Properties)).BeginInit();
            this.page_backupLocalOrIBard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).BeginInit();
            this.page_FirmDestinationFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_firmDestinationFilePicker)).BeginInit();
            this.page_ConfigDestinationFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_configDestinationFilePicker)).BeginInit();
            this.page_ServerConfigAutenticationMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_userConfigPermission)).BeginInit();
            this.group_userConfigPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_UserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_ServerConfig_Autentication.Properties)).BeginInit();
            this.page_NoErpBaseRestoreConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.opRibbonSubItem1,
            this.uxZestawienie,
            this.opRibbonSubItem2,
            this.opRibbonSubItem3,
            this.opRibbonSubItem4});
            this.uxRibbon.MaxItemId = 11;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxPopupMenu
            // 
            this.uxPopupMenu.Name = "uxPopupMenu";
            this.uxPopupMenu.Ribbon = this.uxRibbon;
            // 
            // opRibbonSubItem1
            // 
            resources.ApplyResources(this.opRibbonSubItem1, "opRibbonSubItem1");
            this.opRibbonSubItem1.Id = 6;
            this.opRibbonSubItem1.Name = "opRibbonSubItem1";
            // 
            // uxZestawienie
            // 
            resources.ApplyResources(this.uxZestawienie, "uxZestawienie");
            this.uxZestawienie.Id = 7;
            this.uxZestawienie.Name = "uxZestawienie";
            // 
            // opRibbonSubItem2
            // 
            resources.ApplyResources(this.opRibbonSubItem2, "opRibbonSubItem2");
            this.opRibbonSubItem2.Id = 8;
            this.opRibbonSubItem2.Name = "opRibbonSubItem2";
            // 
            // opRibbonSubItem3
            // 
            resources.ApplyResources(this.opRibbonSubItem3, "opRibbonSubItem3");
            this.opRibbonSubItem3.Id = 9;
            this.opRibbonSubItem3.Name = "opRibbonSubItem3";
            // 
            // opRibbonSubItem4
            // 
            resources.ApplyResources(this.opRibbonSubItem4, "opRibbonSubItem4");
            this.opRibbonSubItem4.Id = 10;
            this.opRibbonSubItem4.Name = "opRibbonSubItem4";
            // 
            // mainWizard
            // 
            this.mainWizard.Appearance.ExteriorPageTitle.Options.UseTextOptions = true;
            this.mainWizard.Appearance.ExteriorPageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.mainWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("mainWizard.Appearance.PageTitle.Font")));
            this.mainWizard.Appearance.PageTitle.Options.UseFont = true;
            this.mainWizard.Appearance.PageTitle.Options.UseTextOptions = true;
            this.mainWizard.Appearance.PageTitle.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mainWizard.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.mainWizard, "mainWizard");
            this.mainWizard.Controls.Add(this.page_ConfigServer);
            this.mainWizard.Controls.Add(this.page_ServerAutenticationMethod);
            this.mainWizard.Controls.Add(this.page_RestoreConfirmation);
            this.mainWizard.Controls.Add(this.page_firstFakePage);
            this.mainWizard.Controls.Add(this.page_RestoreFirmStartPage);
            this.mainWizard.Controls.Add(this.page_SourceFileName);
            this.mainWizard.Controls.Add(this.page_DatabaseName);
            this.mainWizard.Controls.Add(this.page_Summary);
            this.mainWizard.Controls.Add(this.page_backupFirmStartPage);
            this.mainWizard.Controls.Add(this.page_backupVerify);
            this.mainWizard.Controls.Add(this.page_backupSummary);
            this.mainWizard.Controls.Add(this.page_backupContent);
            this.mainWizard.Controls.Add(this.page_backupLocalOrIBard);
            this.mainWizard.Controls.Add(this.page_FirmDestinationFileName);
            this.mainWizard.Controls.Add(this.page_ConfigDestinationFileName);
            this.mainWizard.Controls.Add(this.page_ServerConfigAutenticationMethod);
            this.mainWizard.Controls.Add(this.page_NoErpBaseRestoreConfirmation);
            this.mainWizard.HelpVisible = true;
            this.uxHotKeyProvider.SetHotKey(this.mainWizard, System.Windows.Forms.Keys.F1);
            this.mainWizard.ImageOptions.Layout = System.Windows.Forms.ImageLayout.None;
            this.mainWizard.Name = "mainWizard";
            this.mainWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.page_firstFakePage,
            this.page_RestoreFirmStartPage,
            this.page_ConfigServer,
            this.page_SourceFileName,
            this.page_ServerAutenticationMethod,
            this.page_ServerConfigAutenticationMethod,
            this.page_RestoreConfirmation,
            this.page_NoErpBaseRestoreConfirmation,
            this.page_DatabaseName,
            this.page_Summary,
            this.page_backupFirmStartPage,
            this.page_backupVerify,
            this.page_backupContent,
            this.page_backupLocalOrIBard,
            this.page_FirmDestinationFileName,
            this.page_ConfigDestinationFileName,
            this.page_backupSummary});
            this.mainWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.OnCancelClick);
            this.mainWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.OnFinishClick);
            this.mainWizard.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.OnNextClick);
            this.mainWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.mainWizard_CustomizeCommandButtons);
            // 
            // page_ConfigServer
            // 
            this.page_ConfigServer.CausesValidation = true;
            this.page_ConfigServer.Controls.Add(this.group_Uprawnienia);
            this.page_ConfigServer.Controls.Add(this.label_uprawnieni);
            this.page_ConfigServer.Controls.Add(this.drop_configServerServerNames);
            this.page_ConfigServer.Controls.Add(this.label_serverSql);
            this.page_ConfigServer.Controls.Add(this.label_configServerErpName);
            resources.ApplyResources(this.page_ConfigServer, "page_ConfigServer");
            this.page_ConfigServer.Name = "page_ConfigServer";
            // 
            // group_Uprawnienia
            // 
            this.group_Uprawnienia.CollapsingEnabled = false;
            this.group_Uprawnienia.Controls.Add(this.label_userPass);
            this.group_Uprawnienia.Controls.Add(this.label_userName);
            this.group_Uprawnienia.Controls.Add(this.text_serverPassword);
            this.group_Uprawnienia.Controls.Add(this.text_serverUserName);
            this.group_Uprawnienia.Controls.Add(this.radioGroupe_autentication);
            resources.ApplyResources(this.group_Uprawnienia, "group_Uprawnienia");
            this.group_Uprawnienia.Name = "group_Uprawnienia";
            this.group_Uprawnienia.TopDownCollapse = false;
            // 
            // label_userPass
            // 
            resources.ApplyResources(this.label_userPass, "label_userPass");
            this.label_userPass.Name = "label_userPass";
            // 
            // label_userName
            // 
            resources.ApplyResources(this.label_userName, "label_userName");
            this.label_userName.Name = "label_userName";
            // 
            // text_serverPassword
            // 
            resources.ApplyResources(this.text_serverPassword, "text_serverPassword");
            this.text_serverPassword.MenuManager = this.uxRibbon;
            this.text_serverPassword.Name = "text_serverPassword";
            this.text_serverPassword.Properties.UseSystemPasswordChar = true;
            // 
            // text_serverUserName
            // 
            resources.ApplyResources(this.text_serverUserName, "text_serverUserName");
            this.text_serverUserName.MenuManager = this.uxRibbon;
            this.text_serverUserName.Name = "text_serverUserName";
            // 
            // radioGroupe_autentication
            // 
            resources.ApplyResources(this.radioGroupe_autentication, "group_pageConfigServer_autentication");
            this.radioGroupe_autentication.Name = "group_pageConfigServer_autentication";
            this.radioGroupe_autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupe_autentication.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupe_autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupe_autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_AutoryzacjaNT,
            this.radio_AutoryzacjaSQL});
            // 
            // radio_AutoryzacjaNT
            // 
            resources.ApplyResources(this.radio_AutoryzacjaNT, "radio_AutoryzacjaNT");
            this.radio_AutoryzacjaNT.Value = 1;
            // 
            // radio_AutoryzacjaSQL
            // 
            resources.ApplyResources(this.radio_AutoryzacjaSQL, "radio_AutoryzacjaSQL");
            this.radio_AutoryzacjaSQL.Value = 2;
            // 
            // label_uprawnieni
            // 
            resources.ApplyResources(this.label_uprawnieni, "label_uprawnieni");
            this.label_uprawnieni.Name = "label_uprawnieni";
            // 
            // drop_configServerServerNames
            // 
            this.drop_configServerServerNames.EnterMoveNextControl = true;
            resources.ApplyResources(this.drop_configServerServerNames, "drop_configServerServerNames");
            this.drop_configServerServerNames.MenuManager = this.uxRibbon;
            this.drop_configServerServerNames.Name = "drop_configServerServerNames";
            this.drop_configServerServerNames.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("drop_configServerServerNames.Properties.Buttons"))))});
            this.drop_configServerServerNames.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.drop_configServerServerNames.Properties.ValidateOnEnterKey = false;
            this.drop_configServerServerNames.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 10000;
            // 
            // label_serverSql
            // 
            resources.ApplyResources(this.label_serverSql, "label_serverSql");
            this.label_serverSql.Name = "label_serverSql";
            // 
            // label_configServerErpName
            // 
            resources.ApplyResources(this.label_configServerErpName, "label_configServerErpName");
            this.label_configServerErpName.Name = "label_configServerErpName";
            // 
            // page_ServerAutenticationMethod
            // 
            this.page_ServerAutenticationMethod.Controls.Add(this.group_userPermission);
            this.page_ServerAutenticationMethod.Controls.Add(this.label_rcInfo1);
            resources.ApplyResources(this.page_ServerAutenticationMethod, "page_ServerAutenticationMethod");
            this.page_ServerAutenticationMethod.Name = "page_ServerAutenticationMethod";
            // 
            // group_userPermission
            // 
            this.group_userPermission.Controls.Add(this.text_Server_Password);
            this.group_userPermission.Controls.Add(this.text_Server_UserName);
            this.group_userPermission.Controls.Add(this.label_rcPassword);
            this.group_userPermission.Controls.Add(this.label_rcUserName);
            this.group_userPermission.Controls.Add(this.radio_Server_Autentication);
            resources.ApplyResources(this.group_userPermission, "group_userPermission");
            this.group_userPermission.Name = "group_userPermission";
            // 
            // text_Server_Password
            // 
            resources.ApplyResources(this.text_Server_Password, "text_Server_Password");
            this.text_Server_Password.MenuManager = this.uxRibbon;
            this.text_Server_Password.Name = "text_Server_Password";
            this.text_Server_Password.Properties.UseSystemPasswordChar = true;
            // 
            // text_Server_UserName
            // 
            resources.ApplyResources(this.text_Server_UserName, "text_Server_UserName");
            this.text_Server_UserName.MenuManager = this.uxRibbon;
            this.text_Server_UserName.Name = "text_Server_UserName";
            // 
            // label_rcPassword
            // 
            resources.ApplyResources(this.label_rcPassword, "label_rcPassword");
            this.label_rcPassword.Name = "label_rcPassword";
            // 
            // label_rcUserName
            // 
            resources.ApplyResources(this.label_rcUserName, "label_rcUserName");
            this.label_rcUserName.Name = "label_rcUserName";
            // 
            // radio_Server_Autentication
            // 
            resources.ApplyResources(this.radio_Server_Autentication, "group_Server_Autentication");
            this.radio_Server_Autentication.Name = "group_Server_Autentication";
            this.radio_Server_Autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radio_Server_Autentication.Properties.Appearance.Options.UseBackColor = true;
            this.radio_Server_Autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radio_Server_Autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_DomainNT,
            this.radio_serverSQL});
            // 
            // radio_DomainNT
            // 
            resources.ApplyResources(this.radio_DomainNT, "radio_DomainNT");
            this.radio_DomainNT.Value = 1;
            // 
            // radio_serverSQL
            // 
            resources.ApplyResources(this.radio_serverSQL, "radio_serverSQL");
            this.radio_serverSQL.Value = 2;
            // 
            // label_rcInfo1
            // 
            resources.ApplyResources(this.label_rcInfo1, "label_rcInfo1");
            this.label_rcInfo1.Name = "label_rcInfo1";
            // 
            // page_RestoreConfirmation
            // 
            this.page_RestoreConfirmation.Controls.Add(this.pageConfig_check_YesRestoreBackup);
            this.page_RestoreConfirmation.Controls.Add(this.label_restoreDatabaseInfo);
            resources.ApplyResources(this.page_RestoreConfirmation, "page_RestoreConfirmation");
            this.page_RestoreConfirmation.Name = "page_RestoreConfirmation";
            // 
            // pageConfig_check_YesRestoreBackup
            // 
            resources.ApplyResources(this.pageConfig_check_YesRestoreBackup, "check_YesRestoreBackup");
            this.pageConfig_check_YesRestoreBackup.MenuManager = this.uxRibbon;
            this.pageConfig_check_YesRestoreBackup.Name = "check_YesRestoreBackup";
            this.pageConfig_check_YesRestoreBackup.Properties.Caption = resources.GetString("check_YesRestoreBackup.Properties.Caption");
            // 
            // label_restoreDatabaseInfo
            // 
            resources.ApplyResources(this.label_restoreDatabaseInfo, "label_restoreDatabaseInfo");
            this.label_restoreDatabaseInfo.Name = "label_restoreDatabaseInfo";
            // 
            // page_firstFakePage
            // 
            resources.ApplyResources(this.page_firstFakePage, "page_firstFakePage");
            this.page_firstFakePage.Name = "page_firstFakePage";
            // 
            // page_RestoreFirmStartPage
            // 
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo3);
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo2);
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo1);
            resources.ApplyResources(this.page_RestoreFirmStartPage, "page_RestoreFirmStartPage");
            this.page_RestoreFirmStartPage.Name = "page_RestoreFirmStartPage";
            // 
            // label_configInfo3
            // 
            resources.ApplyResources(this.label_configInfo3, "label_configInfo3");
            this.label_configInfo3.Name = "label_configInfo3";
            // 
            // label_configInfo2
            // 
            resources.ApplyResources(this.label_configInfo2, "label_configInfo2");
            this.label_configInfo2.Name = "label_configInfo2";
            // 
            // label_configInfo1
            // 
            resources.ApplyResources(this.label_configInfo1, "label_configInfo1");
            this.label_configInfo1.Name = "label_configInfo1";
            // 
            // page_SourceFileName
            // 
            this.page_SourceFileName.Controls.Add(this.sourceFilePicker);
            this.page_SourceFileName.Controls.Add(this.label_enterBackupFileName);
            this.page_SourceFileName.Controls.Add(this.opLabel3);
            this.page_SourceFileName.Controls.Add(this.label_backupFileInfo1);
            resources.ApplyResources(this.page_SourceFileName, "page_SourceFileName");
            this.page_SourceFileName.Name = "page_SourceFileName";
            // 
            // sourceFilePicker
            // 
            this.sourceFilePicker.Appearance.Options.UseBackColor = true;
            this.sourceFilePicker.ContainerControl = this;
            this.sourceFilePicker.ContextMode = 0;
            this.sourceFilePicker.DefaultPath = "";
            resources.ApplyResources(this.sourceFilePicker, "sourceFilePicker");
            this.sourceFilePicker.Name = "sourceFilePicker";
            this.sourceFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.sourceFilePicker.UseDataFromTerminalClient = false;
            this.sourceFilePicker.ValidatePathExists = PathValidation.TrueIgnoreSettings;
            this.sourceFilePicker.ValidateSelectedPath = true;
            // 
            // label_enterBackupFileName
            // 
            resources.ApplyResources(this.label_enterBackupFileName, "label_enterBackupFileName");
            this.label_enterBackupFileName.Name = "label_enterBackupFileName";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // label_backupFileInfo1
            // 
            resources.ApplyResources(this.label_backupFileInfo1, "label_backupFileInfo1");
            this.label_backupFileInfo1.Name = "label_backupFileInfo1";
            // 
            // page_DatabaseName
            // 
            this.page_DatabaseName.Controls.Add(this.text_databaseDescription);
            this.page_DatabaseName.Controls.Add(this.opLabel19);
            this.page_DatabaseName.Controls.Add(this.opLabel1);
            this.page_DatabaseName.Controls.Add(this.text_databaseName);
            this.page_DatabaseName.Controls.Add(this.label_databaseName);
            this.page_DatabaseName.Controls.Add(this.label_databaseInfo3);
            resources.ApplyResources(this.page_DatabaseName, "page_DatabaseName");
            this.page_DatabaseName.Name = "page_DatabaseName";
            // 
            // text_databaseDescription
            // 
            resources.ApplyResources(this.text_databaseDescription, "text_databaseDescription");
            this.text_databaseDescription.MenuManager = this.uxRibbon;
            this.text_databaseDescription.Name = "text_databaseDescription";
            this.text_databaseDescription.Properties.MaxLength = 100;
            // 
            // opLabel19
            // 
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // text_databaseName
            // 
            resources.ApplyResources(this.text_databaseName, "text_databaseName");
            this.text_databaseName.MenuManager = this.uxRibbon;
            this.text_databaseName.Name = "text_databaseName";
            this.text_databaseName.Properties.MaskSettings.Set("placeholder", '\0');
            this.text_databaseName.Properties.MaxLength = 100;
            // 
            // label_databaseName
            // 
            resources.ApplyResources(this.label_databaseName, "label_databaseName");
            this.label_databaseName.Name = "label_databaseName";
            // 
            // label_databaseInfo3
            // 
            resources.ApplyResources(this.label_databaseInfo3, "label_databaseInfo3");
            this.label_databaseInfo3.Name = "label_databaseInfo3";
            // 
            // page_Summary
            // 
            this.page_Summary.Controls.Add(this.page_Summary_check_deleteOtherSessions);
            this.page_Summary.Controls.Add(this.group_configSqlServerInfo);
            this.page_Summary.Controls.Add(this.label_testInfo1);
            resources.ApplyResources(this.page_Summary, "page_Summary");
            this.page_Summary.Name = "page_Summary";
            // 
            // page_Summary_check_deleteOtherSessions
            // 
            resources.ApplyResources(this.page_Summary_check_deleteOtherSessions, "check_disableAnotherOperator");
            this.page_Summary_check_deleteOtherSessions.MenuManager = this.uxRibbon;
            this.page_Summary_check_deleteOtherSessions.Name = "check_disableAnotherOperator";
            this.page_Summary_check_deleteOtherSessions.Properties.AutoWidth = true;
            this.page_Summary_check_deleteOtherSessions.Properties.Caption = resources.GetString("check_disableAnotherOperator.Properties.Caption");
            // 
            // group_configSqlServerInfo
            // 
            this.group_configSqlServerInfo.CollapsingEnabled = false;
            this.group_configSqlServerInfo.Controls.Add(this.opLabel18);
            this.group_configSqlServerInfo.Controls.Add(this.page_Summary_label_configBackapFileName_Value);
            this.group_configSqlServerInfo.Controls.Add(this.page_Summary_label_configDatabaseName_Value);
            this.group_configSqlServerInfo.Controls.Add(this.page_Summary_label_configServerSql_value);
            this.group_configSqlServerInfo.Controls.Add(this.label_configBackapFileName);
            this.group_configSqlServerInfo.Controls.Add(this.label_configDaatabaseName);
            this.group_configSqlServerInfo.Controls.Add(this.label_configServerSql);
            this.group_configSqlServerInfo.Controls.Add(this.page_Summary_label_Summary_Info);
            resources.ApplyResources(this.group_configSqlServerInfo, "group_configSqlServerInfo");
            this.group_configSqlServerInfo.Name = "group_configSqlServerInfo";
            // 
            // opLabel18
            // 
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // page_Summary_label_configBackapFileName_Value
            // 
            this.page_Summary_label_configBackapFileName_Value.AutoEllipsis = true;
            resources.ApplyResources(this.page_Summary_label_configBackapFileName_Value, "label_configBackapFileName_Value");
            this.page_Summary_label_configBackapFileName_Value.Name = "label_configBackapFileName_Value";
            // 
            // page_Summary_label_configDatabaseName_Value
            // 
            this.page_Summary_label_configDatabaseName_Value.AutoEllipsis = true;
            resources.ApplyResources(this.page_Summary_label_configDatabaseName_Value, "label_configDatabaseName_Value");
            this.page_Summary_label_configDatabaseName_Value.Name = "label_configDatabaseName_Value";
            // 
            // page_Summary_label_configServerSql_value
            // 
            this.page_Summary_label_configServerSql_value.AutoEllipsis = true;
            resources.ApplyResources(this.page_Summary_label_configServerSql_value, "label_configServerSql_value");
            this.page_Summary_label_configServerSql_value.Name = "label_configServerSql_value";
            // 
            // label_configBackapFileName
            // 
            resources.ApplyResources(this.label_configBackapFileName, "label_configBackapFileName");
            this.label_configBackapFileName.Name = "label_configBackapFileName";
            // 
            // label_configDaatabaseName
            // 
            resources.ApplyResources(this.label_configDaatabaseName, "label_configDaatabaseName");
            this.label_configDaatabaseName.Name = "label_configDaatabaseName";
            // 
            // label_configServerSql
            // 
            resources.ApplyResources(this.label_configServerSql, "label_configServerSql");
            this.label_configServerSql.Name = "label_configServerSql";
            // 
            // page_Summary_label_Summary_Info
            // 
            this.page_Summary_label_Summary_Info.AutoEllipsis = true;
            resources.ApplyResources(this.page_Summary_label_Summary_Info, "label_configInfo_Value");
            this.page_Summary_label_Summary_Info.Name = "label_configInfo_Value";
            // 
            // label_testInfo1
            // 
            resources.ApplyResources(this.label_testInfo1, "label_testInfo1");
            this.label_testInfo1.Name = "label_testInfo1";
            // 
            // page_backupFirmStartPage
            // 
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo3);
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo2);
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo1);
            resources.ApplyResources(this.page_backupFirmStartPage, "page_backupFirmStartPage");
            this.page_backupFirmStartPage.Name = "page_backupFirmStartPage";
            // 
            // label_backupInfo3
            // 
            resources.ApplyResources(this.label_backupInfo3, "label_backupInfo3");
            this.label_backupInfo3.Name = "label_backupInfo3";
            // 
            // label_backupInfo2
            // 
            resources.ApplyResources(this.label_backupInfo2, "label_backupInfo2");
            this.label_backupInfo2.Name = "label_backupInfo2";
            // 
            // label_backupInfo1
            // 
            resources.ApplyResources(this.label_backupInfo1, "label_backupInfo1");
            this.label_backupInfo1.Name = "label_backupInfo1";
            // 
            // page_backupVerify
            // 
            this.page_backupVerify.Controls.Add(this.opTextArea1);
            this.page_backupVerify.Controls.Add(this.opLabel10);
            this.page_backupVerify.Controls.Add(this.checkBackUpVerify);
            this.page_backupVerify.Controls.Add(this.opLabel9);
            resources.ApplyResources(this.page_backupVerify, "page_backupVerify");
            this.page_backupVerify.Name = "page_backupVerify";
            // 
            // opTextArea1
            // 
            resources.ApplyResources(this.opTextArea1, "opTextArea1");
            this.opTextArea1.MenuManager = this.uxRibbon;
            this.opTextArea1.Name = "opTextArea1";
            // 
            // opLabel10
            // 
            this.opLabel10.AllowHtmlString = true;
            this.opLabel10.Appearance.Options.UseTextOptions = true;
            this.opLabel10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            // 
            // checkBackUpVerify
            // 
            resources.ApplyResources(this.checkBackUpVerify, "checkBackUpVerify");
            this.checkBackUpVerify.MenuManager = this.uxRibbon;
            this.checkBackUpVerify.Name = "checkBackUpVerify";
            this.checkBackUpVerify.Properties.Caption = resources.GetString("checkBackUpVerify.Properties.Caption");
            // 
            // opLabel9
            // 
            this.opLabel9.AllowHtmlString = true;
            this.opLabel9.Appearance.Options.UseTextOptions = true;
            this.opLabel9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel9, "opLabel9");
            this.opLabel9.Name = "opLabel9";
            // 
            // page_backupSummary
            // 
            this.page_backupSummary.Controls.Add(this.group_BackupSummary);
            this.page_backupSummary.Controls.Add(this.label_BackupTestPage_03);
            this.page_backupSummary.Controls.Add(this.label_BackupTestPage_02);
            resources.ApplyResources(this.page_backupSummary, "page_backupSummary");
            this.page_backupSummary.Name = "page_backupSummary";
            // 
            // group_BackupSummary
            // 
            this.group_BackupSummary.CollapsingEnabled = false;
            this.group_BackupSummary.Controls.Add(this.page_backupSummary_label_BackupSummary_Configuration_FileName);
            this.group_BackupSummary.Controls.Add(this.page_backupSummary_label_BackupSummary_Configuration);
            this.group_BackupSummary.Controls.Add(this.page_backupSummary_label_BackupSummary_FileName);
            this.group_BackupSummary.Controls.Add(this.page_backupSummary_label_BackupSummary_Database);
            this.group_BackupSummary.Controls.Add(this.page_backupSummary_label_BackupSummary_Info);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_07);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_06);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_05);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_04);
            resources.ApplyResources(this.group_BackupSummary, "group_BackupSummary");
            this.group_BackupSummary.Name = "group_BackupSummary";
            // 
            // page_backupSummary_label_BackupSummary_Configuration_FileName
            // 
            this.page_backupSummary_label_BackupSummary_Configuration_FileName.AutoEllipsis = true;
            resources.ApplyResources(this.page_backupSummary_label_BackupSummary_Configuration_FileName, "label_BackupSummary_Configuration_FileName");
            this.page_backupSummary_label_BackupSummary_Configuration_FileName.Name = "label_BackupSummary_Configuration_FileName";
            // 
            // page_backupSummary_label_BackupSummary_Configuration
            // 
            this.page_backupSummary_label_BackupSummary_Configuration.AutoEllipsis = true;
            resources.ApplyResources(this.page_backupSummary_label_BackupSummary_Configuration, "label_BackupSummary_Configuration");
            this.page_backupSummary_label_BackupSummary_Configuration.Name = "label_BackupSummary_Configuration";
            // 
            // page_backupSummary_label_BackupSummary_FileName
            // 
            this.page_backupSummary_label_BackupSummary_FileName.AutoEllipsis = true;
            resources.ApplyResources(this.page_backupSummary_label_BackupSummary_FileName, "label_BackupSummary_FileName");
            this.page_backupSummary_label_BackupSummary_FileName.Name = "label_BackupSummary_FileName";
            // 
            // page_backupSummary_label_BackupSummary_Database
            // 
            this.page_backupSummary_label_BackupSummary_Database.AutoEllipsis = true;
            resources.ApplyResources(this.page_backupSummary_label_BackupSummary_Database, "label_BackupSummary_Database");
            this.page_backupSummary_label_BackupSummary_Database.Name = "label_BackupSummary_Database";
            // 
            // page_backupSummary_label_BackupSummary_Info
            // 
            this.page_backupSummary_label_BackupSummary_Info.AutoEllipsis = true;
            resources.ApplyResources(this.page_backupSummary_label_BackupSummary_Info, "label_BackupSummary_Info");
            this.page_backupSummary_label_BackupSummary_Info.Name = "label_BackupSummary_Info";
            // 
            // label_BackupTestPage_07
            // 
            resources.ApplyResources(this.label_BackupTestPage_07, "label_BackupTestPage_07");
            this.label_BackupTestPage_07.Name = "label_BackupTestPage_07";
            // 
            // label_BackupTestPage_06
            // 
            resources.ApplyResources(this.label_BackupTestPage_06, "label_BackupTestPage_06");
            this.label_BackupTestPage_06.Name = "label_BackupTestPage_06";
            // 
            // label_BackupTestPage_05
            // 
            resources.ApplyResources(this.label_BackupTestPage_05, "label_BackupTestPage_05");
            this.label_BackupTestPage_05.Name = "label_BackupTestPage_05";
            // 
            // label_BackupTestPage_04
            // 
            resources.ApplyResources(this.label_BackupTestPage_04, "label_BackupTestPage_04");
            this.label_BackupTestPage_04.Name = "label_BackupTestPage_04";
            // 
            // label_BackupTestPage_03
            // 
            this.label_BackupTestPage_03.AllowHtmlString = true;
            this.label_BackupTestPage_03.Appearance.Options.UseTextOptions = true;
            this.label_BackupTestPage_03.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_BackupTestPage_03, "label_BackupTestPage_03");
            this.label_BackupTestPage_03.Name = "label_BackupTestPage_03";
            // 
            // label_BackupTestPage_02
            // 
            this.label_BackupTestPage_02.AllowHtmlString = true;
            this.label_BackupTestPage_02.Appearance.Options.UseTextOptions = true;
            this.label_BackupTestPage_02.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_BackupTestPage_02, "label_BackupTestPage_02");
            this.label_BackupTestPage_02.Name = "label_BackupTestPage_02";
            // 
            // page_backupContent
            // 
            this.page_backupContent.Controls.Add(this.radioGroupe_backupMode);
            this.page_backupContent.Controls.Add(this.opLabel4);
            resources.ApplyResources(this.page_backupContent, "page_backupContent");
            this.page_backupContent.Name = "page_backupContent";
            // 
            // radioGroupe_backupMode
            // 
            resources.ApplyResources(this.radioGroupe_backupMode, "radioBackupMode");
            this.radioGroupe_backupMode.Name = "radioBackupMode";
            this.radioGroupe_backupMode.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupe_backupMode.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupe_backupMode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupe_backupMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.backupModeMainAndConfig,
            this.backupModeOnlyMain,
            this.backupModeOnlyConfig});
            // 
            // backupModeMainAndConfig
            // 
            resources.ApplyResources(this.backupModeMainAndConfig, "backupModeMainAndConfig");
            this.backupModeMainAndConfig.Value = 0;
            // 
            // backupModeOnlyMain
            // 
            resources.ApplyResources(this.backupModeOnlyMain, "backupModeOnlyMain");
            this.backupModeOnlyMain.Value = 1;
            // 
            // backupModeOnlyConfig
            // 
            resources.ApplyResources(this.backupModeOnlyConfig, "backupModeOnlyConfig");
            this.backupModeOnlyConfig.Value = 2;
            // 
            // opLabel4
            // 
            this.opLabel4.AllowHtmlString = true;
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // page_backupLocalOrIBard
            // 
            this.page_backupLocalOrIBard.Controls.Add(this.opRadioGroup1);
            this.page_backupLocalOrIBard.Controls.Add(this.opLabel8);
            this.page_backupLocalOrIBard.Controls.Add(this.opLabel7);
            resources.ApplyResources(this.page_backupLocalOrIBard, "page_backupLocalOrIBard");
            this.page_backupLocalOrIBard.Name = "page_backupLocalOrIBard";
            // 
            // opRadioGroup1
            // 
            resources.ApplyResources(this.opRadioGroup1, "opRadioGroup1");
            this.opRadioGroup1.Name = "opRadioGroup1";
            this.opRadioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.opRadioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.opRadioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.opRadioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem1,
            this.opRadioGroupItem2});
            // 
            // opRadioGroupItem1
            // 
            resources.ApplyResources(this.opRadioGroupItem1, "opRadioGroupItem1");
            // 
            // opRadioGroupItem2
            // 
            resources.ApplyResources(this.opRadioGroupItem2, "opRadioGroupItem2");
            // 
            // opLabel8
            // 
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // opLabel7
            // 
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // page_FirmDestinationFileName
            // 
            this.page_FirmDestinationFileName.Controls.Add(this.ibardLink1);
            this.page_FirmDestinationFileName.Controls.Add(this.ibardImage1);
            this.page_FirmDestinationFileName.Controls.Add(this.page_firmDestinationFilePicker);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel2);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel5);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel11);
            resources.ApplyResources(this.page_FirmDestinationFileName, "page_FirmDestinationFileName");
            this.page_FirmDestinationFileName.Name = "page_FirmDestinationFileName";
            // 
            // ibardLink1
            // 
            resources.ApplyResources(this.ibardLink1, "ibardLink1");
            this.ibardLink1.Name = "ibardLink1";
            this.ibardLink1.TabStop = true;
            // 
            // ibardImage1
            // 
            resources.ApplyResources(this.ibardImage1, "ibardImage1");
            this.ibardImage1.Name = "ibardImage1";
            this.ibardImage1.TabStop = false;
            // 
            // page_firmDestinationFilePicker
            // 
            this.page_firmDestinationFilePicker.Appearance.Options.UseBackColor = true;
            this.page_firmDestinationFilePicker.CheckFileExists = DevExpress.Utils.DefaultBoolean.False;
            this.page_firmDestinationFilePicker.ContainerControl = this;
            this.page_firmDestinationFilePicker.ContextMode = 0;
            this.page_firmDestinationFilePicker.DefaultPath = "";
            resources.ApplyResources(this.page_firmDestinationFilePicker, "firmDestinationFilePicker");
            this.page_firmDestinationFilePicker.Name = "firmDestinationFilePicker";
            this.page_firmDestinationFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.page_firmDestinationFilePicker.UseDataFromTerminalClient = false;
            this.page_firmDestinationFilePicker.ValidatePathExists = PathValidation.TrueIgnoreSettings;
            this.page_firmDestinationFilePicker.ValidateSelectedPath = true;
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // opLabel11
            // 
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            // 
            // page_ConfigDestinationFileName
            // 
            this.page_ConfigDestinationFileName.Controls.Add(this.ibardLink2);
            this.page_ConfigDestinationFileName.Controls.Add(this.ibardImage2);
            this.page_ConfigDestinationFileName.Controls.Add(this.page_configDestinationFilePicker);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel12);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel13);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel14);
            resources.ApplyResources(this.page_ConfigDestinationFileName, "page_ConfigDestinationFileName");
            this.page_ConfigDestinationFileName.Name = "page_ConfigDestinationFileName";
            // 
            // ibardLink2
            // 
            resources.ApplyResources(this.ibardLink2, "ibardLink2");
            this.ibardLink2.Name = "ibardLink2";
            this.ibardLink2.TabStop = true;
            // 
            // ibardImage2
            // 
            resources.ApplyResources(this.ibardImage2, "ibardImage2");
            this.ibardImage2.Name = "ibardImage2";
            this.ibardImage2.TabStop = false;
            // 
            // page_configDestinationFilePicker
            // 
            this.page_configDestinationFilePicker.Appearance.Options.UseBackColor = true;
            this.page_configDestinationFilePicker.CheckFileExists = DevExpress.Utils.DefaultBoolean.False;
            this.page_configDestinationFilePicker.ContainerControl = this;
            this.page_configDestinationFilePicker.ContextMode = 0;
            this.page_configDestinationFilePicker.DefaultPath = "";
            resources.ApplyResources(this.page_configDestinationFilePicker, "configDestinationFilePicker");
            this.page_configDestinationFilePicker.Name = "configDestinationFilePicker";
            this.page_configDestinationFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.page_configDestinationFilePicker.UseDataFromTerminalClient = false;
            this.page_configDestinationFilePicker.ValidatePathExists = PathValidation.TrueIgnoreSettings;
            this.page_configDestinationFilePicker.ValidateSelectedPath = true;
            // 
            // opLabel12
            // 
            resources.ApplyResources(this.opLabel12, "opLabel12");
            this.opLabel12.Name = "opLabel12";
            // 
            // opLabel13
            // 
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            // 
            // opLabel14
            // 
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // page_ServerConfigAutenticationMethod
            // 
            this.page_ServerConfigAutenticationMethod.Controls.Add(this.group_userConfigPermission);
            this.page_ServerConfigAutenticationMethod.Controls.Add(this.opLabel17);
            resources.ApplyResources(this.page_ServerConfigAutenticationMethod, "page_ServerConfigAutenticationMethod");
            this.page_ServerConfigAutenticationMethod.Name = "page_ServerConfigAutenticationMethod";
            // 
            // group_userConfigPermission
            // 
            this.group_userConfigPermission.Controls.Add(this.text_ServerConfig_Password);
            this.group_userConfigPermission.Controls.Add(this.text_ServerConfig_UserName);
            this.group_userConfigPermission.Controls.Add(this.opLabel15);
            this.group_userConfigPermission.Controls.Add(this.opLabel16);
            this.group_userConfigPermission.Controls.Add(this.radio_ServerConfig_Autentication);
            resources.ApplyResources(this.group_userConfigPermission, "group_userConfigPermission");
            this.group_userConfigPermission.Name = "group_userConfigPermission";
            // 
            // text_ServerConfig_Password
            // 
            resources.ApplyResources(this.text_ServerConfig_Password, "text_ServerConfig_Password");
            this.text_ServerConfig_Password.MenuManager = this.uxRibbon;
            this.text_ServerConfig_Password.Name = "text_ServerConfig_Password";
            this.text_ServerConfig_Password.Properties.UseSystemPasswordChar = true;
            // 
            // text_ServerConfig_UserName
            // 
            resources.ApplyResources(this.text_ServerConfig_UserName, "text_ServerConfig_UserName");
            this.text_ServerConfig_UserName.MenuManager = this.uxRibbon;
            this.text_ServerConfig_UserName.Name = "text_ServerConfig_UserName";
            // 
            // opLabel15
            // 
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // opLabel16
            // 
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // radio_ServerConfig_Autentication
            // 
            resources.ApplyResources(this.radio_ServerConfig_Autentication, "group_ServerConfig_Autentication");
            this.radio_ServerConfig_Autentication.Name = "group_ServerConfig_Autentication";
            this.radio_ServerConfig_Autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radio_ServerConfig_Autentication.Properties.Appearance.Options.UseBackColor = true;
            this.radio_ServerConfig_Autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radio_ServerConfig_Autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem3,
            this.opRadioGroupItem4});
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            this.opRadioGroupItem3.Value = 1;
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            this.opRadioGroupItem4.Value = 2;
            // 
            // opLabel17
            // 
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // page_NoErpBaseRestoreConfirmation
            // 
            this.page_NoErpBaseRestoreConfirmation.Controls.Add(this.label_NoErpBaseInfo);
            this.page_NoErpBaseRestoreConfirmation.Controls.Add(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup);
            resources.ApplyResources(this.page_NoErpBaseRestoreConfirmation, "page_NoErpBaseRestoreConfirmation");
            this.page_NoErpBaseRestoreConfirmation.Name = "page_NoErpBaseRestoreConfirmation";
            // 
            // label_NoErpBaseInfo
            // 
            this.label_NoErpBaseInfo.Appearance.Options.UseTextOptions = true;
            this.label_NoErpBaseInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_NoErpBaseInfo, "label_NoErpBaseInfo");
            this.label_NoErpBaseInfo.Name = "label_NoErpBaseInfo";
            // 
            // page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup
            // 
            resources.ApplyResources(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup, "check_NoErpBaseYesRestoreBackup");
            this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.MenuManager = this.uxRibbon;
            this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.Name = "check_NoErpBaseYesRestoreBackup";
            this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.Properties.Caption = resources.GetString("check_NoErpBaseYesRestoreBackup.Properties.Caption");
            // 
            // opBindingSource1
            // 
            this.opBindingSource1.ContainerControl = this;
            // 
            // AllBaseSheet
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AllBaseSheet";
            this.Leave += new System.EventHandler(this.AllBaseSheet_Leave);
            this.Controls.SetChildIndex(this.mainWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).EndInit();
            this.mainWizard.ResumeLayout(false);
            this.page_ConfigServer.ResumeLayout(false);
            this.page_ConfigServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).EndInit();
            this.group_Uprawnienia.ResumeLayout(false);
            this.group_Uprawnienia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupe_autentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).EndInit();
            this.page_ServerAutenticationMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).EndInit();
            this.group_userPermission.ResumeLayout(false);
            this.group_userPermission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_UserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_Server_Autentication.Properties)).EndInit();
            this.page_RestoreConfirmation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageConfig_check_YesRestoreBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageConfig_check_YesRestoreBackup)).EndInit();
            this.page_RestoreFirmStartPage.ResumeLayout(false);
            this.page_SourceFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sourceFilePicker)).EndInit();
            this.page_DatabaseName.ResumeLayout(false);
            this.page_DatabaseName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseName.Properties)).EndInit();
            this.page_Summary.ResumeLayout(false);
            this.page_Summary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page_Summary_check_deleteOtherSessions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_Summary_check_deleteOtherSessions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).EndInit();
            this.group_configSqlServerInfo.ResumeLayout(false);
            this.group_configSqlServerInfo.PerformLayout();
            this.page_backupFirmStartPage.ResumeLayout(false);
            this.page_backupVerify.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opTextArea1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify)).EndInit();
            this.page_backupSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_BackupSummary)).EndInit();
            this.group_BackupSummary.ResumeLayout(false);
            this.group_BackupSummary.PerformLayout();
            this.page_backupContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupe_backupMode.Properties)).EndInit();
            this.page_backupLocalOrIBard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).EndInit();
            this.page_FirmDestinationFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_firmDestinationFilePicker)).EndInit();
            this.page_ConfigDestinationFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_configDestinationFilePicker)).EndInit();
            this.page_ServerConfigAutenticationMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_userConfigPermission)).EndInit();
            this.group_userConfigPermission.ResumeLayout(false);
            this.group_userConfigPermission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_UserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_ServerConfig_Autentication.Properties)).EndInit();
            this.page_NoErpBaseRestoreConfirmation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.page_NoErpBaseRestoreConfirmation_check_YesRestoreBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opBindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
