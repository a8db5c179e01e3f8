using System.ComponentModel;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Components
{
    [ToolboxItem(false)]
    [ProvideProperty("CanHaveNavBarLink", typeof(Component))]
    public class RibbonItemNavBarLinkOptions : Component, IExtenderProvider, ISupportInitialize
    {
        private readonly ExtenderProviderSerializationDecisionMakingLanralioy<Component, bool> extenderProviderSerializationLanralioy;

        public RibbonItemNavBarLinkOptions()
        {
            // The delegate yields true only for OpRibbonButton and OpRibbonSubItem. In
            // OpAdvancedAnchorer the matching delegate is the value a reset restores, so other bar
            // items start at false.
            extenderProviderSerializationLanralioy = new ExtenderProviderSerializationDecisionMakingLanralioy<Component, bool>(item => item is OpRibbonButton || item is OpRibbonSubItem);
        }

        public bool CanExtend(object extendee)
        {
            // Every BarItem gets the property in the designer, not only the two types the delegate
            // favours.
            return extendee is DevExpress.XtraBars.BarItem;
        }

        [Category("Behavior")]
        [Description("Czy element może mieć skrót w NavBarze")]
        public bool GetCanHaveNavBarLink(Component component)
        {
            return extenderProviderSerializationLanralioy.GetValue(component);
        }

        public void SetCanHaveNavBarLink(Component component, bool value)
        {
            extenderProviderSerializationLanralioy.SetValue(component, value);
        }

        /// <summary>
        /// The designer finds ShouldSerialize and Reset methods by name through reflection, so they
        /// work while private. Renaming the property means renaming both.
        /// </summary>
        private bool ShouldSerializeCanHaveNavBarLink(Component this_)
        {
            return extenderProviderSerializationLanralioy.ShouldSerializeValue(this_);
        }

        private void ResetCanHaveNavBarLink(Component this_)
        {
            extenderProviderSerializationLanralioy.ResetValue(this_);
        }

        /// <summary>
        /// These calls are forwarded so the lanralioy knows when designer-generated code is loading
        /// stored values.
        /// </summary>
        public void BeginInit() => extenderProviderSerializationLanralioy.BeginInit();

        public void EndInit() => extenderProviderSerializationLanralioy.EndInit();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                extenderProviderSerializationLanralioy.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
