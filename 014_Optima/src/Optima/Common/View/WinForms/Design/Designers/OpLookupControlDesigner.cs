/*
 * Designer for OpLookupControl. Initialize makes its button, editor and two description editors
 * separately editable, turns on the adornment border and sets both description editors read-only.
 * For snap lines, the parent's left and right lines are handed to the helper for removal, then
 * each inner control's lines are added. The smart tag gets an OpLookupDesignerActionList.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Lookups;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
using OpLookupDesignerActionList = Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpLookupDesignerActionList;
using Optima.Common.View.WinForms.Design.Helpers;
namespace Optima.Common.View.WinForms.Design.Designers
{
    [Localizable(false)]
    public class OpLookupControlDesigner : OpBaseUserControlDesigner
    {
        OpLookupControl _lc;
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            // A direct cast, so a component of another type throws here.
            _lc = (OpLookupControl)component;

            drawAdornmentBorder = true;

            EnableDesignMode(_lc.Button, "Button");
            EnableDesignMode(_lc.Editor, "Editor");
            EnableDesignMode(_lc.DescriptionEditor, "DescriptionEditor");
            EnableDesignMode(_lc.DescriptionEditor2, "DescriptionEditor2");

            // Applied to the designed control's editors while Initialize runs, so the description
            // fields cannot be typed into on the design surface.
            _lc.DescriptionEditor.ReadOnly = true;
            _lc.DescriptionEditor2.ReadOnly = true;
        }

        public override IList SnapLines
        {
            get
            {
                IList snaplines = base.SnapLines;
                // Passes the list by ref with the Right and Left types, so the helper may replace
                // the list before the child lines are added to it.
                SnaplineHelper.RemoveParentSnaplines(ref snaplines, SnapLineType.Right, SnapLineType.Left);
                // Child lines are computed relative to _lc, so the inner controls' edges become
                // alignment targets.
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _lc, _lc.Button);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _lc, _lc.Editor);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _lc, _lc.DescriptionEditor);
                SnaplineHelper.AddSnaplinesForChildControl(snaplines, _lc, _lc.DescriptionEditor2);

                return snaplines;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection col = new DesignerActionListCollection();
                col.AddRange(base.ActionLists);
                // Each read creates a new action list bound to the same control.
                col.Add(new OpLookupDesignerActionList(_lc));

                return col;
            }
        }
    }
}
