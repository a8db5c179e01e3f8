using System.ComponentModel;
using System.ComponentModel.Design;
using ContainerGroupDesign;

namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Added simple docking support for OpForms
    /// Thanks to this that component as a child component of a OpForm
    /// will dock itself to the group of docking elements on that 
    /// OpForm
    /// </summary>
    [Designer(typeof(ContainerGroupDesigner))]
    [ToolboxItem(false)]
    public class OpFormDockingSupport : Component
    {
        /// <summary>
        /// Holds only the container created in InitializeComponent. Dispose releases it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Default constructor
        /// </summary>
        public OpFormDockingSupport()
        {
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// constructor
        /// </summary>
        public OpFormDockingSupport(IContainer container)
        {
            components = null;
            // Adding itself to the given container ties its disposal to that container's owner.
            container.Add(this);
            InitializeComponent();
        }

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
            this.components = new Container();
        }
    }
}
