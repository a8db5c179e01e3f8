/*
 * Derives a ribbon list item link from DevExpress BarListItemLink, adding nothing but a
 * constructor that passes its arguments to the base.
 */
using DevExpress.XtraBars;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonListItemLink : BarListItemLink
    {
        public OpRibbonListItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) :
            base(ALinks, AItem, ALinkedObject)
        {
        }
    }
}
