namespace Optima.Common.View.WinForms.Dialogs
{
    
    
    /// <summary>
    /// Klasa reprezentuje logowanie na poziomie SQL
    /// </summary>
    [View(global::Optima.Common.View.ViewId.OptimaUpdaterLoginSQL)]
    [global::SmartAssembly.Attributes.DoNotPrune()]
    [global::SmartAssembly.Attributes.DoNotPruneType()]
    public class OptimaUpdaterLoginSQL : OpForm
    {
        /// <summary>
        /// Klasa reprezentuje logowanie na poziomie SQL
        /// </summary>
        public OptimaUpdaterLoginSQL()
        {
            this.InitializeComponent();
            this.RequiredServer = true;
        }

        /// <summary>
        /// Klasa reprezentuje logowanie na poziomie SQL
        /// </summary>
        public OptimaUpdaterLoginSQL(global::Optima.Common.View.WinForms.ViewContext context) : 
                base(context)
        {
            this.InitializeComponent();
            this.RequiredServer = true;
        }

        /// <summary>
        /// Określa czy wymagany jest serwer
        /// </summary>
        public bool RequiredServer
        {
            get
            {
                return _requiredServer;
            }
            set
            {
                _requiredServer = value;
                this.uxPomin.Visible = (_requiredServer == false);
            }
        }

        /// <summary>
        /// Metoda ustawia serwer
        /// </summary>
        public void ServerName(string name)
        {
            this._serverName = name;
            this.uxServer.Text = _serverName;
        }

        /// <summary>
        /// Metoda zwraca connection string ustawiony przez użytkownika
        /// </summary>
        public string GetConnectionString()
        {
            return _connectionString;
        }

