namespace Optima.Common.View.WinForms.Controls
{
    partial class OpHeader
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpHeader));
            this.uxHeaderLabel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxHeaderLabel
            // 
            resources.ApplyResources(this.uxHeaderLabel, "uxHeaderLabel");
            this.uxHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxHeaderLabel.Appearance.Font")));
            this.uxHeaderLabel.Appearance.Options.UseFont = true;
            this.uxHeaderLabel.Name = "uxHeaderLabel";
            // 
            // OpHeader
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxHeaderLabel);
            this.Name = "OpHeader";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel uxHeaderLabel;
    }
}
