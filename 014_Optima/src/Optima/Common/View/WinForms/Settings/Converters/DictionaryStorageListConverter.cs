/*
 * Copies string key/value pairs between a dictionary and a list of BaseStorageSetting items. The
 * list form is what the XML storage classes serialize.
 */
using Optima.Common.View.WinForms.Settings.Common;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Converters
{
    public class DictionaryStorageListConverter
    {
        public List<BaseStorageSetting> ToStorageList(IDictionary<string, string> dict)
        {
            List<BaseStorageSetting> result = new List<BaseStorageSetting>();
            foreach (KeyValuePair<string, string> item in dict)
            {
                result.Add(new BaseStorageSetting(item.Key, item.Value));
            }
            return result;
        }

        public void ToDictionary(List<BaseStorageSetting> list, IDictionary<string, string> dict)
        {
            foreach (BaseStorageSetting item in list)
            {
                // Writes through the indexer into the caller's dictionary. Keys that are not in
                // the list stay as they are, and a later duplicate key overwrites an earlier one.
                dict[item.Key] = item.Value;
            }
        }
    }
}
