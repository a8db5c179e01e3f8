/*
 * Root XML object for a file holding several operators, under the root name AdditionalSettings.
 * Each per-operator entry is an Operator element and the global part is a single Global element.
 * The filled constructor splits each AdditionalSettings: operator entries keep non-global kinds
 * and the Global entry keeps global kinds.
 */
using Optima.Common.View.WinForms.Settings.Additional;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    [XmlRoot("AdditionalSettings")]
    public class MiddleManAdditionalSettingsStorage
    {
        private List<AdditionalSettingsMiddleMan> _values;

        [XmlElement("Operator")]
        public List<AdditionalSettingsMiddleMan> Values
        {
            get { return _values;}
            set { _values = value; }
        }

        private AdditionalSettingsGlobalMiddleMan _global;

        [XmlElement("Global")]
        public AdditionalSettingsGlobalMiddleMan Global
        {
            get { return _global;}
            set { _global = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public MiddleManAdditionalSettingsStorage()
        {
        }

        /// <summary>
        /// Operator entries follow the dictionary's enumeration order. The global object must be
        /// non-null, because its AvailableSettings are read.
        /// </summary>
        public MiddleManAdditionalSettingsStorage(Dictionary<int, AdditionalSettings> exportOperatorSettings, AdditionalSettings globalAdditionalSetting)
        {
            _values = new List<AdditionalSettingsMiddleMan>();
            foreach (KeyValuePair<int, AdditionalSettings> pair in exportOperatorSettings)
                _values.Add(new AdditionalSettingsMiddleMan(pair.Key, pair.Value));

            _global = new AdditionalSettingsGlobalMiddleMan(globalAdditionalSetting);
        }

        public void ConstructRepository(IAdditionalSettingsRepository repository)
        {
            foreach (AdditionalSettingsMiddleMan value in _values)
            {
                AdditionalSettings get = new AdditionalSettings();
                value.ConstructAdditionalSettings(get);
            }
        }
    }
}
