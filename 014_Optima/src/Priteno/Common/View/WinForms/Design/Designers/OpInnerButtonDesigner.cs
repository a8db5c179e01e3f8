/*
 * Designer that lets its control be resized on the design surface only by dragging its left or
 * right edge.
 */
namespace Priteno.Common.View.WinForms.Design.Designers
{
    public class OpInnerButtonDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override System.Windows.Forms.Design.SelectionRules SelectionRules
        {
            get
            {
                return System.Windows.Forms.Design.SelectionRules.LeftSizeable | System.Windows.Forms.Design.SelectionRules.RightSizeable;
            }
        }
    }
}
