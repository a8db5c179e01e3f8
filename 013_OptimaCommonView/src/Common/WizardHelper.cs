/*
 * Runs company-database maintenance through a firm wizard object created anew for each call:
 * loading configuration, backups, conversion, registering, creating, restoring, deleting and
 * reindexing databases, and server memory and server-name settings. Several operations first ask
 * an AuthorizationManager built from the context for a permission. Backups pause the main view's
 * mail sending/receiving thread around the wizard call when the view supports that, and they pass
 * NIP and the HASP key number, each left empty when its source in the context is null. Memory and
 * server-name changes are also recorded through SqlUtils.RejestrOperacjiDodaj.
 */
using System.ServiceModel;
using CDNBase;
using CDNBaseW;
using Optima;
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Properties;
using Optima.Common;
using Optima.Common.Logic.Log;
using Optima.Common.Helpers;

namespace Optima.Common.View.Common
{
    /// <summary>
    /// Wizarty bazodanowe
    /// </summary>
    public class WizardHelper
    {
        private readonly OptimaContext _context;
        private readonly AuthorizationManager _autMng;
        private readonly IViewExtended _parentView;
        /// <summary>
        /// Null when the main view passed in doesn't implement IStartStopMailThread; the mail
        /// thread stop and start steps are then skipped.
        /// </summary>
        private IStartStopMailThread _mainView;

        public WizardHelper(OptimaContext context, IViewExtended parentView, object mainView)
        {
            _context = context;
            _parentView = parentView;
            _mainView = mainView as IStartStopMailThread;

            _autMng = new AuthorizationManager(context);
        }

        /// <summary>
        /// Wczytaj konfigurację bazy danych
        /// </summary>
        public void InitConfiguration()
        {
            var application = (CDNBase.Application) _context.OptimaAccess.Application;
            CreateFirmWizard().InitConfiguration(application);
        }

        /// <summary>
        /// Wykonuje kopię bezpieczeństwa bazy konfiguracyjnej.
        /// </summary>
        public void BackupConfigDatabase()
        {
            var wiz = CreateFirmWizard();
            
            // The mail sending/receiving thread is stopped before the backup and started again
            // after BackupFirm returns.
            if(_mainView != null)
                _mainView.Stop_MailSenderReciverThread(Properties.Resources.WizardHelper_Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail);

            string nip = "";
            string hasp = "";

            if (_context.OptimaAccess != null && _context.OptimaAccess.Application != null)
            {
                hasp = ((CDNBase.Application)_context.OptimaAccess.Application).HASPKeyNumberEx;
            }

            if (_context.ConfigAccess != null)
            {
                nip = _context.ConfigAccess.GetValue("NIP");
            }

            // An empty filter string with BackupType.Config is what this method passes for the
            // configuration database; NIP and HASP stay empty when their sources are null.
            wiz.BackupFirm(string.Empty, nip, hasp, BackupType.Config);

            if (_mainView != null)
                _mainView.Start_MailSenderReciverThread();
        }

        /// <summary>
        /// Wykonuje kopię bezpieczeństwa bazy danych o podanym identyfikatorze.
        /// </summary>
        public void BackupDatabase(int id, bool checkPermission)
        {
            // With checkPermission false, the backup runs with no permission check in this class.
            if (checkPermission)
            {
                _autMng.CheckPermission(ProcedureId.FirmyKopiujZarzadzajOnLine, true, OptimaMessageId.InformacjaBrakUprawnieniaDoOperacji);
            }

            var wiz = CreateFirmWizard();

            if (_mainView != null)
                _mainView.Stop_MailSenderReciverThread(Properties.Resources.WizardHelper_Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail);

            string nip = "";
            string hasp = "";

            if (_context.OptimaAccess != null && _context.OptimaAccess.Application != null)
            {
                hasp = ((CDNBase.Application)_context.OptimaAccess.Application).HASPKeyNumberEx;
            }

            if (_context.ConfigAccess != null)
            {
                nip = _context.ConfigAccess.GetValue("NIP");
            }

            // The database is picked by id in a WHERE clause, so id 7 gives "WHERE Baz_BazId = 7";
            // no backup type is passed here, unlike the configuration backup.
            wiz.BackupFirm(string.Format("WHERE Baz_BazId = {0}", id), nip, hasp, null);

            if (_mainView != null)
                _mainView.Start_MailSenderReciverThread();
        }

