namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using DevExpress.XtraNavBar;

    /// <summary>
    /// Item collection of OpNavBar: items it creates itself are OpNavBarItem.
    /// </summary>
    public class OpNavBarItemCollection : NavItemCollection
    {
        public OpNavBarItemCollection(NavBarControl navBar)
            : base(navBar)
        {
        }

        protected override ICollectionItem CreateItem()
        {
            return new OpNavBarItem();
        }
    }
}
