/*
 * Stores and restores window placement for each view: position, size and maximized state in
 * CDN.UstawieniaWidoku, plus name/value pairs in CDN.UstawieniaWidokuSzczegoly. The pairs are
 * linked to their parent row by its id, and each name is prefixed "C" for control values or "O"
 * for operator values. Find loads a view's settings once and caches the object. Save writes
 * whatever that cached object holds, by updating or inserting the parent row and then replacing
 * all its detail pairs. The Clear methods drop cached entries and delete an operator's rows,
 * details first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.View;
using SWF = System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using log4net;

namespace Optima.Common.View.WinForms.DataAccess
{
    [Localizable(false)]
    public class DbViewSettingsRepository : IViewSettingsRepository
    {
        private readonly global::Optima.Common.DataAccess.IOptimaDataContext optimaContext;
        private static readonly ILog log = LogManager.GetLogger(typeof(DbViewSettingsRepository));
        /// <summary>
        /// Keyed by view only. The operator id is not part of the key, so a cached entry is
        /// returned whatever operator a later Find passes.
        /// </summary>
        private readonly Dictionary<ViewId, IViewSettings> dictionary;
        public DbViewSettingsRepository(global::Optima.Common.DataAccess.IOptimaDataContext optimaContext)
        {
            this.dictionary = new Dictionary<ViewId, IViewSettings>();
            this.optimaContext = optimaContext;
        }

        /// <summary>
        /// Overwrites any cached entry for the view. Save and SaveAll persist whatever object is
        /// stored here.
        /// </summary>
        public void Add(ViewId viewId, IViewSettings viewSettings)
        {
            this.dictionary[viewId] = viewSettings;
        }
        
        /// <summary>
        /// Returns null for an unknown view, a missing data connection or a null operator.
        /// Otherwise it returns the cached object, or builds one from the parent row and its detail
        /// pairs. When no parent row exists for the view and operator, it returns null and caches
        /// nothing, so the next call queries again.
        /// </summary>
        public IViewSettings Find(ViewId viewId, int? operatorId)
        {
            if ((viewId == ViewId.Unknown) || (this.optimaContext.Data == null) || operatorId == null)
                return null;

            IViewSettings viewSettings;
            if (dictionary.TryGetValue(viewId, out viewSettings))
            {
                return viewSettings;
            }
            else
            {
                int _viewId = (int)viewId;
                using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
                using (var command = connection.CreateCommand())
                {
                    // Selected column order matters: GetPosition, GetSize and GetIsMaximized read
                    // columns 1 to 5 by index, and column 0 is the row id used to find the
                    // details.
                    command.CommandText = string.Format("SELECT {3}, {4}, {5}, {6}, {7}, {8} FROM {0} WHERE {9}={1} AND {10}= {2}", ConfigTables.ViewSettings, _viewId, operatorId.Value, ViewSettingsColumns.ViewSettingId, ViewSettingsColumns.X, ViewSettingsColumns.Y, ViewSettingsColumns.Width, ViewSettingsColumns.Height, ViewSettingsColumns.IsMaximized, ViewSettingsColumns.ViewId, ViewSettingsColumns.OperatorId);

                    var reader = command.ExecuteReader();
                    if (reader.Read())
                    {
                        int settingsId = reader.GetInt32(0);
                        var position = GetPosition(reader);
                        var size = GetSize(reader);
                        var isMaximized = GetIsMaximized(reader);

                        // The first reader is closed before the same command runs the details
                        // query, so the connection is free for the second reader.
                        reader.Close();

                        viewSettings = new ViewSettings(
                            position,
                            size,
                            isMaximized);

                        IViewSettingsPersistedCollections collections = viewSettings as IViewSettingsPersistedCollections;

                        command.CommandText = string.Format("SELECT {2}, {3} FROM {0} WHERE {4}={1}", ConfigTables.ViewSettingsDetails, settingsId, ViewSettingsDetailsColumns.Name, ViewSettingsDetailsColumns.Value, ViewSettingsDetailsColumns.ViewSettingId);
                        reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            string name = reader.GetString(0);
                            // The first character picks the collection and is stripped from the
                            // key. For example, a stored name "OAbc" becomes
                            // PersistedOperator["Abc"], and "CAbc" becomes
                            // PersistedControl["Abc"]. Any first character other than "O" goes to
                            // the control collection.
                            bool isOperator = name.StartsWith("O");
                            name = name.Substring(1);
                            string value = reader.GetString(1);

                            if (isOperator)
                            {
                                collections.PersistedOperator[name] = value;
                            }
                            else
                            {
                                collections.PersistedControl[name] = value;
                            }
                        }
                    }
                    reader.Close();
                }
                
                if (viewSettings != null)
                {
                    Add(viewId, viewSettings);
                }

                return viewSettings;
            }
        }
        
        /// <summary>
        /// Persists the settings Find returns for this view and operator, normally the cached
        /// object changed in memory. Nothing is written when Find returns null. The parent row is
        /// updated in place when it exists and inserted otherwise. Its detail pairs are always
        /// deleted and rewritten in full.
        /// </summary>
        public void Save(ViewId viewId, int? operatorId)
        {
            string _operatorId;
            string _operatorId2;

            // Two forms of the same operator: one for WHERE clauses and one for the INSERT value
            // list. For operator 5 they are "=5" and "5". Without an operator they are " is NULL"
            // and "NULL".
            if (operatorId.HasValue)
            {
                _operatorId = "=" + operatorId.Value;
                _operatorId2 = operatorId.Value.ToString();
            }
            else
            {
                _operatorId = " is NULL";
                _operatorId2 = "NULL";
            }
            
            IViewSettings viewSettings = Find(viewId, operatorId);

            if (viewSettings != null)
            {
                int? x, y, width, height;
                if (viewSettings.Location.HasValue)
                {
                    x = viewSettings.Location.Value.X;
                    y = viewSettings.Location.Value.Y;
                }
                else
                {
                    x = y = null;
                }

                if (viewSettings.Size.HasValue)
                {
                    width = viewSettings.Size.Value.Width;
                    height = viewSettings.Size.Value.Height;
                }
                else
                {
                    width = height = null;
                }

                bool? isMaximized = viewSettings.IsMaximized;

                int _viewId = (int)viewId;
                int _settingId = -1;
                bool isUpdate = false;

                var converter = optimaContext.Data.FieldValueConverter;
                // A missing location, size or maximized flag becomes the SQL literal null. The
                // flag goes through the server's FieldValueConverter, so its text depends on the
                // database type.
                string _isMaximized = isMaximized == null ? "null" : converter.ConvertValue(isMaximized.Value, false).ToString();
                string _x = x == null ? "null" : x.Value.ToString();
                string _y = y == null ? "null" : y.Value.ToString();
                string _width = width == null ? "null" : width.Value.ToString();
                string _height = height == null ? "null" : height.Value.ToString();
                log.Info(string.Format("Saving view settings, Operator: {0}, ViewId: {1}", operatorId.HasValue ? operatorId.Value.ToString() : "NULL", viewId.ToString()));
                
                using (var connection = optimaContext.Data.CreateConfigConnection())
                using (var command = connection.CreateCommand())
                {
                    // Looks for an existing parent row for this view and operator. Its id decides
                    // between update and insert, and it keys the detail rows below.
                    command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} = {3} AND {4} {5}", ViewSettingsColumns.ViewSettingId, ConfigTables.ViewSettings, ViewSettingsColumns.ViewId, _viewId, ViewSettingsColumns.OperatorId, _operatorId);

                    var reader = command.ExecuteReader();
                    if (reader.Read())
                    {
                        _settingId = reader.GetInt32(0);
                        isUpdate = true;
                    }
                    reader.Close();

                    if (isUpdate)
                    {
                        command.CommandText = string.Format("UPDATE {0} SET {7}={1}, {8}={2}, {9}={3}, {10}={4}, {11}={5} WHERE {12}={6}", ConfigTables.ViewSettings, _x, _y, _width,_height, _isMaximized, _settingId, ViewSettingsColumns.X, ViewSettingsColumns.Y, ViewSettingsColumns.Width, ViewSettingsColumns.Height, ViewSettingsColumns.IsMaximized, ViewSettingsColumns.ViewSettingId);
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        // Both branches return the new row's id from the INSERT itself: RETURNING
                        // on PostgreSQL, OUTPUT INSERTED otherwise. ExecuteScalar then gives the
                        // id the detail rows need.
                        if (optimaContext.Data.ServerType == Optima.Common.Enums.DbServerType.PostgreSql)
                        {
                            command.CommandText = string.Format("INSERT INTO {0} ({8}, {9}, {10}, {11}, {12}, {13}, {14}) VALUES({1},{2},{3},{4},{5},{6},{7}) RETURNING {15}", ConfigTables.ViewSettings, _viewId, _operatorId2, _x, _y, _width, _height, _isMaximized, ViewSettingsColumns.ViewId, ViewSettingsColumns.OperatorId, ViewSettingsColumns.X, ViewSettingsColumns.Y, ViewSettingsColumns.Width, ViewSettingsColumns.Height, ViewSettingsColumns.IsMaximized, ViewSettingsColumns.ViewSettingId);
                        }
                        else
                        {
                            command.CommandText = string.Format("INSERT INTO {0} ({8}, {9}, {10}, {11}, {12}, {13}, {14}) OUTPUT INSERTED.{15} VALUES({1},{2},{3},{4},{5},{6},{7})", ConfigTables.ViewSettings, _viewId, _operatorId2, _x, _y, _width, _height, _isMaximized, ViewSettingsColumns.ViewId, ViewSettingsColumns.OperatorId, ViewSettingsColumns.X, ViewSettingsColumns.Y, ViewSettingsColumns.Width, ViewSettingsColumns.Height, ViewSettingsColumns.IsMaximized, ViewSettingsColumns.ViewSettingId);
                        }
                        _settingId = (int)command.ExecuteScalar();
                    }

                    // Deleting every existing pair before inserting makes the stored details match
                    // the in-memory collections exactly. Keys removed in memory disappear from the
                    // database too.
                    command.CommandText = string.Format("DELETE FROM {0} WHERE {1} = {2}", ConfigTables.ViewSettingsDetails, ViewSettingsDetailsColumns.ViewSettingId, _settingId);
                    command.ExecuteNonQuery();

                    IViewSettingsPersistedCollections collections = (IViewSettingsPersistedCollections)viewSettings;

                    // The "C" and "O" prefixes must match the ones Find decodes and
                    // GetPersistedValue searches for.
                    InsertPairs(collections.PersistedControl, command, _settingId, "C");
                    InsertPairs(collections.PersistedOperator, command, _settingId, "O");

                    // With an operator, writes '0' into the customization row for this view,
                    // operator and the ColumnVisibilityChanged setting. The update affects no row
                    // when none exists.
                    if (operatorId.HasValue)
                    {
                        command.CommandText = string.Format("UPDATE {4} SET {5} = '{0}' WHERE {6} = {1} AND {7} = {2} AND {8} = {3}", 0, (int)viewId, (int)CustomSettingId.ColumnVisibilityChanged, operatorId.Value, ConfigTables.CustomizationSettings, CustomizationSettingsColumns.Value, CustomizationSettingsColumns.ViewId, CustomizationSettingsColumns.SettingsId, CustomizationSettingsColumns.OperatorId);
                        command.ExecuteNonQuery();    
                    }
                }
                log.Info("Saved view settings");
            }
        }

        /// <summary>
        /// Each Save calls Find for a key that is already cached, so the dictionary is not modified
        /// while its keys are being enumerated.
        /// </summary>
        public void SaveAll(int? operatorId)
        {
            foreach (ViewId viewId in this.dictionary.Keys)
            {
                Save(viewId, operatorId);
            }
        }
        
        public void Clear()
        {
            this.dictionary.Clear();
        }
        
        /// <summary>
        /// Empties the whole cache before deleting. Without this, a later SaveAll would write the
        /// cached settings back.
        /// </summary>
        public void ClearControlSettingsByOperator(int? operatorId)
        {
            Clear();
            ClearControlSettingsByOperatorWithoutConsideringCache(operatorId);
        }
        
        /// <summary>
        /// Deletes from the database only. Cached objects stay in place and can still be returned
        /// by Find or written back by Save and SaveAll. A null operator does nothing.
        /// </summary>
        public void ClearControlSettingsByOperatorWithoutConsideringCache(int? operatorId)
        {
            if (operatorId != null)
            {
                log.Info("Clearing all view settings, Operator: " + (operatorId.HasValue ? operatorId.Value.ToString() : "NULL"));
                using (var connection = optimaContext.Data.CreateConfigConnection())
                using (var command = connection.CreateCommand())
                {
                    // Detail rows are deleted first because they are found through their parent
                    // rows. If the parents went first, the subquery would match nothing and the
                    // details would be left behind.
                    command.CommandText = string.Format("DELETE FROM {1} WHERE {2} IN (SELECT {3} FROM {4} WHERE {5} = {0})", operatorId, ConfigTables.ViewSettingsDetails, ViewSettingsDetailsColumns.ViewSettingId, ViewSettingsColumns.ViewSettingId, ConfigTables.ViewSettings, ViewSettingsColumns.OperatorId);
                    command.ExecuteNonQuery();
                    command.CommandText = string.Format("DELETE FROM {1} WHERE {2} = {0}", operatorId, ConfigTables.ViewSettings, ViewSettingsColumns.OperatorId);
                    command.ExecuteNonQuery();
                }
                log.Info("Cleared view settings");
            }
        }

        public void ClearControlSettingsByOperator(int? operatorId, ViewId viewId)
        {
            // The cache entry for the view is removed even when operatorId is null and no database
            // rows are touched.
            dictionary.Remove(viewId);
            
            if (operatorId != null)
            {
                log.Info(string.Format("Clearing view settings, Operator: {0}, ViewId: {1}", operatorId.HasValue ? operatorId.Value.ToString() : "NULL", viewId.ToString()));
                using (var connection = optimaContext.Data.CreateConfigConnection())
                using (var command = connection.CreateCommand())
                {
                    // Same order as the all-views clear: details first, then the parent row, both
                    // limited to this operator and view.
                    command.CommandText = string.Format("DELETE FROM {0} WHERE {1} IN (SELECT {2} FROM {3} WHERE {4} = {5} AND {6} = {7})", ConfigTables.ViewSettingsDetails, ViewSettingsDetailsColumns.ViewSettingId, ViewSettingsColumns.ViewSettingId, ConfigTables.ViewSettings, ViewSettingsColumns.OperatorId, operatorId, ViewSettingsColumns.ViewId, (int)viewId);
                    command.ExecuteNonQuery();
                    command.CommandText = string.Format("DELETE FROM {0} WHERE {1}={2} AND {3} = {4}", ConfigTables.ViewSettings, ViewSettingsColumns.OperatorId, operatorId, ViewSettingsColumns.ViewId, (int)viewId);
                    command.ExecuteNonQuery();
                }
                log.Info("Cleared view settings");
            }
        }

        /// <summary>
        /// Returns one stored pair value for an operator and view. The name is given without its
        /// prefix and isControlValue chooses "C" or "O". Returns the first match, or null when
        /// nothing matches.
        /// </summary>
        public string GetPersistedValue(int operatorId, ViewId viewId, string name, bool isControlValue)
        {
            string result = null;
            using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
            using (var command = connection.CreateCommand())
            {
                string containsName = (isControlValue ? "C" : "O") + name;
                var nameParam = command.CreateParameter("@fullName", containsName);
                command.Parameters.Add(nameParam);

                // The two tables are joined in the WHERE clause through the setting id. The full
                // name is passed as the @fullName parameter.
                command.CommandText = string.Format("SELECT {2} FROM {3},  {4} WHERE {5} = {6} AND {7} = {0} AND {8} = {1} AND {9} = @fullName", operatorId, (int)viewId, ViewSettingsDetailsColumns.Value, ConfigTables.ViewSettingsDetails, ConfigTables.ViewSettings, ViewSettingsDetailsColumns.ViewSettingId, ViewSettingsColumns.ViewSettingId, ViewSettingsColumns.OperatorId, ViewSettingsColumns.ViewId, ViewSettingsDetailsColumns.Name);

                IDataReader dataReader = command.ExecuteReader();
                if (dataReader.Read())
                {
                    result = dataReader.GetString(0);
                }
                dataReader.Close();
            }

            return result;
        }

        #region Helpers
        /// <summary>
        /// Inserts one detail row per pair on the shared command. The prefix is added to each key,
        /// and CommandText and parameters are set anew for every row.
        /// </summary>
        private void InsertPairs(IDictionary<string, string> dictionary, IDbCommand command, int settingId, string prefix) 
        {
            foreach (var pair in dictionary)
            {
                var name = prefix + pair.Key;

                var nameParam = command.CreateParameter("@key", name);
                // A null value is stored as an empty string. A value stored this way is read back
                // as "", not null.
                var valueParam = command.CreateParameter("@value", pair.Value ?? string.Empty, -1);

                command.Parameters.Add(nameParam);
                command.Parameters.Add(valueParam);

                command.CommandText = string.Format("INSERT INTO {0}({2}, {3}, {4}) VALUES({1}, @key, @value)", ConfigTables.ViewSettingsDetails, settingId, ViewSettingsDetailsColumns.ViewSettingId, ViewSettingsDetailsColumns.Name, ViewSettingsDetailsColumns.Value);
                
                command.ExecuteNonQuery();
                // Parameters are cleared after each insert so the next pair does not add a second
                // @key and @value to the command.
                command.Parameters.Clear();
            }
        }

        /// <summary>
        /// Returns a point only when both X and Y are non-NULL. A single NULL column makes the
        /// whole position null. GetSize below follows the same rule for width and height.
        /// </summary>
        private System.Drawing.Point? GetPosition(IDataReader reader)
        {
            System.Drawing.Point? ret;
            if (reader.IsDBNull(1) || reader.IsDBNull(2))
            {
                ret = null;
            }
            else
            {
                ret = new System.Drawing.Point(reader.GetInt32(1), reader.GetInt32(2));
            }
            return ret;
        }

        private System.Drawing.Size? GetSize(IDataReader reader)
        {
            System.Drawing.Size? ret;
            if (reader.IsDBNull(3) || reader.IsDBNull(4))
            {
                ret = null;
            }
            else
            {
                ret = new System.Drawing.Size(reader.GetInt32(3), reader.GetInt32(4));
            }
            return ret;
        }

        /// <summary>
        /// A NULL maximized column gives null, which is different from false.
        /// </summary>
        private bool? GetIsMaximized(IDataReader reader)
        {
            bool? ret;
            if (reader.IsDBNull(5))
            {
                ret = null;
            }
            else
            {
                ret = reader.GetBoolean(5);
            }
            return ret;
        }
        #endregion

        #region Static Stuff
        /// <summary>
        /// Table names used in every query in this class.
        /// </summary>
        private static class ConfigTables
        {
            public static readonly string ViewSettings = "CDN.UstawieniaWidoku";
            public static readonly string ViewSettingsDetails = "CDN.UstawieniaWidokuSzczegoly";
            public static readonly string CustomizationSettings = "CDN.UstawieniaCustomizacji";
        }

        private static class ViewSettingsColumns
        {
            /// <summary>
            /// Prefix must stay declared above the other fields: static initializers run in textual
            /// order, and moving it below would build names such as "_X". Each column name is
            /// Prefix + "_" + name, for example "UWi_X".
            /// </summary>
            public static readonly string Prefix = "UWi";

            public static readonly string ViewSettingId = GetNameWithColumnPrefix("UwiId");
            public static readonly string ViewId = GetNameWithColumnPrefix("Widok");
            public static readonly string OperatorId = GetNameWithColumnPrefix("Operator");
            public static readonly string X = GetNameWithColumnPrefix("X");
            public static readonly string Y = GetNameWithColumnPrefix("Y");
            public static readonly string Width = GetNameWithColumnPrefix("Szerokosc");
            public static readonly string Height = GetNameWithColumnPrefix("Wysokosc");
            public static readonly string IsMaximized = GetNameWithColumnPrefix("CzyZmaksymalizowany");

            private static string GetNameWithColumnPrefix(string str)
            {
                return Prefix + "_" + str;
            }
        }

        private static class ViewSettingsDetailsColumns
        {
            /// <summary>
            /// Same initialization-order rule: Prefix must come first so the names become, for
            /// example, "UWS_Nazwa".
            /// </summary>
            public static readonly string Prefix = "UWS";

            public static readonly string ViewSettingId = GetNameWithColumnPrefix("UwiId");
            public static readonly string Name = GetNameWithColumnPrefix("Nazwa");
            public static readonly string Value = GetNameWithColumnPrefix("Wartosc");

            private static string GetNameWithColumnPrefix(string str)
            {
                return Prefix + "_" + str;
            }
        }

        private static class CustomizationSettingsColumns
        {
            /// <summary>
            /// Same rule again. These columns belong to the customization table that Save updates
            /// for ColumnVisibilityChanged.
            /// </summary>
            public static readonly string Prefix = "UCu";

            public static readonly string ViewId = GetNameWithColumnPrefix("Widok");
            public static readonly string SettingsId = GetNameWithColumnPrefix("Ustawienie");
            public static readonly string OperatorId = GetNameWithColumnPrefix("Operator");
            public static readonly string Value = GetNameWithColumnPrefix("Wartosc");

            private static string GetNameWithColumnPrefix(string str)
            {
                return Prefix + "_" + str;
            }
        }
        #endregion
    }
}
