/*
 * Subclasses the DevExpress ribbon button item view info without adding any drawing or layout
 * code, so it lays out and paints as the base does.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Drawing;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonButtonViewInfo : RibbonButtonItemViewInfo
    {
        /// <summary>
        /// Both arguments reach RibbonButtonItemViewInfo unchanged, with no checks.
        /// </summary>
        public OpRibbonButtonViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item) { }
       }
}
