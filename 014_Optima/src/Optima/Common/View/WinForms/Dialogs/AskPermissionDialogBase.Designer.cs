namespace Optima.Common.View.WinForms.Dialogs
{
	partial class AskPermissionDialogBase
	{
		private System.ComponentModel.IContainer components;

		private Optima.Common.View.WinForms.Controls.OpButton uxAgreeButton;
		private Optima.Common.View.WinForms.Controls.OpButton uxDisagreeButton;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxQuestionTextArea;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AskPermissionDialogBase));
			this.uxAgreeButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxDisagreeButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxQuestionTextArea = new Optima.Common.View.WinForms.Controls.OpTextArea();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxQuestionTextArea.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxAgreeButton
			// 
			resources.ApplyResources(this.uxAgreeButton, "uxAgreeButton");
			this.uxAgreeButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.uxAgreeButton.Name = "uxAgreeButton";
			// 
			// uxDisagreeButton
			// 
			resources.ApplyResources(this.uxDisagreeButton, "uxDisagreeButton");
			this.uxDisagreeButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.uxDisagreeButton.Name = "uxDisagreeButton";
			// 
			// uxQuestionTextArea
			// 
			resources.ApplyResources(this.uxQuestionTextArea, "uxQuestionTextArea");
			this.uxQuestionTextArea.MenuManager = this.uxRibbon;
			this.uxQuestionTextArea.Name = "uxQuestionTextArea";
			this.uxQuestionTextArea.Properties.ReadOnly = true;
			this.uxQuestionTextArea.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// AskPermissionDialogBase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxQuestionTextArea);
			this.Controls.Add(this.uxDisagreeButton);
			this.Controls.Add(this.uxAgreeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AskPermissionDialogBase";
			this.ShowIcon = false;
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxAgreeButton, 0);
			this.Controls.SetChildIndex(this.uxDisagreeButton, 0);
			this.Controls.SetChildIndex(this.uxQuestionTextArea, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxQuestionTextArea.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