        /// <summary>
        /// Zdarzenie kliknięcia w przycisk akceptuj
        /// </summary>
        private void uxAccept_Click(object sender, System.EventArgs e)
        {
            System.Data.SqlClient.SqlConnectionStringBuilder cb = new System.Data.SqlClient.SqlConnectionStringBuilder();
            cb.DataSource = _serverName;

            if (uxLoginNT.Checked == true)
            {
                cb.IntegratedSecurity = true;
            }
            else
            {
                cb.IntegratedSecurity = false;
                cb.Password = this.uxPassword.Text;
                cb.UserID = this.uxLogin.Text;
            }

            _connectionString = cb.ConnectionString;

            //sprawdz czy podane parametry polaczenia umozliwiaja prace z baza
            try
            {
                using (System.Data.SqlClient.SqlConnection sqlConnection =
                            new System.Data.SqlClient.SqlConnection(_connectionString))
                {
                    sqlConnection.Open();
                    sqlConnection.Close();
                }
            }
            catch (System.Exception ex)
            {
                _connectionString = "";
                throw new System.Exception(Optima.Common.View.WinForms.Properties.Resources
                    .OptimaUpdaterLoginSQL_Nieprawidlowe_dane_autoryzacyjne, ex);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// Handler wywoływany przy zmianie logowania
        /// </summary>
        private void uxLoginNT_CheckedChanged(object sender, System.EventArgs e)
        {
            if (uxLoginNT.Checked == true)
            {
                this.uxLogin.Properties.ReadOnly = true;
                this.uxPassword.Properties.ReadOnly = true;
                this.uxAccept.Enabled = true;
            }

        }        

        /// <summary>
        /// Handler wywoływany przy zmianie logowania
        /// </summary>
        private void uxLoginSQL_CheckedChanged(object sender, System.EventArgs e)
        {
            if (uxLoginSQL.Checked == true)
            {
                this.uxLogin.Properties.ReadOnly = false;
                this.uxPassword.Properties.ReadOnly = false;
                this.uxAccept.Enabled = (this.uxLogin.Text.Length > 0);
            }

        }

        /// <summary>
        /// Nazwa serwera
        /// </summary>
        private string _serverName;

        /// <summary>
        /// Czy serwer jest wymagany
        /// </summary>
        private bool _requiredServer = true;

        /// <summary>
        /// Połączenie
        /// </summary>
        private string _connectionString = "";

        /// <summary>
        /// Zdarzenie zmiany loginu
        /// </summary>
        private void uxLogin_EditValueChanged(object sender, System.EventArgs e)
        {
            this.uxAccept.Enabled = (this.uxLogin.Text.Length > 0);
        }

        /// <summary>
        /// Handler przycisku pomiń
        /// </summary>
        private void uxPomin_Click(object sender, System.EventArgs e)
        {
            if (this.RequiredServer == false)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
                this.Close();
            }
        }

        /// <summary>
        /// Zwalnianie zasobów
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((_contents != null))
                {
                    _contents.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Kod automatycznie wygenerowany przez Projektant składników

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OptimaUpdaterLoginSQL));
            this.uxAccept = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opGroup1 = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxLoginSQL = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.uxLoginNT = new Optima.Common.View.WinForms.Controls.OpRadioButton();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxServer = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPomin = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).BeginInit();
            this.opGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginSQL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginNT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxServer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAccept, resources.GetString("uxAccept.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPomin, resources.GetString("uxPomin.StatusMessage"));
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
            // uxAccept
            // 
            resources.ApplyResources(this.uxAccept, "uxAccept");
            this.uxAccept.Image = "Wybor32";
            ((DevExpress.Utils.ImageOptions)(this.uxAccept.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxAccept.ImageOptions.Image")));
            this.uxAccept.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.uxAccept.Name = "uxAccept";
            this.uxAccept.Click += new System.EventHandler(this.uxAccept_Click);
            // 
            // uxLogin
            // 
            resources.ApplyResources(this.uxLogin, "uxLogin");
            this.uxLogin.MenuManager = this.uxRibbon;
            this.uxLogin.Name = "uxLogin";
            this.uxLogin.Properties.ReadOnly = true;
            this.uxLogin.EditValueChanged += new System.EventHandler(this.uxLogin_EditValueChanged);
            // 
            // uxPassword
            // 
            resources.ApplyResources(this.uxPassword, "uxPassword");
            this.uxPassword.MenuManager = this.uxRibbon;
            this.uxPassword.Name = "uxPassword";
            this.uxPassword.Properties.PasswordChar = '*';
            this.uxPassword.Properties.ReadOnly = true;
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            this.opLabel3.UseMnemonic = false;
            // 
            // opGroup1
            // 
            this.opGroup1.CollapsingEnabled = false;
            this.opGroup1.Controls.Add(this.uxLoginSQL);
            this.opGroup1.Controls.Add(this.uxLoginNT);
            this.opGroup1.Controls.Add(this.opLabel1);
            this.opGroup1.Controls.Add(this.opLabel2);
            this.opGroup1.Controls.Add(this.uxLogin);
            this.opGroup1.Controls.Add(this.uxPassword);
            resources.ApplyResources(this.opGroup1, "opGroup1");
            this.opGroup1.Name = "opGroup1";
            // 
            // uxLoginSQL
            // 
            resources.ApplyResources(this.uxLoginSQL, "uxLoginSQL");
            this.uxLoginSQL.MenuManager = this.uxRibbon;
            this.uxLoginSQL.Name = "uxLoginSQL";
            this.uxLoginSQL.Properties.Caption = resources.GetString("uxLoginSQL.Properties.Caption");
            this.uxLoginSQL.Properties.RadioGroupIndex = 1;
            this.uxLoginSQL.TabStop = false;
            this.uxLoginSQL.CheckedChanged += new System.EventHandler(this.uxLoginSQL_CheckedChanged);
            // 
            // uxLoginNT
            // 
            resources.ApplyResources(this.uxLoginNT, "uxLoginNT");
            this.uxLoginNT.MenuManager = this.uxRibbon;
            this.uxLoginNT.Name = "uxLoginNT";
            this.uxLoginNT.Properties.Caption = resources.GetString("uxLoginNT.Properties.Caption");
            this.uxLoginNT.Properties.RadioGroupIndex = 1;
            this.uxLoginNT.CheckedChanged += new System.EventHandler(this.uxLoginNT_CheckedChanged);
            // 
            // opLabel4
            // 
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // uxServer
            // 
            resources.ApplyResources(this.uxServer, "uxServer");
            this.uxServer.MenuManager = this.uxRibbon;
            this.uxServer.Name = "uxServer";
            this.uxServer.Properties.ReadOnly = true;
            // 
            // uxPomin
            // 
            resources.ApplyResources(this.uxPomin, "uxPomin");
            this.uxPomin.Image = "Next32";
            ((DevExpress.Utils.ImageOptions)(this.uxPomin.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxPomin.ImageOptions.Image")));
            this.uxPomin.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.uxPomin.Name = "uxPomin";
            this.uxPomin.Click += new System.EventHandler(this.uxPomin_Click);
            // 
            // OptimaUpdaterLoginSQL
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPomin);
            this.Controls.Add(this.opLabel4);
            this.Controls.Add(this.uxServer);
            this.Controls.Add(this.opGroup1);
            this.Controls.Add(this.opLabel3);
            this.Controls.Add(this.uxAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.Name = "OptimaUpdaterLoginSQL";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxAccept, 0);
            this.Controls.SetChildIndex(this.opLabel3, 0);
            this.Controls.SetChildIndex(this.opGroup1, 0);
            this.Controls.SetChildIndex(this.uxServer, 0);
            this.Controls.SetChildIndex(this.opLabel4, 0);
            this.Controls.SetChildIndex(this.uxPomin, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).EndInit();
            this.opGroup1.ResumeLayout(false);
            this.opGroup1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginSQL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginNT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxServer.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer _contents = null;
        private Controls.OpButton uxAccept;
        private Controls.OpTextBox uxLogin;
        private Controls.OpTextBox uxPassword;
        private Controls.OpLabel opLabel1;
        private Controls.OpLabel opLabel2;
        private Controls.OpLabel opLabel3;
        private Controls.OpGroup opGroup1;
        private Controls.OpRadioButton uxLoginSQL;
        private Controls.OpRadioButton uxLoginNT;
        private Controls.OpLabel opLabel4;
        private Controls.OpTextBox uxServer;
        private Controls.OpButton uxPomin;
    }
}
