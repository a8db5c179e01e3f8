/*
 * Derives from DevExpress RibbonDropDownItemViewInfo without new members; the constructor forwards
 * the ribbon view info and item to the base as given.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraPrinting.Drawing;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonListItemViewInfo : RibbonDropDownItemViewInfo
    {
        public OpRibbonListItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
            : base(viewInfo, item)
        {
        }
    }
}
