/*
 * Customizes the rich-edit border and shading dialog by moving one of its labels after the base
 * form has built its controls.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
    public class OpRichEditBorderShadingForm : BorderShadingForm {
        public OpRichEditBorderShadingForm(DevExpress.XtraRichEdit.Forms.BorderShadingFormControllerParameters par)
            : base(par) {
            // Reflection reads private base-class fields by name; if a name is not found, GetField
            // returns null and the next line throws.
            FieldInfo labelControlField = typeof(BorderShadingForm).GetField("labelControl10", BindingFlags.NonPublic | BindingFlags.Instance);
            Control labelControl10 = (Control)labelControlField.GetValue(this);
            FieldInfo lineControlField = typeof(BorderShadingForm).GetField("borderShadingTypeLineUserControl1", BindingFlags.NonPublic | BindingFlags.Instance);
            Control lineControl = (Control)lineControlField.GetValue(this);
            // The label is moved to just past the line control's right edge, keeping its own Y;
            // for example, X 100 and width 200 put it at X 300.
            labelControl10.Location = new Point(lineControl.Location.X + lineControl.Width, labelControl10.Location.Y);
        }
    }
}
