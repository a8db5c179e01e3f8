using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
using OpDekretPControl = Priteno.Common.View.WinForms.Controls.OpDekretPControl;
namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Designer kontrolki dekretu z prawej
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class OpDekretPControlDesigner : OpBaseUserControlDesigner
    {
        // control
        private OpDekretPControl uiDekretP = null;

        public OpDekretPControlDesigner()
        {
        }

        /// <summary>
        /// This hides unneeded properties of the inner editors and button, then makes five inner
        /// controls editable in the designer.
        /// </summary>
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            uiDekretP = component as OpDekretPControl;
            drawAdornmentBorder = true;

            // usunac przy kontrolkach edit wszelkie niekoniecznosci wyswietlania na UI
            ((ICustomDescriptorSupport)uiDekretP.NumerEdit).CustomRemoveProperties(new string[] { "Properties" });
            ((ICustomDescriptorSupport)uiDekretP.DateEdit).CustomRemoveProperties(new string[] { "Properties" });
            ((ICustomDescriptorSupport)uiDekretP.PreviewButton).CustomRemoveProperties(new string[] { "IsAlwaysEnabled" });

            // pozostaw mozliwosc modyfikacji z palety kontrolki wewnetrzne jak etykiety, textedit, okr wartosci, itd
            EnableDesignMode(uiDekretP.RecordLabel, "RecordLabel");
            // Both labels can be edited, but SnapLines adds lines only for DateEdit, NumerEdit and
            // PreviewButton.
            EnableDesignMode(uiDekretP.DateLabel, "DateLabel");
            EnableDesignMode(uiDekretP.NumerEdit, "NumerEdit");
            EnableDesignMode(uiDekretP.DateEdit, "DateEdit");
            EnableDesignMode(uiDekretP.PreviewButton, "PreviewButton");
        }

        /// <summary>
        /// Gets the snap lines.
        /// </summary>
        /// <value>The snap lines.</value>
        public override System.Collections.IList SnapLines
        {
            get
            {
                // Only the two editors and the preview button get snap lines added, positioned
                // relative to the control.
                var snaplines = base.SnapLines;

                // dodac aby mozna bylo posobie operowac na wew kontrolkach
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiDekretP, uiDekretP.DateEdit);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiDekretP, uiDekretP.NumerEdit);
                Helpers.SnaplineHelper.AddSnaplinesForChildControl(snaplines, uiDekretP, uiDekretP.PreviewButton);

                return snaplines;
            }
        }
    }
}
