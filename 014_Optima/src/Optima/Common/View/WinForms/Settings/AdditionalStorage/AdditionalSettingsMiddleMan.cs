/*
 * Holds the XML shapes and the file-based storage for the customization settings of several
 * operators plus a global part. MiddleManAdditionalSettingsForOperatorStorage is the root for one
 * operator's export, with one View element per view. AdditionalSettingsMiddleMan narrows its base
 * to non-global settings and adds an Id attribute. AdditionalSettingsStorage writes and reads a
 * file holding Operator entries and a Global entry. Together the two filters split each
 * AdditionalSettings so that every kind is written once, either per operator or globally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    [XmlRoot("AdditionalSettings")]
    public class MiddleManAdditionalSettingsForOperatorStorage
    {
        private List<AdditionalSettingsForOperatorMiddleMan> _values;

         /// <summary>
         /// XmlSerializer needs this parameterless constructor.
         /// </summary>
         public MiddleManAdditionalSettingsForOperatorStorage()
        {
        }

        public MiddleManAdditionalSettingsForOperatorStorage(IDictionary<ViewId, AdditionalSettings> settings)
        {
             // Each map entry becomes one View element, in the dictionary's enumeration order.
             _values = settings.Select(pair => new AdditionalSettingsForOperatorMiddleMan(pair.Key, pair.Value)).ToList();
        }

        [XmlElement("View")]
        public List<AdditionalSettingsForOperatorMiddleMan> Values
        {
            get { return _values; }
            set { _values = value; }
        }
    }

    public class AdditionalSettingsMiddleMan : AdditionalSettingsGlobalMiddleMan
    {
        public AdditionalSettingsMiddleMan()
        {
        }

        /// <summary>
        /// The base constructor runs first and already uses the override below, so only non-global
        /// settings are kept.
        /// </summary>
        public AdditionalSettingsMiddleMan(int operatorId, AdditionalSettings additionalSettings)
            : base(additionalSettings)
        {
            this._operatorId = operatorId;
        }

        private int _operatorId;

        [XmlAttribute("Id")]
        public virtual int OperatorId
        {
            get { return _operatorId; }
            set { _operatorId = value; }
        }

        protected override bool CanAddToValues(ICustomizationSettings customizationSettings)
        {
            return !customizationSettings.Global;
        }
    }

    public class AdditionalSettingsStorage
    {
        private MiddleManAdditionalSettingsStorage _middleMan;
		
        public void Save(string path, Dictionary<int, AdditionalSettings> exportOperatorSettings, AdditionalSettings global)
        {
            Serialize(new MiddleManAdditionalSettingsStorage(exportOperatorSettings, global), path);
        }

        /// <summary>
        /// Global and ExportOperatorsSettings read the object loaded here, so this must run first.
        /// </summary>
        public void Load(string path)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(MiddleManAdditionalSettingsStorage));
            using (StreamReader textReader = new StreamReader(path))
            {
                _middleMan = (MiddleManAdditionalSettingsStorage)deserializer.Deserialize(textReader);
            }
        }

        public AdditionalSettings Global
        {
            // Builds a new object on every read.
            get
            {
                AdditionalSettings global = new AdditionalSettings();
                _middleMan.Global.ConstructAdditionalSettings(global);
                return global;
            }
        }

        /// <summary>
        /// Each Operator element becomes a new AdditionalSettings keyed by its Id; if an Id
        /// repeats, the last one is kept.
        /// </summary>
        public Dictionary<int, AdditionalSettings> ExportOperatorsSettings
        {
            get
            {
                Dictionary<int, AdditionalSettings> opertatorSettings = new Dictionary<int, AdditionalSettings>();
                foreach (AdditionalSettingsMiddleMan perOperatorSettings in _middleMan.Values)
                {
                    var additionalSettings = new AdditionalSettings();
                    perOperatorSettings.ConstructAdditionalSettings(additionalSettings);
                    opertatorSettings[perOperatorSettings.OperatorId] = additionalSettings;
                }
                    
                return opertatorSettings;
            }
        }

        private void Serialize(MiddleManAdditionalSettingsStorage settings, string path)
        {
            // Both middle-man types are passed as extra types so that XmlSerializer knows them.
            XmlSerializer serializer = new XmlSerializer(typeof (MiddleManAdditionalSettingsStorage), new[] {typeof(AdditionalSettingsMiddleMan), typeof(AdditionalSettingsGlobalMiddleMan)});
            StreamWriter streamWriter = new StreamWriter(path);
            serializer.Serialize(streamWriter, settings);
            streamWriter.Close();
        }
    }
}
