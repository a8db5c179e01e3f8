#region using directives

using Optima.Common.View.WinForms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
#endregion

namespace Optima.Common.View.WinForms.KSeF
{
	partial class KSeFCerificateView
	{
		
		///<summary>
		/// Required designer variable.
		///</summary>
		private System.ComponentModel.IContainer components = null;
		private OpLabel opLabel1;
		private OpLabel opLabel2;
        private OpLabel opLabel3;
		private OpLabel opLabel4;
		private OpLabel opLabel5;
		private OpMultiSourceFilePicker uxCertificatePicker;
		private OpMultiSourceFilePicker uxPriveteKeyPicker;
		private OpTextBox uxPassword;
		private OpCheckBox uxSavePasswordInWindowsUserProfile;

		#region Component Designer generated code
		///<summary>
		/// Clean up any resources being used.
		///</summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KSeFCerificateView));
			this.opLabel1 = new OpLabel();
			this.opLabel2 = new OpLabel();
            this.opLabel3 = new OpLabel();
			this.opLabel4 = new OpLabel();
			this.opLabel5 = new OpLabel();
			this.uxPassword = new OpTextBox();
			this.uxCertificatePicker = new OpMultiSourceFilePicker();
			this.uxPriveteKeyPicker = new OpMultiSourceFilePicker();
			this.uxSavePasswordInWindowsUserProfile = new OpCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCertificatePicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPriveteKeyPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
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
			// 
			// opLabel4
			// 
			resources.ApplyResources(this.opLabel4, "opLabel4");
			this.opLabel4.Name = "opLabel4";
			// 
			// opLabel5
			// 
			resources.ApplyResources(this.opLabel5, "opLabel5");
			this.opLabel5.Name = "opLabel5";
			// 
			// uxPassword
			// 
			resources.ApplyResources(this.uxPassword, "uxPassword");
			this.uxPassword.MenuManager = this.uxRibbon;
			this.uxPassword.Name = "uxPassword";
			// 
			// uxCertificatePicker
			// 
			resources.ApplyResources(this.uxCertificatePicker, "uxCertificatePicker");
			this.uxCertificatePicker.Appearance.Options.UseBackColor = true;
			this.uxCertificatePicker.ContainerControl = this;
			this.uxCertificatePicker.ContextMode = (int)Optima.Common.View.Common.ContextMode.RestoreDefault;
			this.uxCertificatePicker.DefaultPath = "";
			this.uxCertificatePicker.Filter = "Certyfikat (*.crt)|*.crt|All types(*.*)|*.*";
			this.uxCertificatePicker.Name = "uxCertificatePicker";
			this.uxCertificatePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.uxCertificatePicker.UseDataFromTerminalClient = false;
			this.uxCertificatePicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
			this.uxCertificatePicker.ValidateSelectedPath = true;
			// 
			// uxPriveteKeyPicker
			// 
			resources.ApplyResources(this.uxPriveteKeyPicker, "uxPriveteKeyPicker");
			this.uxPriveteKeyPicker.Appearance.Options.UseBackColor = true;
			this.uxPriveteKeyPicker.ContainerControl = this;
			this.uxPriveteKeyPicker.ContextMode = (int)Optima.Common.View.Common.ContextMode.RestoreDefault;
			this.uxPriveteKeyPicker.DefaultPath = "";
			this.uxPriveteKeyPicker.Filter = "Klucze (*.key)|*.key|All types(*.*)|*.*";
			this.uxPriveteKeyPicker.Name = "uxPriveteKeyPicker";
			this.uxPriveteKeyPicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.uxPriveteKeyPicker.UseDataFromTerminalClient = false;
			this.uxPriveteKeyPicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
			this.uxPriveteKeyPicker.ValidateSelectedPath = true;
			//
			// uxSavePasswordInWindowsUserProfile
			// 
			resources.ApplyResources(this.uxSavePasswordInWindowsUserProfile, "uxSavePasswordInWindowsUserProfile");
			this.uxSavePasswordInWindowsUserProfile.MenuManager = this.uxRibbon;
			this.uxSavePasswordInWindowsUserProfile.Name = "uxSavePasswordInWindowsUserProfile";
			this.uxSavePasswordInWindowsUserProfile.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.uxSavePasswordInWindowsUserProfile.Properties.Caption = resources.GetString("uxSavePasswordInWindowsUserProfile.Properties.Caption");
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxSavePasswordInWindowsUserProfile);
			this.Controls.Add(this.uxPriveteKeyPicker);
			this.Controls.Add(this.uxCertificatePicker);
			this.Controls.Add(this.uxPassword);
			this.Controls.Add(this.opLabel5);
			this.Controls.Add(this.opLabel4);
			this.Controls.Add(this.opLabel3);
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.opLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("KSeFCerificateView.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.Name = "KSeFCerificateView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.opLabel3, 0);
			this.Controls.SetChildIndex(this.opLabel4, 0);
			this.Controls.SetChildIndex(this.opLabel5, 0);
			this.Controls.SetChildIndex(this.uxPassword, 0);
			this.Controls.SetChildIndex(this.uxCertificatePicker, 0);
			this.Controls.SetChildIndex(this.uxPriveteKeyPicker, 0);
			this.Controls.SetChildIndex(this.uxSavePasswordInWindowsUserProfile, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCertificatePicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPriveteKeyPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region IView Members
		event EventHandler IView.Load
		{
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible
		{
			get { return this.Visible; }
		}

		void IView.Close()
		{ this.Close(); }
		#endregion
	}
}
