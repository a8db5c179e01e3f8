using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Properties;

namespace Priteno.Common.View.WinForms
{
	/// <summary>
	/// Okno z dołączonym paskiem przycisków.
	/// </summary>
	public partial class OpFormForParams
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;
		private Optima.Common.View.WinForms.Controls.OpPanel uxFooterPanel;
		private Optima.Common.View.WinForms.Controls.OpButton uxHelpButton;
		private Optima.Common.View.WinForms.Controls.OpButton uxAcceptButton;

		#endregion Fields

		#region Properties

		#endregion Properties

		#region Methods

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpFormForParams));
			this.uxFooterPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
			this.uxHelpButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxFooterPanel)).BeginInit();
			this.uxFooterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxFooterPanel
			// 
			resources.ApplyResources(this.uxFooterPanel, "uxFooterPanel");
			this.uxFooterPanel.Controls.Add(this.uxHelpButton);
			this.uxFooterPanel.Controls.Add(this.uxAcceptButton);
			this.uxFooterPanel.Name = "uxFooterPanel";
			// 
			// uxHelpButton
			// 
			this.uxHelpButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxHelpButton, "uxHelpButton");
			this.uxHelpButton.Name = "uxHelpButton";
			this.uxHelpButton.Click += new System.EventHandler(this.uxHelpButton_Click);
			// 
			// uxAcceptButton
			// 
			resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
			this.uxAcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxAcceptButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.uxAcceptButton.Name = "uxAcceptButton";
			// 
			// OpFormForParams
			// 
			this.AcceptButton = this.uxAcceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxFooterPanel);
			this.Name = "OpFormForParams";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxFooterPanel, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxFooterPanel)).EndInit();
			this.uxFooterPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Methods
	}
}
