/*
 * Designer for OpGridLookupControl. Initialize makes four inner controls (button, drop-down grid
 * and two description editors) separately editable and turns on the inherited adornment border.
 * Snap lines for each inner control are added to the control's own, so the lookup aligns with
 * neighbours by its parts. The smart-tag list comes from a virtual factory that subclasses can
 * override. When the control loads, CreateDefaultButtons runs on the drop-down grid.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Lookups;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
using OpGridLookupDesignerActionList = Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpGridLookupDesignerActionList;
using Optima.Common.View.WinForms.Design.Helpers;
namespace Optima.Common.View.WinForms.Design.Designers
{
    [Localizable(false)]
    public class OpGridLookupControlDesigner : OpBaseUserControlDesigner
    {
        private OpGridLookupControl _glc;
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            // A direct cast, so any other component type throws InvalidCastException instead of
            // leaving the field null.
            _glc = (OpGridLookupControl)component;

            // Inherited flag that asks the base designer to draw a border around the control.
            drawAdornmentBorder = true;

            EnableDesignMode(_glc.Button, "Button");
            EnableDesignMode(_glc.DropDownGrid, "DropDownGrid");
            EnableDesignMode(_glc.DescriptionEditor, "DescriptionEditor");
            EnableDesignMode(_glc.DescriptionEditor2, "DescriptionEditor2");
        }
        /// <summary>
        /// Each call starts from the base lines and appends lines for every inner control,
        /// positioned relative to _glc.
        /// </summary>
        public override IList SnapLines
        {
            get
            {
                IList snaplines = base.SnapLines;
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _glc, _glc.Button);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _glc, _glc.DropDownGrid);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _glc, _glc.DescriptionEditor);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _glc, _glc.DescriptionEditor2);

                return snaplines;
            }
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection col = new DesignerActionListCollection();
                col.AddRange(base.ActionLists);

                OpGridLookupDesignerActionList l = CreateDesignerActionList();
                col.Add(l);

                return col;
            }
        }

        /// <summary>
        /// Called on every ActionLists read; a subclass returns a derived list here to change the
        /// smart-tag items.
        /// </summary>
        protected virtual OpGridLookupDesignerActionList CreateDesignerActionList()
        {
            return new OpGridLookupDesignerActionList(_glc);
        }

        /// <summary>
        /// Overrides the inherited load handler; its only work is passing the drop-down grid to
        /// CreateDefaultButtons.
        /// </summary>
        protected override void OnLoad(object sender, System.EventArgs e)
        {
            CreateDefaultButtons(_glc.DropDownGrid);
        }
    }
}
