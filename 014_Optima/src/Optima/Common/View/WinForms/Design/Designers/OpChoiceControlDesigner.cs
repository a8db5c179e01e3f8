/*
 * Designer for OpChoiceControl: Initialize caches the control, sets the adornment border flag and
 * exposes the inner Button and Editor to the designer under those names. The uiChoiceControl field
 * is then used to add snap lines for both inner controls and to build a single custom action list.
 */
using System.Collections;
using System.ComponentModel.Design;
using Optima.Common.View.WinForms.Lookups;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Designer tej kontrolki
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class OpChoiceControlDesigner : OpBaseUserControlDesigner
    {
        // control
        private OpChoiceControl uiChoiceControl = null;

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            // This is a direct cast, so a component that is not an OpChoiceControl throws
            // InvalidCastException, after base.Initialize has already processed it.
            uiChoiceControl = (OpChoiceControl)component;
            drawAdornmentBorder = true;

            // aktywuj design mode dla obliekow wewnetrznych w tym control (zagniezdzone control)
            EnableDesignMode(uiChoiceControl.Button, "Button");
            EnableDesignMode(uiChoiceControl.Editor, "Editor");
        }

        /// <summary>
        /// Gets the snap lines.
        /// </summary>
        /// <value>The snap lines.</value>
        public override IList SnapLines
        {
            get
            {
                var snaplines = base.SnapLines;
                // Lines for the inner controls are appended to the list returned by
                // base.SnapLines, and that same list is returned.
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiChoiceControl, uiChoiceControl.Button);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiChoiceControl, uiChoiceControl.Editor);
                return snaplines;
            }
        }
        
        /// <summary>
        /// Konstruuje definicje akcji dla tej kontrolki
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new collection holding only this control's ActionList is built on every read.
                // Base action lists are not included.
                var actionLists = new DesignerActionListCollection
                {
                    new ActionList(uiChoiceControl)
                };
                return actionLists;
            }
        }

    }
}
