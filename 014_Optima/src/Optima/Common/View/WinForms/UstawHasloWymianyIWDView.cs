/*
 * A dialog that asks for a password, passes it to its presenter for checking, and closes only when
 * the presenter accepts it. OnLoad puts eMail into the prompt text. The Save click either sets the
 * OK flag and closes the form, or shows an error on the password box, which is cleared when focus
 * leaves the box. Callers read OK, Password and the checkbox once the dialog has closed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls;
using DevExpress.Utils;
namespace Optima.Common.View.WinForms
{
	[SmartAssembly.Attributes.DoNotPrune(), SmartAssembly.Attributes.DoNotPruneType(), View(ViewId.UstawHasloWymianyIWD), Procedure(ProcedureId.UstawHasloWymianyIWD)]
	public class UstawHasloWymianyIWDView : OpForm, IUstawHasloWymianyIWDView
	{
		private string g_eMail;

		public string eMail
		{
			set { g_eMail = value; }

			get { return g_eMail; }
		}

		private UstawHasloWymianyIWDPresenter _presenter;
		/// <summary>
		/// Only an accepted save sets this flag, so closing the dialog with Cancel or the window
		/// frame leaves OK false.
		/// </summary>
		private bool _close = false;


		public UstawHasloWymianyIWDView()
			: base()
		{
			InitializeComponent();
			_presenter = null;
			_close = false;
		}

		public UstawHasloWymianyIWDView(ViewContext context)
			: base(context)
		{
			InitializeComponent();

			_presenter = new UstawHasloWymianyIWDPresenter(this);
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);


			// Runs after base.OnLoad and swaps eMail in for a fixed piece of the label's resource
			// text, so eMail must be set before the form is shown. A null eMail removes that
			// piece.
			uxLabel1.Text = uxLabel1.Text.Replace("biuro@firma.example", this.eMail);

		}

		public bool SavePasswordAndDontAskAgain
		{
			get { return uxSavePasswordAndDontAskAgain.Checked; }
		}

		public bool OK
		{
			get { return _close; }
		}

		public string Password
		{
			get { return uxPassword.Text; }
		}

		private void HyperlinkLabelControl_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			_presenter.OpenLink("iKsiegowosc24.pl");
		}

		private void uxSaveButton_Click(object sender, EventArgs e)
		{
			// On a rejected password the form stays open.
			if (_presenter.CheckIWDPasswordAndSaveIfNeeded(uxPassword.Text))
			{
				_close = true;
				this.Close();
			}
			else
				uxPassword.ErrorText = Optima.Common.View.WinForms.Properties.Resources.InvalidIwdPassword;
		}

		private void uxPassword_Leave(object sender, EventArgs e)
		{
			uxPassword.ErrorText = null;
		}

		private System.ComponentModel.IContainer components = null;
		private OpLabel uxLabel1;
		private OpImage opImage1;
		private OpLabel uxNoweAktualizacjeLabel;
		private OpButton uxCancel;
		private OpButton uxSaveButton;
		private OpPanel opPanel1;
		private OpCheckBox uxSavePasswordAndDontAskAgain;
		private OpTextBox uxPassword;
		private OpLabel opLabel1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UstawHasloWymianyIWDView));
			this.uxLabel1 = new OpLabel();
			this.opImage1 = new OpImage();
			this.uxNoweAktualizacjeLabel = new OpLabel();
			this.uxCancel = new OpButton();
			this.uxSaveButton = new OpButton();
			this.opPanel1 = new OpPanel();
			this.uxSavePasswordAndDontAskAgain = new OpCheckBox();
			this.uxPassword = new OpTextBox();
			this.opLabel1 = new OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
			this.opPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordAndDontAskAgain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordAndDontAskAgain.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSavePasswordAndDontAskAgain, resources.GetString("uxSavePasswordAndDontAskAgain.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxPassword, resources.GetString("uxPassword.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxLabel1
			// 
			this.uxLabel1.AllowHtmlString = true;
			this.uxLabel1.Appearance.Options.UseTextOptions = true;
			this.uxLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			resources.ApplyResources(this.uxLabel1, "uxLabel1");
			this.uxLabel1.Name = "uxLabel1";
			// 
			// opImage1
			// 
			resources.ApplyResources(this.opImage1, "opImage1");
			this.opImage1.BackColor = System.Drawing.Color.White;
			this.opImage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.opImage1.Name = "opImage1";
			this.opImage1.TabStop = false;
			// 
			// uxNoweAktualizacjeLabel
			// 
			this.uxNoweAktualizacjeLabel.Appearance.BackColor = System.Drawing.Color.White;
			this.uxNoweAktualizacjeLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNoweAktualizacjeLabel.Appearance.Font")));
			this.uxNoweAktualizacjeLabel.Appearance.Options.UseBackColor = true;
			this.uxNoweAktualizacjeLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxNoweAktualizacjeLabel, "uxNoweAktualizacjeLabel");
			this.uxNoweAktualizacjeLabel.Name = "uxNoweAktualizacjeLabel";
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Image = "Anuluj32";
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.Image = "Save32";
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.Name = "uxSaveButton";
			this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
			// 
			// opPanel1
			// 
			this.opPanel1.Controls.Add(this.uxSavePasswordAndDontAskAgain);
			this.opPanel1.Controls.Add(this.uxPassword);
			this.opPanel1.Controls.Add(this.opLabel1);
			this.opPanel1.Controls.Add(this.uxLabel1);
			resources.ApplyResources(this.opPanel1, "opPanel1");
			this.opPanel1.Name = "opPanel1";
			// 
			// uxSavePasswordAndDontAskAgain
			// 
			resources.ApplyResources(this.uxSavePasswordAndDontAskAgain, "uxSavePasswordAndDontAskAgain");
			this.uxSavePasswordAndDontAskAgain.MenuManager = this.uxRibbon;
			this.uxSavePasswordAndDontAskAgain.Name = "uxSavePasswordAndDontAskAgain";
			this.uxSavePasswordAndDontAskAgain.Properties.Caption = resources.GetString("uxSavePasswordAndDontAskAgain.Properties.Caption");
			// 
			// uxPassword
			// 
			resources.ApplyResources(this.uxPassword, "uxPassword");
			this.uxPassword.MenuManager = this.uxRibbon;
			this.uxPassword.Name = "uxPassword";
			this.uxPassword.Properties.PasswordChar = '*';
			this.uxPassword.Leave += new System.EventHandler(this.uxPassword_Leave);
			// 
			// opLabel1
			// 
			resources.ApplyResources(this.opLabel1, "opLabel1");
			this.opLabel1.Name = "opLabel1";
			// 
			// UstawHasloWymianyIWDView
			// 
			this.AutoPersistSettings = false;
			this.AutoPersistSettingsForChildren = false;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.opPanel1);
			this.Controls.Add(this.uxSaveButton);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxNoweAktualizacjeLabel);
			this.Controls.Add(this.opImage1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "UstawHasloWymianyIWDView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.opImage1, 0);
			this.Controls.SetChildIndex(this.uxNoweAktualizacjeLabel, 0);
			this.Controls.SetChildIndex(this.uxCancel, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.opPanel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
			this.opPanel1.ResumeLayout(false);
			this.opPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordAndDontAskAgain.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordAndDontAskAgain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}

}
