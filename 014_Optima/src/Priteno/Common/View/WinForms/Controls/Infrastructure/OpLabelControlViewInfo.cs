/*
 * A label view-info subclass whose constructor only hands the owning control to the DevExpress
 * base class, adding no behaviour of its own.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpLabelControlViewInfo : DevExpress.XtraEditors.ViewInfo.LabelControlViewInfo
    {
        public OpLabelControlViewInfo(DevExpress.XtraEditors.BaseStyleControl obj) : base(obj)
        {
        }
    }
}
