/*
 * Converts a map from view to AdditionalSettings to and from the XML text used for one operator's
 * settings. Save wraps the map in MiddleManAdditionalSettingsForOperatorStorage and serializes it.
 * Load deserializes into a field and rebuilds the map through Settings, so Settings depends on a
 * prior Load.
 */
using Optima.Common.View.WinForms.Settings.Additional;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    public class AdditionalSettingsForOperatorStorage
    {
        private MiddleManAdditionalSettingsForOperatorStorage _middleMan;

        public string Save(IDictionary<ViewId, AdditionalSettings> settings)
        {
            return Serialize(new MiddleManAdditionalSettingsForOperatorStorage(settings));
        }

        public IDictionary<ViewId, AdditionalSettings> Load(string value)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof (MiddleManAdditionalSettingsForOperatorStorage));
            using (TextReader textReader = new StringReader(value))
            {
                _middleMan = (MiddleManAdditionalSettingsForOperatorStorage) deserializer.Deserialize(textReader);
                return Settings;
            }
        }

        /// <summary>
        /// Builds new AdditionalSettings objects on each read, and a second View element with the
        /// same Id replaces the first. Reading before Load meets a null field and throws.
        /// </summary>
        public IDictionary<ViewId, AdditionalSettings> Settings
        {
            get
            {
                Dictionary<ViewId, AdditionalSettings> settings = new Dictionary<ViewId, AdditionalSettings>();
                foreach (AdditionalSettingsForOperatorMiddleMan perOperatorSettings in _middleMan.Values)
                {
                    var additionalSettings = new AdditionalSettings();
                    perOperatorSettings.ConstructAdditionalSettings(additionalSettings);
                    settings[(ViewId)perOperatorSettings.OperatorId] = additionalSettings;
                }
                    
                return settings;
            }
        }

        private string Serialize(MiddleManAdditionalSettingsForOperatorStorage settings)
        {
            // The extra type list tells XmlSerializer about the per-view entry type. Output goes
            // to an in-memory StringBuilder and is returned as text.
            var serializer = new XmlSerializer(typeof (MiddleManAdditionalSettingsForOperatorStorage), new[] {typeof (AdditionalSettingsForOperatorMiddleMan)});
            var builder = new StringBuilder();
            using (TextWriter textWriter = new StringWriter(builder))
            {
                serializer.Serialize(textWriter, settings);
            }
            return builder.ToString();
        }
    }
}
