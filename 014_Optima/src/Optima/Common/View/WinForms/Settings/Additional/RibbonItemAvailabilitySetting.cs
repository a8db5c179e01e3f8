using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Dostępne elementy na ribbonie
    /// Klucz: menuId - ModuleID.CoConfig
    /// Wartość: 0 - widoczny, 1 - niewidoczny, 2 - niedostępna akcja na elemencie
    /// </summary>
    public class RibbonItemAvailabilitySetting : ICustomizationSettings, IApplicableCommonView
    {
        Dictionary<string, string> _dict;
        public Dictionary<string, string> Settings { get => _dict; set => _dict = value; }//przypisanie settings
        public string DefaultValue => "1";
        public CustomSettingId SettingId => CustomSettingId.RibbonItemAvailability;//ustawienie id dla ustwaienia
        public bool CanEdit(Control ctr)//odrzucenie możliwości edytowania
        {
            return false;
        }
        public bool Global => false;

        /// <summary>
        /// This targets ICustomizableCommonView through IApplicableCommonView, not
        /// ICustomizableView like the other settings.
        /// </summary>
        public void Apply(ICustomizableCommonView view)
        {
            view.ApplyRibbonItemAvailabilitySettings(GetReadOnlySetting());
        }

        /// <summary>
        /// A new list is built on each call. An empty dictionary yields an empty list, which is
        /// still applied.
        /// </summary>
        private List<string> GetReadOnlySetting()
        {
            var menuids = new List<string>();
            foreach (KeyValuePair<string, string> pair in _dict)//iteracja po ustawieniach
            {
                // Any value other than "1" adds the key, so "0" and "2" are treated the same here.
                if (pair.Value != DefaultValue)//jeżeli element nie jest domyślny
                    menuids.Add(pair.Key);//dodaj filtr
            }
            return menuids;
        }

        public RibbonItemAvailabilitySetting()
        {
            _dict = new Dictionary<string, string>();
        }
    }
}
