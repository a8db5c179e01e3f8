/*
 * Turns the settings held in an AdditionalSettings object into a list of CustomSettingStorage
 * entries for XML, and copies such entries back. CanAddToValues decides which settings take part:
 * global ones here, and non-global ones in AdditionalSettingsMiddleMan. The same filter runs when
 * saving and when loading, so a kind is read back only from the section that wrote it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Converters;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    public class AdditionalSettingsGlobalMiddleMan
    {
        /// <summary>
        /// Being private, this field is not serialized, and both constructors create it.
        /// </summary>
        private readonly DictionaryStorageListConverter _dictionaryToStorageListConverter;

        [XmlElement("Setting")]
        public List<CustomSettingStorage> Values { get; set; }

        public AdditionalSettingsGlobalMiddleMan()
        {
            Values = new List<CustomSettingStorage>();
            _dictionaryToStorageListConverter = new DictionaryStorageListConverter();
        }

        /// <summary>
        /// CanAddToValues is virtual and is called from this constructor, so a derived class's
        /// override already applies while the base constructor runs.
        /// </summary>
        public AdditionalSettingsGlobalMiddleMan(AdditionalSettings setting)
        {
            Values = new List<CustomSettingStorage>();
            _dictionaryToStorageListConverter = new DictionaryStorageListConverter();
            foreach (var customSetting in setting.AvailableSettings)
            {
                if (CanAddToValues(customSetting))
                {
                    var customSettingStorage = new CustomSettingStorage();
                    customSettingStorage.Settings =
                        _dictionaryToStorageListConverter.ToStorageList(customSetting.Settings);
                    customSettingStorage.SettingId = (int) customSetting.SettingId;
                    Values.Add(customSettingStorage);
                }
            }
        }

        /// <summary>
        /// Fills the dictionaries of the given object's settings in place. A setting with no stored
        /// entry keeps what it had.
        /// </summary>
        public void ConstructAdditionalSettings(AdditionalSettings additionalSettings)
        {
            foreach (var customSetting in additionalSettings.AvailableSettings)
            {
                if (CanAddToValues(customSetting))
                {
                    CustomSettingStorage customSettingStorage =
                        GetStorageForSetting(customSetting.SettingId);
                    if (customSettingStorage != null)
                        _dictionaryToStorageListConverter.ToDictionary(customSettingStorage.Settings,
                                                                       customSetting.Settings);
                }
            }
        }

        /// <summary>
        /// Searches the list in order and returns the first entry whose SettingId matches, or null.
        /// </summary>
        private CustomSettingStorage GetStorageForSetting(CustomSettingId customSettingId)
        {
            int customSettingIdAsInt = (int)customSettingId;
            foreach (var customSettingStorage in Values)
            {
                if (customSettingStorage.SettingId == customSettingIdAsInt)
                {
                    return customSettingStorage;
                }
            }
            return null;
        }

        protected virtual bool CanAddToValues(ICustomizationSettings customizationSettings)
        {
            return customizationSettings.Global;
        }
    }
}
