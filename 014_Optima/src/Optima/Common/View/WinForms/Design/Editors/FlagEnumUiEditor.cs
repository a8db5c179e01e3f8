/*
 * Lets a property grid edit a flags enum through a drop-down check list. The code lists every
 * nonzero value, checks the ones whose bits are all set, waits for the drop-down to close, then
 * ORs the checked values together.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Optima.Common.View.WinForms.Design.Editors
{
    /// <summary>
    /// Property-grid editor of a [Flags] enum: a drop-down list with one check box per named flag;
    /// the checked flags are combined into the new value.
    /// </summary>
    public class FlagEnumUiEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null || value == null || !value.GetType().IsEnum)
                return value;

            Type enumType = value.GetType();
            long current = Convert.ToInt64(value);
            var list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };
            foreach (object flag in Enum.GetValues(enumType))
            {
                long bits = Convert.ToInt64(flag);
                // Zero (such as a None member) is skipped, because (current & 0) == 0 would always
                // show it as checked and ORing it adds nothing.
                if (bits == 0)
                    continue;
                // Combined members get their own rows. With A=1, B=2, AB=3 and current 3, all
                // three rows start checked, and unchecking only A leaves AB checked, so the result
                // is still 3.
                list.Items.Add(flag, (current & bits) == bits);
            }
            service.DropDownControl(list);

            long result = 0;
            foreach (object flag in list.CheckedItems)
                result |= Convert.ToInt64(flag);
            return Enum.ToObject(enumType, result);
        }
    }
}
