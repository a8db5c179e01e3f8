/*
 * Adds a CanHaveNavBarLink flag to DevExpress bar items at design time. The flag is stored in an
 * ExtenderProviderSerializationDecisionMakingStrategy, which handles the values, the serialization
 * decisions and the init phase.
 */
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Components
{
    [ToolboxItem(false)]
    [ProvideProperty("CanHaveNavBarLink", typeof(Component))]
    public class RibbonItemNavBarLinkOptions : Component, IExtenderProvider, ISupportInitialize
    {
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Component, bool> extenderProviderSerializationStrategy;

        public RibbonItemNavBarLinkOptions()
        {
            // The function passed here gives true only for OpRibbonButton and OpRibbonSubItem
            // items, and false for every other component.
            extenderProviderSerializationStrategy = new ExtenderProviderSerializationDecisionMakingStrategy<Component, bool>(item => item is OpRibbonButton || item is OpRibbonSubItem);
        }

        /// <summary>
        /// Only BarItem instances get the property, although the getter and setter accept any
        /// Component.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is DevExpress.XtraBars.BarItem;
        }

        [Category("Behavior")]
        [Description("Czy element może mieć skrót w NavBarze")]
        public bool GetCanHaveNavBarLink(Component component)
        {
            return extenderProviderSerializationStrategy.GetValue(component);
        }

        public void SetCanHaveNavBarLink(Component component, bool value)
        {
            extenderProviderSerializationStrategy.SetValue(component, value);
        }

        /// <summary>
        /// The designer finds this method and ResetCanHaveNavBarLink by name; both defer to the
        /// strategy.
        /// </summary>
        private bool ShouldSerializeCanHaveNavBarLink(Component this_)
        {
            return extenderProviderSerializationStrategy.ShouldSerializeValue(this_);
        }

        private void ResetCanHaveNavBarLink(Component this_)
        {
            extenderProviderSerializationStrategy.ResetValue(this_);
        }

        public void BeginInit() => extenderProviderSerializationStrategy.BeginInit();

        public void EndInit() => extenderProviderSerializationStrategy.EndInit();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                extenderProviderSerializationStrategy.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
