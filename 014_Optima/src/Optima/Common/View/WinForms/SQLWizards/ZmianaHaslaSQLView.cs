/*
 * A WinForms dialog that changes the password of one SQL Server login on each server the current
 * session uses. The constructor collects those servers into a list without duplicates, and the
 * user picks Windows or SQL authentication for an administrator account. On accept, the form first
 * checks that this account can log in and is a sysadmin on each server. Only then does it run
 * master.dbo.sp_password on each one, using the same connection string built from the
 * authentication controls. For "CDNOperator" it also updates the password the application stores,
 * and for every login it records the change twice through SqlUtils.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using Optima.Common.Enums;
using Optima.Common.Help;
using Optima.Common.View.Presenters;
using Optima.Common.View.SQLWizards;
using Optima.Common.View.SQLWizards.Presenters;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using System.Linq;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.SQLWizards
{
    /// <summary>
    /// The form serves as IZmianaHaslaSQLView. All context access goes through the presenter, which
    /// only the two-argument constructor creates.
    /// </summary>
    [View(ViewId.ZmianaHaslaSQL)]
    [ProcedureAttribute(ProcedureId.ZmianaHaslaSQL)]
    public class ZmianaHaslaSQLView : OpFormWithHeader, IZmianaHaslaSQLView
    {
        /// <summary>
        /// Only the context constructor sets this; the parameterless constructor leaves it null.
        /// </summary>
        private ZmianaHaslaSQLPresenter presenter = null;
        /// <summary>
        /// Holds the servers whose login password is changed, in order: the firm's server first,
        /// then the configured one. It has at most two entries.
        /// </summary>
        private List<string> lstServ;
        /// <summary>
        /// The login whose password is changed. It picks the info text and decides whether the
        /// CDNOperator-only steps run.
        /// </summary>
        private string loginSQL;

        /// <summary>
        /// Builds the controls only, so the server list stays empty and no presenter exists.
        /// </summary>
        public ZmianaHaslaSQLView()
        {
            InitializeComponent();
            this.presenter = null;
            this.lstServ = new List<string>();

            this.loginSQL = null;
        }

        public ZmianaHaslaSQLView(ViewContext context, string loginSQL)
            : base(context)
        {
            InitializeComponent();
            this.presenter = null;
            this.lstServ = new List<string>();
            
            this.loginSQL = loginSQL;

            // Created before the server names are read, because Context is reached through the
            // presenter.
            this.presenter = new ZmianaHaslaSQLPresenter(this);

            string Server = presenter.Context.LoginData.Login.Firm.Server;
            string IniServ = presenter.Context.LoginData.Login.Application.Configuration.Server;

            // Duplicates are skipped with a case-sensitive comparison. If both names are "SRV1",
            // the list holds one entry and the password is changed once; "srv1" and "SRV1" would
            // give two entries.
            lstServ.Clear();
            if (!lstServ.Contains(Server)) lstServ.Add(Server);
            if (!lstServ.Contains(IniServ)) lstServ.Add(IniServ);

            // Shown only for the login whose accept branch reads this checkbox.
            opCheckEdit1.Visible = loginSQL == "CDNOperator";
        }

        protected override void OnLoad(EventArgs e)
        {
            // Texts are filled here, not in the constructor. The server label joins the list, for
            // example "SRV1, SRV2".
            this.HeaderText = string.Format(Properties.Resources.ZapiszHasloSQLView_ZmianaHaslaLoginu, this.loginSQL);
            this.uxZmianaHaslaLoginuLabel.Text = string.Format(Optima.Common.View.WinForms.Properties.Resources.ZapiszHasloSQLView_ZmianaHaslaLoginuSerwer, this.loginSQL, string.Join(", ", this.lstServ));
            // The match is case-sensitive, and any other login keeps the label's designer text.
            switch (this.loginSQL)
            {
                case "CDNMenadzer":
                    this.uxInfoLabel.Text = Properties.Resources.ZmianaHaslaSQLView_InfoCDNMenadzer;
                    break;
                case "CDNOperator":
                    this.uxInfoLabel.Text = Properties.Resources.ZmianaHaslaSQLView_InfoCDNOperator;
                    break;
                case "SA":
                    this.uxInfoLabel.Text = Properties.Resources.ZmianaHaslaSQLView_InfoSA;
                    break;

            }

            // The resource text of this label is used as a format string, with {0} replaced by the
            // login.
            this.opLabel2.Text = String.Format(this.opLabel2.Text, this.loginSQL);

            // Sets the ReadOnly state of the administrator fields to match the initial radio
            // selection before the form is shown.
            this.SQLAuthentication_CheckedChanged(null, null);
            base.OnLoad(e);
        }

        /// <summary>
        /// An empty password cancels validation, so focus stays in the field and the error text is
        /// shown.
        /// </summary>
        private void ZapiszHasloSQLView_uxHaslo_Validating(object sender, CancelEventArgs e)
        {
            if (uxHaslo.Text.Length == 0)
            {
                uxHaslo.ErrorText = Optima.Common.View.WinForms.Properties.Resources.ZmianaHaslaSQLView_Haslo_nie_moze_byc_puste;
                e.Cancel = true;
            }
            else
                uxHaslo.ErrorText = "";
        }

        /// <summary>
        /// Compares only with the first field, so two empty fields pass here; the empty case is
        /// caught by the other validator.
        /// </summary>
        private void ZapiszHasloSQLView_uxPowtorzenieHasla_Validating(object sender, CancelEventArgs e)
        {
            if (uxHaslo.Text != uxHasloPowt.Text)
            {
                uxHasloPowt.ErrorText = Optima.Common.View.WinForms.Properties.Resources.ZmianaHaslaSQLView_Wprowadzone_hasla_roznia_sie;
                e.Cancel = true;
            }
            else
                uxHasloPowt.ErrorText = "";
        }

        /// <summary>
        /// Runs validation for the active control, then checks both rules again itself. It moves
        /// focus to the first field that breaks a rule instead of going on.
        /// </summary>
        private void uxAcceptButton_Click(object sender, EventArgs e)
        {
            this.Validate();
            if (uxHaslo.Text.Length == 0)
            { uxHaslo.Focus(); }
            else if (uxHaslo.Text != uxHasloPowt.Text)
            { uxHasloPowt.Focus(); }
            else
            {
                // TestConnection returns true or throws, so any server that cannot log in or lacks
                // sysadmin throws out of the handler before any password is changed.
                bool b = true;
                foreach (string s in this.lstServ)
                {
                    b = b && this.TestConnection(s, true);
                }

                // With an empty server list nothing is changed or recorded, and the form just
                // closes.
                if ((lstServ.Count > 0) & b)
                {
                    foreach (string s in this.lstServ)
                    {
                        try
                        {
                            using (var Polaczenie = new SqlConnection())
                            {
                                Polaczenie.ConnectionString = CreateConnectionString(s);
                                Polaczenie.Open();
                                // With @old set to NULL, sp_password sets the new password for
                                // @loginame without the old one, which needs the rights checked
                                // above.
                                using (var Cmd = new SqlCommand("master.dbo.sp_password", Polaczenie))
                                {
                                    Cmd.CommandType = CommandType.StoredProcedure;
                                    SqlParameter[] Params = {
                                    new SqlParameter("@old", SqlDbType.VarChar) {Value = DBNull.Value},
                                    new SqlParameter("@new", SqlDbType.VarChar) {Value = uxHaslo.Text},
                                    new SqlParameter("@loginame", SqlDbType.VarChar) {Value = loginSQL},
                                };
                                    Cmd.Parameters.AddRange(Params);
                                    Cmd.ExecuteNonQuery();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing server stops the loop. Servers earlier in the list
                            // keep the new password, and later ones are not attempted.
                            throw new ApplicationException(string.Format(Properties.Resources.ZmianaHaslaSQLView_Nie_udalo_sie_zmienic_hasla_0, loginSQL, s, ex.Message));
                        }
                    }

                    // Runs only after every server succeeded, so the stored password matches the
                    // servers. The checkbox chooses between saving it for all users or only the
                    // current one.
                    if (this.loginSQL == "CDNOperator")
                    {
                        this.presenter.Context.Data.ChangeDBPassword(uxHaslo.Text, null);
                        if (opCheckEdit1.Checked)
                            this.presenter.Context.LoginData.Login.Application.SaveDBPasswordAllUsers(uxHaslo.Text);
                        else
                            this.presenter.Context.LoginData.Login.Application.SaveDBPassword(uxHaslo.Text);
                    }

                    // Both entries have the same text and differ only in the first flag.
                    presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(true, OptimaOperationType.ZmianaHaslaSQL, "Zmiana hasła użytkownika '" + loginSQL + "'", 4009, 0, "", false);
                    presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(false, OptimaOperationType.ZmianaHaslaSQL, "Zmiana hasła użytkownika '" + loginSQL + "'", 4009, 0, "", false);
                }
                // Not reached when an exception was thrown above, so the form stays open after a
                // failure.
                this.Close();
            }
        }

        /// <summary>
        /// Looks up the help address by this form's ProcedureId and opens it through the
        /// main-thread invoker.
        /// </summary>
        private void uxPomocButton_Click(object sender, EventArgs e)
        {
            HelpUrlProvider provider = new HelpUrlProvider(presenter.Context.Version);
            string helpUrl = provider.GetById(this.ProcedureId, 0);
            new UriStarter(
                presenter.Context.MainThreadInvoker).Start(helpUrl);
        }

        /// <summary>
        /// Both radio buttons route to the same method, because changing either one can change the
        /// authentication mode.
        /// </summary>
        private void SQLAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            ZmianaAutoryzacji();
        }

        private void opRadioButtonNTAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            ZmianaAutoryzacji();
        }

        /// <summary>
        /// Under Windows authentication the connection ignores these fields, so they are made
        /// read-only.
        /// </summary>
        private void ZmianaAutoryzacji()
        {
            if (opRadioButtonNTAuthentication.Checked)
            {
                uxUzytkownikSQLAdmin.ReadOnly = true;
                uxHasloSQLAdmin.ReadOnly = true;
            }
            else
            {
                uxUzytkownikSQLAdmin.ReadOnly = false;
                uxHasloSQLAdmin.ReadOnly = false;
            }
        }

        #region INTERNAL

        /// <summary>
        /// Always targets master on the given server. PersistSecurityInfo false keeps the password
        /// out of ConnectionString once the connection is open. With Windows authentication the
        /// result is, for example, "Data Source=SRV1;Initial Catalog=master;Integrated
        /// Security=True;Persist Security Info=False".
        /// </summary>
        public string CreateConnectionString(string SqlServerName)
        {
            SqlConnectionStringBuilder Builder = new SqlConnectionStringBuilder();
            Builder.DataSource = SqlServerName;
            Builder.InitialCatalog = "master";
            Builder.PersistSecurityInfo = false;

            if (opRadioButtonNTAuthentication.Checked)
            {
                Builder.IntegratedSecurity = true;
            }
            else
            {
                Builder.IntegratedSecurity = false;
                Builder.UserID = uxUzytkownikSQLAdmin.Text;
                Builder.Password = uxHasloSQLAdmin.Text;
            }

            return Builder.ConnectionString;
        }

        /// <summary>
        /// Opens a connection with the current administrator settings and, if asked, checks the
        /// sysadmin role. It returns true on success and throws ApplicationException otherwise;
        /// Login is used only in the messages.
        /// </summary>
        public bool TestConnection(string SqlServerName, bool testUserIsSysadmin)
        {
            string Login = uxUzytkownikSQLAdmin.Text;
            if (opRadioButtonNTAuthentication.Checked)
                Login = WindowsIdentity.GetCurrent().Name;

            try
            {
                // IS_SRVROLEMEMBER gives NULL for an invalid role, and isnull turns that into 0 so
                // the conversion below always gets a number.
                const string Sql = @"select isnull(IS_SRVROLEMEMBER ('sysadmin'),0)";

                using (var Polaczenie = new SqlConnection())
                {
                    Polaczenie.ConnectionString = CreateConnectionString(SqlServerName);
                    Polaczenie.Open();

                    if (testUserIsSysadmin)
                    {
                        var Cmd = new SqlCommand(Sql, Polaczenie);
                        object con = Cmd.ExecuteScalar();
                        bool ZalogowanyUzytkownikToSysadmin = false;
                        // A null result counts as not being sysadmin.
                        if (con != null)
                        {
                            ZalogowanyUzytkownikToSysadmin = (Convert.ToInt32(con) != 0);
                        }

                        if (!ZalogowanyUzytkownikToSysadmin)
                        {
                            if (!opRadioButtonNTAuthentication.Checked)
                                uxUzytkownikSQLAdmin.Focus();

                            throw new ApplicationException(
                                string.Format(Properties.Resources.SQLSaConnection_Podany_uzytkownik_SQL_0_nie_ma_uprawnien_administratora,
                                    Login, SqlServerName));
                        }
                        return ZalogowanyUzytkownikToSysadmin;
                    }
                }

                // Reached only when the role check was not requested, so a successful open counts
                // as success.
                return true;
            }
            catch (Exception ex)
            {
                // Focus goes to the administrator login only under SQL authentication, since the
                // field is read-only otherwise.
                if (!opRadioButtonNTAuthentication.Checked)
                    uxUzytkownikSQLAdmin.Focus();

                throw new ApplicationException(
                    string.Format(Properties.Resources.SQLSaConnection_Podany_uzytkownik_SQL_0_nie_moze_sie_zalogowac_na_serwerze_SQL,
                        Login, SqlServerName, ex.Message));
            }
        }

        #endregion INTERNAL

        #region FORM AND CONTROLS

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both radio buttons share RadioGroupIndex 1, so only one can be checked. All three
        /// password boxes mask input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZmianaHaslaSQLView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxHaslo = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxHasloPowt = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZmianaHaslaLoginuLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPomocButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxHasloSQLAdmin = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUzytkownikSQLAdmin = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opRadioButtonSQLAuthentication = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.opRadioButtonNTAuthentication = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.opLabel6 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.opLabel8 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opCheckEdit1 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.opLabel9 = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloPowt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloSQLAdmin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownikSQLAdmin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioButtonSQLAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioButtonNTAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            // 
            // uxRibbon.SearchEditItem
            // 
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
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
            // uxInfoLabel
            // 
            resources.ApplyResources(this.uxInfoLabel, "uxInfoLabel");
            this.uxInfoLabel.Name = "uxInfoLabel";
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxHaslo
            // 
            resources.ApplyResources(this.uxHaslo, "uxHaslo");
            this.uxHaslo.MenuManager = this.uxRibbon;
            this.uxHaslo.Name = "uxHaslo";
            this.uxHaslo.Properties.PasswordChar = '*';
            this.uxHaslo.Validating += new System.ComponentModel.CancelEventHandler(this.ZapiszHasloSQLView_uxHaslo_Validating);
            // 
            // uxHasloPowt
            // 
            resources.ApplyResources(this.uxHasloPowt, "uxHasloPowt");
            this.uxHasloPowt.MenuManager = this.uxRibbon;
            this.uxHasloPowt.Name = "uxHasloPowt";
            this.uxHasloPowt.Properties.PasswordChar = '*';
            this.uxHasloPowt.Validating += new System.ComponentModel.CancelEventHandler(this.ZapiszHasloSQLView_uxPowtorzenieHasla_Validating);
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // uxAcceptButton
            // 
            resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
            this.uxAcceptButton.Image = "";
            this.uxAcceptButton.Name = "uxAcceptButton";
            this.uxAcceptButton.Click += new System.EventHandler(this.uxAcceptButton_Click);
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxZmianaHaslaLoginuLabel
            // 
            resources.ApplyResources(this.uxZmianaHaslaLoginuLabel, "uxZmianaHaslaLoginuLabel");
            this.uxZmianaHaslaLoginuLabel.Name = "uxZmianaHaslaLoginuLabel";
            // 
            // uxPomocButton
            // 
            resources.ApplyResources(this.uxPomocButton, "uxPomocButton");
            this.uxPomocButton.Image = "";
            this.uxPomocButton.Name = "uxPomocButton";
            this.uxPomocButton.Click += new System.EventHandler(this.uxPomocButton_Click);
            // 
            // uxHasloSQLAdmin
            // 
            resources.ApplyResources(this.uxHasloSQLAdmin, "uxHasloSQLAdmin");
            this.uxHasloSQLAdmin.Name = "uxHasloSQLAdmin";
            this.uxHasloSQLAdmin.Properties.PasswordChar = '*';
            // 
            // opLabel4
            // 
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // uxUzytkownikSQLAdmin
            // 
            resources.ApplyResources(this.uxUzytkownikSQLAdmin, "uxUzytkownikSQLAdmin");
            this.uxUzytkownikSQLAdmin.Name = "uxUzytkownikSQLAdmin";
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // opRadioButtonSQLAuthentication
            // 
            resources.ApplyResources(this.opRadioButtonSQLAuthentication, "uxAutoryzacjaSQL");
            this.opRadioButtonSQLAuthentication.Name = "uxAutoryzacjaSQL";
            this.opRadioButtonSQLAuthentication.Properties.Caption = resources.GetString("uxAutoryzacjaSQL.Properties.Caption");
            this.opRadioButtonSQLAuthentication.Properties.RadioGroupIndex = 1;
            this.opRadioButtonSQLAuthentication.TabStop = false;
            this.opRadioButtonSQLAuthentication.CheckedChanged += new System.EventHandler(this.SQLAuthentication_CheckedChanged);
            // 
            // opRadioButtonNTAuthentication
            // 
            resources.ApplyResources(this.opRadioButtonNTAuthentication, "uxAutoryzacjaNT");
            this.opRadioButtonNTAuthentication.Name = "uxAutoryzacjaNT";
            this.opRadioButtonNTAuthentication.Properties.Caption = resources.GetString("uxAutoryzacjaNT.Properties.Caption");
            this.opRadioButtonNTAuthentication.Properties.RadioGroupIndex = 1;
            this.opRadioButtonNTAuthentication.CheckedChanged += new System.EventHandler(this.opRadioButtonNTAuthentication_CheckedChanged);
            // 
            // opLabel6
            // 
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            // 
            // opLabel7
            // 
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // separatorControl1
            // 
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.Name = "separatorControl1";
            // 
            // opLabel8
            // 
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // opCheckEdit1
            // 
            resources.ApplyResources(this.opCheckEdit1, "uxHasloDlaWszytkich");
            this.opCheckEdit1.MenuManager = this.uxRibbon;
            this.opCheckEdit1.Name = "uxHasloDlaWszytkich";
            this.opCheckEdit1.Properties.Caption = resources.GetString("uxHasloDlaWszytkich.Properties.Caption");
            // 
            // opLabel9
            // 
            resources.ApplyResources(this.opLabel9, "opLabel9");
            this.opLabel9.Name = "opLabel9";
            // 
            // ZmianaHaslaSQLView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.opLabel9);
            this.Controls.Add(this.opCheckEdit1);
            this.Controls.Add(this.opLabel8);
            this.Controls.Add(this.separatorControl1);
            this.Controls.Add(this.opLabel7);
            this.Controls.Add(this.opLabel6);
            this.Controls.Add(this.uxHasloSQLAdmin);
            this.Controls.Add(this.opLabel4);
            this.Controls.Add(this.uxUzytkownikSQLAdmin);
            this.Controls.Add(this.opLabel5);
            this.Controls.Add(this.opRadioButtonSQLAuthentication);
            this.Controls.Add(this.opRadioButtonNTAuthentication);
            this.Controls.Add(this.uxPomocButton);
            this.Controls.Add(this.uxZmianaHaslaLoginuLabel);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxAcceptButton);
            this.Controls.Add(this.uxHasloPowt);
            this.Controls.Add(this.opLabel3);
            this.Controls.Add(this.uxHaslo);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.uxInfoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ZmianaHaslaSQLView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ZmianaHaslaSQLView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxInfoLabel, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.uxHaslo, 0);
            this.Controls.SetChildIndex(this.opLabel3, 0);
            this.Controls.SetChildIndex(this.uxHasloPowt, 0);
            this.Controls.SetChildIndex(this.uxAcceptButton, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.uxZmianaHaslaLoginuLabel, 0);
            this.Controls.SetChildIndex(this.uxPomocButton, 0);
            this.Controls.SetChildIndex(this.opRadioButtonNTAuthentication, 0);
            this.Controls.SetChildIndex(this.opRadioButtonSQLAuthentication, 0);
            this.Controls.SetChildIndex(this.opLabel5, 0);
            this.Controls.SetChildIndex(this.uxUzytkownikSQLAdmin, 0);
            this.Controls.SetChildIndex(this.opLabel4, 0);
            this.Controls.SetChildIndex(this.uxHasloSQLAdmin, 0);
            this.Controls.SetChildIndex(this.opLabel6, 0);
            this.Controls.SetChildIndex(this.opLabel7, 0);
            this.Controls.SetChildIndex(this.separatorControl1, 0);
            this.Controls.SetChildIndex(this.opLabel8, 0);
            this.Controls.SetChildIndex(this.opCheckEdit1, 0);
            this.Controls.SetChildIndex(this.opLabel9, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloPowt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloSQLAdmin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownikSQLAdmin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioButtonSQLAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioButtonNTAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opCheckEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private IContainer components;
        private OpLabel uxInfoLabel;
        private OpLabel opLabel2;
        private OpTextBox uxHaslo;
        private OpTextBox uxHasloPowt;
        private OpLabel opLabel3;
        private OpButton uxAcceptButton;
        private OpLabel opLabel1;
        private OpLabel uxZmianaHaslaLoginuLabel;
        private OpButton uxPomocButton;
        private OpTextBox uxHasloSQLAdmin;
        private OpLabel opLabel4;
        private OpTextBox uxUzytkownikSQLAdmin;
        private OpLabel opLabel5;
        private OpRadioButton opRadioButtonSQLAuthentication;
        private OpRadioButton opRadioButtonNTAuthentication;
        private OpLabel opLabel6;
        private OpLabel opLabel7;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private OpLabel opLabel8;
        /// <summary>
        /// Visible only for CDNOperator. When checked, the new password is saved for all users
        /// instead of only the current one.
        /// </summary>
        private OpCheckBox opCheckEdit1;
        private OpLabel opLabel9;

        /// <summary>
        /// Passes the interface's Load event through to the form's own Load event.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible => base.Visible;

        void IView.Close() => base.Close();

        #endregion FORM AND CONTROLS
    }
}
