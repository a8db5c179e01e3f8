namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System.ComponentModel;
    using DevExpress.XtraNavBar;

    /// <summary>
    /// Item of the navigation bar (OpNavBar); OpNavBarItemCollection creates it.
    /// </summary>
    public class OpNavBarItem : NavBarItem
    {
        public OpNavBarItem()
        {
        }

        public OpNavBarItem(string caption)
            : base(caption)
        {
        }

        private string smallImageName;

        /// <summary>
        /// Name of the global-resource image shown as the item's small image (null shows none).
        /// </summary>
        [DefaultValue(null)]
        [Category("Appearance")]
        public new string SmallImage
        {
            get { return smallImageName; }
            set
            {
                smallImageName = value;
                base.SmallImage = string.IsNullOrEmpty(value) ? null : Optima.Common.View.WinForms.ResourceManager.GetImage(value);
            }
        }
    }
}
