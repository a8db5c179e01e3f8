/*
 * Derives from DevExpress BarListLinkViewInfo, adding nothing; the constructor hands the draw
 * parameters and link to the base unchanged.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonListItemLinkViewInfo : BarListLinkViewInfo
    {
        public OpRibbonListItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
            : base(parameters, link)
        {
        }
    }
}
