/*
 * Loads per-view customization settings from the CDN.UstawieniaCustomizacji table and keeps them
 * in a cache keyed by view. Find answers from the cache when it can. Otherwise it reads the shared
 * rows and, when login info is available, the current operator's rows, fills a new
 * AdditionalSettings and passes it through Add. Add drops each entry equal to its setting's
 * default before caching, so cached objects hold only non-default values. Clear empties the cache,
 * so the next Find reads the database again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.DataAccess
{
    [Localizable(false)]
    public class DbAdditionalSettingsRepository : IAdditionalSettingsRepository
    {
        private readonly global::Optima.Common.DataAccess.IOptimaDataContext optimaContext;
        /// <summary>
        /// A null value here means the database had no rows for that view, and Find returns that
        /// null without querying again.
        /// </summary>
        private readonly Dictionary<ViewId, AdditionalSettings> dictionary;

        public DbAdditionalSettingsRepository(global::Optima.Common.DataAccess.IOptimaDataContext optimaContext)
        {
            this.dictionary = new Dictionary<ViewId, AdditionalSettings>();
            this.optimaContext = optimaContext;
        }

        /// <summary>
        /// Removes from each available setting every entry whose value equals that setting's
        /// DefaultValue, then caches the object. For example, with DefaultValue "0" and entries
        /// {A:"0", B:"1"}, only B remains. The object is changed in place, so callers holding it
        /// see the removal.
        /// </summary>
        public void Add(ViewId id, AdditionalSettings addSet)
        {
            string value;
            List<string> notUsable = new List<string>();

            if (addSet != null)
            {
                foreach (ICustomizationSettings settings in addSet.AvailableSettings)
                {
                    value = settings.DefaultValue;
                    Dictionary<string, string> dictSetting = settings.Settings;
                    foreach (KeyValuePair<string, string> setting in dictSetting)
                    {
                        if (setting.Value == value)
                        {
                            notUsable.Add(setting.Key);
                        }
                    }
                    // Keys are collected first and removed here because a Dictionary cannot be
                    // modified while it is being enumerated. The list is then cleared for the next
                    // setting.
                    foreach (string key in notUsable)
                    {
                        dictSetting.Remove(key);
                    }
                    notUsable.Clear();
                }
            }
            this.dictionary[id] = addSet;
        }

        public AdditionalSettings Find(ViewId id)
        {
            if ((id == ViewId.Unknown) || (this.optimaContext.Data == null))
                return null;

            AdditionalSettings additionalSettings = null;
            if (dictionary.TryGetValue(id, out additionalSettings))
            {
                return additionalSettings;
            }
            bool any = false;
            additionalSettings = new AdditionalSettings();
            Dictionary<int, Dictionary<string, string>> enumDictionary = new Dictionary<int, Dictionary<string, string>>();

            // Maps each setting id to the new object's own Settings dictionary, so writing into
            // enumDictionary fills additionalSettings directly.
            foreach (ICustomizationSettings settings in additionalSettings.AvailableSettings)
            {
                enumDictionary[(int)settings.SettingId] = settings.Settings;
            }

            using (var connection = this.optimaContext.Data.CreateConfigConnection())
            {
                var command = connection.CreateCommand();
                // Without full login info, only rows with a NULL operator are read. With it, the
                // operator's own rows are read too, after the shared ones, so for the same setting
                // and name the operator's own row wins.
                var taggedOperatorOrNull = Feature ? string.Format("or UCu_Operator = {0}", TaggedOperator) : string.Empty;
                command.CommandText = string.Format("select UCu_Ustawienie, UCu_Nazwa, UCu_Wartosc from {0} where UCu_Widok= {1} and (UCu_Operator is NULL {2}) order by case when UCu_Operator is NULL then 0 else 1 end", "CDN.UstawieniaCustomizacji", (int)id, taggedOperatorOrNull);
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    any = true;
                    int settingId = reader.GetInt32(0);
                    // Rows with setting id 13 are not stored by name. Their value only sets
                    // ColumnVisibilityChanged, which is true just for "1".
                    if (settingId == 13)
                    {
                        string columnVisibilityChanged = reader.GetString(2);
                        additionalSettings.ColumnVisibilityChanged = columnVisibilityChanged == "1";
                    }
                    else
                    {
                        string setting = reader.GetString(1);
                        string value = reader.GetString(2);
                        // Any other setting id must be among AvailableSettings, or the lookup
                        // throws. A later row for the same setting and name overwrites an earlier
                        // one.
                        enumDictionary[settingId][setting] = value;
                    }
                }
                // Add strips default values from this same object before it is returned below.
                if (any) Add(id, additionalSettings);
                reader.Close();
            }
            if (any)
            {
                return additionalSettings;
            }
            else
            {
                // Caches null, so later calls for this view skip the query until Clear.
                Add(id, null);
                return null;
            }
        }

        /// <summary>
        /// Reads through OptimaContext.Instance rather than the injected context. It matches only
        /// that operator's row, not shared NULL-operator rows, and returns the first value found,
        /// or null.
        /// </summary>
        public string GetPersistedValue(ViewId viewId, CustomSettingId settingId, int operatorId)
        {
            string result = null;
            using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format("select UCu_Wartosc from cdn.UstawieniaCustomizacji where UCu_Widok = {0} and UCu_Ustawienie = {1} and UCu_Operator = {2}", (int)viewId, (int)settingId, operatorId);

                IDataReader dataReader = command.ExecuteReader();
                if (dataReader.Read())
                {
                    result = dataReader.GetString(0);
                }
                dataReader.Close();
            }

            return result;
        }

        public void Clear()
        {
            this.dictionary.Clear();
        }

        #region Helpers
        /// <summary>
        /// True only when the context, its OptimaAccess and LoginInfo are all present.
        /// TaggedOperator is read only after this check succeeds.
        /// </summary>
        private bool Feature
        {
            get { return optimaContext != null && optimaContext.OptimaAccess != null && optimaContext.OptimaAccess.LoginInfo != null; }
        }
        
        private int TaggedOperator
        {
            get { return optimaContext.OptimaAccess.LoginInfo.OperatorID; }
        }
        #endregion
    }
}
