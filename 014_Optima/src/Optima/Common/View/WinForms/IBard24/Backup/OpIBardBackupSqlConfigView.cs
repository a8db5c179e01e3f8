/*
 * Shows a modal dialog for two credential tasks on a SQL server, and hands each one to a presenter
 * built from either a server description or a backup task. The first part takes a login (the user
 * name is filled in as "CDNBackup") or Windows authentication, and passes it to SaveSqlLogin. The
 * second part takes administrator credentials plus a new password typed twice, and passes them to
 * SaveCdnBackupNewPassword. Each save button stays read-only until its inputs are valid. A
 * successful save closes the dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.View;
using Optima.Common.View.IBard24.Backup;
using Optima.Common.View.Presenters.IBard24.Backup;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.IBard24.Backup
{
	[View(ViewId.IBard24OkienkoSqlLoginInfo)]
	public class OpIBardBackupSqlConfigView : OpForm, IOpIBardBackupSqlConfigView
	{
		/// <summary>
		/// Created only by the two constructors that take a context. OnLoad and both save handlers
		/// read it.
		/// </summary>
		readonly OpIBardBackupSqlConfigPresenter Presenter;

		public OpIBardBackupSqlConfigView()
		{
			components = null;
			InitializeComponent();
		}

		public OpIBardBackupSqlConfigView(ViewContext context, OpIBardBackupSqlServerInfo sqlServer)
			: base(context)
		{
			components = null;
			InitializeComponent();
			Presenter = new OpIBardBackupSqlConfigPresenter(this, sqlServer);

			// Widens the save button across the space the hidden skip button used, including the
			// margins between them. For example, 100 + 3 + 3 + 80 gives 186.
			uxSaveButton.Width += uxSaveButton.Margin.Right + uxSkipButton.Margin.Left + uxSkipButton.Width;
			uxSkipButton.Visible = false;
		}

		public OpIBardBackupSqlConfigView(ViewContext context, OpIBard24BackupTaskInfo taskInfo)
			: base(context)
		{
			components = null;
			InitializeComponent();
			Presenter = new OpIBardBackupSqlConfigPresenter(this, taskInfo);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The resource text is used as a format string, so its {0} placeholder receives the
			// server's visible name. This must run after InitializeComponent has applied the
			// resources.
			uxSqlLoginInfoLabel1.Text = System.String.Format(uxSqlLoginInfoLabel1.Text, Presenter.SqlServer.VisibleName);
			uxCdnBackupInfoLabel1.Text = System.String.Format(uxCdnBackupInfoLabel1.Text, "CDNBackup");
			uxCdnBackupNewPasswordLabel.Text = System.String.Format(uxCdnBackupNewPasswordLabel.Text, "CDNBackup");
			uxSqlLoginUserName.Text = "CDNBackup";
			// The user name is already filled in, so focus starts on the password.
			uxSqlLoginPassword.Select();
		}

		void uxSaveButton_Click(object a, EventArgs b)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				// If this call throws, the finally block restores the cursor, and the DialogResult
				// and Close lines are skipped, so the dialog stays open.
				Presenter.SaveSqlLogin(uxSqlLoginUserName.Text, uxSqlLoginPassword.Text, uxSqlLoginNt.Checked);
			}
			finally
			{
				Cursor = DefaultCursor;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		void uxSaveNewPasswordButton_Click(object a, EventArgs b)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				Presenter.SaveCdnBackupNewPassword(uxCdnBackupNewPassword.Text, uxCdnBackupAdminUserName.Text, uxCdnBackupAdminPassword.Text, uxCdnBackupAdminNt.Checked);
			}
			finally
			{
				Cursor = DefaultCursor;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		void uxLogin_EditValueChanged(object a, EventArgs b)
		{
			// && binds tighter than ||, so a checked NT box alone is enough. Otherwise both fields
			// must be non-empty. For example, unchecked, user "sa" and an empty password give
			// false, which leaves the button read-only.
			bool enableSave = uxSqlLoginNt.Checked || !System.String.IsNullOrEmpty(uxSqlLoginUserName.Text) && !System.String.IsNullOrEmpty(uxSqlLoginPassword.Text);
			uxSaveButton.ReadOnly = !enableSave;
		}

		void uxAdminLogin_EditValueChanged(object a, EventArgs b)
		{
			bool enableSave = uxCdnBackupAdminNt.Checked || !System.String.IsNullOrEmpty(uxCdnBackupAdminUserName.Text) && !System.String.IsNullOrEmpty(uxCdnBackupAdminPassword.Text);
			// == compares the two strings ordinally. An empty new password fails even when the
			// repeat is also empty.
			bool passwordCorrect = !System.String.IsNullOrEmpty(uxCdnBackupNewPassword.Text) && uxCdnBackupNewPassword.Text == uxCdnBackupNewPasswordRepeat.Text;
			uxSaveNewPasswordButton.ReadOnly = !enableSave || !passwordCorrect;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private OpLabel uxSqlLoginInfoLabel1;
		private OpLabel uxSqlLoginInfoLabel2;
		private OpLabel uxSqlLoginUserNameLabel;
		private OpTextBox uxSqlLoginUserName;
		private OpLabel uxSqlLoginPasswordLabel;
		private OpTextBox uxSqlLoginPassword;
		private OpCheckBox uxSqlLoginNt;
		private OpLabel uxSqlLoginNtInfoLabel;
		private OpButton uxSaveButton;
		private OpButton uxSkipButton;
		private OpLabel uxLine;
		private OpLabel uxCdnBackupInfoLabel1;
		private OpLabel uxCdnBackupInfoLabel2;
		private OpLabel uxCdnBackupAuthorizationInfoLabel;
		private OpLabel uxCdnBackupAdminUserNameLabel;
		private OpTextBox uxCdnBackupAdminUserName;
		private OpLabel uxCdnBackupAdminPasswordLabel;
		private OpTextBox uxCdnBackupAdminPassword;
		private OpCheckBox uxCdnBackupAdminNt;
		private OpLabel uxCdnBackupNewPasswordLabel;
		private OpTextBox uxCdnBackupNewPassword;
		private OpLabel uxCdnBackupNewPasswordRepeatLabel;
		private OpTextBox uxCdnBackupNewPasswordRepeat;
		private OpButton uxSaveNewPasswordButton;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpIBardBackupSqlConfigView));
			this.uxSqlLoginInfoLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSqlLoginInfoLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSqlLoginUserNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSqlLoginUserName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxSqlLoginPasswordLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSqlLoginPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxSqlLoginNt = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxSqlLoginNtInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxSaveButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxSkipButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxLine = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupInfoLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupInfoLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupAuthorizationInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupAdminUserNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupAdminUserName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxCdnBackupAdminPasswordLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupAdminPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxCdnBackupAdminNt = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxCdnBackupNewPasswordLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupNewPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxCdnBackupNewPasswordRepeatLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxCdnBackupNewPasswordRepeat = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxSaveNewPasswordButton = new Optima.Common.View.WinForms.Controls.OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginNt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginNt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminNt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminNt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupNewPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupNewPasswordRepeat.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxSqlLoginInfoLabel1
			// 
			this.uxSqlLoginInfoLabel1.AllowHtmlString = true;
			resources.ApplyResources(this.uxSqlLoginInfoLabel1, "uxSqlLoginInfoLabel1");
			this.uxSqlLoginInfoLabel1.Name = "uxSqlLoginInfoLabel1";
			// 
			// uxSqlLoginInfoLabel2
			// 
			resources.ApplyResources(this.uxSqlLoginInfoLabel2, "uxSqlLoginInfoLabel2");
			this.uxSqlLoginInfoLabel2.Name = "uxSqlLoginInfoLabel2";
			// 
			// uxSqlLoginUserNameLabel
			// 
			resources.ApplyResources(this.uxSqlLoginUserNameLabel, "uxSqlLoginUserNameLabel");
			this.uxSqlLoginUserNameLabel.Name = "uxSqlLoginUserNameLabel";
			// 
			// uxSqlLoginUserName
			// 
			resources.ApplyResources(this.uxSqlLoginUserName, "uxSqlLoginUserName");
			this.uxSqlLoginUserName.MenuManager = this.uxRibbon;
			this.uxSqlLoginUserName.Name = "uxSqlLoginUserName";
			this.uxSqlLoginNt.SetStateOnChecked(this.uxSqlLoginUserName, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.ReadOnly);
			this.uxSqlLoginUserName.EditValueChanged += new System.EventHandler(this.uxLogin_EditValueChanged);
			// 
			// uxSqlLoginPasswordLabel
			// 
			resources.ApplyResources(this.uxSqlLoginPasswordLabel, "uxSqlLoginPasswordLabel");
			this.uxSqlLoginPasswordLabel.Name = "uxSqlLoginPasswordLabel";
			// 
			// uxSqlLoginPassword
			// 
			resources.ApplyResources(this.uxSqlLoginPassword, "uxSqlLoginPassword");
			this.uxSqlLoginPassword.MenuManager = this.uxRibbon;
			this.uxSqlLoginPassword.Name = "uxSqlLoginPassword";
			this.uxSqlLoginPassword.Properties.PasswordChar = '*';
			this.uxSqlLoginNt.SetStateOnChecked(this.uxSqlLoginPassword, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.ReadOnly);
			this.uxSqlLoginPassword.EditValueChanged += new System.EventHandler(this.uxLogin_EditValueChanged);
			// 
			// uxSqlLoginNt
			// 
			this.uxSqlLoginNt.AllowManageOtherControlsState = true;
			resources.ApplyResources(this.uxSqlLoginNt, "uxSqlLoginNt");
			this.uxSqlLoginNt.MenuManager = this.uxRibbon;
			this.uxSqlLoginNt.Name = "uxSqlLoginNt";
			this.uxSqlLoginNt.Properties.Caption = resources.GetString("uxSqlLoginNt.Properties.Caption");
			this.uxSqlLoginNt.EditValueChanged += new System.EventHandler(this.uxLogin_EditValueChanged);
			// 
			// uxSqlLoginNtInfoLabel
			// 
			resources.ApplyResources(this.uxSqlLoginNtInfoLabel, "uxSqlLoginNtInfoLabel");
			this.uxSqlLoginNtInfoLabel.Name = "uxSqlLoginNtInfoLabel";
			// 
			// uxSaveButton
			// 
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.Name = "uxSaveButton";
			this.uxSaveButton.ReadOnly = true;
			this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
			// 
			// uxSkipButton
			// 
			this.uxSkipButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxSkipButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxSkipButton, "uxSkipButton");
			this.uxSkipButton.Name = "uxSkipButton";
			// 
			// uxLine
			// 
			resources.ApplyResources(this.uxLine, "uxLine");
			this.uxLine.LineVisible = true;
			this.uxLine.Name = "uxLine";
			// 
			// uxCdnBackupInfoLabel1
			// 
			resources.ApplyResources(this.uxCdnBackupInfoLabel1, "uxCdnBackupInfoLabel1");
			this.uxCdnBackupInfoLabel1.Name = "uxCdnBackupInfoLabel1";
			// 
			// uxCdnBackupInfoLabel2
			// 
			resources.ApplyResources(this.uxCdnBackupInfoLabel2, "uxCdnBackupInfoLabel2");
			this.uxCdnBackupInfoLabel2.Name = "uxCdnBackupInfoLabel2";
			// 
			// uxCdnBackupAuthorizationInfoLabel
			// 
			resources.ApplyResources(this.uxCdnBackupAuthorizationInfoLabel, "uxCdnBackupAuthorizationInfoLabel");
			this.uxCdnBackupAuthorizationInfoLabel.Name = "uxCdnBackupAuthorizationInfoLabel";
			// 
			// uxCdnBackupAdminUserNameLabel
			// 
			resources.ApplyResources(this.uxCdnBackupAdminUserNameLabel, "uxCdnBackupAdminUserNameLabel");
			this.uxCdnBackupAdminUserNameLabel.Name = "uxCdnBackupAdminUserNameLabel";
			// 
			// uxCdnBackupAdminUserName
			// 
			resources.ApplyResources(this.uxCdnBackupAdminUserName, "uxCdnBackupAdminUserName");
			this.uxCdnBackupAdminUserName.MenuManager = this.uxRibbon;
			this.uxCdnBackupAdminUserName.Name = "uxCdnBackupAdminUserName";
			this.uxCdnBackupAdminNt.SetStateOnChecked(this.uxCdnBackupAdminUserName, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.ReadOnly);
			this.uxCdnBackupAdminUserName.EditValueChanged += new System.EventHandler(this.uxAdminLogin_EditValueChanged);
			// 
			// uxCdnBackupAdminPasswordLabel
			// 
			resources.ApplyResources(this.uxCdnBackupAdminPasswordLabel, "uxCdnBackupAdminPasswordLabel");
			this.uxCdnBackupAdminPasswordLabel.Name = "uxCdnBackupAdminPasswordLabel";
			// 
			// uxCdnBackupAdminPassword
			// 
			resources.ApplyResources(this.uxCdnBackupAdminPassword, "uxCdnBackupAdminPassword");
			this.uxCdnBackupAdminPassword.MenuManager = this.uxRibbon;
			this.uxCdnBackupAdminPassword.Name = "uxCdnBackupAdminPassword";
			this.uxCdnBackupAdminPassword.Properties.PasswordChar = '*';
			this.uxCdnBackupAdminNt.SetStateOnChecked(this.uxCdnBackupAdminPassword, Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked.ReadOnly);
			this.uxCdnBackupAdminPassword.EditValueChanged += new System.EventHandler(this.uxAdminLogin_EditValueChanged);
			// 
			// uxCdnBackupAdminNt
			// 
			this.uxCdnBackupAdminNt.AllowManageOtherControlsState = true;
			resources.ApplyResources(this.uxCdnBackupAdminNt, "uxCdnBackupAdminNt");
			this.uxCdnBackupAdminNt.MenuManager = this.uxRibbon;
			this.uxCdnBackupAdminNt.Name = "uxCdnBackupAdminNt";
			this.uxCdnBackupAdminNt.Properties.Caption = resources.GetString("uxCdnBackupAdminNt.Properties.Caption");
			this.uxCdnBackupAdminNt.EditValueChanged += new System.EventHandler(this.uxAdminLogin_EditValueChanged);
			// 
			// uxCdnBackupNewPasswordLabel
			// 
			resources.ApplyResources(this.uxCdnBackupNewPasswordLabel, "uxCdnBackupNewPasswordLabel");
			this.uxCdnBackupNewPasswordLabel.Name = "uxCdnBackupNewPasswordLabel";
			// 
			// uxCdnBackupNewPassword
			// 
			resources.ApplyResources(this.uxCdnBackupNewPassword, "uxCdnBackupNewPassword");
			this.uxCdnBackupNewPassword.MenuManager = this.uxRibbon;
			this.uxCdnBackupNewPassword.Name = "uxCdnBackupNewPassword";
			this.uxCdnBackupNewPassword.Properties.PasswordChar = '*';
			this.uxCdnBackupNewPassword.EditValueChanged += new System.EventHandler(this.uxAdminLogin_EditValueChanged);
			// 
			// uxCdnBackupNewPasswordRepeatLabel
			// 
			resources.ApplyResources(this.uxCdnBackupNewPasswordRepeatLabel, "uxCdnBackupNewPasswordRepeatLabel");
			this.uxCdnBackupNewPasswordRepeatLabel.Name = "uxCdnBackupNewPasswordRepeatLabel";
			// 
			// uxCdnBackupNewPasswordRepeat
			// 
			resources.ApplyResources(this.uxCdnBackupNewPasswordRepeat, "uxCdnBackupNewPasswordRepeat");
			this.uxCdnBackupNewPasswordRepeat.MenuManager = this.uxRibbon;
			this.uxCdnBackupNewPasswordRepeat.Name = "uxCdnBackupNewPasswordRepeat";
			this.uxCdnBackupNewPasswordRepeat.Properties.PasswordChar = '*';
			this.uxCdnBackupNewPasswordRepeat.EditValueChanged += new System.EventHandler(this.uxAdminLogin_EditValueChanged);
			// 
			// uxSaveNewPasswordButton
			// 
			this.uxSaveNewPasswordButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxSaveNewPasswordButton, "uxSaveNewPasswordButton");
			this.uxSaveNewPasswordButton.Name = "uxSaveNewPasswordButton";
			this.uxSaveNewPasswordButton.ReadOnly = true;
			this.uxSaveNewPasswordButton.Click += new System.EventHandler(this.uxSaveNewPasswordButton_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxSkipButton;
			this.Controls.Add(this.uxSaveNewPasswordButton);
			this.Controls.Add(this.uxCdnBackupNewPasswordRepeat);
			this.Controls.Add(this.uxCdnBackupNewPasswordRepeatLabel);
			this.Controls.Add(this.uxCdnBackupNewPassword);
			this.Controls.Add(this.uxCdnBackupNewPasswordLabel);
			this.Controls.Add(this.uxCdnBackupAdminNt);
			this.Controls.Add(this.uxCdnBackupAdminPassword);
			this.Controls.Add(this.uxCdnBackupAdminPasswordLabel);
			this.Controls.Add(this.uxCdnBackupAdminUserName);
			this.Controls.Add(this.uxCdnBackupAdminUserNameLabel);
			this.Controls.Add(this.uxCdnBackupAuthorizationInfoLabel);
			this.Controls.Add(this.uxCdnBackupInfoLabel2);
			this.Controls.Add(this.uxCdnBackupInfoLabel1);
			this.Controls.Add(this.uxLine);
			this.Controls.Add(this.uxSkipButton);
			this.Controls.Add(this.uxSaveButton);
			this.Controls.Add(this.uxSqlLoginNtInfoLabel);
			this.Controls.Add(this.uxSqlLoginNt);
			this.Controls.Add(this.uxSqlLoginPassword);
			this.Controls.Add(this.uxSqlLoginPasswordLabel);
			this.Controls.Add(this.uxSqlLoginUserName);
			this.Controls.Add(this.uxSqlLoginUserNameLabel);
			this.Controls.Add(this.uxSqlLoginInfoLabel2);
			this.Controls.Add(this.uxSqlLoginInfoLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpIBardBackupSqlConfigView";
			this.ShowIcon = false;
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginInfoLabel1, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginInfoLabel2, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginUserNameLabel, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginUserName, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginPasswordLabel, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginPassword, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginNt, 0);
			this.Controls.SetChildIndex(this.uxSqlLoginNtInfoLabel, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxSkipButton, 0);
			this.Controls.SetChildIndex(this.uxLine, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupInfoLabel1, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupInfoLabel2, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAuthorizationInfoLabel, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAdminUserNameLabel, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAdminUserName, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAdminPasswordLabel, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAdminPassword, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupAdminNt, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupNewPasswordLabel, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupNewPassword, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupNewPasswordRepeatLabel, 0);
			this.Controls.SetChildIndex(this.uxCdnBackupNewPasswordRepeat, 0);
			this.Controls.SetChildIndex(this.uxSaveNewPasswordButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginNt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSqlLoginNt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminNt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupAdminNt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupNewPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCdnBackupNewPasswordRepeat.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region IView Members

		/// <summary>
		/// Forwards IView.Load subscriptions to the form's own Load event, so handlers fire when
		/// the form loads.
		/// </summary>
		event EventHandler IView.Load
		{
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible { get { return this.Visible; } }

		void IView.Close()
		{
			Close();
		}
		#endregion
	}
}
