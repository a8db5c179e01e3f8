/*
 * Check box view info whose display text is taken from resource strings for the checked,
 * indeterminate and unchecked states instead of the base text.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpCheckBoxViewInfo : OpCheckBoxViewInfoBase
    {
        public override string DisplayText
        {
            get
            {
                switch (base.CheckState)
                {
                    case System.Windows.Forms.CheckState.Checked:
                        return OpCheckBoxViewInfoResources.CheckStateChecked;
                    case System.Windows.Forms.CheckState.Indeterminate:
                        return OpCheckBoxViewInfoResources.CheckStateIndeterminate;
                    case System.Windows.Forms.CheckState.Unchecked:
                        return OpCheckBoxViewInfoResources.CheckStateUnchecked;
                    // Reached only for a CheckState value outside its three named members, such as
                    // a cast integer. It falls back to the base text.
                    default:
                        return base.DisplayText;
                }
            }
        }

        public OpCheckBoxViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item)
        {
        }
    }
}
