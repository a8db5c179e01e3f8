/*
 * Turns stored key/value pairs into the list of keys the view receives through
 * ApplyListCustomizationAvailabilitySettings, keeping only keys whose value is not the default
 * "1".
 */
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class ListCustomizationAvailabilitySettings : ICustomizationSettings, IApplicable
    {
        private Dictionary<string, string> _dict;
        public Dictionary<string, string> Settings { get => _dict; set => _dict = value; }//przypisanie _settings
        public string DefaultValue => "1";
        public CustomSettingId SettingId => CustomSettingId.ListCustomizationAvailability;//ustawienie id dla ustwaienia
        public bool CanEdit(Control control)
        {
            // Only controls implementing ICustomizableListControl can be edited; any other
            // control, or null, gives false.
            return control is ICustomizableListControl;
        }
        public bool Global => false;
        public void Apply(ICustomizableView customizableView) //zastosowywanie ustawień
        {
            var settingList = new List<string>();
            foreach (KeyValuePair<string, string> pair in _dict)//iteracja po ustawieniach
            {
                // Keeps only keys whose value is not "1", e.g. {"a":"1","b":"0"} passes just
                // ["b"].
                if (pair.Value != DefaultValue)
                   settingList.Add(pair.Key);
            }

            customizableView.ApplyListCustomizationAvailabilitySettings(settingList);
        }

        public ListCustomizationAvailabilitySettings()
        {
            // Starts empty, so Apply before any values are set passes an empty list.
            _dict = new Dictionary<string, string>();
        }
    }
}
