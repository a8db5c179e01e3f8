/*
 * Guards the IWD data-exchange actions in the user interface and checks, and sometimes repairs,
 * the company's IWD configuration before any of them runs. Each public action first requires the
 * procedure permission in Edit mode, then a passing CheckIwdConfiguration. Only after both does it
 * delegate to IWDHelper or open a view through the view manager. CheckIwdConfiguration verifies
 * server activation and the department, then reads the company's CDN.UWDKonfig row. For some
 * exchange types it asks the IWD server for partner data, may prompt for a password, uploads
 * settings and rewrites that row. All members share the contexts, the owner form and the optional
 * menu-refresh callback passed to the constructor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Data;
using System.Data.SqlClient;

using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Iwd;
using Optima.Common.Logic.Messages;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.IBard24;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using log4net;




namespace Optima.Common.View.WinForms.IWD
{
    public class IWDUIHelper
    {
        private OptimaContext optimaContext = null;
        private ViewContext viewContext = null;
        /// <summary>
        /// Owner of the password dialog and the modal client-editing view, and the IContextable
        /// passed to the IBard24 starter during import.
        /// </summary>
        private Form form = null;
        /// <summary>
        /// Called after ChangeCompanyTypWymianyAndPartnerId switches the company to IWD_Settings
        /// with a partner, so menus can reflect the refreshed configuration; may be null.
        /// </summary>
        private Action applyMenuVisibilityConditions = null;
        private static readonly ILog log = LogManager.GetLogger(typeof(IWDUIHelper));

        public IWDUIHelper(OptimaContext _optimaContext, ViewContext _viewContext, Form _form, Action _applyMenuVisibilityConditions)
        {
            optimaContext = null;
            viewContext = null;
            form = null;
            applyMenuVisibilityConditions = null;

            optimaContext = _optimaContext;
            viewContext = _viewContext;
            form = _form;
            applyMenuVisibilityConditions = _applyMenuVisibilityConditions;
        }

        /// <summary>
        /// HasPermission may lower mode through the ref argument, so a granted permission still
        /// yields false unless the mode stays Edit; for example, a read-only grant returns false.
        /// </summary>
        public bool WymianaDanychIWD_MaPrawo(ProcedureId procedureID)
        {
            ActionMode mode = ActionMode.Edit;
            bool result = optimaContext.LoginData.HasPermission(procedureID, ref mode, NoPermissionAction.NoAction);
            if (mode != ActionMode.Edit) result = false;
            return result;
        }

        public void WyslijDane(bool _allItems, Form _parentForm)
        {
            // Order matters: the permission check runs before CheckIwdConfiguration, which can
            // show messages and write to the database.
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdWyslijDane)) return;
            if (!CheckIwdConfiguration()) return;
            // When documents are exported automatically, the IBard24 starter is initialized from
            // the parent form before the export; its result does not stop the export.
            if (IwdWillAutoExportOBD) new IBard24.IBard24Starter((_parentForm as IContextable)).Initialize(string.Empty, string.Empty);
            IwdAutomaticExport(_allItems);
        }

        /// <summary>
        /// Returns false only when permission or configuration fails; true means the import was
        /// attempted, even if IwdAutomaticImport returned early because IBard24 did not start.
        /// </summary>
        public bool OdbierzDane(bool _onlyNewItems)
        {
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdOdbierzDane)) return false;
            if (!CheckIwdConfiguration()) return false;
            IwdAutomaticImport(_onlyNewItems);
            return true;
        }

        public void HistoriaWymiany(Form _parentForm)
        {
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdHistoriaWymiany)) return;
            if (!CheckIwdConfiguration()) return;

            // The created view is shown as an MDI child of the given parent form rather than as a
            // modal dialog.
            OpForm form = (OpForm)viewContext.ViewManager.CreateView((ViewId)593);
            viewContext.ViewManager.ShowMdiChild(_parentForm, form);
        }

        /// <summary>
        /// Visible only when IWD is active on the server, the current database is a client
        /// database, and exactly one UWDKonfig row for the company has exchange type 3; zero or
        /// several rows give false.
        /// </summary>
        public bool StatusMiesiacaVisible()
        {
            if (!IWDHelper.IwdOnServerActivated(optimaContext)) return false;
            if (!new AccountOfficeHelper(optimaContext).IsOnClientDB) return false;

            SqlParameter[] prms = new SqlParameter[] { new SqlParameter("@bazID", optimaContext.LoginData.CompanyId) };
            string sqlCmd = @"select UKn_TypWymiany, UKn_PartnerID, UKn_Aplikacja from CDN.UWDKonfig where UKn_BazID = @bazID";
            DataTable konfigTable = optimaContext.Data.SqlUtils.GetSqlDataTable(sqlCmd, true, prms);

            return (konfigTable.Rows.Count == 1 && Convert.ToInt32(konfigTable.Rows[0]["UKn_TypWymiany"]) == 3);
        }

        public void StatusMiesiaca(Form _parentForm)
        {
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdWydrukiDlaKlientowZmianaStatusu)) return;
            if (!CheckIwdConfiguration()) return;
            OpForm form = (OpForm)viewContext.ViewManager.CreateView((ViewId)1922);
            viewContext.ViewManager.ShowMdiChild(_parentForm, form);
        }

        /// <summary>
        /// Returns null when permission or configuration fails, otherwise the dialog result; the
        /// using block disposes the view after it closes.
        /// </summary>
        public DialogResult? StatusMiesiacaDialog(Form _parentForm)
        {
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdWydrukiDlaKlientowZmianaStatusu)) return null;
            if (!CheckIwdConfiguration()) return null;
            using(OpForm form = (OpForm)viewContext.ViewManager.CreateView((ViewId)1922))
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                return form.ShowDialog(_parentForm);
            }
        }

        /// <summary>
        /// Shares the visibility rule of StatusMiesiacaVisible.
        /// </summary>
        public bool WydrukiDlaKlientowUstawieniaVisible()
        {
            return StatusMiesiacaVisible();
        }

        public void WydrukiDlaKlientowUstawienia(Form _parentForm)
        {
            if (!WymianaDanychIWD_MaPrawo(ProcedureId.IwdWydrukiDlaKlientowZmianaStatusu)) return;
            if (!CheckIwdConfiguration()) return;
            OpForm form = (OpForm)viewContext.ViewManager.CreateView((ViewId)1954);
            viewContext.ViewManager.ShowMdiChild(_parentForm, form);
        }

        public bool IwdWillAutoExportOBD
        {
            get
            {
                return IWDHelper.WillAutoExportOBD(optimaContext);
            }
        }

        public void IwdAutomaticExport(bool _allItems)
        {
            IWDHelper.AutomaticExport(_allItems, optimaContext, false, false);
        }
        
        public void IwdAutomaticImport(bool _onlyNew)
        {
            // The configured document storage location decides whether IBard24 must start before
            // importing.
            MiejscePrzechowywaniaZalacznikowOBD storageLocation = (MiejscePrzechowywaniaZalacznikowOBD)optimaContext.ConfigAccess.GetIntValue("IWDMiejscePrzechowywaniaDokumentow");

            if (storageLocation == MiejscePrzechowywaniaZalacznikowOBD.IBARD24)
            {
                // If the starter fails to initialize, the import is skipped without a message or a
                // return value.
                if (!new IBard24.IBard24Starter((IContextable)form).Initialize(string.Empty, string.Empty))
                    return;
            }

            IWDHelper.AutomaticImport(_onlyNew, optimaContext, false);
        }

        /// <summary>
        /// Every failing branch returns false after showing a message; where the message returns
        /// OpenConfigurationWindow, the iksg24Config configuration view is opened.
        /// </summary>
        public bool CheckIwdConfiguration()
        {
            if (!IwdOnServerActivated)
            {
                // Both messages lead to the same configuration view; SectionVisible only selects
                // which message text is shown.
                if (iKsiegowosc24Helper.SectionVisible(optimaContext))
                {
                    if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdKonfigurujPrzesyłanieDanychIKsiegowosc) == ViewResult.OpenConfigurationWindow)
                        ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                }
                else
                {
                    if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdKonfigurujPrzesy) == ViewResult.OpenConfigurationWindow)
                        ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                }
                return false;                
            }

            // The department is read once and passed on, so the helper is not queried twice.
            string iwdDepartment = IwdDepartment;
            if (string.IsNullOrEmpty(iwdDepartment))
            {
                if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdUzupelnijDzial) == ViewResult.OpenConfigurationWindow) 
                    ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                
                return false;
            }

            return CheckIwdConfigurationAux(iwdDepartment);
        }

        private bool CheckIwdConfigurationAux(string iwdDepartment)
        {
            int iTyp;
            int iPartnerID;
            int iAplikacja;
            IwdConfiguration(out iTyp, out iPartnerID, out iAplikacja);

            // Only IWD_Single, or IWD_Settings with a positive partner and application 0, needs
            // the server round trip below. Every other configuration is accepted at once. For
            // example, Settings, partner 15, application 1 returns true. Settings, partner 15,
            // application 2 first calls PartnerViaClientCompany("15").
            if (iTyp != (int)IwdTypWymiany.IWD_Single && !(iTyp == (int)IwdTypWymiany.IWD_Settings && iPartnerID > 0 && iAplikacja == 0))
            {
                if (iAplikacja == 2) // aplikacja klienta
                {
                    PartnerViaClientCompany(iPartnerID.ToString());
                }

                return true; // Konfiguracja OK, pracujemy
            }

            bool blad;
            string email;
            string password;
            bool result = false;
            // Any exception from the server call is logged and reported as a partner missing from
            // the service, and the action is stopped.
            try
            {
                result = GetPartnerData(out blad, out email, out password);
            }
            catch (Exception exception)
            {
                log.Error("Wystąpił błąd przy pobieraniu danych z web serwisu IWD (przy wywołaniu metody IWDHelper.GetPartnerData)", exception);
                if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdPartnerNieIstniejeWSerwisie) == ViewResult.OpenConfigurationWindow) 
                    ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                return false;
            }

            // The branches below are tested in order, using the server's result flag and whether
            // the returned email and password are empty.
            if (iTyp == (int)IwdTypWymiany.IWD_Single) // aktywny tylko na serwerze, lokalnie nieaktywny
            {
                if (blad) // IWD nieuzywane w serwisie (ale moze uzywane w innej bazie firmowej i pole partnerId wypelnione)
                {
                    viewContext.ViewManager.ShowMessage(OptimaMessageId.IwdBladPartner);
                    return false;
                }

                // No result and no credentials means no partner is set; the user is offered either
                // the client-editing view or the configuration view, and the action stops either
                // way.
                if (!result && String.IsNullOrEmpty(email) && String.IsNullOrEmpty(password)) 
                {
                    if (iKsiegowosc24Helper.SectionVisible(optimaContext))
                    {
                        if (viewContext.ViewManager.ShowMessage(OptimaMessageId.IwdUzupelnijPartnera) == DialogResult.Yes)
                        {
                            iKsg24.iKsg24KlienciEdycjaView klienciEdycjaView = new iKsg24.iKsg24KlienciEdycjaView(viewContext);
                            klienciEdycjaView.ShowModal(form);
                        }
                    }
                    else
                    {
                        if (viewContext.ViewManager.ShowMessage(OptimaMessageId.IwdUzupelnijPartneraIKsiegowosc) == DialogResult.Yes)
                            ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                    }
                    return false;
                }
                else if (!String.IsNullOrEmpty(email) && String.IsNullOrEmpty(password))
                {
                    IwdApplication(IwdApplicationID.Klient);
                    if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdPartnerAplikacjaKlienta) == ViewResult.OpenConfigurationWindow) 
                        ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                    return false;
                }
                else if (!result && !String.IsNullOrEmpty(email) && !String.IsNullOrEmpty(password))
                {
                    // A saved password that passes CheckIwdPassword is reused; otherwise the user
                    // is prompted, and cancelling stops the action.
                    string iwdPassword = IwdPassword;
                    if (String.IsNullOrEmpty(iwdPassword) || !CheckIwdPassword(iwdPassword))
                    {
                        if (!CustomPasswordInput(email, password, out iwdPassword)) return false;
                    }
                    try
                    {
                        // email goes through Convert.ToInt32, so here it must hold numeric text;
                        // otherwise a FormatException escapes this method.
                        ChangeCurrDbSettingAndSaveSettingsToServer(Convert.ToInt32(email), iwdPassword);
                        viewContext.ViewManager.ShowMessage(OptimaMessageId.IwdUstawienieAplikacjiNaSerwerze);
                        return false;
                    }
                    catch (OptimaMessageException optimaMessageException)
                    {
                        if (optimaMessageException.MessageId == OptimaMessageId.IwdStatusDostepuBledneHaslo)
                        {
                            viewContext.ViewManager.ShowMessage(OptimaMessageId.IwdUstawienieAplikacjiNaSerwerze);
                            return false;
                        }

                        throw;
                    }
                }
                else if (result && !String.IsNullOrEmpty(email) && !String.IsNullOrEmpty(password))
                {
                    string iwdPassword = IwdPassword;
                    if (String.IsNullOrEmpty(iwdPassword) || !CheckIwdPassword(iwdPassword))
                    {
                        if (!CustomPasswordInput(email, password, out iwdPassword)) return false;
                    }
                    if (ChangeCurrDbSettingAndSaveSettingsToServer(Convert.ToInt32(email), iwdPassword))
                    {
                        ChangeCompanyTypWymianyAndPartnerId(email, IwdTypWymiany.IWD_Settings, IwdApplicationID.Ksiegowosc);
                        return true;
                    }
                    return false;
                }
            }
            else if (iTyp == (int)IwdTypWymiany.IWD_Settings && iPartnerID > 0 && iAplikacja == 0)
            {
                if (!String.IsNullOrEmpty(email) && !String.IsNullOrEmpty(password))
                {
                    IwdApplication(IwdApplicationID.Ksiegowosc);
                    return true;
                }
                if (!String.IsNullOrEmpty(email) && String.IsNullOrEmpty(password))
                {
                    IwdApplication(IwdApplicationID.Klient);
                    return true;
                }
                if (optimaContext.MessageShower.ShowMessage(OptimaMessageId.IwdPartnerNieIstniejeWSerwisie) == ViewResult.OpenConfigurationWindow)
                    ((IShowConfiguration)viewContext.ViewManager.RootView).ShowConfiguration(ViewId.iksg24Config, ProcedureId.None);
                return false;
            }

            // Reached when no sub-branch matched; for example, IWD_Single with result true and an
            // empty email falls through to true.
            return true;
        }


        /// <summary>
        /// The partner ID stands in for both the dialog's email value and the ID to upload. The
        /// method returns silently on cancel, and the upload result is ignored.
        /// </summary>
        private void PartnerViaClientCompany(string companyClientOfAccountingOffice)
        {
            string password = IwdPassword;
            if (String.IsNullOrEmpty(password) || !CheckIwdPassword(password))
            {
                if (!CustomPasswordInput(companyClientOfAccountingOffice, companyClientOfAccountingOffice, out password)) return;
            }
            ChangeCurrDbSettingAndSaveSettingsToServer(Convert.ToInt32(companyClientOfAccountingOffice), password);
            return;
        }

        /// <summary>
        /// The dialog is shown the _iwdPartner value; _password is empty unless the user confirms
        /// with OK, in which case the method returns true.
        /// </summary>
        private bool CustomPasswordInput(string _eMail, string _iwdPartner, out string _password)
        {
            _password = String.Empty;
            using (UstawHasloWymianyIWDView hasloForm = new UstawHasloWymianyIWDView(viewContext))
            {
                hasloForm.eMail = _iwdPartner;
                hasloForm.ShowDialog(form);
                if (hasloForm.OK)
                {
                    _password = hasloForm.Password;
                    return true;
                }
                return false;
            }
        }

        private bool IwdOnServerActivated
        {
            get
            {
                return IWDHelper.IwdOnServerActivated(optimaContext);
            }
        }

        private string IwdDepartment
        {
            get
            {
                return IWDHelper.IwdDepartment(optimaContext);
            }
        }

        /// <summary>
        /// Reads the first row for the current company and converts each column with GetInt.
        /// </summary>
        private void IwdConfiguration(out int iTyp, out int iPartnerID, out int iAplikacja)
        {
            SqlParameter[] prms = new SqlParameter[] { new SqlParameter("@bazID", optimaContext.LoginData.CompanyId) };
            DataTable konfigTable = optimaContext.Data.SqlUtils.GetSqlDataTable("SELECT UKn_TypWymiany, UKn_PartnerID, UKn_Aplikacja FROM CDN.UWDKonfig WHERE UKn_BazID = @bazID", true, prms);
            iTyp = konfigTable.Rows[0]["UKn_TypWymiany"].GetInt();
            iPartnerID = konfigTable.Rows[0]["UKn_PartnerID"].GetInt();
            iAplikacja = konfigTable.Rows[0]["UKn_Aplikacja"].GetInt();
        }

        private bool GetPartnerData(out bool blad, out string email, out string password)
        {
            return IWDHelper.GetPartnerDataFromIwdServer(optimaContext, out blad, out email, out password);
        }

        private string IwdPassword
        {
            get
            {
                return IWDHelper.ReadSavedIwdPassword(optimaContext);
            }
        }

        private bool CheckIwdPassword(string _password)
        {
            return IWDHelper.CheckIwdPassword(optimaContext, _password);
        }

        private bool ChangeCurrDbSettingAndSaveSettingsToServer(int _partnerId, string _password)
        {
            return IWDHelper.UploadCurrentCompanySettingToIwdServer(optimaContext, _partnerId, _password);
        }

        /// <summary>
        /// Rewrites exchange type, partner and application for the company. The values are inserted
        /// into the SQL text with String.Format.
        /// </summary>
        private void ChangeCompanyTypWymianyAndPartnerId(string _partnerId, IwdTypWymiany _typWymiany, IwdApplicationID _aplikacja)
        {
            optimaContext.Data.SqlUtils.ExecuteSqlQuery(String.Format(@"UPDATE cdn.UWDKonfig SET UKn_TypWymiany = {0}, UKn_PartnerID = {1}, UKn_Aplikacja = {2} WHERE UKn_BazID = {3}",
                                                                        (int)_typWymiany, _partnerId, (int)_aplikacja, optimaContext.LoginData.CompanyId), true);
            // Only a Settings type with a partner other than empty or "0" also touches the two
            // cdn.Firma entries. Each of those updates changes a value only when it currently
            // matches the tested one.
            if (_typWymiany == IwdTypWymiany.IWD_Settings && _partnerId != "" && _partnerId != "0")
            {
                optimaContext.Data.SqlUtils.ExecuteSqlQuery(@"UPDATE cdn.Firma SET Fir_Wartosc = 'KSIEG' WHERE Fir_Numer = 1472 AND IsNull(Fir_Wartosc, '') = ''", false);
                optimaContext.Data.SqlUtils.ExecuteSqlQuery(@"UPDATE cdn.Firma SET Fir_Wartosc = '3' WHERE Fir_Numer = 1470 AND Fir_Wartosc  = '1'", false);
                // The configuration is refreshed before the callback so that menu visibility sees
                // the new values.
                optimaContext.OptimaAccess.RefreshConfiguration(optimaContext.ConfigAccess);
                if(applyMenuVisibilityConditions != null)
                    applyMenuVisibilityConditions();
            }
        }

        /// <summary>
        /// Changes only UKn_Aplikacja for the current company and leaves type and partner as they
        /// are.
        /// </summary>
        private void IwdApplication(IwdApplicationID _aplikacja)
        {
            optimaContext.Data.SqlUtils.ExecuteSqlQuery(
                String.Format(@"UPDATE cdn.UWDKonfig SET UKn_Aplikacja = {0} WHERE UKn_BazID = {1}", (int)_aplikacja, optimaContext.LoginData.CompanyId), true);
        }
    }
}
