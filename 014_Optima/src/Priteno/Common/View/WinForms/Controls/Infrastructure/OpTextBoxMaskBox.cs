/*
 * Mask box that does not treat as editor input any key for which IsSaveForm() is true; all other
 * keys follow the base rule.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpTextBoxMaskBox : TextBoxMaskBox
    {
        public OpTextBoxMaskBox(TextEdit ownerEdit) : base(ownerEdit)
        {
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return !keyData.IsSaveForm() && base.IsInputKey(keyData);
        }
    }
}
