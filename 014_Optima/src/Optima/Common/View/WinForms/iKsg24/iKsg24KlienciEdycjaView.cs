/*
 * Runs a dialog that adds a client and records it in the company databases. The constructor checks
 * the operator's permission and prepares the service helper. OnLoad fills both dropdowns through
 * the presenter, pre-fills the fields and attaches validation rules, or switches to an error
 * layout when no branch list comes back. Save checks the fields in screen order, passes them to
 * the presenter, keeps the returned id in AddedClientId and then writes settings with SQL before
 * closing. The presenter, the helper and the validation provider are shared by all the handlers.
 */
using System;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Presenters.iKsg24;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using DevExpress.Utils;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Optima.Common.View.WinForms.Components.Validation.Rule;


namespace Optima.Common.View.WinForms.iKsg24
{
    [Procedure(ProcedureId.iKsg24)]
    [View(ViewId.iKsg24KlienciEdycja)]
    public class iKsg24KlienciEdycjaView : OpForm, IiKsg24KlienciEdycjaView
    {
        #region Fields
        /// <summary>
        /// Holds the id returned by the presenter's Save; it stays -1 until a save returns a
        /// non-negative value, so callers reading AddedClientId after a cancel get -1.
        /// </summary>
        private int _addedClientId;
        private iKsg24KlienciEdycjaPresenter _presenter;
        private iKsg24APIHelper _apiHelper;
        /// <summary>
        /// Set in OnLoad; null means the presenter could not load branches and the form shows the
        /// error layout, while an empty list still counts as loaded.
        /// </summary>
        private List<string> _branches;
        #endregion

        #region Properties

