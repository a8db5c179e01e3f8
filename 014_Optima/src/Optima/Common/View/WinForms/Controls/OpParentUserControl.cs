/*
 * A user control that can hold child controls on the designer surface and reports lazy scaling.
 * Its constructor applies resources and font-based scaling inside a suspended layout.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    [Designer(typeof(ParentControlDesigner))]
    public class OpParentUserControl : OpUserControl, IManagedByRollableControl
    {
        private IContainer components = null;

        public OpParentUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This override returns true. Its effect depends on how the base class reads it.
        /// </summary>
        protected override bool LazyScale => true;

#region Wzorzec Dispose

       
        protected override void Dispose(bool disposing)
        {
            // The container is released only when disposing and when one exists. The base disposal
            // runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Kod generowany przez Projektanta składników

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpParentUserControl));
            ((ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // OpParentUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpParentUserControl";
            ((ISupportInitialize)(uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
#endregion
    }
}
