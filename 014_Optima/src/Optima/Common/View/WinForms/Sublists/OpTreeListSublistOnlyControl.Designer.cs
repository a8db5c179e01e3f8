namespace Optima.Common.View.WinForms.Sublists
{
    partial class OpTreeListSublistOnlyControl
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpTreeListSublistOnlyControl));
			this.uxTreeSublist = new Optima.Common.View.WinForms.Controls.Inner.OpInnerTreeSublist_WithCellMerging();
			this.sublistManager = new Optima.Common.View.WinForms.Sublists.OpSublistManager();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTreeSublist)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// uxTreeSublist
			// 
			resources.ApplyResources(this.uxTreeSublist, "uxTreeSublist");
			this.uxTreeSublist.ContainerControl = this;
			this.uxTreeSublist.FocusedNodeIsDirty = false;
			this.uxTreeSublist.Name = "uxTreeSublist";
			// 
			// sublistManager
			// 
			this.sublistManager.ContainerControl = this;
			this.sublistManager.Sublist = this.uxTreeSublist;
			// 
			// OpTreeListSublistOnlyControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxTreeSublist);
			this.Name = "OpTreeListSublistOnlyControl";
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTreeSublist)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        protected Optima.Common.View.WinForms.Controls.Inner.OpInnerTreeSublist_WithCellMerging uxTreeSublist;
        private OpSublistManager sublistManager;
    }
}
