/*
 * Shows a fixed-size dialog that asks for a login and a password. Callers may preset either value
 * through Login and Haslo before showing it, and read both back after it closes. The two buttons
 * report OK or Cancel as the dialog result, and Enter and Esc trigger them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Dialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Optima.Common.View.WinForms.Dialogs
{
	/// <summary>
	/// Okno dialogowe z polami loginu i hasła.
	/// </summary>
	public class LoginHasloPuesc : OpForm
	{
		private System.ComponentModel.IContainer components = null;
		private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
		private Optima.Common.View.WinForms.Controls.OpButton uxAccept;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxLogin;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxPassword;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;

		/// <summary>
		/// Tworzy nowy obiekt okna dialogowego.
		/// </summary>
		public LoginHasloPuesc()
        {
			InitializeComponent();
		}

		/// <summary>
		/// Tworzy nowy obiekt okna dialogowego przypisany do kontekstu.
		/// </summary>
		/// <param name="context">Kontekst, do którego należy okno dialogowe.</param>
		public LoginHasloPuesc(ViewContext context)
			: base(context)
		{
			//
			// Required for Windows form designer support
			//
			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// A preset login moves focus to the password box, so only the password needs typing.
			// With an empty login, focus starts at the login box.
			if (uxLogin.Text.Length == 0)
				uxLogin.Focus();
			else
				uxPassword.Focus();
		}

		/// <summary>
		/// Reads and writes the login box text, so a value set before showing also decides the
		/// initial focus in OnShown.
		/// </summary>
		public string Login
		{
			get { return uxLogin.Text; }
			set { uxLogin.Text = value; }
		}

		/// <summary>
		/// Reads and writes the password box text. The '*' mask only affects the screen, so the
		/// value comes back as plain text.
		/// </summary>
		public string Haslo
		{
			get { return uxPassword.Text; }
			set { uxPassword.Text = value; }
		}

		private void uxAccept_Click(object sender, EventArgs e)
		{
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LoginHasloPuesc));
			this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxAccept = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxAccept, resources.GetString("uxAccept.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			// 
			// uxAccept
			// 
			resources.ApplyResources(this.uxAccept, "uxAccept");
			this.uxAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxAccept.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAccept.ImageOptions.Image")));
			this.uxAccept.Name = "uxAccept";
			this.uxAccept.Click += new System.EventHandler(this.uxAccept_Click);
			// 
			// uxLogin
			// 
			resources.ApplyResources(this.uxLogin, "uxLogin");
			this.uxLogin.MenuManager = this.uxRibbon;
			this.uxLogin.Name = "uxLogin";
			// 
			// uxPassword
			// 
			resources.ApplyResources(this.uxPassword, "uxPassword");
			this.uxPassword.MenuManager = this.uxRibbon;
			this.uxPassword.Name = "uxPassword";
			this.uxPassword.Properties.PasswordChar = '*';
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
			// LoginHasloPuesc
			// 
			this.AcceptButton = this.uxAccept;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxCancel;
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.opLabel1);
			this.Controls.Add(this.uxPassword);
			this.Controls.Add(this.uxLogin);
			this.Controls.Add(this.uxAccept);
			this.Controls.Add(this.uxCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "LoginHasloPuesc";
			this.ShowIcon = false;
			this.Controls.SetChildIndex(this.uxCancel, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxAccept, 0);
			this.Controls.SetChildIndex(this.uxLogin, 0);
			this.Controls.SetChildIndex(this.uxPassword, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
