/*
 * Answers questions about groups of control names against setting dictionaries, such as which
 * names a setting covers and whether all names in a group share one value.
 */
using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.Customization
{
	public class CustomizationSettingsManager
	{
		/// <summary>
		/// Returns the names from controlNames that are keys in the setting, in input order; a name
		/// repeated in the input is repeated in the result.
		/// </summary>
		public List<string> GetControlNamesBySetting(ICustomizationSettings setting, List<string> controlNames)
		{
			List<string> namesBySettings = new List<string>();
			Dictionary<string, string> availabilitySetting = setting.Settings;
			foreach (string name in controlNames)
			{
				foreach (KeyValuePair<string, string> kvp in availabilitySetting)
				{
					if (name == kvp.Key)
						namesBySettings.Add(kvp.Key);
				}
			}

			return namesBySettings;
		}

		// jesli wszystkie maja te sama wartosc zwraca ta wartosc, w przeciwnym przypadku zwraca null co oznacza 
		// ze sa w stanie nieokreslonym
		public string CollectiveValue(List<string> names, ICustomizationSettings settings)
		{
			// A name missing from the dictionary counts as the default. Example: for names a and
			// b, entries {a: "1"} and default "0", the values are "1" and "0", so the result is
			// null; with entries {a: "0"} both read "0" and "0" is returned. An empty dictionary
			// returns the default at once.
			if (names.Count == 0)
				return null;

			Dictionary<string, string> dict = settings.Settings;
			string defValue = settings.DefaultValue;

			if (dict.Count == 0)
				return defValue;

			string name = names[0];
			string value1 = (dict.ContainsKey(name)) ? settings.Settings[name] : defValue;

			if (names.Count == 1)
				return value1;

			string val2;
			foreach (string n in names)
			{
				val2 = (dict.ContainsKey(n)) ? settings.Settings[n] : defValue;
				if (val2 != value1)
					return null;
			}

			return value1;
		}

        /// <summary>
        /// True when any setting of any view in sett has an entry for the name; the int keys of
        /// sett are not used.
        /// </summary>
        public bool IsEditable(string controlName, Dictionary<int, AdditionalSettings> sett)
        {
            foreach (AdditionalSettings viewSettings in sett.Values)
            {
                foreach (ICustomizationSettings settings in viewSettings.AvailableSettings)
                {
                    if (HasControl(controlName, settings))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool HasControl(string ctrName, ICustomizationSettings availabilitySetting)
        {
            return availabilitySetting.Settings.ContainsKey(ctrName);
        }
	}
}
