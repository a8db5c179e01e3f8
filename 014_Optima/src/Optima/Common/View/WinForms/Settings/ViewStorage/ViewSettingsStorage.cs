/*
 * Saves and loads view and global settings as an XML file. Save snapshots the repository and
 * global settings into a MiddleManViewSettingsStorage and serializes it. Load deserializes that
 * object and lets it refill the repository and global settings. Exporting is delegated to a
 * function assigned from outside.
 */
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public class ViewSettingsStorage
    {
        public void Save(string path, int? operatorId, IViewSettingsRepository repository, GlobalSettings globalSettings)
        {
            SaveToFile(new MiddleManViewSettingsStorage(operatorId, repository, globalSettings), path);
        }

        public void Load(string path, int? operatorId, IViewSettingsRepository repository, IViewSettingsCreator viewSettingsCreator, GlobalSettings globalSettings)
        {
            var loadedStorage = LoadFromFile(path);
            loadedStorage.ConstructRepository(repository, viewSettingsCreator, globalSettings);
        }

        #region Save/Load

        private void SaveToFile(MiddleManViewSettingsStorage value, string fullFileName)
        {
            var xs = new XmlSerializer(typeof(MiddleManViewSettingsStorage), new[] { typeof(ViewSettingMiddleMan), typeof(GlobalSettingMiddleMan) });
            // Opens the file for overwriting, not appending, and creates it if it is missing.
            StreamWriter wr = new StreamWriter(fullFileName);
            xs.Serialize(wr, value);
            wr.Close();
        }

        private MiddleManViewSettingsStorage LoadFromFile(string fullFileName)
        {
            var xs = new XmlSerializer(typeof(MiddleManViewSettingsStorage));
            // The reader is disposed even if deserialization throws.
            using (StreamReader rd = new StreamReader(fullFileName))
            {
                return (MiddleManViewSettingsStorage)xs.Deserialize(rd);
            }
        }

        public static Func<string, bool, bool> ExportViewSettingsFunc { private get; set; }

        #endregion


        public static bool ExportViewSettings(string path, bool saveLocallyOnAsp = false)
        {
            // Returns false when no export function has been assigned; otherwise returns that
            // function's result.
            return ExportViewSettingsFunc != null && ExportViewSettingsFunc(path, saveLocallyOnAsp);
        }
    }
}
