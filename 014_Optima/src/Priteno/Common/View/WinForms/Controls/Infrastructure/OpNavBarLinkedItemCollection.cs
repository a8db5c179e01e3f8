/*
 * A navigation bar item collection whose CreateItem override makes each item it creates an
 * OpNavBarLinkedItem, so those items carry a linked-item id.
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Base;

using OpNavBarItemCollection = Optima.Common.View.WinForms.Controls.Infrastructure.OpNavBarItemCollection;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpNavBarLinkedItemCollection : OpNavBarItemCollection
    {
        public OpNavBarLinkedItemCollection(NavBarControl navBar) : base(navBar)
        {
        }

        protected override ICollectionItem CreateItem()
        {
            return new OpNavBarLinkedItem();
        }
    }
}
