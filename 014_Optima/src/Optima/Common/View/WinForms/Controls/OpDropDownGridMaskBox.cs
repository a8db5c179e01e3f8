using System;
using OpTextBoxMaskBox = Priteno.Common.View.WinForms.Controls.Infrastructure.OpTextBoxMaskBox;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// The text box of OpDropDownGrid (declared nowhere in the sources; written from OpDropDownGrid.CreateMaskBoxInstance):
    /// the editors' mask box (save-form keys go to the form), which, when the grid's UpdateMaskBoxOnVisibleChanged is
    /// set, takes the grid's current value and text again each time it is shown.
    /// </summary>
    public class OpDropDownGridMaskBox : OpTextBoxMaskBox
    {
        private readonly OpDropDownGrid owner;

        public OpDropDownGridMaskBox(OpDropDownGrid owner) : base(owner)
        {
            this.owner = owner;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && owner != null && owner.UpdateMaskBoxOnVisibleChanged)
            {
                SetEditValue(owner.EditValue, owner.Text, false);
            }
        }
    }
}
