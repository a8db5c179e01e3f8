/*
 * Lets the user pick Windows or SQL Server authentication for a server and turns that choice, plus
 * the login and password boxes, into a connection string for the master database. TestConnection
 * builds that string through CreateConnectionString, opens a connection and can also check
 * sysadmin membership. It reports every failure as an ApplicationException, not as a false result.
 * OnLoad and both radio buttons' CheckedChanged handlers call uxAktualizujKontroki, which makes
 * the login and password boxes read-only whenever Windows authentication is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using System.ServiceProcess;

namespace Optima.Common.View.WinForms.SQLWizards
{
    /// <summary>
    /// UserControl wyświetlany w StepPanel, w formularzu dodawania/edycji serwera SQL
    /// Opcje wyboru rodzaju połączenia serwera SQL (NT, SQL)
    /// </summary>
    public class SQLSaConnection : UserControl
    {
        private System.ComponentModel.IContainer components;

        #region CreateConnectionString
        /// <summary>
        /// Tworzenie connection string dla nazwy serwera sql
        /// w zależności od autoryzacji struktury połączenia
        /// </summary>
        /// <param name="SqlServerName">Nazwa serwera</param>
        /// <returns>Connection string</returns>
        public string CreateConnectionString(string SqlServerName)
        {
            SqlConnectionStringBuilder connStrBld = new SqlConnectionStringBuilder();
            // A null server name is turned into an empty string before it is assigned, so it does
            // not fail here; the connection then fails later, when Open is called.
            connStrBld.DataSource = SqlServerName ?? string.Empty;
            connStrBld.InitialCatalog = "master";
            // With this set to false, an opened connection does not keep the password in its
            // ConnectionString property.
            connStrBld.PersistSecurityInfo = false;
            // Only the Windows radio button is checked here: whenever it is off, the SQL login
            // fields are used, whatever uxAutoryzacjaSQL shows.
            if (uxAutoryzacjaNT.Checked)
                connStrBld.IntegratedSecurity = true;
            else
            {
                connStrBld.IntegratedSecurity = false;
                connStrBld.UserID = uxUzytkownik.Text;
                connStrBld.Password = uxHaslo.Text;
            }
            // Example: server "SRV" with Windows authentication gives Data Source=SRV, Initial
            // Catalog=master, Persist Security Info=False and Integrated Security=True, with no
            // user or password.
            return connStrBld.ConnectionString;
        }
        #endregion

        #region TestConnection
        /// <summary>
        /// Test połączenia
        /// </summary>
        /// <param name="SqlServerName">Nazwa serwera</param>
        /// <param name="testUserIsSysadmin">True gdy ma być testowane czy user ma dostęp sys do serwera sql</param>
        /// <returns>True/false - wystąpił lub nie error</returns>
        public bool TestConnection(string SqlServerName, bool testUserIsSysadmin)
        {
            // userName is used only to format the error messages; under Windows authentication it
            // is the current Windows account name.
            string userName = uxUzytkownik.Text;
            if (uxAutoryzacjaNT.Checked)
                userName = WindowsIdentity.GetCurrent().Name;

            try
            {
                // IS_SRVROLEMEMBER can return NULL, and isnull maps that to 0, so the value below
                // always converts to an integer.
                string sql = "select isnull(IS_SRVROLEMEMBER ('sysadmin'),0)";

                using (SqlConnection cnn2 = new SqlConnection())
                {
                    cnn2.ConnectionString = CreateConnectionString(SqlServerName);
                    // Open throws on bad credentials or an unreachable server, and the catch below
                    // handles it.
                    cnn2.Open();

                    if (testUserIsSysadmin)
                    {
                        SqlCommand cmd2 = new SqlCommand(sql, cnn2);
                        object result2 = cmd2.ExecuteScalar();
                        bool sysadmin = false;
                        if (result2 != null)
                        {
                            // Any non-zero result, for example 1, counts as sysadmin; 0 does not.
                            sysadmin = Convert.ToInt32(result2) != 0;
                        }
                        if (sysadmin == false)
                        {
                            // Focus moves to the login box only under SQL authentication, because
                            // under Windows authentication the box is read-only.
                            if (uxAutoryzacjaNT.Checked == false)
                                uxUzytkownik.Focus();
                            throw new ApplicationException(string.Format(Properties.Resources.SQLSaConnection_Podany_uzytkownik_SQL_0_nie_ma_uprawnien_administratora, userName, SqlServerName));
                        }

                        // At this point the value can only be true, because a false result has
                        // already thrown.
                        return sysadmin;
                    }
                }

                // When the sysadmin check is skipped, a successful Open is enough for success.
                return true;
            }
            catch (Exception ex)
            {
                // Every exception is wrapped with the user, the server and the original message,
                // so callers must catch ApplicationException and not rely on a false return.
                if (uxAutoryzacjaNT.Checked == false)
                    uxUzytkownik.Focus();
                throw new ApplicationException(string.Format(Properties.Resources.SQLSaConnection_Podany_uzytkownik_SQL_0_nie_moze_sie_zalogowac_na_serwerze_SQL , userName, SqlServerName, ex.Message));
            }
        }
        #endregion


        #region OnLoad
        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e">OnLoad</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Sets the read-only state to match the radio selection that is in place when the
            // control is loaded.
            uxAktualizujKontroki();
        }
        #endregion

        #region uxAutoryzacjaSQL_CheckedChanged
        /// <summary>
        /// uxAutoryzacjaSQL_CheckedChanged
        /// </summary>
        /// <param name="sender">uxAutoryzacjaSQL_CheckedChanged</param>
        /// <param name="e">EventArgs</param>
        private void uxAutoryzacjaSQL_CheckedChanged(object sender, EventArgs e)
        {
            uxAktualizujKontroki();
        }
        #endregion

        #region uxAutoryzacjaNT_CheckedChanged
        /// <summary>
        /// uxAutoryzacjaNT_CheckedChanged
        /// </summary>
        /// <param name="sender">uxAutoryzacjaNT_CheckedChanged</param>
        /// <param name="e">EventArgs</param>
        private void uxAutoryzacjaNT_CheckedChanged(object sender, EventArgs e)
        {
            uxAktualizujKontroki();
        }
        #endregion


        #region uxAktualizujKontroki
        /// <summary>
        /// uxAktualizujKontroki
        /// </summary>
        private void uxAktualizujKontroki()
        {
            // Text typed earlier stays in the boxes, and CreateConnectionString ignores it while
            // Windows authentication is on.
            if (uxAutoryzacjaNT.Checked)
            {
                uxUzytkownik.ReadOnly = true;
                uxHaslo.ReadOnly = true;
            }
            else
            {
                uxUzytkownik.ReadOnly = false;
                uxHaslo.ReadOnly = false;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region #region Stale kody
        #region Konstruktor
        /// <summary>
        /// SQLSaConnection
        /// </summary>
        public SQLSaConnection()
        {
            InitializeComponent();
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SQLSaConnection));
            this.opGroup1 = new OpGroup();
            this.uxHaslo = new OpTextBox();
            this.opLabel2 = new OpLabel();
            this.uxUzytkownik = new OpTextBox();
            this.opLabel1 = new OpLabel();
            this.uxAutoryzacjaSQL = new OpRadioButton();
            this.uxAutoryzacjaNT = new OpRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).BeginInit();
            this.opGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownik.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoryzacjaSQL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoryzacjaNT.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // opGroup1
            // 
            this.opGroup1.CheckGroupMode = CheckGroupMode.None;
            this.opGroup1.CollapsingEnabled = false;
            this.opGroup1.Controls.Add(this.uxHaslo);
            this.opGroup1.Controls.Add(this.opLabel2);
            this.opGroup1.Controls.Add(this.uxUzytkownik);
            this.opGroup1.Controls.Add(this.opLabel1);
            this.opGroup1.Controls.Add(this.uxAutoryzacjaSQL);
            this.opGroup1.Controls.Add(this.uxAutoryzacjaNT);
            resources.ApplyResources(this.opGroup1, "opGroup1");
            this.opGroup1.Name = "opGroup1";
            this.opGroup1.ShowAnimation = false;
            this.opGroup1.TopDownCollapse = false;
            this.opGroup1.UncollapsibleAreaAlwaysAtTheBottom = false;
            // 
            // uxHaslo
            // 
            resources.ApplyResources(this.uxHaslo, "uxHaslo");
            this.uxHaslo.Name = "uxHaslo";
            this.uxHaslo.Properties.PasswordChar = '*';
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxUzytkownik
            // 
            resources.ApplyResources(this.uxUzytkownik, "uxUzytkownik");
            this.uxUzytkownik.Name = "uxUzytkownik";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxAutoryzacjaSQL
            // 
            resources.ApplyResources(this.uxAutoryzacjaSQL, "uxAutoryzacjaSQL");
            this.uxAutoryzacjaSQL.Name = "uxAutoryzacjaSQL";
            this.uxAutoryzacjaSQL.Properties.Caption = resources.GetString("uxAutoryzacjaSQL.Properties.Caption");
            this.uxAutoryzacjaSQL.Properties.RadioGroupIndex = 1;
            this.uxAutoryzacjaSQL.TabStop = false;
            this.uxAutoryzacjaSQL.CheckedChanged += new System.EventHandler(this.uxAutoryzacjaSQL_CheckedChanged);
            // 
            // uxAutoryzacjaNT
            // 
            resources.ApplyResources(this.uxAutoryzacjaNT, "uxAutoryzacjaNT");
            this.uxAutoryzacjaNT.Name = "uxAutoryzacjaNT";
            this.uxAutoryzacjaNT.Properties.Caption = resources.GetString("uxAutoryzacjaNT.Properties.Caption");
            this.uxAutoryzacjaNT.Properties.RadioGroupIndex = 1;
            this.uxAutoryzacjaNT.CheckedChanged += new System.EventHandler(this.uxAutoryzacjaNT_CheckedChanged);
            // 
            // SQLSaConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.opGroup1);
            this.Name = "SQLSaConnection";
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).EndInit();
            this.opGroup1.ResumeLayout(false);
            this.opGroup1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownik.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoryzacjaSQL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoryzacjaNT.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
        /// <summary>
        /// Public field for the group that holds every radio button, label and text box of this
        /// control.
        /// </summary>
        public OpGroup opGroup1;
        private OpRadioButton uxAutoryzacjaSQL;
        /// <summary>
        /// Both radio buttons share RadioGroupIndex 1, so checking one unchecks the other and fires
        /// both CheckedChanged handlers.
        /// </summary>
        private OpRadioButton uxAutoryzacjaNT;
        private OpTextBox uxHaslo;
        private OpLabel opLabel2;
        private OpTextBox uxUzytkownik;
        private OpLabel opLabel1;
    }
}
