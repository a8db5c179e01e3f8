/*
 * A backup wizard form for a firm database and/or the configuration database. Each public entry
 * point fills the presenter's Name, Nip, HaspKeyNumber and Firma, sets the window title, and calls
 * Open(MainView). Once Open returns, it calls DoAction, which runs Presenter.Create only if the
 * Finish handler set Finished. While the wizard is open, GetPageIndex replaces plain forward
 * paging with page-name routing. The route depends on WizardBackupConfig and presenter.BackupMode.
 * Where an entry point stops the mail sender/receiver thread first, it restarts that thread after
 * the backup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.Presenters;
using System.Linq.Expressions;
using CDNBase;
using DevExpress.XtraWizard;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.View.WinForms.Controls;
using ERP;

using Optima.Common.View.WinForms.Forms;
using DevExpress.XtraEditors.Repository;
using IFenleTro;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Windows;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Kreator tworzenia kopii bezpieczństwa
    /// </summary>
    [View(ViewId.BackupFirmSheet)]
    [Procedure(ProcedureId.DatabaseBackup)]
    public class BackupSheet : AllBaseSheet, IBackupSheet
    {
        /// <summary>
        /// Konstruktor używany przez IOC
        /// </summary>
        public BackupSheet()
            : base()
        {
            InitializeComponent();
            WizardBackupConfig = false;
        }

        /// <summary>
        /// Only this constructor assigns the presenter. Both constructors start in combined
        /// firm-and-config mode, with WizardBackupConfig false.
        /// </summary>
        public BackupSheet(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            WizardBackupConfig = false;

            Presenter = new BackupSheetPresenter(this);
        }

        #region Properties

        /// <summary>
        /// Presenter
        /// </summary>
        protected new BackupSheetPresenter Presenter
        {
            // The getter casts the base presenter field, so a presenter of any other type throws
            // InvalidCastException here.
            get { return (BackupSheetPresenter)presenter; }
            set { presenter = value; }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// If the CIV flag is set, the conversion runs under a wait window and no backup is made.
        /// Otherwise, after a permission check and a user prompt, the firm is backed up through
        /// BackupFirm. MainView must be stored before that call, because BackupFirm opens the
        /// wizard on it.
        /// </summary>
        public void ConvertDatabase(object _mainView, IFirm firm, string _title, string _mailReceivingCloseTitle)
        {
            this.Text = string.Format(Priteno.Common.View.WinForms.Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, firm.Name);

            _title = Priteno.Common.View.WinForms.Properties.Wizardy.Aktualizowanie_bazy_danych_do_najnowszej_wersji;
            _mailReceivingCloseTitle = Priteno.Common.View.WinForms.Properties.Wizardy.Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail;

            MainView = _mainView;

            if(Presenter.Context.OptimaAccess.CIV)
            {
                // The cast throws InvalidCastException if the firm object does not implement
                // IDatabase.
                Presenter.Context.LogManager.StartOpenWait(_title, () => Presenter.Context.OptimaAccess.DoConvertCiv((IDatabase)firm), LogAdviseThreading.OptimaClient);
            }
            else
            {

                AuthorizationManager.CheckPermission(ProcedureId.DatabaseConvert, true);

                if (Presenter.Context.MessageShower.ShowMessage(OptimaMessageId.BackupOldDatabaseVersion, firm.Name) == ViewResult.OK)
                {
                    // On the OK path, the firm connection is dropped and the mail thread is paused
                    // around the backup. The thread restarts after BackupFirm returns. The
                    // null-conditional calls skip both steps when StartStopMailThread is null.
                    firm.DestroyConnection();

                    StartStopMailThread?.Stop_MailSenderReciverThread(_mailReceivingCloseTitle);

                    // NIP and HASP number stay empty strings unless every link of the login chain
                    // and the matching access object are present.
                    string nip = "";
                    string HASPKeyNumberEx = "";

                    if (Presenter.Context.LoginData != null && Presenter.Context.LoginData.Login != null && Presenter.Context.LoginData.Login.Firm != null)
                    {
                        if (Presenter.Context.OptimaAccess != null && Presenter.Context.OptimaAccess.Application != null)
                            HASPKeyNumberEx = ((IApplication)Presenter.Context.OptimaAccess.Application).HASPKeyNumberEx;

                        if (Presenter.Context.ConfigAccess != null)
                            nip = Presenter.Context.ConfigAccess.GetValue("NIP");
                    }

                    // The firm is passed as a WHERE clause fragment, not a bare name. It compares
                    // Baz_Nazwa with the name converted by FieldValueConverter. BackupFirm then
                    // uses that fragment both as Presenter.Name and as the Application indexer
                    // key.
                    BackupFirm($"WHERE Baz_Nazwa = {Presenter.Context.Data.FieldValueConverter.ConvertValue(firm.Name, false)}", nip, HASPKeyNumberEx, (int)ConvertFirmContent.Converted);

                    StartStopMailThread?.Start_MailSenderReciverThread();
                }
            }
        }

        /// <summary>
        /// Hides the config-only option and loads the firm through Presenter.Application before
        /// opening the wizard on the previously stored MainView.
        /// </summary>
        public void BackupFirm(string _name, string _nip, string _HASPKeyNumberEx, int _convertFirm)
        {
            BackupModeOnlyConfig.Visible = false;

            Presenter.Name = _name;
            Presenter.Nip = _nip;
            Presenter.HaspKeyNumber = _HASPKeyNumberEx;
            // Firma must be resolved before the title line, which reads Presenter.Firma.Name. A
            // null lookup result would throw NullReferenceException there.
            Presenter.Firma = Presenter.Application[_name];

            this.Text = string.Format(Priteno.Common.View.WinForms.Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, Presenter.Firma.Name);

            Open(MainView);

            if (Finished == true)
                DoAction();
        }

        /// <summary>
        /// An empty Name marks a run without a firm. Presenter.Firma is not touched here, so it
        /// keeps any earlier value.
        /// </summary>
        public void BackupConfig(string _nip, string _HASPKeyNumberEx, int _convertFirm)
        {
            Presenter.Name = "";
            Presenter.Nip = _nip;
            Presenter.HaspKeyNumber = _HASPKeyNumberEx;

            this.Text = Priteno.Common.View.WinForms.Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa_config;

            Open(MainView);

            if (Finished == true)
                DoAction();
        }

        /// <summary>
        /// Sets WizardBackupConfig, so forward paging uses simple clamping. Unlike ConvertDatabase,
        /// this reads the HASP number and NIP without checking login data.
        /// </summary>
        public void BackupConfig(object _mainView)
        {
            WizardBackupConfig = true;

            MainView = _mainView;

            StartStopMailThread?.Stop_MailSenderReciverThread(Priteno.Common.View.WinForms.Properties.Wizardy.Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail);

            string nip = "";
            string HASPKeyNumberEx = "";

            if (Presenter.Context.OptimaAccess != null && Presenter.Context.OptimaAccess.Application != null)
                HASPKeyNumberEx = ((IApplication)Presenter.Context.OptimaAccess.Application).HASPKeyNumberEx;

            if (Presenter.Context.ConfigAccess != null)
                nip = Presenter.Context.ConfigAccess.GetValue("NIP");

            BackupConfig(nip, HASPKeyNumberEx, (int)ConvertFirmContent.Converted);

            StartStopMailThread?.Start_MailSenderReciverThread();
        }

        /// <summary>
        /// Shows the config-only option. Nip and HaspKeyNumber are not assigned here, so the
        /// presenter keeps whatever values it already had. The title uses the passed name rather
        /// than Firma.Name.
        /// </summary>
        public void BackupFirm(object _mainView, string _name)
        {
            this.Text = string.Format(Priteno.Common.View.WinForms.Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, _name);

            MainView = _mainView;

            Presenter.Name = _name;

            BackupModeOnlyConfig.Visible = true;

            Presenter.Firma = Presenter.Application[_name];

            Open(MainView);

            if (Finished == true)
                DoAction();
        }

        #endregion


        #region Initialize 
        /// <summary>
        /// Metoda inicjuj±ca widok
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Within this class, this handler is the only place that sets Finished. Without the
            // subscription, DoAction never calls Presenter.Create.
            mainWizard.FinishClick += new CancelEventHandler(mainWizard_FinishClick);
        }
        #endregion

        #region OnLoad
        /// <summary>
        /// Both server values are captured before base.OnLoad and written back after it. Values
        /// assigned before the form loads therefore survive whatever the base load does to them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            var tmpFirmBaseServer = presenter.FirmBaseServer;
            var tmpConfigBaseServer = presenter.ConfigBaseServer;

            base.OnLoad(e);

            presenter.FirmBaseServer = tmpFirmBaseServer;
            presenter.ConfigBaseServer = tmpConfigBaseServer;

        }
        #endregion OnLoad

        #region InitializeComponent
        /// <summary>
        /// Metoda automatycznie wygenerowana
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(BackupSheet));
        }
        #endregion

        #region IApplicationActionAvaliable Members

        /// <summary>
        /// Właściwość reprezentuje obsługiwaną Aplikację
        /// </summary>
        public IApplication Application
        {
            get { return presenter.Application; }
            set { presenter.Application = value; }
        }

        #endregion Members
        #region AddPage
        /// <summary>
        /// Metoda dodaje stronę
        /// </summary>
        /// <param name="page">Enumerator zawierający węzeł do którego ma zostać dodana strona</param>
        public override void AddPage(WizardPagesEnum page)
        {
            base.AddPage(page);
        }
        #endregion
        #region OnBeforeShowPage
        public override void OnBeforeShowPage()
        {
            base.OnBeforeShowPage();
        }
        #endregion
        #region OnNextPage
        protected override void OnNextPage(int page)
        {
            base.OnNextPage(page);
        }
        #endregion
        #region AllowNext

        /// <summary>
        /// Returns the base result unchanged: false when the base refuses, otherwise true.
        /// </summary>
        protected override async Task<bool> AllowNext()
        {
            var result = await base.AllowNext();
            if (!result)
                return false;

            return true;
        }
        #endregion
        #region AllowFinish
        protected override bool AllowFinish()
        {
            var result = base.AllowFinish();
            if (!result)
                return false;

            return true;
        }
        #endregion
        #region mainWizard_FinishClick
        /// <summary>
        /// Metoda realizuje zakończenie pracy kreatora
        /// </summary>
        /// <param name="sender">Obiekt, ktory wywolal zdarzenie</param>
        /// <param name="e">Parametry zdarzenia</param>
        void mainWizard_FinishClick(object sender, CancelEventArgs e)
        {
            // The current page's data is pushed to the presenter before closing. Finished is set
            // before Close, so code checking Finished after Open sees true.
            UpdatePageData(this.PageIndex);
            Finished = true;
            this.Close();
        }
        #endregion
        #region GetPageIndex
        /// <summary>
        /// value is the requested page index. Forward moves go through the mode-specific routing,
        /// and backward moves go through GetPageIndex_Backward.
        /// </summary>
        protected override int GetPageIndex(int value)
        {
            int actualPage = this.pageIndex;

            if (IsForwardMove(pageIndex, value))
                actualPage = GetPageIndex_Forward(value);
            else
                actualPage = GetPageIndex_Backward(value);

            return actualPage;
        }

        private int GetPageIndex_Forward(int value)
        {
            int actualPage = this.pageIndex;

            if (WizardBackupConfig)
            {
                actualPage = GetPageIndex_OnlyConfig(value);
            }
            else
            {
                actualPage = GetPageIndex_BackupAndConfig(value);
            }

            return actualPage;
        }


        /// <summary>
        /// Clamps into the active page range. With 5 active pages, 7 becomes 4 and -1 becomes 0.
        /// </summary>
        private int GetPageIndex_OnlyConfig(int value)
        {
            int actualPage = value;
            if (actualPage < 0)
                actualPage = 0;
            else if (actualPage >= this.activePages.Count)
                actualPage = this.activePages.Count - 1;

            return actualPage;
        }

        private int GetPageIndex_BackupAndConfig(int value)
        {
            int actualPage = this.pageIndex;

            // ServerFirm and LocalFirm use fixed name-based routes. Any other mode only clamps the
            // requested index.
            switch (presenter.BackupMode)
            {
                case BackupSheetPresenter.BackupModeEnum.ServerFirm:
                    actualPage = GetPageIndex_BackupAndConfigWithBackupFirmMode(value);
                    break;

                case BackupSheetPresenter.BackupModeEnum.LocalFirm:
                    actualPage = GetPageIndex_OnlyBackupFirmMode(value);
                    break;

                default:
                    actualPage = value;
                    if (actualPage < 0)
                        actualPage = 0;
                    else if (actualPage >= this.activePages.Count)
                        actualPage = this.activePages.Count - 1;
                    break;
            }

            return actualPage;
        }

        /// <summary>
        /// For local firm backups, the path is backupContent, then ServerAutenticationMethod, then
        /// FirmDestinationFileName, then backupVerify, whatever index was requested. First throws
        /// InvalidOperationException if the target page is not among activePages. Pages off this
        /// path are clamped.
        /// </summary>
        private int GetPageIndex_OnlyBackupFirmMode(int value)
        {
            int actualPage = this.pageIndex;

            if (activePages[actualPage].Name == "page_backupContent")
            {
                string nextPageName = "page_ServerAutenticationMethod";

                // The index is taken from the page's position in activePages, so it stays correct
                // when inactive pages are left out of the list.
                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else if (activePages[actualPage].Name == "page_ServerAutenticationMethod")
            {
                string nextPageName = "page_FirmDestinationFileName";

                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else if (activePages[actualPage].Name == "page_FirmDestinationFileName")
            {
                string nextPageName = "page_backupVerify";

                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else
            {
                actualPage = value;
                if (actualPage < 0)
                    actualPage = 0;
                else if (actualPage >= this.activePages.Count)
                    actualPage = this.activePages.Count - 1;
            }

            return actualPage;
        }

        /// <summary>
        /// For server firm backups, the next page after backupContent is chosen from three
        /// candidates by GetPageIndexFromName. Both authentication pages lead to
        /// ConfigDestinationFileName, which leads to backupVerify. Other pages are clamped.
        /// </summary>
        private int GetPageIndex_BackupAndConfigWithBackupFirmMode(int value)
        {
            int actualPage = this.pageIndex;

            if (presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.ServerFirm && activePages[actualPage].Name == "page_backupContent")
            {
                string[] pagesToCheck = new string[3] { "page_ServerConfigAutenticationMethod", "page_ServerAutenticationMethod", "page_ConfigDestinationFileName" };
                actualPage = GetPageIndexFromName(pagesToCheck, actualPage);
            }
            else if (presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.ServerFirm && activePages[actualPage].Name == "page_ServerAutenticationMethod")
            {
                string nextPageName = "page_ConfigDestinationFileName";

                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else if (presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.ServerFirm && activePages[actualPage].Name == "page_ServerConfigAutenticationMethod")
            {
                string nextPageName = "page_ConfigDestinationFileName";

                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else if (presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.ServerFirm && activePages[actualPage].Name == "page_ConfigDestinationFileName")
            {
                string nextPageName = "page_backupVerify";

                actualPage = activePages.Select((x, i) => new { Item = x, Index = i }).First(x => x.Item.Name == nextPageName).Index;
            }
            else
            {
                actualPage = value;
                if (actualPage < 0)
                    actualPage = 0;
                else if (actualPage >= this.activePages.Count)
                    actualPage = this.activePages.Count - 1;
            }

            return actualPage;
        }


        #endregion
        #region DoAction
        /// <summary>
        /// Realizacja kreatora
        /// </summary>
        public override void DoAction()
        {
            // Create runs only after Finish. Closing the wizard any other way leaves Finished
            // unset, so nothing is created.
            if (Finished == true)
            {
                Presenter.Create();
            }
        }
        #endregion
        #region WizardBackupConfig
        /// <summary>
        /// Właściwość informuje czy mamy tworzyć tylko kopię konfiguracji
        /// </summary>
        public bool WizardBackupConfig { get; set; }
        #endregion

        #region IBackupSheet
        /// <summary>
        /// The explicit IView members route Load, Visible and Close to the form's own base members.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible => base.Visible;

        void IView.Close()
        {
            base.Close();
        }
        #endregion
    }

    /// <summary>
    /// The firm's converted state the backup calls pass on (declared nowhere in the first commit; written from
    /// its callers here, which pass Converted; BackupFirm/BackupConfig take it as an int and do not read it).
    /// </summary>
    public enum ConvertFirmContent
    {
        /// <summary>
        /// The call sites pass this as the integer 1.
        /// </summary>
        Converted = 1
    }
}
