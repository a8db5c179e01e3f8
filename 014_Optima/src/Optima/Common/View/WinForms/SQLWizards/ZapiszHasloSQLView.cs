/*
 * A dialog that asks again for the SQL Server password and checks it by logging in to the master
 * database of the configured server. On success it stores the login in the current user's
 * registry, updates the open data context and saves the password for this user or for all users.
 * OnLoad reads the login from the SQLUser value under the application's Login key and falls back
 * to a fixed default. Testhaslo is shared by the silent Validating handler and by the accept
 * button, which shows messages. A failed accept sets pbZapisUsluga, which makes FormClosing cancel
 * until the cancel button clears it or an accept succeeds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Components;
using System.Data.SqlClient;
using System.Data.Common;

namespace Optima.Common.View.WinForms.SQLWizards
{
    /// <summary>
    /// Formularz do ponownego wpisania hasła do serwera SQL
    /// </summary>
    [ViewAttribute(ViewId.ZapiszHasloSQLView)]
    public class ZapiszHasloSQLView : OpForm
    {
        /// <summary>
        /// Czy trwa zapisywanie do usługi
        /// </summary>
        private bool pbZapisUsluga;

        #region OnLoad
        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e">OnLoad</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The server comes from the application configuration; Testhaslo reads the same value
            // on each call.
            string serverName = OptimaContext.Instance.OptimaAccess.Application.Configuration.Server;
            string login = "CDNOperator";

            //Korzystamy z aktualnego loginu jeśli istnieje włącznie z sys.
            RegistryHelper reg = new RegistryHelper();
            using (Microsoft.Win32.RegistryKey key = reg.OpenApplicationRegistryRootSubKey("Login"))
            {
                // The null check covers a missing Login key; in that case the default login stays.
                if (key != null)
                {
                    string sqlUser = key.GetValue("SQLUser")?.ToString();
                    // A missing or empty SQLUser value also leaves the default login in place.
                    if (sqlUser?.Length > 0)
                        login = sqlUser;
                }
            }

            uxLogin.Text = login;

            // The label's resource text is a format template, with {0} for the server and {1} for
            // the login, and it is filled once here.
            opLabel2.Text = string.Format(opLabel2.Text, serverName, login);

        }
        #endregion

        #region TestHasło
        /// <summary>
        /// Test czy można się logować do bazy wg. wpisanego hasła
        /// </summary>
        /// <param name="showMessage">Czy wyświetlanie komunikatów</param>
        /// <returns></returns>
        private bool Testhaslo(bool showMessage)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection())
                {
                    string ServerName = OptimaContext.Instance.OptimaAccess.Application.Configuration.Server;
                    SqlConnectionStringBuilder connStrBld = new SqlConnectionStringBuilder();

                    connStrBld.DataSource = ServerName;
                    connStrBld.InitialCatalog = "master";
                    connStrBld.PersistSecurityInfo = false;
                    // Always uses SQL authentication with the typed login and password, never
                    // Windows authentication.
                    connStrBld.IntegratedSecurity = false;
                    connStrBld.UserID = uxLogin.Text;
                    connStrBld.Password = uxHaslo.Text;

                    conn.ConnectionString = connStrBld.ConnectionString;
                    conn.Open();
                    // Returning from inside the using block still disposes the connection, which
                    // closes it.
                    return true;
                }
            }
            catch (DbException sqlEx)
            {
                // A DbException with this particular ErrorCode always gives false, without any
                // message, even when showMessage is true.
                if (sqlEx.ErrorCode == -2146232060)
                    return false;
                else
                {
                    // Other database errors are shown and give false when showMessage is set. When
                    // it is not set, they give true, so silent validation does not hold focus in
                    // the box.
                    if (showMessage)
                    {
                        ViewManager.ShowMessage(sqlEx);
                        return false;
                    }
                    else
                        return true;
                }
            }
            catch (Exception ex)
            {
                // Non-database exceptions follow the same rule: shown and false with messages,
                // true without them.
                if (showMessage)
                {
                    ViewManager.ShowMessage(ex);
                    return false;
                }
                else
                    return true;
            }

        }
        #endregion

        #region uxAkceptButton_Click
        /// <summary>
        /// Po zapisaniu hasła
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxAkceptButton_Click(object sender, EventArgs e)
        {
            if (!Testhaslo(true))
            {
                // The flag makes FormClosing cancel any close attempt, so the dialog stays open
                // after a rejected password.
                pbZapisUsluga = true;
                uxHaslo.ErrorText = Properties.Resources.ZapiszHasloSQLView_Nieprawidlowe_haslo;
            }
            else
            {
                pbZapisUsluga = false;
                RegistryHelper reg = new RegistryHelper();
                // CreateSubKey opens the path or creates it under HKEY_CURRENT_USER, so the login
                // is saved even when OnLoad found no key.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(reg.ApplicationRegistrySubPath).CreateSubKey("Login"))
                {
                    key.SetValue("SQLUser", uxLogin.Text);
                }

                // The open data context's password is changed only when that context exists, and
                // this happens before the password is saved.
                if ((OptimaContext.Instance.Data != null))
                    OptimaContext.Instance.Data.ChangeDBPassword(uxHaslo.Text, uxLogin.Text);

                // The checkbox decides whether the password is saved for all users or only for the
                // current one.
                if (uxHasloDlaWszytkich.Checked)
                    OptimaContext.Instance.OptimaAccess.Application.SaveDBPasswordAllUsers(uxHaslo.Text);
                else
                    OptimaContext.Instance.OptimaAccess.Application.SaveDBPassword(uxHaslo.Text);
                
                // OK is set before Close so the caller sees success; otherwise the Cancel default
                // set in the constructor remains.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region uxHaslo_Validating
        /// <summary>
        /// Walidacja hasła
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxHaslo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A rejected password cancels validation, which keeps focus in the password box until
            // the text is fixed.
            if (Testhaslo(false) == false)
            {
                e.Cancel = true;
                uxHaslo.ErrorText = Properties.Resources.ZapiszHasloSQLView_Nieprawidlowe_haslo;
                
            }
            else
                uxHaslo.ErrorText = "";
        }
        #endregion

        #region OnFormClosing
        /// <summary>
        /// Przy zamykaniu
        /// </summary>
        /// <param name="e">Formclosing</param>
        private void ZapiszHasloSQLView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the flag is set, every close attempt is cancelled, including the window's
            // close button.
            if (pbZapisUsluga)
                e.Cancel = true;
        }
        #endregion

        #region uxCancelButton_Click
        /// <summary>
        /// Kasowanie dla przycisku anuluj
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            // The Click handler runs before the Cancel DialogResult closes the form, so clearing
            // the flag here lets that close go through.
            pbZapisUsluga = false;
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

        #region Stały kod
        #region Konstruktory
        /// <SUMMARY>
        /// Konstruktor bezparametrowy dla designera
        /// </SUMMARY>
        public ZapiszHasloSQLView()
        {
            InitializeComponent();
            pbZapisUsluga = false;
            // Cancel is the default, so any close that does not pass a successful accept reports
            // Cancel to the caller.
            DialogResult = DialogResult.Cancel;
        }

        /// <SUMMARY>
        /// Konstruktor z Context-em
        /// </SUMMARY>
        public ZapiszHasloSQLView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            pbZapisUsluga = false;
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZapiszHasloSQLView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList32 = new OpImageListFromGlobalResource(this.components);
            this.uxCancelButton = new OpButton();
            this.opLabel2 = new OpLabel();
            this.uxHaslo = new OpTextBox();
            this.uxAcceptButton = new OpButton();
            this.uxHasloLabel = new OpLabel();
            this.uxLoginLabel = new OpLabel();
            this.uxLogin = new OpTextBox();
            this.uxHasloDlaWszytkich = new OpCheckBox();
            this.opLabel1 = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloDlaWszytkich)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloDlaWszytkich.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList32;
            this.uxRibbon.LargeImages = this.uxImageList32;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Far;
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
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.DialogResult = DialogResult.Cancel;
            this.uxCancelButton.Image = "Anuluj32";
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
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
            this.uxHaslo.Validating += new System.ComponentModel.CancelEventHandler(this.uxHaslo_Validating);
            // 
            // uxAcceptButton
            // 
            resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
            this.uxAcceptButton.Image = "Wybor32";
            this.uxAcceptButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAcceptButton.ImageOptions.Image")));
            this.uxAcceptButton.Name = "uxAcceptButton";
            this.uxAcceptButton.Click += new System.EventHandler(this.uxAkceptButton_Click);
            // 
            // uxHasloLabel
            // 
            resources.ApplyResources(this.uxHasloLabel, "uxHasloLabel");
            this.uxHasloLabel.Name = "uxHasloLabel";
            // 
            // uxLoginLabel
            // 
            resources.ApplyResources(this.uxLoginLabel, "uxLoginLabel");
            this.uxLoginLabel.Name = "uxLoginLabel";
            // 
            // uxLogin
            // 
            resources.ApplyResources(this.uxLogin, "uxLogin");
            this.uxLogin.MenuManager = this.uxRibbon;
            this.uxLogin.Name = "uxLogin";
            // 
            // uxHasloDlaWszytkich
            // 
            resources.ApplyResources(this.uxHasloDlaWszytkich, "uxHasloDlaWszytkich");
            this.uxHasloDlaWszytkich.MenuManager = this.uxRibbon;
            this.uxHasloDlaWszytkich.Name = "uxHasloDlaWszytkich";
            this.uxHasloDlaWszytkich.Properties.Caption = resources.GetString("uxHasloDlaWszytkich.Properties.Caption");
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // ZapiszHasloSQLView
            // 
            this.AcceptButton = this.uxAcceptButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxHasloDlaWszytkich);
            this.Controls.Add(this.uxLoginLabel);
            this.Controls.Add(this.uxLogin);
            this.Controls.Add(this.uxHasloLabel);
            this.Controls.Add(this.uxAcceptButton);
            this.Controls.Add(this.uxHaslo);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.uxCancelButton);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ZapiszHasloSQLView.IconOptions.Icon")));
            this.MinimumSize = this.Size;
            this.Name = "ZapiszHasloSQLView";
            this.FormClosing += new FormClosingEventHandler(this.ZapiszHasloSQLView_FormClosing);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.uxHaslo, 0);
            this.Controls.SetChildIndex(this.uxAcceptButton, 0);
            this.Controls.SetChildIndex(this.uxHasloLabel, 0);
            this.Controls.SetChildIndex(this.uxLogin, 0);
            this.Controls.SetChildIndex(this.uxLoginLabel, 0);
            this.Controls.SetChildIndex(this.uxHasloDlaWszytkich, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloDlaWszytkich.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHasloDlaWszytkich)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
        private OpRibbonPageGroup uxRibbonPageGroup;
        /// <summary>
        /// Container created in InitializeComponent; it owns the image list and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;
        private OpImageListFromGlobalResource uxImageList32;
        private OpButton uxCancelButton;
        private OpLabel opLabel2;
        private OpTextBox uxHaslo;
        private OpButton uxAcceptButton;
        private OpLabel uxHasloLabel;
        private OpLabel uxLoginLabel;
        private OpTextBox uxLogin;
        private OpCheckBox uxHasloDlaWszytkich;
        private OpLabel opLabel1;
    }
}
