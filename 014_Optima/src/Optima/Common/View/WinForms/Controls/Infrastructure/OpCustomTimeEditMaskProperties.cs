/*
 * Builds the time editor's mask manager. For DateTime and DateTimeAdvancingCaret masks it creates
 * an OpTimeMaskManager from the edit mask, culture, null-input rule and the item's
 * SpinRoundQuaters, using an empty mask and the current culture in place of nulls. Any other mask
 * type gets the default manager.
 */
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Mask;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure.Masks;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpCustomTimeEditMaskProperties : OpTimeEditMaskProperties
    {
        public virtual MaskManager CreatePatchedMaskManager(OpTimeEditRepositoryItem item)
        {
            return MaskType.In(MaskType.DateTime, MaskType.DateTimeAdvancingCaret) ? new OpTimeMaskManager(EditMask ?? string.Empty, MaskType == MaskType.DateTimeAdvancingCaret, Culture ?? System.Globalization.CultureInfo.CurrentCulture, AllowNullInput, false, item.SpinRoundQuaters) : CreateDefaultMaskManager();
        }

        /// <summary>
        /// True only when the repository item's AllowNullInput is explicitly True, so Default
        /// counts as false; when there is no item, IgnoreMaskBlank decides.
        /// </summary>
        protected bool AllowNullInput
        {
            get
            {
                if (this.RepositoryItem != null)
                {
                    return this.RepositoryItem.AllowNullInput == DevExpress.Utils.DefaultBoolean.True;
                }

                return this.IgnoreMaskBlank;
            }
        }
    }
}
