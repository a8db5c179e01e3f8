using System.Collections;
using Optima.Common.View.WinForms.Controls;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
using OpRangeEdit = Priteno.Common.View.WinForms.Controls.OpRangeEdit;
namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Designer kontrolki zakresu
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class OpRangeEditDesigner : OpBaseUserControlDesigner
    {
        // control
        private OpRangeEdit uiEditor = null;

        /// <summary>
        /// Initializes the designer with the specified component.
        /// </summary>
        /// <param name="component">The IComponent to associate the designer with. This component must always be an instance of
        /// Control.</param>
        /// <exception cref="System.InvalidCastException">Component is not an OpRangeEdit.</exception>
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            // The direct cast throws InvalidCastException for any other component; OnLoad and
            // SnapLines read uiEditor without a null check, so they rely on this field being set
            // here.
            uiEditor = (OpRangeEdit)component;            
            drawAdornmentBorder = true;

            // designowanie controls
            EnableDesignMode(uiEditor.FromSpin, "FromSpin");
            // The names given here are the names under which the two inner spin editors appear in
            // the designer.
            EnableDesignMode(uiEditor.ToSpin, "ToSpin");
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(object sender, System.EventArgs e)
        {
            base.OnLoad(sender, e);

            // dla editowanych pol przygotuj guziki
            CreateDefaultButtons(uiEditor.FromSpin);
            // The default buttons are created for both spin editors on load, before their menu
            // managers are assigned below.
            CreateDefaultButtons(uiEditor.ToSpin);

            // przygotuj menu managera
            var ribbonView = uiEditor.FindForm() as IRibbonView;
            // FindForm returns null while the control is not on a form, and the form may not
            // implement IRibbonView; in both cases the spin editors keep their current
            // MenuManager.
            if (ribbonView != null)
            {
                uiEditor.FromSpin.MenuManager = ribbonView.Ribbon;
                uiEditor.ToSpin.MenuManager = ribbonView.Ribbon;
            }
        }

        /// <summary>
        /// Gets the snap lines.
        /// </summary>
        /// <value>The snap lines.</value>
        public override IList SnapLines
        {
            get
            {
                // Snap lines of the two spins and both labels are appended to the base list, so
                // alignment works against the inner parts as well as the outer bounds.
                var snaplines = base.SnapLines;

                // dodaj snaplines dla komponentow wewnetrznych
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiEditor, uiEditor.FromSpin);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiEditor, uiEditor.ToSpin);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiEditor, uiEditor.uxFromLabel);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiEditor, uiEditor.uxToLabel);

                // zwroc
                return snaplines;
            }
        }
    }
}
