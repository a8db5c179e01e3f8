using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Lookups;

namespace DropDownButtonLookupDesign
{
    /// <summary>
    /// Designer for an <see cref="OpDropDownButtonLookupControl"/> in design mode in visual design surfaces.
    /// </summary>
    [Localizable(false)]
    internal class DropDownButtonLookupDesigner : OpGridLookupControlDesigner
    {
        private OpDropDownButtonLookupControl _parent;

        /// <summary>
        /// The base initializes first so the cast component is the one already set up by the grid
        /// lookup designer.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            _parent = (OpDropDownButtonLookupControl)component;

            // Lets the inner dropdown button be selected and edited on the design surface under
            // its own name.
            EnableDesignMode(_parent.DropDownButton, nameof(_parent.DropDownButton));
        }

        /// <summary>
        /// Gets a collection of System.Windows.Forms.Control.SnapLine objects representing the snaplines that are associated with the specific control designer.
        /// </summary>
        /// <returns>An System.Collections.IList that contains System.Windows.Forms.Control.SnapLine objects. The positions of these SnapLine objects describe the suggested layout standard for a parented control.</returns>
        public override IList SnapLines
        {
            get
            {
                // Starts from the base snaplines and adds those of the dropdown button, so other
                // controls can align to the button as well as to the outer control.
                IList snaplines = base.SnapLines;
                Optima.Common.View.WinForms.Design.Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, _parent, _parent.DropDownButton);
                return snaplines;
            }
        }

        protected override global::Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpGridLookupDesignerActionList CreateDesignerActionList()
        {
            return new global::Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpDropDownButtonLookupDesignerActionList(_parent);
        }
    }
}
