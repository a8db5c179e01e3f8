namespace Optima.Common.View.WinForms.TraceListener
{
    partial class AssertForm
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button uxIgnore;
        private System.Windows.Forms.Button uxDebug;
        private System.Windows.Forms.Button uxAbort;
        private System.Windows.Forms.TextBox uxStack;
        private System.Windows.Forms.Splitter uxSplitter;
        private System.Windows.Forms.Panel uxPanel;
        private System.Windows.Forms.Button uxIgnoreAll;
        private System.Windows.Forms.TableLayoutPanel uxMessagePanel;
        private System.Windows.Forms.Label uxLine;
        private System.Windows.Forms.Label uxLineLabel;
        private System.Windows.Forms.Label uxAdditionalMessage;
        private System.Windows.Forms.Label uxAdditionalMessageLabel;
        private System.Windows.Forms.Label uxMessageLabel;
        private System.Windows.Forms.Label uxMessage;
        private System.Windows.Forms.Label uxMethod;
        private System.Windows.Forms.Label uxMethodLabel;

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AssertForm));
            this.uxIgnore = new System.Windows.Forms.Button();
            this.uxDebug = new System.Windows.Forms.Button();
            this.uxAbort = new System.Windows.Forms.Button();
            this.uxStack = new System.Windows.Forms.TextBox();
            this.uxSplitter = new System.Windows.Forms.Splitter();
            this.uxPanel = new System.Windows.Forms.Panel();
            this.uxIgnoreAll = new System.Windows.Forms.Button();
            this.uxMessagePanel = new System.Windows.Forms.TableLayoutPanel();
            this.uxMethod = new System.Windows.Forms.Label();
            this.uxMethodLabel = new System.Windows.Forms.Label();
            this.uxLine = new System.Windows.Forms.Label();
            this.uxLineLabel = new System.Windows.Forms.Label();
            this.uxAdditionalMessageLabel = new System.Windows.Forms.Label();
            this.uxAdditionalMessage = new System.Windows.Forms.Label();
            this.uxMessageLabel = new System.Windows.Forms.Label();
            this.uxMessage = new System.Windows.Forms.Label();
            this.uxPanel.SuspendLayout();
            this.uxMessagePanel.SuspendLayout();
            this.SuspendLayout();
            //
            // uxIgnore
            //
            resources.ApplyResources(this.uxIgnore, "uxIgnore");
            this.uxIgnore.Name = "uxIgnore";
            this.uxIgnore.Click += new System.EventHandler(this.xHandleMessageResult);
            //
            // uxDebug
            //
            resources.ApplyResources(this.uxDebug, "uxDebug");
            this.uxDebug.Name = "uxDebug";
            this.uxDebug.Click += new System.EventHandler(this.xHandleMessageResult);
            //
            // uxAbort
            //
            resources.ApplyResources(this.uxAbort, "uxAbort");
            this.uxAbort.Name = "uxAbort";
            this.uxAbort.Click += new System.EventHandler(this.xHandleMessageResult);
            //
            // uxStack
            //
            resources.ApplyResources(this.uxStack, "uxStack");
            this.uxStack.Name = "uxStack";
            this.uxStack.ReadOnly = true;
            //
            // uxSplitter
            //
            resources.ApplyResources(this.uxSplitter, "uxSplitter");
            this.uxSplitter.Name = "uxSplitter";
            this.uxSplitter.TabStop = false;
            //
            // uxPanel
            //
            this.uxPanel.Controls.Add(this.uxIgnore);
            this.uxPanel.Controls.Add(this.uxIgnoreAll);
            this.uxPanel.Controls.Add(this.uxDebug);
            this.uxPanel.Controls.Add(this.uxAbort);
            resources.ApplyResources(this.uxPanel, "uxPanel");
            this.uxPanel.Name = "uxPanel";
            //
            // uxIgnoreAll
            //
            resources.ApplyResources(this.uxIgnoreAll, "uxIgnoreAll");
            this.uxIgnoreAll.Name = "uxIgnoreAll";
            this.uxIgnoreAll.Click += new System.EventHandler(this.xHandleMessageResult);
            //
            // uxMessagePanel
            //
            this.uxMessagePanel.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.uxMessagePanel, "uxMessagePanel");
            this.uxMessagePanel.Controls.Add(this.uxMethod, 1, 0);
            this.uxMessagePanel.Controls.Add(this.uxMethodLabel, 0, 0);
            this.uxMessagePanel.Controls.Add(this.uxLine, 1, 3);
            this.uxMessagePanel.Controls.Add(this.uxLineLabel, 0, 3);
            this.uxMessagePanel.Controls.Add(this.uxAdditionalMessageLabel, 0, 2);
            this.uxMessagePanel.Controls.Add(this.uxAdditionalMessage, 1, 2);
            this.uxMessagePanel.Controls.Add(this.uxMessageLabel, 0, 1);
            this.uxMessagePanel.Controls.Add(this.uxMessage, 1, 1);
            this.uxMessagePanel.Name = "uxMessagePanel";
            //
            // uxMethod
            //
            resources.ApplyResources(this.uxMethod, "uxMethod");
            this.uxMethod.Name = "uxMethod";
            //
            // uxMethodLabel
            //
            resources.ApplyResources(this.uxMethodLabel, "uxMethodLabel");
            this.uxMethodLabel.Name = "uxMethodLabel";
            //
            // uxLine
            //
            resources.ApplyResources(this.uxLine, "uxLine");
            this.uxLine.Name = "uxLine";
            //
            // uxLineLabel
            //
            resources.ApplyResources(this.uxLineLabel, "uxLineLabel");
            this.uxLineLabel.Name = "uxLineLabel";
            //
            // uxAdditionalMessageLabel
            //
            resources.ApplyResources(this.uxAdditionalMessageLabel, "uxAdditionalMessageLabel");
            this.uxAdditionalMessageLabel.Name = "uxAdditionalMessageLabel";
            //
            // uxAdditionalMessage
            //
            resources.ApplyResources(this.uxAdditionalMessage, "uxAdditionalMessage");
            this.uxAdditionalMessage.Name = "uxAdditionalMessage";
            //
            // uxMessageLabel
            //
            resources.ApplyResources(this.uxMessageLabel, "uxMessageLabel");
            this.uxMessageLabel.Name = "uxMessageLabel";
            //
            // uxMessage
            //
            resources.ApplyResources(this.uxMessage, "uxMessage");
            this.uxMessage.ForeColor = System.Drawing.Color.Red;
            this.uxMessage.Name = "uxMessage";
            //
            // AssertForm
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxStack);
            this.Controls.Add(this.uxPanel);
            this.Controls.Add(this.uxSplitter);
            this.Controls.Add(this.uxMessagePanel);
            this.Name = "AssertForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.uxPanel.ResumeLayout(false);
            this.uxMessagePanel.ResumeLayout(false);
            this.uxMessagePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void xHandleMessageResult(object sender, System.EventArgs e)
        {
            result = buttonResults[sender];
            Close();
        }

        #endregion
    }
}
