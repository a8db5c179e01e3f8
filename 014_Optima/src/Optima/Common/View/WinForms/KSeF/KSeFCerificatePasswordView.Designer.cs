#region using directives

using Optima.Common.View.WinForms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Resources;
#endregion

namespace Optima.Common.View.WinForms.KSeF
{
	partial class KSeFCerificatePasswordView
	{
		
		///<summary>
		/// Required designer variable.
		///</summary>
		private System.ComponentModel.IContainer components = null;
		private OpLabel opLabel1;
		private OpLabel opLabel2;
		private OpCheckBox uxSavePassword;
		private OpTextBox uxPassword;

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
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KSeFCerificatePasswordView));
			this.opLabel1 = new OpLabel();
			this.opLabel2 = new OpLabel();
			this.uxSavePassword = new OpCheckBox();
			this.uxPassword = new OpTextBox();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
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
			// uxSavePassword
			// 
			resources.ApplyResources(this.uxSavePassword, "uxSavePassword");
			this.uxSavePassword.MenuManager = this.uxRibbon;
			this.uxSavePassword.Name = "uxSavePassword";
			this.uxSavePassword.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.uxSavePassword.Properties.Caption = resources.GetString("uxSavePassword.Properties.Caption");
			// 
			// uxPassword
			// 
			resources.ApplyResources(this.uxPassword, "uxPassword");
			this.uxPassword.MenuManager = this.uxRibbon;
			this.uxPassword.Name = "uxPassword";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxPassword);
			this.Controls.Add(this.uxSavePassword);
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.opLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("KSeFCerificatePasswordView.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.Name = "KSeFCerificatePasswordView";
			this.Load += InitControl;
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
			this.Controls.SetChildIndex(this.uxSavePassword, 0);
			this.Controls.SetChildIndex(this.uxPassword, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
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
