/*
 * Loads and saves the per-operator customization settings of one view for the administrator panel,
 * using the CALREBEX.UstawieniaCustomizacji table. On its first read, the Settings property builds
 * a dictionary that maps operator id to AdditionalSettings. The logged operator gets a clone of
 * the settings passed to the constructor, and every other key of OperatorzyAktywniIdKod gets new
 * settings filled from the table. Save replaces all of the view's rows with the contents of that
 * cached dictionary in one transaction, so Settings must be read before Save is called.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    using Optima.Common.Helpers;
    using Optima.Common.Logic;
    using Optima.Common.View.WinForms.Settings.Customization;

    /// <summary>
    /// Klasa zawierająca ustawienia specyficzne (widoczność, wymagalność, dostępność, zmiany kolumn) dla poszczególnych operatorów i danego widoku dla panelu administratora
    /// </summary>
    public class AdditionalSettingsForAdminCustomization
    {
        #region Fields

        /// <summary>
        /// Kontekst optimy
        /// </summary>
        private readonly OptimaContext optimaContext;

        /// <summary>
        /// Ustawienia specyficzne dla zalogowanego operatora i danego widoku
        /// </summary>
        private readonly AdditionalSettings currentOperatorSettings;

        /// <summary>
        /// Słownik operatorów i dodatkowych ustawień specyficznych dla nich i dla danego widoku
        /// </summary>
        private Dictionary<int, AdditionalSettings> settings;

        /// <summary>
        /// Identyfikator widoku
        /// </summary>
        private readonly int viewId;

        /// <summary>
        /// Identyfikator zalogowanego operatora
        /// </summary>
        private readonly int loggedOperatorId;
        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor klasy AdditionalSettingsForAdminCustomization
        /// </summary>
        /// <param name="optimaContext">Kontekst optimy</param>
        /// <param name="loggedOperatorId">Identyfikator zalogowanego operatora</param>
        /// <param name="currentOperatorSettings">Ustawienia specyficzne dla zalogowanego operatora i danego widoku</param>
        /// <param name="viewId">Identyfikator widoku</param>
        public AdditionalSettingsForAdminCustomization(OptimaContext optimaContext, int loggedOperatorId, 
                                                      AdditionalSettings currentOperatorSettings, ViewId viewId)
        {
            this.optimaContext = optimaContext;
            this.currentOperatorSettings = currentOperatorSettings;
            // The enum is kept as its integer value, which is concatenated into the select filter
            // and formatted into the delete and insert statements.
            this.viewId = (int) viewId;
            this.loggedOperatorId = loggedOperatorId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Słownik operatorów i dodatkowych ustawień specyficznych dla nich i dla danego widoku
        /// </summary>
        public Dictionary<int, AdditionalSettings> Settings
        {
            get
            {
                // The dictionary is built only once, and later reads return the cached instance,
                // so rows changed in the database after the first read are not picked up.
                if (settings == null)
                {
                    var loaded = new Dictionary<int, AdditionalSettings>();
                    // The logged operator's entry is not read from the database, and the loop
                    // below skips this operator.
                    loaded[loggedOperatorId] = currentOperatorSettings.Clone();

                    using (var cn = optimaContext.Data.CreateConfigConnection())
                    {
                        var cmd = cn.CreateCommand();

                        // This prefix ends with the operator filter, and each operator's id is
                        // appended to it inside the loop.
                        string cmdTxt = "select UCu_Ustawienie, UCu_Nazwa, UCu_Wartosc " + 
                                        "from CALREBEX.UstawieniaCustomizacji " + 
                                        "where UCu_Widok= " + viewId + " and UCu_Operator = ";

                        foreach (int operatorId in optimaContext.ConfigService.OperatorzyAktywniIdKod.Keys)
                        {
                            if (operatorId == loggedOperatorId)
                                continue;

                            var oneOperatorSettings = new AdditionalSettings();

                            // Each setting id maps to that setting's Settings dictionary, so every
                            // row read below is routed by its UCu_Ustawienie value.
                            var settingSetsForOperator = new Dictionary<int, Dictionary<string, string>>();
                            foreach (var settingForOperator in oneOperatorSettings.AvailableSettings)
                            {
                                settingSetsForOperator[(int) settingForOperator.SettingId] = settingForOperator.Settings;
                            }

                            // The same command object serves every operator, and only its text
                            // changes.
                            cmd.CommandText = cmdTxt + operatorId;

                            var dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                var settingId = dr.GetInt32(0);

                                // Pomijamy ustawienie dla widoczności
                                if (settingId == 13)
                                    continue;

                                // Column 1 is the entry name and column 2 its value. A setting id
                                // not present in AvailableSettings makes the indexer throw
                                // KeyNotFoundException, and a repeated name keeps the last value
                                // read.
                                settingSetsForOperator[settingId][dr.GetString(1)] = dr.GetString(2);
                            }
                            // The reader is closed before the next operator's ExecuteReader runs
                            // on the same command and connection.
                            dr.Close();

                            loaded[operatorId] = oneOperatorSettings;
                        }
                    }
                    settings = loaded;
                }
                return settings;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Zapisanie zmian w bazie
        /// </summary>
        public void Save()
        {
            using (var cn = optimaContext.Data.CreateConfigConnection())
            {
                var cmd = cn.CreateCommand();
                var tn = cn.BeginTransaction();
                cmd.Transaction = tn;

                try
                {
                    // All rows of the view, both per-operator and global, are removed first and
                    // then rewritten below, inside the transaction.
                    cmd.CommandText = string.Format("delete from CALREBEX.UstawieniaCustomizacji where UCu_Widok={0}", viewId);
                    cmd.ExecuteNonQuery();

                    var writtenGlobalSettings = new HashSet<int>();
                    foreach (var singleOperatorSettings in settings)
                    {
                        // The flag is set on every entry before writing, so the id 13 row written
                        // below always holds the ToInt conversion of true.
                        singleOperatorSettings.Value.ColumnVisibilityChanged = true;

                        int operatorId = singleOperatorSettings.Key;
                        foreach (var setting in singleOperatorSettings.Value.AvailableSettings)
                        {
                            var settingId = (int) setting.SettingId;
                            // A global setting is written only once, from the first operator in
                            // enumeration order that has it. For example, with operators 5 and 7,
                            // the entry of 5 is inserted with a NULL operator and the entry of 7
                            // is skipped.
                            if (setting.Global && !writtenGlobalSettings.Add(settingId))
                                continue;
                            var globalOrNot = setting.Global ? "NULL" : operatorId.ToString();
                            foreach (var nameValue in setting.Settings)
                            {
                                // Names and values pass through DoubleApostrophe before being
                                // placed between quotes in the statement.
                                cmd.CommandText = string.Format("insert into CALREBEX.UstawieniaCustomizacji (UCu_Widok, UCu_Ustawienie, UCu_Operator, UCu_Nazwa, Ucu_Wartosc) values({0}, {1}, {2}, '{3}', '{4}')",
                                                                viewId, settingId, globalOrNot, nameValue.Key.DoubleApostrophe(), nameValue.Value.DoubleApostrophe());
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // Views other than id 1 also get one row per operator with setting id 13
                        // and an empty name, and the loader skips that id.
                        if (viewId != 1)
                        {
                            cmd.CommandText = string.Format("insert into CALREBEX.UstawieniaCustomizacji (UCu_Widok, UCu_Ustawienie, UCu_Operator, UCu_Nazwa, Ucu_Wartosc) values({0}, {1}, {2}, '{3}', '{4}')",
                                viewId, 13, operatorId, string.Empty, singleOperatorSettings.Value.ColumnVisibilityChanged.ToInt());
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // The commit runs only after every delete and insert has succeeded. A
                    // DbException instead rolls back, closes the connection and rethrows.
                    tn.Commit();
                    cn.Close();
                }
                catch (DbException) { tn.Rollback(); cn.Close(); throw; }
            }
        }
        #endregion
    }
}
