namespace Optima.Common.View.WinForms
{
	partial class FilterConditionMessageView
	{
		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Wyczyœæ wszystkie u¿ywane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, je¿eli zarz¹dzane zasoby powinny zostaæ zlikwidowane; Fa³sz w przeciwnym wypadku.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez Projektanta formularzy systemu Windows

		/// <summary>
		/// Metoda wymagana do obs³ugi projektanta — nie nale¿y modyfikowaæ
		/// jej zawartoœci w edytorze kodu.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(FilterConditionMessageView));
			this.uxIcon = new Optima.Common.View.WinForms.Controls.OpImage();
			this.uxShowItemButton = new Optima.Common.View.WinForms.Controls.OpCheckButton();
			this.uxMessage = new Optima.Common.View.WinForms.Controls.OpTextArea();
			this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxFaqButton = new Optima.Common.View.WinForms.Controls.OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMessage.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxIcon
			// 
			resources.ApplyResources(this.uxIcon, "uxIcon");
			this.uxIcon.Name = "uxIcon";
			this.uxIcon.TabStop = false;
			// 
			// uxShowItemButton
			// 
			resources.ApplyResources(this.uxShowItemButton, "uxShowItemButton");
			this.uxShowItemButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.uxShowItemButton.Name = "uxShowItemButton";
			// 
			// uxMessage
			// 
			resources.ApplyResources(this.uxMessage, "uxMessage");
			this.uxMessage.Name = "uxMessage";
			this.uxMessage.Properties.ReadOnly = true;
			this.uxMessage.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.uxMessage.TabStop = false;
			// 
			// uxAcceptButton
			// 
			resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
			this.uxAcceptButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.uxAcceptButton.Name = "uxAcceptButton";
			// 
			// uxFaqButton
			// 
			resources.ApplyResources(this.uxFaqButton, "uxFaqButton");
			this.uxFaqButton.Name = "uxFaqButton";
			this.uxFaqButton.Click += new System.EventHandler(this.uxFaqButton_Click);

			// 
			// FilterConditionMessageView
			// 
			this.AcceptButton = this.uxAcceptButton;
			this.AutoPersistSettings = false;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxAcceptButton;
			this.ControlBox = false;
			this.Controls.Add(this.uxFaqButton);
			this.Controls.Add(this.uxIcon);
			this.Controls.Add(this.uxAcceptButton);
			this.Controls.Add(this.uxShowItemButton);
			this.Controls.Add(this.uxMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterConditionMessageView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxMessage, 0);
			this.Controls.SetChildIndex(this.uxShowItemButton, 0);
			this.Controls.SetChildIndex(this.uxAcceptButton, 0);
			this.Controls.SetChildIndex(this.uxIcon, 0);
			this.Controls.SetChildIndex(this.uxFaqButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMessage.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Controls.OpImage uxIcon;
		private Controls.OpCheckButton uxShowItemButton;
		private Controls.OpTextArea uxMessage;
		private Controls.OpButton uxAcceptButton;
        private Controls.OpButton uxFaqButton;
    }
}