        public int AddedClientId
        {
            get { return _addedClientId; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Winforms designer requires default constructor with no parameters.
        /// It is used to edit _view in designer. It shouldn't be used to run an application.
        /// </summary>
        public iKsg24KlienciEdycjaView()
        {
            _addedClientId = -1;
            _presenter = null;
            _apiHelper = null;
            _branches = null;
            InitializeComponent();
        }

        /// <summary>
        /// Presenter can construct this _view using this ctor.
        /// It isn't available for winforms designer.
        /// </summary>
        /// <param name="context"></param>
        public iKsg24KlienciEdycjaView(ViewContext context)
            : base(context)
        {
            // Fields are reset before InitializeComponent so the controls exist before the
            // presenter is created below.
            _addedClientId = -1;
            _presenter = null;
            _apiHelper = null;
            _branches = null;
            InitializeComponent();

            // The presenter receives this view; the permission check that follows throws
            // OptimaMessageException when the operator parameter is 0, so construction fails and
            // no form is shown.
            _presenter = new iKsg24KlienciEdycjaPresenter(this);
            int prawoDoPrzegladaniaIDodawaniaKlientow = _presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow;
            if (prawoDoPrzegladaniaIDodawaniaKlientow == 0)
                throw new OptimaMessageException(OptimaMessageId.iKsg24_BrakUprawnieniaDoEdycjiKlientow);

            // A new service is created only when the global service slot is still null, so later
            // dialogs reuse the one created here.
            _apiHelper = new iKsg24APIHelper(this._presenter.Context, base.Context, this);
            if (this._presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
            {
                _apiHelper.CreateService(false);
            }
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Everything below depends on a non-null list; LoadDefaultData reads _branches.Count,
            // so it must not run in error mode.
            _branches = _presenter.LoadOfficeBranches();
            if (_branches != null)
            {
                uxExchangeBranchIdDropDown.DataSource = _branches;
                uxSelectedCompanySystemDropDown.DataSource = _presenter.LoadPrograms();
                LoadDefaultData();

                // Dodajemy walidacje email
                OpEmailValidationRule rule = new OpEmailValidationRule("uxOfficeContactEmailTextBoxValidationRule");
                // Critical marks an invalid contact email as an error rather than a warning, so
                // DoValidate in CzyDaneSaPoprawne rejects it.
                rule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                this._validationProvider.SetValidationRule(uxOfficeContactEmailTextBox, rule);

                // Value 1 matches the first radio item, which InitializeComponent gives Value = 1;
                // the second item has 0, and the chosen value is later written to the database as
                // text.
                uxFakturowanieDalnerixRadioGroup.EditValue = 1;
            }
            else
            {
                ErrorMode();
            }
        }

        private void LoadDefaultData()
        {
            // A non-empty branch name from the configuration is selected by its text; otherwise
            // the first branch is chosen when the list has any.
            string defaultBranchName = _presenter.GetBranchNameFromConfig();
            if (!string.IsNullOrEmpty(defaultBranchName))
                uxExchangeBranchIdDropDown.SelectedItem = defaultBranchName;
            else if (_branches.Count > 0)
                uxExchangeBranchIdDropDown.SelectedIndex = 0;

            uxExchangeBranchIdDropDown.SelectedItem = defaultBranchName; // Can be empty
            uxExchangeBranchIdDropDown.Select();
            // The office contact person and email are pre-filled from the logged-in operator's
            // parameters and stay editable.
            uxOfficeContactPersonTextBox.Text = _presenter.Context.OptimaAccess.LoginInfo.OperatorParam.Nazwisko;
            uxOfficeContactEmailTextBox.Text = _presenter.Context.OptimaAccess.LoginInfo.OperatorParam.Email;

            // dodajemy walidację NIPu
            OpiKsg24NipValidationRule rule;
            // When CzyBazaBR is true, the NIP box stays empty and gets a rule that needs the
            // presenter context. Otherwise it is filled from the stamp values, and the login is
            // also filled unless CzyIWD is true.
            if (_presenter.CzyBazaBR)
            {
                rule = new OpiKsg24NipValidationRule("uxNipTextBoxValidationRule");
                rule.Context = this._presenter.Context;
                rule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                this._validationProvider.SetValidationRule(uxNIPTextBox, rule);
            }
            else
            {
                uxNIPTextBox.Text = _presenter.Context.OptimaAccess.GlobalVariables.PieczatkaNipE;
                if (!_presenter.CzyIWD)
                    uxLoginTextBox.Text = _presenter.Context.OptimaAccess.GlobalVariables.PieczatkaEmail;
            }

            // Setting SelectedItem raises SelectedIndexChanged, which swaps the label and
            // validation rule of the login box to match this program.
            uxSelectedCompanySystemDropDown.SelectedItem = _presenter.Programy_DalnerixMojeBR_lub_DalnerixERPXT;

            // Focus goes to the first field still needing input: an empty NIP, then a missing
            // program (SelectedIndex -1), otherwise the login.
            if (string.IsNullOrEmpty(uxNIPTextBox.Text))
                uxNIPTextBox.Select();
            else if (uxSelectedCompanySystemDropDown.SelectedIndex == -1)
                uxSelectedCompanySystemDropDown.Select();
            else
                uxLoginTextBox.Select();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// The service is restarted only when the helper reports unauthorized access; otherwise
        /// nothing happens.
        /// </summary>
        public void CheckRestartService()
        {
            if (_apiHelper.UnauthorizedAccess())
                _apiHelper.RestartService();
        }

        /// <summary>
        /// Hides all input so nothing can be saved, and shows the error panel with its image and
        /// labels centred horizontally.
        /// </summary>
        private void ErrorMode()
        {
            uxSaveButton.Enabled = uxSaveButton.Visible = false;
            uxOKGroup.Visible = false;

            uxErrorPanel.Visible = true;
            uxErrorPanel.Visible = true;
            // Centre formula x = Width/2 - control.Width/2; for a 600 px wide form and a 200 px
            // wide image, x = 300 - 100 = 200, and Y is kept.
            uxErrImage.Location = new System.Drawing.Point(this.Width / 2 - uxErrImage.Width / 2, uxErrImage.Location.Y);
            uxErrLabel1.Location = new System.Drawing.Point(this.Width / 2 - uxErrLabel1.Width / 2, uxErrLabel1.Location.Y);
            uxErrLabel2.Location = new System.Drawing.Point(this.Width / 2 - uxErrLabel2.Width / 2, uxErrLabel2.Location.Y);

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// Wired in InitializeComponent. The login is cleared only when the dropdown reports
        /// IsModified, and the validation rule for the login box is replaced on every selection
        /// change.
        /// </summary>
        private void uxSelectedCompanySystemDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //wymaganie - gdy zmieniamy system, to nie chcemy przenosić na nowy system danych które wypełnił operator na poprzednim - więc wyczyszczamy login
            //aby wyczyścić dane z domyślnego loginu water podanego w konfigu
            if (uxSelectedCompanySystemDropDown.IsModified)
                uxLoginTextBox.Text = string.Empty;

            // The program is compared by its displayed text. One program expects an email address
            // as login, and any other expects digits only. Both rules use the same rule name and
            // are set on the same control.
            if (uxSelectedCompanySystemDropDown.Text == _presenter.Programy_DalnerixMojeBR_lub_DalnerixERPXT)
            {
                // przełączamy walidację email
                uxLoginLabel.Text = Properties.iKsiegowosc24Resources.AdresEMailKlienta;
                OpEmailValidationRule rule = new OpEmailValidationRule("uxLoginTextBoxValidationRule");
                rule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                this._validationProvider.SetValidationRule(uxLoginTextBox, rule);
            }
            else
            {
                // przełączamy walidację ID DALNERIX
                uxLoginLabel.Text = Properties.iKsiegowosc24Resources.IDDalnerixTwojegoKlienta;
                OpOnlyDigitsValidationRule rule = new OpOnlyDigitsValidationRule("uxLoginTextBoxValidationRule");
                rule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                this._validationProvider.SetValidationRule(uxLoginTextBox, rule);
            }
        }

        /// <summary>
        /// Create hyperlink to help by label: uxHelpHyperlinkLabel.
        /// Hyperlink is stored in resx file.
        /// </summary>
        private void uxHelpHyperlinkLabel_HyperlinkClick(Object sender, HyperlinkClickEventArgs e)
        {
            // The help address comes from resources, and an empty string is passed as the run
            // arguments.
            UrlRunner runner = new UrlRunner(_presenter.Context);
            runner.Run(Properties.iKsiegowosc24Resources.Link_Help, ""); // The second parameter are arguments for run.
        }

        /// <summary>
        /// Create hyperlink to help by label: uxRegulationsLabel.
        /// Hyperlink is stored in resx file.
        /// </summary>
        private void uxRegulationsLabel_HyperlinkClick(Object sender, HyperlinkClickEventArgs e)
        {
            UrlRunner runner = new UrlRunner(_presenter.Context);
            runner.Run(Properties.iKsiegowosc24Resources.Link_Regulations, "");
        }

        /// <summary>
        /// Gets the id branch chosen in OfficeBranch dropdown list.
        /// </summary>
        /// <returns>Selected BranchId</returns>
        private int GetChoosenBranchId()
        {
            // The branch is resolved to an id by the text of the selected item. CzyDaneSaPoprawne
            // rejects a missing selection before this is called during save.
            return _presenter.GetOfficeBranchId(Convert.ToString(uxExchangeBranchIdDropDown.SelectedItem));
        }

        private void uxSaveButton_Click(object sender, EventArgs e)
        {
            // The presenter's Save runs only when every field passes validation;
            // GetChoosenBranchId is evaluated as one of its arguments.
            if (CzyDaneSaPoprawne())
            {
                _addedClientId = _presenter.Save(
                    uxNIPTextBox.Text,
                    uxLoginTextBox.Text,
                    GetChoosenBranchId(),
                    uxSelectedCompanySystemDropDown.Text,
                    uxOfficeContactEmailTextBox.Text,
                    uxOfficeContactPersonTextBox.Text
                    );
            }

            // A non-negative id means the client was added; only then are the extra SQL steps run
            // and the form closed, otherwise it stays open for correction.
            if (_addedClientId >= 0)
            {
                // Only for the program held in Programy_DalnerixERPOptima, the communication
                // configuration row of the current company gets the two constants and the typed
                // login as partner id.
                if (uxSelectedCompanySystemDropDown.Text == _presenter.Programy_DalnerixERPOptima)
                {
                    //dodatkowo trzeba utworzyć konfigurację do komunikacji
                    const int cTypWymiany_iKsg24 = 3; //Dalnerix Księgowość
                    const int cAplikacja_DalnerixERP = 2; // Dalnerix ERP XT
                    SqlParameter[] partnerPar = new SqlParameter[]
                        {
                                new SqlParameter("partnerId", System.Data.SqlDbType.NVarChar)
                                {
                                    Value = uxLoginTextBox.Text
                                }
                        };
                    // The constants and the company id are formatted into the SQL text, while the
                    // login travels as the @partnerId parameter.
                    _presenter.Context.Data.SqlUtils.ExecuteSqlQuery(String.Format("UPDATE cdn.UWDKonfig SET UKn_TypWymiany = {0}, UKn_PartnerID = @partnerId, UKn_Aplikacja = {1} WHERE UKn_BazID = {2}", cTypWymiany_iKsg24, cAplikacja_DalnerixERP, _presenter.Context.LoginData.CompanyId), true, partnerPar);
                }

                // najpierw czytamy wszystkie firmy w bazie
                DataTable db = _presenter.Context.Data.SqlUtils.GetSqlDataTable("select Baz_NazwaSerwera, Baz_NazwaBazy from cdn.UWDKonfig join cdn.Bazy on Baz_BazID = UKn_BazID", true);
                foreach (DataRow row in db.Rows)
                {
                    string serverName = Convert.ToString(row["Baz_NazwaSerwera"]);
                    string baseName = Convert.ToString(row["Baz_NazwaBazy"]);
                    // Brackets are closed by doubling any ']' inside a name, as T-SQL requires;
                    // server "a]b" and database "X" give "[a]]b].[X].".
                    string basePath = "[" + serverName.Replace("]", "]]") + "]." + "[" + baseName.Replace("]", "]]") + "].";
                    // dla firmy do której mamy wczytane dane TozsamoscP, TozsamoscE, NIPP, NIPE
                    string queryPieczatka = "SELECT IsNull(PC_NipE, '') FROM " + basePath + @"cdn.Pieczatki where PC_Aktualna = 1";
                    // The IF EXISTS wrapper returns an empty string when there is no current
                    // stamp, so each database yields one value to compare.
                    string nipPieczatki = _presenter.Context.Data.SqlUtils.GetSqlString("IF EXISTS(" + queryPieczatka + 
                        ") " + queryPieczatka + " ELSE SELECT ''");
                    // najpierw sprawdzmy czy NIP_E z bazy jest taki sam jak wprowadzony
                    if (nipPieczatki.Replace("-", "").Replace(" ", "") == Convert.ToString(uxNIPTextBox.EditValue).Replace("-", "").Replace(" ", ""))
                    {
                        // oznacza że właśnie w tej bazie dodajemy klienta - czyli musimy ustawić ustawienie: Klient fakturuje w programie dalnerix
                        // w tym ustawieniu obsługujemy drogę PDF i VAT
                        SqlParameter[] par = new SqlParameter[]
                            {
                                    new SqlParameter("val", System.Data.SqlDbType.NVarChar)
                                    {
                                        // The radio value 1 or 0 is sent as the text "1" or "0".
                                        Value = Convert.ToString(uxFakturowanieDalnerixRadioGroup.EditValue)
                                    }
                            };
                        // Updates the row with Fir_Numer 3331 when it exists, otherwise inserts it
                        // with the same value and a fixed description, so it runs safely more than
                        // once.
                        _presenter.Context.Data.SqlUtils.ExecuteSqlQuery("IF EXISTS (SELECT * FROM " + basePath + @"cdn.Firma WHERE Fir_Numer = 3331) 
                            UPDATE " + basePath + @"cdn.Firma SET Fir_Wartosc = @val WHERE Fir_Numer = 3331 
                            ELSE INSERT INTO " + basePath + @"cdn.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES(3331, @val, 'Czy Klient fakturuje w programie Dalnerix')", false, par);
                    }
                }

                // The form closes only after a successful save, so AddedClientId holds the new id
                // for the caller.
                this.Close();
            }
        }

        /// <summary>
        /// Checks wether all data is correct.
        /// </summary>
        private bool CzyDaneSaPoprawne()
        {
            // The checks run in screen order, and the first failure focuses its control and
            // returns, so only one problem is pointed out per click; DoValidate applies the rules
            // set on the control.
            if ((String.IsNullOrEmpty(uxNIPTextBox.Text)) || !uxNIPTextBox.DoValidate())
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

            // SelectedIndex is -1 while no branch is chosen.
            if (uxExchangeBranchIdDropDown.SelectedIndex < 0) // Wyjątek wyrzucany, gdy nie zostanie rozwinięta lista z oddziałami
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
            // Closing without saving leaves AddedClientId at -1, unless an earlier save already
            // set it.
            this.Close();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the required flags and the rules set at design time and replaced at runtime; each
        /// DoValidate call in CzyDaneSaPoprawne is checked against it.
        /// </summary>
        private Optima.Common.View.WinForms.Components.OpValidationProvider _validationProvider;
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
        /// Disposes the designer container, which also owns the validation provider and the
        /// behavior manager.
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
        /// Builds the controls, loads texts and layout from resources, marks the six input fields
        /// as required and attaches the designer's NIP rule. It also wires five event handlers and
        /// gives the two radio items the values 1 and 0. MinimumSize is set to the resource-applied
        /// size, so the form cannot be made smaller than its design size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24KlienciEdycjaView));
            Optima.Common.View.WinForms.Components.Validation.OpNipValidationRule opNipValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.OpNipValidationRule("opNipValidationRule1");
            this._validationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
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
            ((System.ComponentModel.ISupportInitialize)(this._validationProvider)).BeginInit();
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
            this._validationProvider.SetRequired(this.uxExchangeBranchIdDropDown, true);
            // 
            // uxOfficeContactPersonTextBox
            // 
            resources.ApplyResources(this.uxOfficeContactPersonTextBox, "uxOfficeContactPersonTextBox");
            this.uxOfficeContactPersonTextBox.MenuManager = this.uxRibbon;
            this.uxOfficeContactPersonTextBox.Name = "uxOfficeContactPersonTextBox";
            this._validationProvider.SetRequired(this.uxOfficeContactPersonTextBox, true);
            // 
            // uxOfficeContactEmailTextBox
            // 
            resources.ApplyResources(this.uxOfficeContactEmailTextBox, "uxOfficeContactEmailTextBox");
            this.uxOfficeContactEmailTextBox.MenuManager = this.uxRibbon;
            this.uxOfficeContactEmailTextBox.Name = "uxOfficeContactEmailTextBox";
            this._validationProvider.SetRequired(this.uxOfficeContactEmailTextBox, true);
            // 
            // uxNIPTextBox
            // 
            resources.ApplyResources(this.uxNIPTextBox, "uxNIPTextBox");
            this.uxNIPTextBox.MenuManager = this.uxRibbon;
            this.uxNIPTextBox.Name = "uxNIPTextBox";
            this._validationProvider.SetRequired(this.uxNIPTextBox, true);
            this._validationProvider.SetValidationRule(this.uxNIPTextBox, opNipValidationRule1);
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
            this._validationProvider.SetRequired(this.uxSelectedCompanySystemDropDown, true);
            this.uxSelectedCompanySystemDropDown.SelectedIndexChanged += new System.EventHandler(this.uxSelectedCompanySystemDropDown_SelectedIndexChanged);
            // 
            // uxLoginTextBox
            // 
            resources.ApplyResources(this.uxLoginTextBox, "uxLoginTextBox");
            this.uxLoginTextBox.MenuManager = this.uxRibbon;
            this.uxLoginTextBox.Name = "uxLoginTextBox";
            this._validationProvider.SetRequired(this.uxLoginTextBox, true);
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
            this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxHelpHyperlinkLabel
            // 
            this.uxHelpHyperlinkLabel.AllowHtmlString = true;
            this.uxHelpHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxHelpHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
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
            this.uxRegulationsLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.uxRegulationsLabel, "uxRegulationsLabel");
            this.uxRegulationsLabel.Name = "uxRegulationsLabel";
            this.uxRegulationsLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxRegulationsLabel_HyperlinkClick);
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.Image = "Save32";
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.Image = "Anuluj32";
            this.uxAnulujButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnulujButton.ImageOptions.Image")));
            this.uxAnulujButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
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
            this.uxErrLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.uxErrLabel2, "uxErrLabel2");
            this.uxErrLabel2.Name = "uxErrLabel2";
            // 
            // uxErrLabel1
            // 
            this.uxErrLabel1.AllowHtmlString = true;
            this.uxErrLabel1.Appearance.Options.UseTextOptions = true;
            this.uxErrLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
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
            ((System.ComponentModel.ISupportInitialize)(this._validationProvider)).EndInit();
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
