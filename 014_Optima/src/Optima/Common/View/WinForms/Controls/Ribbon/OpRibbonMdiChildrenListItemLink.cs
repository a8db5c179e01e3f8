/*
 * Derives from DevExpress BarMdiChildrenListItemLink, adding no behavior of its own.
 */
using DevExpress.XtraBars;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonMdiChildrenListItemLink : BarMdiChildrenListItemLink
    {
        /// <summary>
        /// Being protected, this constructor is reachable only from derived types; it passes all
        /// three arguments to the base unchanged.
        /// </summary>
        protected OpRibbonMdiChildrenListItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem,
            object ALinkedObject) : base(ALinks, AItem, ALinkedObject)
        {
        }
    }
}
