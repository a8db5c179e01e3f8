namespace Optima.Common.View.WinForms.IBard24.Backup
{
  partial class OpIBardBackupLoginView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Kod generowany przez Projektant składników

    /// <summary> 
    /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
    /// jej zawartości w edytorze kodu.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpIBardBackupLoginView));
      this.uxInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxServerAdminInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxServerAdminLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
      this.uxServerAdminPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
      this.uxIBardAccountInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxIBardAccountLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
      this.uxIBardAccountPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
      this.uxHelp = new Optima.Common.View.WinForms.Controls.OpButton();
      this.uxAccept = new Optima.Common.View.WinForms.Controls.OpButton();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxServerAdminLogin.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxServerAdminPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxIBardAccountLogin.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxIBardAccountPassword.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxInfoLabel
      // 
      resources.ApplyResources(this.uxInfoLabel, "uxInfoLabel");
      this.uxInfoLabel.Name = "uxInfoLabel";
      // 
      // uxServerAdminInfoLabel
      // 
      resources.ApplyResources(this.uxServerAdminInfoLabel, "uxServerAdminInfoLabel");
      this.uxServerAdminInfoLabel.Name = "uxServerAdminInfoLabel";
      // 
      // uxServerAdminLogin
      // 
      resources.ApplyResources(this.uxServerAdminLogin, "uxServerAdminLogin");
      this.uxServerAdminLogin.MenuManager = this.uxRibbon;
      this.uxServerAdminLogin.Name = "uxServerAdminLogin";
      this.uxServerAdminLogin.Properties.NullValuePrompt = resources.GetString("uxServerAdminLogin.Properties.NullValuePrompt");
      this.uxServerAdminLogin.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxServerAdminLogin.Properties.NullValuePromptShowForEmptyValue")));
      this.uxServerAdminLogin.EditValueChanged += new System.EventHandler(this.OnCredentialsChanged);
      // 
      // uxServerAdminPassword
      // 
      resources.ApplyResources(this.uxServerAdminPassword, "uxServerAdminPassword");
      this.uxServerAdminPassword.MenuManager = this.uxRibbon;
      this.uxServerAdminPassword.Name = "uxServerAdminPassword";
      this.uxServerAdminPassword.Properties.NullValuePrompt = resources.GetString("uxServerAdminPassword.Properties.NullValuePrompt");
      this.uxServerAdminPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxServerAdminPassword.Properties.NullValuePromptShowForEmptyValue")));
      this.uxServerAdminPassword.Properties.PasswordChar = '*';
      this.uxServerAdminPassword.EditValueChanged += new System.EventHandler(this.OnCredentialsChanged);
      // 
      // uxIBardAccountInfoLabel
      // 
      resources.ApplyResources(this.uxIBardAccountInfoLabel, "uxIBardAccountInfoLabel");
      this.uxIBardAccountInfoLabel.Name = "uxIBardAccountInfoLabel";
      // 
      // uxIBardAccountLogin
      // 
      resources.ApplyResources(this.uxIBardAccountLogin, "uxIBardAccountLogin");
      this.uxIBardAccountLogin.MenuManager = this.uxRibbon;
      this.uxIBardAccountLogin.Name = "uxIBardAccountLogin";
      this.uxIBardAccountLogin.Properties.NullValuePrompt = resources.GetString("uxIBardAccountLogin.Properties.NullValuePrompt");
      this.uxIBardAccountLogin.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxIBardAccountLogin.Properties.NullValuePromptShowForEmptyValue")));
      this.uxIBardAccountLogin.EditValueChanged += new System.EventHandler(this.OnCredentialsChanged);
      // 
      // uxIBardAccountPassword
      // 
      resources.ApplyResources(this.uxIBardAccountPassword, "uxIBardAccountPassword");
      this.uxIBardAccountPassword.MenuManager = this.uxRibbon;
      this.uxIBardAccountPassword.Name = "uxIBardAccountPassword";
      this.uxIBardAccountPassword.Properties.NullValuePrompt = resources.GetString("uxIBardAccountPassword.Properties.NullValuePrompt");
      this.uxIBardAccountPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxIBardAccountPassword.Properties.NullValuePromptShowForEmptyValue")));
      this.uxIBardAccountPassword.Properties.PasswordChar = '*';
      this.uxIBardAccountPassword.EditValueChanged += new System.EventHandler(this.OnCredentialsChanged);
      // 
      // uxHelp
      // 
      resources.ApplyResources(this.uxHelp, "uxHelp");
      this.uxHelp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      this.uxHelp.Name = "uxHelp";
      this.uxHelp.Click += new System.EventHandler(this.OnHelpClick);
      // 
      // uxAccept
      // 
      resources.ApplyResources(this.uxAccept, "uxAccept");
      this.uxAccept.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      this.uxAccept.Name = "uxAccept";
      this.uxAccept.ReadOnly = true;
      this.uxAccept.Click += new System.EventHandler(this.OnAcceptClick);
      // 
      // OpIBardBackupLoginView
      // 
      this.AcceptButton = this.uxAccept;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxAccept);
      this.Controls.Add(this.uxHelp);
      this.Controls.Add(this.uxIBardAccountPassword);
      this.Controls.Add(this.uxIBardAccountLogin);
      this.Controls.Add(this.uxIBardAccountInfoLabel);
      this.Controls.Add(this.uxServerAdminPassword);
      this.Controls.Add(this.uxServerAdminLogin);
      this.Controls.Add(this.uxServerAdminInfoLabel);
      this.Controls.Add(this.uxInfoLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OpIBardBackupLoginView";
      this.ShowIcon = false;
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      this.Controls.SetChildIndex(this.uxInfoLabel, 0);
      this.Controls.SetChildIndex(this.uxServerAdminInfoLabel, 0);
      this.Controls.SetChildIndex(this.uxServerAdminLogin, 0);
      this.Controls.SetChildIndex(this.uxServerAdminPassword, 0);
      this.Controls.SetChildIndex(this.uxIBardAccountInfoLabel, 0);
      this.Controls.SetChildIndex(this.uxIBardAccountLogin, 0);
      this.Controls.SetChildIndex(this.uxIBardAccountPassword, 0);
      this.Controls.SetChildIndex(this.uxHelp, 0);
      this.Controls.SetChildIndex(this.uxAccept, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxServerAdminLogin.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxServerAdminPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxIBardAccountLogin.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxIBardAccountPassword.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    // *** Kontrolki ***
    private Optima.Common.View.WinForms.Controls.OpLabel uxInfoLabel;
    private Optima.Common.View.WinForms.Controls.OpLabel uxServerAdminInfoLabel;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxServerAdminLogin;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxServerAdminPassword;
    private Optima.Common.View.WinForms.Controls.OpLabel uxIBardAccountInfoLabel;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxIBardAccountLogin;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxIBardAccountPassword;
    private Optima.Common.View.WinForms.Controls.OpButton uxHelp;
    private Optima.Common.View.WinForms.Controls.OpButton uxAccept;
	}
}