        /// <summary>
        /// Skonwertuj bazę danych do najnowszej wersji.
        /// </summary>
        public void ConvertDatabase(IFirm firm)
        { 
            // Without CIV, the user needs the permission and must answer Yes; the connection is
            // then dropped and the wizard runs a backup filtered by the firm's name. With CIV,
            // DoConvertCiv runs inside a wait window on a new thread, with no permission check or
            // confirmation here.
            if (!_context.OptimaAccess.CIV)
            {
                _autMng.CheckPermission(ProcedureId.Firmy_CivKonwertujOA, true);

                if (_context.MessageShower.ShowMessage(OptimaMessageId.AktualizowacBazeDanych, firm.Name) ==  ViewResult.Yes)
                {
                    
                    firm.DestroyConnection(); // Aby w bazie nie bylo potwierdzonej informacji o uzywaniu bazy.


                    var wiz = CreateFirmWizard();

                    if (_mainView != null)
                       _mainView.Stop_MailSenderReciverThread(Properties.Resources.WizardHelper_Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail);

                    string nip = "";
                    string hasp = "";

                    // NIP and HASP are read only when a logged-in firm exists; otherwise the
                    // backup gets empty strings.
                    if (_context.LoginData != null && _context.LoginData.Login != null && _context.LoginData.Login.Firm != null)
                    {
                        if (_context.OptimaAccess != null && _context.OptimaAccess.Application != null)
                        {
                            hasp = ((CDNBase.Application)_context.OptimaAccess.Application).HASPKeyNumberEx;
                        }

                        if (_context.ConfigAccess != null)
                        {
                            nip = _context.ConfigAccess.GetValue("NIP");
                        }
                    }

                    // The firm name passes through FieldValueConverter.ConvertValue before it is
                    // placed after "Baz_Nazwa =" in the filter.
                    wiz.BackupFirm(string.Format("WHERE Baz_Nazwa = {0}", _context.Data.FieldValueConverter.ConvertValue(firm.Name, false)), nip, hasp, BackupType.Config);

                    if (_mainView != null)
                        _mainView.Start_MailSenderReciverThread();
                }
            }
            else // wersja Async
            {
                _context.LogManager.StartOpenWait(Properties.Resources.WizardHelper_Aktualizowanie_bazy_danych_do_najnowszej_wersji,
                    () => _context.OptimaAccess.DoConvertCiv(firm), LogAdviseThreading.NewThread);
            }
        }

        /// <summary>
        /// Zarejestruj bazę w systemie.
        /// </summary>
        public IFirm RegisterFirm(int operatorId)
        {
            // The wizard is given the operator id before it registers the firm; CreateFirm and
            // RestoreFirm follow the same order of permission check, operator id and wizard call.
            _autMng.CheckPermission(ProcedureId.FirmyRejestrujOnLine, true);

            var wiz = CreateFirmWizard();
            wiz.OperatorID = operatorId;
            return wiz.RegisterFirm();
        }

        /// <summary>
        /// Tworzy nową bazę danych.
        /// </summary>
        public IFirm CreateFirm(int simple, int operatorId)
        {
            _autMng.CheckPermission(ProcedureId.FirmyTworzOnLine, true);

            var wiz = CreateFirmWizard();
            wiz.OperatorID = operatorId;
            return wiz.CreateFirm(simple);
        }

        /// <summary>
        /// Usuwa bazę danych.
        /// </summary>
        public void DeleteFirm(object id)
        {
            // The id goes into the filter in its string form, so 12 gives "WHERE Baz_BazId = 12";
            // this method and ReIndexFirm do no permission check of their own.
            CreateFirmWizard().DeleteFirm(string.Format("WHERE Baz_BazId = {0}", id));
        }

        /// <summary>
        /// Odtwarza bazę danych z kopii bezpieczeństwa.
        /// </summary>
        public IFirm RestoreFirm(int operatorId, string name)
        {
            _autMng.CheckPermission(ProcedureId.FirmyUdostepniajZarzadzajOnLine, true);

            var wiz = CreateFirmWizard();
            wiz.OperatorID = operatorId;
            return wiz.RestoreFirm(name);
        }

        /// <summary>
        /// Reindeksuje bazę danych.
        /// </summary>
        public void ReIndexFirm(object id)
        {
            CreateFirmWizard().ReIndexFirm(string.Format("WHERE Baz_BazId = {0}", id));
        }

        public void ServerMemoryConfiguration(string firmName)
        {
            _autMng.CheckPermission(ProcedureId.ZarzadzaniePamiecia, true);

            var wiz = CreateFirmWizard();
            wiz.ZarzadzaniePamiecia(firmName);

            // One register entry is added after every wizard call here; a second one, with false
            // as the first argument, is added only when a firm name is given.
            _context.Data.SqlUtils.RejestrOperacjiDodaj(true, OptimaOperationType.SerweBazyDanych, "Zarządzanie pamięcią", 4009, 0, "", false);
            if (!string.IsNullOrEmpty(firmName))
            {
                _context.Data.SqlUtils.RejestrOperacjiDodaj(false, OptimaOperationType.SerweBazyDanych, "Zarządzanie pamięcią", 4009, 0, "", false);
            }
        }

        public void ActualizeServerName(string firmName)
        {
            _autMng.CheckPermission(ProcedureId.AktualizacjaNazwSerwerow, true);

            var wiz = CreateFirmWizard();
            wiz.AktualizacjaNazwSerw(firmName);

            // For example, firmName "ABC" gives "Aktualizacja nazw serwerów, baza firmowa: ABC";
            // an empty or null name keeps the plain text, and one register entry is written either
            // way.
            string opis = "Aktualizacja nazw serwerów";
            if (!string.IsNullOrEmpty(firmName))
            {
                opis = opis + ", baza firmowa: " + firmName;
            }

            _context.Data.SqlUtils.RejestrOperacjiDodaj(true, OptimaOperationType.SerweBazyDanych, opis, 4009, 0, "", false);
        }

        private IFirmWizards CreateFirmWizard()
        {
            // Each wizard call gets a new object whose ParentHWND is the parent view's window
            // handle as a 64-bit value, so _parentView must be non-null for any operation.
            return new FirmWizardsClass { ParentHWND = _parentView.Handle.ToInt64() };
        }
    }
}
