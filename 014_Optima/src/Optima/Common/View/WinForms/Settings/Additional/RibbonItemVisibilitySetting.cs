// RibbonItemVisibilitySetting: missing from the first commit; written from AdditionalSettings (which
// creates, clones and applies it beside RibbonItemAvailabilitySetting) and from
// ICustomizableCommonView.ApplyRibbonItemVisibilitySettings(hiddenItems).
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Widoczne elementy na ribbonie
    /// Klucz: menuId, wartość: "1" - widoczny, inna - ukryty
    /// </summary>
    public class RibbonItemVisibilitySetting : ICustomizationSettings, IApplicableCommonView
    {
        Dictionary<string, string> _dict;
        public Dictionary<string, string> Settings { get => _dict; set => _dict = value; }
        public string DefaultValue => "1";
        public CustomSettingId SettingId => CustomSettingId.RibbonItemVisibility;
        public bool CanEdit(Control ctr)
        {
            // Ribbon items are not controls of the view, so no control gets an entry.
            return false;
        }
        public bool Global => false;

        public void Apply(ICustomizableCommonView view)
        {
            view.ApplyRibbonItemVisibilitySettings(GetHiddenItems());
        }

        private List<string> GetHiddenItems()
        {
            var menuids = new List<string>();
            foreach (KeyValuePair<string, string> pair in _dict)
            {
                if (pair.Value != DefaultValue)
                    menuids.Add(pair.Key);
            }
            return menuids;
        }

        public RibbonItemVisibilitySetting()
        {
            _dict = new Dictionary<string, string>();
        }
    }
}
