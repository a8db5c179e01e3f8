namespace Optima.Common.View.WinForms
{
	partial class OpConfigEditControl
	{
		private System.ComponentModel.IContainer components;
		protected Components.OpBindingOptionsProvider uxBindingOptionsProvider;
		protected Components.OpChangeTrackingProvider uxChangeTrackingProvider;
		protected Components.OpValidationProvider uxValidationProvider;
		protected Controls.OpButton uxSaveButton;
		protected Controls.OpButton uxCancelButton;
		protected Components.OpConfigValueBinder uxConfigValueBinder;
		protected Components.OpConfigItemProvider uxConfigItemProvider;
		private Components.OpChangeTrackingProvider tidyChangeTrackingProvider;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpConfigEditControl));
			this.uxBindingOptionsProvider = new Optima.Common.View.WinForms.Components.OpBindingOptionsProvider(this.components);
			this.uxChangeTrackingProvider = new global::Optima.Common.View.WinForms.Components.OpChangeTrackingProvider();
			this.uxValidationProvider = new global::Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
			this.uxSaveButton = new global::Optima.Common.View.WinForms.Controls.OpButton();
			this.uxCancelButton = new global::Optima.Common.View.WinForms.Controls.OpButton();
			this.uxConfigValueBinder = new Components.OpConfigValueBinder();
			this.uxConfigItemProvider = new Components.OpConfigItemProvider();
			this.tidyChangeTrackingProvider = new Components.OpChangeTrackingProvider();

			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigValueBinder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigItemProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();

			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			
			this.uxValidationProvider.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Manual;

			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.Name = "uxSaveButton";
			this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);

			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.CausesValidation = false;
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.Name = "uxCancelButton";
			this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxSaveButton);
			this.Controls.Add(this.uxCancelButton);
			this.Name = "OpConfigEditControl";

			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigValueBinder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigItemProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
