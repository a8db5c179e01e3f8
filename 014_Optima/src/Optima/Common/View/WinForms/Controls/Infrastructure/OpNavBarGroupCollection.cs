namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using DevExpress.XtraNavBar;

    /// <summary>
    /// Класс коллекция групп навигационной панели.
    /// </summary>
    public class OpNavBarGroupCollection : NavGroupCollection
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="OpNavBarGroupCollection"/>
        /// </summary>
        /// <param name="navBar">Объект управления навигационной панелью.</param>
        public OpNavBarGroupCollection(NavBarControl navBar) 
            : base(navBar)
        {
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ICollectionItem"/>.
        /// </summary>
        /// <returns>Новый экземпляр <see cref="ICollectionItem"/>.</returns>
        protected override ICollectionItem CreateItem()
        {
            // Groups this collection creates itself are OpNavBarGroup instead of plain
            // NavBarGroup, so they carry its property metadata.
            return new OpNavBarGroup();
        }
    }
}
