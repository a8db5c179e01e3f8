/*
 * Snapshot of all view settings and operator global settings, in a shape XmlSerializer can write
 * under a ViewSettings root element. The filling constructor copies data out of a repository and
 * GlobalSettings for saving. After deserialization, ConstructRepository pushes the loaded data
 * back into a repository and GlobalSettings. The parameterless constructor, used by XmlSerializer,
 * leaves both lists null.
 */
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    [XmlRoot("ViewSettings")]
    public class MiddleManViewSettingsStorage
    {
        private List<ViewSettingMiddleMan> viewSettingValues;
        private List<GlobalSettingMiddleMan> operatorGlobalSettingsValues;

        public MiddleManViewSettingsStorage()
        {
        }

        public MiddleManViewSettingsStorage(int? operatorId, IViewSettingsRepository repository, GlobalSettings globalSettings)
        {
            viewSettingValues = new List<ViewSettingMiddleMan>();
            IViewSettingsPersistedCollections viewSetting;
            // Every ViewId value is queried for this operator. Views with no settings, or whose
            // settings do not implement IViewSettingsPersistedCollections, are left out of the
            // file.
            foreach (ViewId viewId in Enum.GetValues(typeof(ViewId)))
            {
                viewSetting = repository.Find(viewId, operatorId) as IViewSettingsPersistedCollections;
                if (viewSetting != null)
                    viewSettingValues.Add(new ViewSettingMiddleMan(viewSetting, viewId));
            }

            operatorGlobalSettingsValues = new List<GlobalSettingMiddleMan>();
            ViewSettingsCollection operatorGlobalSettingCollection = globalSettings.Operator;
            // Each global operator key is stored with its current value as a separate pair.
            foreach (string key in operatorGlobalSettingCollection.GetKeys())
            {
                operatorGlobalSettingsValues.Add(new GlobalSettingMiddleMan(key, operatorGlobalSettingCollection[key]));
            }
        }

        /// <summary>
        /// XmlElement makes each item a sibling View element, with no wrapping list element.
        /// </summary>
        [XmlElement("View")]
        public List<ViewSettingMiddleMan> Values
        {
            get { return viewSettingValues; }
            set
            {
                viewSettingValues = value;
            }
        }

        [XmlElement("GlobalOperator")]
        public List<GlobalSettingMiddleMan> GlobalOperatorValues
        {
            get { return operatorGlobalSettingsValues; }
            set
            {
                operatorGlobalSettingsValues = value;
            }
        }

        public void ConstructRepository(IViewSettingsRepository repository, IViewSettingsCreator viewSettingsCreator, GlobalSettings globalSettings)
        {
            IViewSettingsPersistedCollections viewSettings;
            foreach (ViewSettingMiddleMan item in viewSettingValues)
            {
                // A fresh settings object from the creator is filled from each stored view and
                // added under that view's id.
                viewSettings = viewSettingsCreator.CreateIViewSettings();
                item.ConstructViewSettings(viewSettings);
                repository.Add(item.ViewId, viewSettings);
            }

            GlobalViewSettingsCollection operatorGlobalSettingCollection = globalSettings.Operator;
            foreach (GlobalSettingMiddleMan item in operatorGlobalSettingsValues)
            {
                operatorGlobalSettingCollection[item.Key] = item.Value;
            }
        }
    }
}
