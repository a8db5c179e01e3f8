using System.Linq;
using ERP;
using Optima.Common.View.WinForms.Controls.Inner;

namespace Optima.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Lookup DevExpress
    /// </summary>
    partial class OpLookupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
             System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpLookupControl));
             this.uxDescriptionEditor = new OpInnerTextBox();
             this.uxLookup = new Optima.Common.View.WinForms.Lookups.OpLookup();
             this.uxDescriptionEditor2 = new OpInnerTextBox();
             this.uxFlowLayoutPanel = new OpInnerFlowLayoutPanel();
             ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).BeginInit();
             this.uxFlowLayoutPanel.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
             this.SuspendLayout();
             //
             // uxDescriptionEditor
             //
             this.uxStatusMessageProvider.SetStatusMessage(this.uxDescriptionEditor, resources.GetString("uxDescriptionEditor.StatusMessage"));
             resources.ApplyResources(this.uxDescriptionEditor, "uxDescriptionEditor");
             this.uxDescriptionEditor.Name = "uxDescriptionEditor";
             //
             // uxLookup
             //
             this.uxLookup.ContainerControl = this;
             //
             // uxDescriptionEditor2
             //
             resources.ApplyResources(this.uxDescriptionEditor2, "uxDescriptionEditor2");
             this.uxDescriptionEditor2.Name = "uxDescriptionEditor2";
             //
             // uxFlowLayoutPanel
             //
             this.uxFlowLayoutPanel.Controls.Add(this.uxDescriptionEditor);
             this.uxFlowLayoutPanel.Controls.Add(this.uxDescriptionEditor2);
             resources.ApplyResources(this.uxFlowLayoutPanel, "uxFlowLayoutPanel");
             this.uxFlowLayoutPanel.Name = "uxFlowLayoutPanel";
             //
             // OpLookupControl
             //
             resources.ApplyResources(this, "$this");
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.Controls.Add(this.uxFlowLayoutPanel);
             this.Name = "OpLookupControl";
             ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).EndInit();
             this.uxFlowLayoutPanel.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
             this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Wymagane dla designera
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
