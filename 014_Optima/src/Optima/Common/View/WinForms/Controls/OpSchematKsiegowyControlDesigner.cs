/*
 * Designer for OpSchematKsiegowyControl that, after base setup, makes its label, drop-down and
 * text box each selectable and editable in the designer under the given names.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Design.Designers;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Controls
{
    public class OpSchematKsiegowyControlDesigner : OpBaseUserControlDesigner
    {
        private OpSchematKsiegowyControl control;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The three properties read below return the control's inner controls directly.
            this.control = component as OpSchematKsiegowyControl;

            this.EnableDesignMode(this.control.SchematksiegowyLabel, "SchematksiegowyLabel");
            this.EnableDesignMode(this.control.SchematksiegowyDropDown, "SchematksiegowyDropDown");
            this.EnableDesignMode(this.control.SchematksiegowyTextBox, "SchematksiegowyTextBox");
        }
    }
}
