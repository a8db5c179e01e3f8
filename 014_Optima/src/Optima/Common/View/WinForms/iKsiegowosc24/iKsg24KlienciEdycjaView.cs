/*
 * Implements a Windows Forms dialog that collects the data for registering a new client: tax
 * number (NIP), the client's login, the program the client uses, a branch, a contact person and a
 * contact email. It hands that data to iKsg24KlienciEdycjaPresenter for saving. The constructor
 * checks the operator's right and starts an API helper service. OnLoad fills the dropdowns from
 * the presenter, prefills fields from the operator and company stamp data, and sets validation
 * rules; if the branch list cannot be loaded, it shows an error panel instead. Changing the
 * program switches the login field between email and digits-only validation. Saving validates the
 * fields, calls the presenter, writes configuration rows through SQL and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Optima.Common.Helpers;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.View;
using Optima.Common.View.iKsg24;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.iKsiegowosc24;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.Presenters.iKsg24;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    [Procedure(ProcedureId.iKsg24Klienci_Edycja)]
    [View(ViewId.iKsg24KlienciEdycja)]
    public class iKsg24KlienciEdycjaView : OpForm, IiKsg24KlienciEdycjaView
    {
        /// <summary>
        /// Holds the id returned by the presenter's Save. It starts at -1 and stays there until
        /// Save returns a value, so -1 means this form has saved nothing yet.
        /// </summary>
        public int AddedClientId
        {
            get { return _addedClientId; }
        }

        #region Pola

        private int _addedClientId;
        private iKsg24KlienciEdycjaPresenter _presenter;
        private iKsg24APIHelper _iKsg24ApiHelper;
        /// <summary>
        /// Branch names bound to the branch dropdown. A null value here after OnLoad means loading
        /// failed and the error page is shown.
        /// </summary>
        private List<string> _exchangeBranches;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Builds only the controls; no presenter or API helper is created. OnLoad and the save
        /// path both use _presenter, so they need the ViewContext constructor.
        /// </summary>
        public iKsg24KlienciEdycjaView()
        {
            _addedClientId = -1;
            InitializeComponent();
        }

        /// <summary>
        /// The presenter is created before the rights check because the check reads the operator
        /// parameters through the presenter's context. When the flag is 0, an
        /// OptimaMessageException is thrown before the API helper exists or its service starts.
        /// </summary>
        public iKsg24KlienciEdycjaView(ViewContext context)
            : base(context)
        {
            _addedClientId = -1;
            InitializeComponent();

            _presenter = new iKsg24KlienciEdycjaPresenter(this);
            if ((_presenter.Context.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow == 0)
                throw new OptimaMessageException(OptimaMessageId.BrakPrawaDoOperacji);

            _iKsg24ApiHelper = new iKsg24APIHelper(_presenter.Context, this.Context, this, false);
            _iKsg24ApiHelper.StartService(false);
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Dla dropdownów z oddziałami pobrać wcześniej wprowadzony oddział
            _exchangeBranches = _presenter.LoadOfficeBranches();
            // A null branch list aborts the rest of loading, so no dropdown data, prefill or extra
            // validators are set and only the error page remains.
            if (_exchangeBranches == null)
            {
                ShowErrorPage();
                return;
            }
            // The branch list must be bound before LoadOperatorData, which selects a branch name
            // from it and checks its Count.
            uxExchangeBranchIdDropDown.DataSource = _exchangeBranches;
            uxSelectedCompanySystemDropDown.DataSource = _presenter.LoadPrograms();

            LoadOperatorData();

            // The contact email rule is attached after LoadOperatorData has already filled the box
            // from the operator record.
            var emailValidator = new OpEmailValidationRule { ErrorType = ErrorType.Critical };
            uxValidationProvider.SetValidationRule(uxOfficeContactEmailTextBox, emailValidator);

            // The value 1 matches the Value given to the first radio item in InitializeComponent.
            // On save, this value is written as text into the Fir_Numer 3331 rows.
            uxFakturowanieDalnerixRadioGroup.EditValue = 1; // Wybór odpowiedzi "Tak" radiobuttona.
        }

        /// <summary>
        /// Prefills the form from the configured branch, the logged-in operator and the company
        /// stamp, and chooses the NIP rule by database kind. It then puts focus on the NIP box if
        /// that is empty, else on the program dropdown if nothing is selected, else on the login
        /// box.
        /// </summary>
        private void LoadOperatorData()
        {
            // Oddział
            var branchNameFromConfig = _presenter.GetBranchNameFromConfig();
            // A configured branch name takes priority. Without one, the first branch is chosen
            // when the list is not empty.
            if (!string.IsNullOrEmpty(branchNameFromConfig))
                uxExchangeBranchIdDropDown.SelectedItem = branchNameFromConfig;
            else
                if (_exchangeBranches.Count > 0)
                    uxExchangeBranchIdDropDown.SelectedIndex = 0;

            // Ustawienia 
            uxExchangeBranchIdDropDown.SelectedItem = branchNameFromConfig;
            uxExchangeBranchIdDropDown.Select();

            // Osoba do kontaktu
            uxOfficeContactPersonTextBox.Text = _presenter.Context.OptimaAccess.LoginInfo.OperatorParam.Nazwisko;

            // E-mail kontaktowy 
            uxOfficeContactEmailTextBox.Text = _presenter.Context.OptimaAccess.LoginInfo.OperatorParam.Email;

            // When CzyBazaBR is true, the NIP box stays empty and gets a rule that needs the
            // presenter's context. Otherwise NIP comes from the stamp, and the login comes from
            // the stamp email unless CzyIWD is true.
            if (_presenter.CzyBazaBR)
            {
                var iKsg24NipValidationRule = new OpiKsg24NipValidationRule
                {
                    Context = _presenter.Context,
                    ErrorType = ErrorType.Critical
                };
                uxValidationProvider.SetValidationRule(uxNIPTextBox, iKsg24NipValidationRule);
            }
            else
            {
                // Uzupełnienie NIPu oraz komunikacji mailowej z pieczątki
                uxNIPTextBox.Text = _presenter.Context.OptimaAccess.GlobalVariables.PieczatkaNipE;
                if(_presenter.CzyIWD == false)
                    uxLoginTextBox.Text = _presenter.Context.OptimaAccess.GlobalVariables.PieczatkaEmail;
            }
                        
            // Komunikacja 
            uxSelectedCompanySystemDropDown.SelectedItem = _presenter.Programy_DalnerixMojeBR_lub_DalnerixERPXT;

            // Ustawienie focusa 
            if (string.IsNullOrEmpty(uxNIPTextBox.Text))
                uxNIPTextBox.Select();
            else
            {
                // An index of -1 means the preset program text was not found among the loaded
                // programs.
                if (uxSelectedCompanySystemDropDown.SelectedIndex == -1)
                    uxSelectedCompanySystemDropDown.Select();
                else
                    uxLoginTextBox.Select();
            }
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// Restarts the API helper's service only when the helper reports unauthorized access; in
        /// every other case the call does nothing.
        /// </summary>
        public void CheckRestartService()
        {
            if (_iKsg24ApiHelper.IsUnauthorizedAccess())
            {
                _iKsg24ApiHelper.RestartService();
            }
        }

        #region Metody prywatne

        /// <summary>
        /// Ustawia widoczność zawartości panelu błędu brak lub błędny adres serwera
        /// </summary>
        private void ShowErrorPage()
        {
            // Hides the data group and the save button, then centres each error control
            // horizontally while keeping its Y. Example: with a form Width of 500 and a label
            // Width of 200, X = 250 - 100 = 150.
            uxSaveButton.Enabled = uxSaveButton.Visible = false;
            uxOKGroup.Visible = false;

            uxErrorPanel.Visible = true;
            uxErrorPanel.Visible = true;

            uxErrImage.Location = new Point(Width / 2 - uxErrImage.Width / 2, uxErrImage.Location.Y);
            uxErrLabel1.Location = new Point(Width / 2 - uxErrLabel1.Width / 2, uxErrLabel1.Location.Y);
            uxErrLabel2.Location = new Point(Width / 2 - uxErrLabel2.Width / 2, uxErrLabel2.Location.Y);
            FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// The login box is cleared when the dropdown reports IsModified, so a value typed for one
        /// program is not kept for another. The program equal to the presenter's email-login value
        /// gets an email rule; any other text, including empty, gets a digits-only rule.
        /// </summary>
        private void uxSelectedCompanySystemDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (uxSelectedCompanySystemDropDown.IsModified)
            {
                uxLoginTextBox.Text = String.Empty;
            }

            if (uxSelectedCompanySystemDropDown.Text == _presenter.Programy_DalnerixMojeBR_lub_DalnerixERPXT)
            {
                OpEmailValidationRule emailValidator = null;
                uxLoginLabel.Text = iKsiegowosc24Resources.AdresEMailKlienta;

                emailValidator = new OpEmailValidationRule { ErrorType = ErrorType.Critical };
                uxValidationProvider.SetValidationRule(uxLoginTextBox, emailValidator);
            }
            else
            {
                uxLoginLabel.Text = iKsiegowosc24Resources.IDDalnerixTwojegoKlienta;
                var valRule = new OpOnlyDigitsValidationRule() { ErrorType = ErrorType.Critical };
                uxValidationProvider.SetValidationRule(this.uxLoginTextBox, valRule);
            }
        }

        /// <summary>
        /// Each hyperlink handler opens its resource link through UrlRunner, passing an empty
        /// second argument.
        /// </summary>
        private void uxHelpHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            var urlRunner = new UrlRunner(_presenter.Context);
            urlRunner.Run(iKsiegowosc24Resources.Link_Help, "");
        }

        private void uxRegulationsLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            var urlRunner = new UrlRunner(_presenter.Context);
            urlRunner.Run(iKsiegowosc24Resources.Link_Regulations, "");
        }

        /// <summary>
        /// Turns the selected branch name back into an id through the presenter. A null
        /// SelectedItem becomes an empty string before the lookup.
        /// </summary>
        private int GetExchangeBranchId()
        {
            var selectedBranch = Convert.ToString(uxExchangeBranchIdDropDown.SelectedItem);
            return _presenter.GetOfficeBranchId(selectedBranch);
        }

        /// <summary>
        /// Validates first and saves only when every field passes. The writes and the closing that
        /// follow depend on _addedClientId, not on whether this click saved anything.
        /// </summary>
        private void uxSaveButton_Click(object sender, EventArgs e)
        {
            if (SaveButtonCheckCorrect())
            {
                _addedClientId = _presenter.Save(
                    uxNIPTextBox.Text,
                    uxLoginTextBox.Text,
                    GetExchangeBranchId(),                    
                    uxSelectedCompanySystemDropDown.Text,
                    uxOfficeContactEmailTextBox.Text,
                    uxOfficeContactPersonTextBox.Text);
            }

            // If validation failed and nothing was saved earlier, the id is still -1. The form
            // then stays open with focus on the first invalid field.
            if (_addedClientId >= 0)
            {
                // Przy okazji ustawiam konfigurację klienta, zapisując dodatkowe parametry w tylko czytaj konfiguracji - dzięki tej konfiguracji widać od razu, czy klient zapisał się jako nowy dla aktualnej bazy, czy nie
                if (uxSelectedCompanySystemDropDown.Text == _presenter.Programy_DalnerixERPOptima)
                {
                    // For this one program, the current company's cdn.UWDKonfig row is updated.
                    // The login goes in as a SQL parameter, while the two literal numbers and the
                    // company id are formatted into the text.
                    SqlParameter partnerIdParam = new SqlParameter("partnerId", SqlDbType.NVarChar) { Value = uxLoginTextBox.Text };
                    _presenter.Context.Data.SqlUtils.ExecuteSqlQuery(String.Format
                        ("UPDATE cdn.UWDKonfig SET UKn_TypWymiany = {0}, UKn_PartnerID = @partnerId, UKn_Aplikacja = {1} WHERE UKn_BazID = {2}", 
                        3, 2, _presenter.Context.LoginData.CompanyId), true, partnerIdParam);
                }


                // Szukam wszystkie firmy w tej bazie i ustawiam  FirmaNumer 3331, jezeli ustawimy ze klient fakturuje w programie Dalnerix to inne firmy rowniez
                DataTable lista_baz = _presenter.Context.Data.SqlUtils.GetSqlDataTable("select Baz_NazwaSerwera, Baz_NazwaBazy from cdn.UWDKonfig join cdn.Bazy on Baz_BazID = UKn_BazID", true);

                // Visits each database that has a cdn.UWDKonfig row. Server and database names are
                // bracket-quoted with ] doubled, so "SRV" and "db]1" become "[SRV].[db]]1].".
                foreach (DataRow row in lista_baz.Rows)
                {
                    String nazwa_serwera = Convert.ToString(row["Baz_NazwaSerwera"]);
                    String nazwa_bazy = Convert.ToString(row["Baz_NazwaBazy"]);
                    String full_path = "[" + nazwa_serwera.Replace("]", "]]") + "].[" + nazwa_bazy.Replace("]", "]]") + "].";

                    String sql_nip = "SELECT IsNull(PC_NipE, '') FROM " + full_path + "cdn.Pieczatki where PC_Aktualna = 1";
                    // The IF EXISTS wrapper makes the query return '' when the database has no
                    // current stamp, so that database never matches a NIP that passed validation.
                    string nip = _presenter.Context.Data.SqlUtils.GetSqlString("IF EXISTS(" + sql_nip + ") " + sql_nip + " ELSE SELECT ''");
                    // Both NIPs are compared with dashes and spaces removed, so "123-456-78-90"
                    // matches "1234567890".
                    if (nip.Replace("-","").Replace(" ", "") == Convert.ToString(uxNIPTextBox.EditValue).Replace("-", "").Replace(" ", ""))
                    {
                        // The radio value (1 or 0) is stored as text. Existing Fir_Numer 3331 rows
                        // in a matching database are updated, and one is inserted when none
                        // exists.
                        SqlParameter p1 = new SqlParameter("val", SqlDbType.NVarChar) { Value = Convert.ToString(uxFakturowanieDalnerixRadioGroup.EditValue) };
                            
                        _presenter.Context.Data.SqlUtils.ExecuteSqlQuery(
                            "IF EXISTS (SELECT * FROM " + full_path + "cdn.Firma WHERE Fir_Numer = 3331) " +
                            "                            UPDATE " + full_path + "cdn.Firma SET Fir_Wartosc = @val WHERE Fir_Numer = 3331 " +
                            "                            ELSE INSERT INTO " + full_path + "cdn.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES(3331, @val, 'Czy Klient fakturuje w programie Dalnerix')", false, p1);                        
                    }
                }

                // Reached only with an id of 0 or more, after the writes to the configuration
                // table and to every matching database have run.
                Close();
            }
        }

        /// <summary>
        /// Checks fields in a fixed order (NIP, program, login, branch, contact person, contact
        /// email) and stops at the first failure after moving focus there. Empty text fails before
        /// the field's rules run.
        /// </summary>
        private bool SaveButtonCheckCorrect()
        {
            if (String.IsNullOrEmpty(uxNIPTextBox.Text) || !uxNIPTextBox.DoValidate())
            {
                uxNIPTextBox.Select();
                return false;
            }
            if (String.IsNullOrEmpty(uxSelectedCompanySystemDropDown.Text))
            {
                uxSelectedCompanySystemDropDown.Select();
                return false;
            }
            if (String.IsNullOrEmpty(uxLoginTextBox.Text) || !uxLoginTextBox.DoValidate())
            {
                uxLoginTextBox.Select();
                return false;
            }
            // SelectedIndex below 0 means no branch is chosen, for example when the configured
            // name was not in the list.
            if (uxExchangeBranchIdDropDown.SelectedIndex < 0)
            {
                uxExchangeBranchIdDropDown.Select();
                return false;
            }
            if (String.IsNullOrEmpty(uxOfficeContactPersonTextBox.Text) || !uxOfficeContactPersonTextBox.DoValidate())
            {
                uxOfficeContactPersonTextBox.Select();
                return false;
            }
            if (String.IsNullOrEmpty(uxOfficeContactEmailTextBox.Text) || !uxOfficeContactEmailTextBox.DoValidate())
            {
                uxOfficeContactEmailTextBox.Select();
                return false;
            }

            return true;
        }
        
        private void uxAnulujButton_Click(object sender, EventArgs e)
        {
            Close();
        }


        #endregion

        #region IView

        /// <summary>
        /// The explicit IView members forward to the form's own Load event, Visible property and
        /// Close, so the presenter can drive the form through the interface.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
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

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxHelpHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpGroup uxOfficeGroup;
        private Optima.Common.View.WinForms.Controls.OpGroup uxNewClientGroup;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegulationsLabel;
        private Optima.Common.View.WinForms.Controls.OpButton uxSaveButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxAnulujButton;
        private Optima.Common.View.WinForms.Controls.OpLabel uxExchangeBranchIdLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxOfficeContactPersonTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel OfficeContactPersonLabel;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxExchangeBranchIdDropDown;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxOfficeContactEmailTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxOfficeContactEmailLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNIPTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNIPLabel;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSelectedCompanySystemDropDown;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSelectedCompanySystemLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxLoginTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLoginLabel;
        private Optima.Common.View.WinForms.Controls.OpPanel uxErrorPanel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrLabel1;
        private Optima.Common.View.WinForms.Controls.OpImage uxErrImage;
        private Optima.Common.View.WinForms.Controls.OpGroup uxOKGroup;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxFakturowanieDalnerixRadioGroup;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxFakturowanieDalnerixRadioGroup_Tak;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxFakturowanieDalnerixRadioGroup_Nie;

        /// <summary>
        /// Disposes the designer container, including the validation provider and behavior manager
        /// created on it, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and applies the resource-based texts. It marks the
        /// required fields, gives the NIP box its basic NIP rule and wires the dropdown, hyperlink
        /// and button handlers. MinimumSize is taken from Size after the resources are applied, so
        /// the form cannot shrink below its designed size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24KlienciEdycjaView));
            Optima.Common.View.WinForms.Components.Validation.Rule.OpNipValidationRule opNipValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpNipValidationRule();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxExchangeBranchIdDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxOfficeContactPersonTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxOfficeContactEmailTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNIPTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxSelectedCompanySystemDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxLoginTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxHelpHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOfficeGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxOfficeContactEmailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.OfficeContactPersonLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxExchangeBranchIdLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNewClientGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxFakturowanieDalnerixRadioGroup = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxFakturowanieDalnerixRadioGroup_Tak = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxFakturowanieDalnerixRadioGroup_Nie = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxLoginLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSelectedCompanySystemLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNIPLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegulationsLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSaveButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAnulujButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxErrorPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxErrLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxOKGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeBranchIdDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeContactPersonTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeContactEmailTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNIPTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSelectedCompanySystemDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeGroup)).BeginInit();
            this.uxOfficeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNewClientGroup)).BeginInit();
            this.uxNewClientGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFakturowanieDalnerixRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).BeginInit();
            this.uxErrorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).BeginInit();
            this.uxOKGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxExchangeBranchIdDropDown, resources.GetString("uxExchangeBranchIdDropDown.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOfficeContactPersonTextBox, resources.GetString("uxOfficeContactPersonTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOfficeContactEmailTextBox, resources.GetString("uxOfficeContactEmailTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNIPTextBox, resources.GetString("uxNIPTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectedCompanySystemDropDown, resources.GetString("uxSelectedCompanySystemDropDown.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxLoginTextBox, resources.GetString("uxLoginTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAnulujButton, resources.GetString("uxAnulujButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxExchangeBranchIdDropDown
            // 
            resources.ApplyResources(this.uxExchangeBranchIdDropDown, "uxExchangeBranchIdDropDown");
            this.uxExchangeBranchIdDropDown.Name = "uxExchangeBranchIdDropDown";
            this.uxExchangeBranchIdDropDown.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxExchangeBranchIdDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxExchangeBranchIdDropDown.Properties.Buttons"))))});
            this.uxExchangeBranchIdDropDown.Properties.DropDownRows = 10;
            this.uxExchangeBranchIdDropDown.Properties.NullText = resources.GetString("uxExchangeBranchIdDropDown.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxExchangeBranchIdDropDown, true);
            // 
            // uxOfficeContactPersonTextBox
            // 
            resources.ApplyResources(this.uxOfficeContactPersonTextBox, "uxOfficeContactPersonTextBox");
            this.uxOfficeContactPersonTextBox.MenuManager = this.uxRibbon;
            this.uxOfficeContactPersonTextBox.Name = "uxOfficeContactPersonTextBox";
            this.uxValidationProvider.SetRequired(this.uxOfficeContactPersonTextBox, true);
            // 
            // uxOfficeContactEmailTextBox
            // 
            resources.ApplyResources(this.uxOfficeContactEmailTextBox, "uxOfficeContactEmailTextBox");
            this.uxOfficeContactEmailTextBox.MenuManager = this.uxRibbon;
            this.uxOfficeContactEmailTextBox.Name = "uxOfficeContactEmailTextBox";
            this.uxValidationProvider.SetRequired(this.uxOfficeContactEmailTextBox, true);
            // 
            // uxNIPTextBox
            // 
            resources.ApplyResources(this.uxNIPTextBox, "uxNIPTextBox");
            this.uxNIPTextBox.MenuManager = this.uxRibbon;
            this.uxNIPTextBox.Name = "uxNIPTextBox";
            this.uxValidationProvider.SetRequired(this.uxNIPTextBox, true);
            this.uxValidationProvider.SetValidationRule(this.uxNIPTextBox, opNipValidationRule1);
            // 
            // uxSelectedCompanySystemDropDown
            // 
            resources.ApplyResources(this.uxSelectedCompanySystemDropDown, "uxSelectedCompanySystemDropDown");
            this.uxSelectedCompanySystemDropDown.Name = "uxSelectedCompanySystemDropDown";
            this.uxSelectedCompanySystemDropDown.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxSelectedCompanySystemDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSelectedCompanySystemDropDown.Properties.Buttons"))))});
            this.uxSelectedCompanySystemDropDown.Properties.DropDownRows = 10;
            this.uxSelectedCompanySystemDropDown.Properties.NullText = resources.GetString("uxSelectedCompanySystemDropDown.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxSelectedCompanySystemDropDown, true);
            this.uxSelectedCompanySystemDropDown.SelectedIndexChanged += new System.EventHandler(this.uxSelectedCompanySystemDropDown_SelectedIndexChanged);
            // 
            // uxLoginTextBox
            // 
            resources.ApplyResources(this.uxLoginTextBox, "uxLoginTextBox");
            this.uxLoginTextBox.MenuManager = this.uxRibbon;
            this.uxLoginTextBox.Name = "uxLoginTextBox";
            this.uxValidationProvider.SetRequired(this.uxLoginTextBox, true);
            // 
            // opImage1
            // 
            resources.ApplyResources(this.opImage1, "opImage1");
            this.opImage1.BackColor = System.Drawing.Color.White;
            this.opImage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.opImage1.Name = "opImage1";
            this.opImage1.TabStop = false;
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Appearance.BackColor = System.Drawing.Color.White;
            this.uxTitleLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTitleLabel.Appearance.Font")));
            this.uxTitleLabel.Appearance.ForeColor = System.Drawing.Color.Black;
            this.uxTitleLabel.Appearance.Options.UseBackColor = true;
            this.uxTitleLabel.Appearance.Options.UseFont = true;
            this.uxTitleLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
            this.uxTitleLabel.Name = "uxTitleLabel";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Options.UseTextOptions = true;
            this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxHelpHyperlinkLabel
            // 
            this.uxHelpHyperlinkLabel.AllowHtmlString = true;
            this.uxHelpHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxHelpHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxHelpHyperlinkLabel, "uxHelpHyperlinkLabel");
            this.uxHelpHyperlinkLabel.Name = "uxHelpHyperlinkLabel";
            this.uxHelpHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxHelpHyperlinkLabel_HyperlinkClick);
            // 
            // uxOfficeGroup
            // 
            this.uxOfficeGroup.CollapsingEnabled = false;
            this.uxOfficeGroup.Controls.Add(this.uxOfficeContactEmailTextBox);
            this.uxOfficeGroup.Controls.Add(this.uxOfficeContactEmailLabel);
            this.uxOfficeGroup.Controls.Add(this.uxOfficeContactPersonTextBox);
            this.uxOfficeGroup.Controls.Add(this.OfficeContactPersonLabel);
            this.uxOfficeGroup.Controls.Add(this.uxExchangeBranchIdDropDown);
            this.uxOfficeGroup.Controls.Add(this.uxExchangeBranchIdLabel);
            resources.ApplyResources(this.uxOfficeGroup, "uxOfficeGroup");
            this.uxOfficeGroup.Name = "uxOfficeGroup";
            // 
            // uxOfficeContactEmailLabel
            // 
            resources.ApplyResources(this.uxOfficeContactEmailLabel, "uxOfficeContactEmailLabel");
            this.uxOfficeContactEmailLabel.Name = "uxOfficeContactEmailLabel";
            // 
            // OfficeContactPersonLabel
            // 
            resources.ApplyResources(this.OfficeContactPersonLabel, "OfficeContactPersonLabel");
            this.OfficeContactPersonLabel.Name = "OfficeContactPersonLabel";
            // 
            // uxExchangeBranchIdLabel
            // 
            resources.ApplyResources(this.uxExchangeBranchIdLabel, "uxExchangeBranchIdLabel");
            this.uxExchangeBranchIdLabel.Name = "uxExchangeBranchIdLabel";
            // 
            // uxNewClientGroup
            // 
            this.uxNewClientGroup.CollapsingEnabled = false;
            this.uxNewClientGroup.Controls.Add(this.uxFakturowanieDalnerixRadioGroup);
            this.uxNewClientGroup.Controls.Add(this.opLabel2);
            this.uxNewClientGroup.Controls.Add(this.uxLoginTextBox);
            this.uxNewClientGroup.Controls.Add(this.uxLoginLabel);
            this.uxNewClientGroup.Controls.Add(this.uxSelectedCompanySystemDropDown);
            this.uxNewClientGroup.Controls.Add(this.uxSelectedCompanySystemLabel);
            this.uxNewClientGroup.Controls.Add(this.uxNIPTextBox);
            this.uxNewClientGroup.Controls.Add(this.uxNIPLabel);
            resources.ApplyResources(this.uxNewClientGroup, "uxNewClientGroup");
            this.uxNewClientGroup.Name = "uxNewClientGroup";
            // 
            // uxFakturowanieDalnerixRadioGroup
            // 
            resources.ApplyResources(this.uxFakturowanieDalnerixRadioGroup, "uxFakturowanieDalnerixRadioGroup");
            this.uxFakturowanieDalnerixRadioGroup.Name = "uxFakturowanieDalnerixRadioGroup";
            this.uxFakturowanieDalnerixRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxFakturowanieDalnerixRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.uxFakturowanieDalnerixRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxFakturowanieDalnerixRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                this.uxFakturowanieDalnerixRadioGroup_Tak,
                this.uxFakturowanieDalnerixRadioGroup_Nie});
            // 
            // uxFakturowanieDalnerixRadioGroup_Tak
            // 
            resources.ApplyResources(this.uxFakturowanieDalnerixRadioGroup_Tak, "uxFakturowanieDalnerixRadioGroup_Tak");
            this.uxFakturowanieDalnerixRadioGroup_Tak.Value = 1;
            // 
            // uxFakturowanieDalnerixRadioGroup_Nie
            // 
            resources.ApplyResources(this.uxFakturowanieDalnerixRadioGroup_Nie, "uxFakturowanieDalnerixRadioGroup_Nie");
            this.uxFakturowanieDalnerixRadioGroup_Nie.Value = 0;
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxLoginLabel
            // 
            resources.ApplyResources(this.uxLoginLabel, "uxLoginLabel");
            this.uxLoginLabel.Name = "uxLoginLabel";
            // 
            // uxSelectedCompanySystemLabel
            // 
            resources.ApplyResources(this.uxSelectedCompanySystemLabel, "uxSelectedCompanySystemLabel");
            this.uxSelectedCompanySystemLabel.Name = "uxSelectedCompanySystemLabel";
            // 
            // uxNIPLabel
            // 
            resources.ApplyResources(this.uxNIPLabel, "uxNIPLabel");
            this.uxNIPLabel.Name = "uxNIPLabel";
            // 
            // uxRegulationsLabel
            // 
            this.uxRegulationsLabel.AllowHtmlString = true;
            this.uxRegulationsLabel.Appearance.Options.UseTextOptions = true;
            this.uxRegulationsLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegulationsLabel, "uxRegulationsLabel");
            this.uxRegulationsLabel.Name = "uxRegulationsLabel";
            this.uxRegulationsLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxRegulationsLabel_HyperlinkClick);
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.Image = "Save32";
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.Image = "Anuluj32";
            this.uxAnulujButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnulujButton.ImageOptions.Image")));
            this.uxAnulujButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxAnulujButton, "uxAnulujButton");
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Click += new System.EventHandler(this.uxAnulujButton_Click);
            // 
            // uxErrorPanel
            // 
            resources.ApplyResources(this.uxErrorPanel, "uxErrorPanel");
            this.uxErrorPanel.Controls.Add(this.uxErrLabel2);
            this.uxErrorPanel.Controls.Add(this.uxErrLabel1);
            this.uxErrorPanel.Controls.Add(this.uxErrImage);
            this.uxErrorPanel.Name = "uxErrorPanel";
            // 
            // uxErrLabel2
            // 
            this.uxErrLabel2.AllowHtmlString = true;
            this.uxErrLabel2.Appearance.Options.UseTextOptions = true;
            this.uxErrLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrLabel2, "uxErrLabel2");
            this.uxErrLabel2.Name = "uxErrLabel2";
            // 
            // uxErrLabel1
            // 
            this.uxErrLabel1.AllowHtmlString = true;
            this.uxErrLabel1.Appearance.Options.UseTextOptions = true;
            this.uxErrLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrLabel1, "uxErrLabel1");
            this.uxErrLabel1.Name = "uxErrLabel1";
            // 
            // uxErrImage
            // 
            this.uxErrImage.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            resources.ApplyResources(this.uxErrImage, "uxErrImage");
            this.uxErrImage.Name = "uxErrImage";
            this.uxErrImage.TabStop = false;
            // 
            // uxOKGroup
            // 
            this.uxOKGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxOKGroup.Controls.Add(this.uxRegulationsLabel);
            this.uxOKGroup.Controls.Add(this.uxAnulujButton);
            this.uxOKGroup.Controls.Add(this.uxSaveButton);
            this.uxOKGroup.Controls.Add(this.uxNewClientGroup);
            this.uxOKGroup.Controls.Add(this.opLabel1);
            this.uxOKGroup.Controls.Add(this.uxHelpHyperlinkLabel);
            this.uxOKGroup.Controls.Add(this.uxOfficeGroup);
            resources.ApplyResources(this.uxOKGroup, "uxOKGroup");
            this.uxOKGroup.Name = "uxOKGroup";
            // 
            // iKsg24KlienciEdycjaView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxOKGroup);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.opImage1);
            this.Controls.Add(this.uxErrorPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("iKsg24KlienciEdycjaView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "iKsg24KlienciEdycjaView";
            this.Controls.SetChildIndex(this.uxErrorPanel, 0);
            this.Controls.SetChildIndex(this.opImage1, 0);
            this.Controls.SetChildIndex(this.uxTitleLabel, 0);
            this.Controls.SetChildIndex(this.uxOKGroup, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeBranchIdDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeContactPersonTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeContactEmailTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNIPTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSelectedCompanySystemDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOfficeGroup)).EndInit();
            this.uxOfficeGroup.ResumeLayout(false);
            this.uxOfficeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNewClientGroup)).EndInit();
            this.uxNewClientGroup.ResumeLayout(false);
            this.uxNewClientGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFakturowanieDalnerixRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).EndInit();
            this.uxErrorPanel.ResumeLayout(false);
            this.uxErrorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).EndInit();
            this.uxOKGroup.ResumeLayout(false);
            this.uxOKGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
