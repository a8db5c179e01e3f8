/*
 * Drop-down view info for Op ribbon items; it hands the ribbon view info and item to the
 * DevExpress drop-down view info and adds nothing.
 */
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.Utils.Drawing;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonDropDownItemViewInfo : RibbonDropDownItemViewInfo
    {
        public OpRibbonDropDownItemViewInfo(BaseRibbonViewInfo info, IRibbonItem item)
            : base(info, item)
        {
            
        }
    }
}
