/*
 * Persists global settings in one table, where rows with a NULL operator hold the shared part and
 * rows with an operator id hold that operator's part. Save replaces both parts by deleting the old
 * rows and inserting one row per key. Load rebuilds a GlobalSettings from the same rows. The two
 * Clear methods wipe all of one operator's rows, or only its message-result rows, both in memory
 * and in the table. Each call opens its own config connection from the data context and reuses one
 * command object for all its statements.
 */
using System.ComponentModel;
using System.Data;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Global;
using VHJdDVaBIAEGeZ2OFR7e;

using IResettable = Resetting.IResettable;
namespace Optima.Common.View.WinForms.DataAccess
{
    [Localizable(false)]
    public class DbGlobalSettingsRepository : IGlobalSettingsRepository
    {
        #region Constructors

        public DbGlobalSettingsRepository(IOptimaDataContext optimaContext)
        {
            dataContext = optimaContext;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Table and column names are spliced into the SQL text; only keys, values and operator ids
        /// are passed as parameters.
        /// </summary>
        private const string TableName = "CDN.UstawieniaGlobalne";

        private const string OperatorColumn = "UGl_Operator";

        private const string KeyColumn = "UGl_Nazwa";

        private const string ValueColumn = "UGl_Wartosc";

        /// <summary>
        /// Key prefix that marks the rows ClearMessageSettingsByOperator deletes; it is matched
        /// with LIKE as 'MsgResult_%'.
        /// </summary>
        private const string MessageResultPrefix = "MsgResult_";

        private static readonly ILog Log = LogManager.GetLogger(typeof(DbGlobalSettingsRepository));

        private readonly IOptimaDataContext dataContext;

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the stored shared rows, and the operator's rows when operatorId has a value,
        /// with the keys held in globalSettings. With a null operatorId the Operator part is not
        /// written and existing operator rows stay as they are. The whole method does nothing when
        /// the data context has no Data.
        /// </summary>
        public void Save(GlobalSettings globalSettings, int? operatorId)
        {
            if (dataContext.Data != null)
            {
                Log.Info("Saving global settings, Operator: " + (operatorId.HasValue ? operatorId.Value.ToString() : "NULL"));
                using (IDbConnection connection = dataContext.Data.CreateConfigConnection())
                using (IDbCommand command = connection.CreateCommand())
                {
                    // All shared rows are removed first, so keys dropped from Shared disappear
                    // from the table instead of lingering.
                    command.CommandText =
                        $@"DELETE FROM {TableName} WHERE {OperatorColumn} IS NULL";
                    command.ExecuteNonQuery();
                    #region Shared

                    foreach (string key in globalSettings.Shared.GetKeys())
                    {
                        // Size -1 on the value parameter maps to nvarchar(max), so long values are
                        // not cut.
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@key", SqlDbType.NVarChar) { Value = key });
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@value", SqlDbType.NVarChar, -1) { Value = globalSettings.Shared[key] });
                        command.CommandText =
                            $@"INSERT INTO {TableName} ({OperatorColumn}, {KeyColumn}, {ValueColumn}) VALUES (NULL, @key, @value)";
                        command.ExecuteNonQuery();
                        // Clearing after each insert lets the next iteration add @key and @value
                        // again without the command carrying duplicate parameter names.
                        command.Parameters.Clear();
                    }

                    #endregion

                    #region Operator

                    if (operatorId.HasValue)
                    {
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@operatorId", SqlDbType.Int) { Value = operatorId.Value });
                        // Only this operator's rows are deleted, so shared rows written just above
                        // and other operators' rows survive.
                        command.CommandText =
                            $@"DELETE FROM {TableName} WHERE {OperatorColumn} = @operatorId";
                        command.ExecuteNonQuery();
                        command.Parameters.Clear();

                        int localOperatorId = operatorId.Value;
                        foreach (string key in globalSettings.Operator.GetKeys())
                        {
                            command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@operatorId", SqlDbType.Int) { Value = localOperatorId });
                            command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@key", SqlDbType.NVarChar) { Value = key });
                            command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@value", SqlDbType.NVarChar, -1) { Value = globalSettings.Operator[key] });
                            command.CommandText = $@"INSERT INTO {TableName} ({OperatorColumn}, {
                                    KeyColumn
                                }, {ValueColumn}) VALUES (@operatorId, @key, @value)";
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();
                        }
                    }

                    #endregion
                }

                Log.Info("Saved global settings");
            }
        }

        /// <summary>
        /// Builds a fresh GlobalSettings: shared rows are read into Shared first, then, when
        /// operatorId has a value, that operator's rows are read into Operator. With a null
        /// operatorId the Operator collection stays as the constructor created it.
        /// </summary>
        public GlobalSettings Load(int? operatorId)
        {
            GlobalSettings globalSettings = new GlobalSettings();
            ViewSettingsCollection @operator = globalSettings.Operator;
            ViewSettingsCollection shared = globalSettings.Shared;
            using (IDbConnection connection = dataContext.Data.CreateConfigConnection())
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = $@"SELECT {KeyColumn}, {ValueColumn} FROM {
                            TableName
                        } WHERE {OperatorColumn} IS NULL";
                    IDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                        shared[reader.GetString(0)] = reader.GetString(1);
                    // The first reader is closed before the same command runs again, since the
                    // connection serves one open reader at a time.
                    reader.Close();
                    if (operatorId.HasValue)
                    {
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@operatorId", SqlDbType.Int) { Value = operatorId.Value });
                        command.CommandText = $@"SELECT {KeyColumn}, {ValueColumn} FROM {
                                TableName
                            } WHERE {OperatorColumn} = @operatorId";
                        reader = command.ExecuteReader();
                        while (reader.Read())
                            @operator[reader.GetString(0)] = reader.GetString(1);
                        reader.Close();
                    }
                }

            return globalSettings;
        }

        /// <summary>
        /// Empties the in-memory Operator collection except for the MovieWatched and UiLanguage
        /// entries, then deletes every table row of the operator. Those two values then live only
        /// in memory until the next Save writes them back. With a null operatorId only the
        /// in-memory reset happens.
        /// </summary>
        public void ClearSettingsByOperator(int? operatorId, GlobalSettings globalSettings)
        {
            Log.Info("Clearing global settings, Operator: " + (operatorId.HasValue ? operatorId.Value.ToString() : "NULL"));
            // Missing entries fall back to 0 and an empty string, so after the reset MovieWatched
            // always holds at least "0".
            int movieWatced = globalSettings.Operator.GetInt32(GlobalSettingId.MovieWatched, 0);
            string lang = globalSettings.Operator.GetString(GlobalSettingId.UiLanguage, string.Empty);
            ((IResettable)globalSettings.Operator).Clear();
            globalSettings.Operator[GlobalSettingId.MovieWatched] = movieWatced.ToString();
            globalSettings.Operator[GlobalSettingId.UiLanguage] = lang;
            if (operatorId.HasValue)
            {
                using (IDbConnection connection = dataContext.Data.CreateConfigConnection())
                    using (
                        IDbCommand command =
                            connection.CreateCommand())
                    {
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@operatorId", SqlDbType.Int) { Value = operatorId.Value });
                        command.CommandText =
                            $@"DELETE FROM {TableName} WHERE {OperatorColumn} = @operatorId";
                        command.ExecuteNonQuery();
                    }
            }

            Log.Info("Cleared global settings");
        }

        /// <summary>
        /// Resets the in-memory Operator collection's state and deletes only this operator's rows
        /// whose key starts with the message-result prefix, such as 'MsgResult_Save'. Shared rows
        /// and the operator's other keys stay. With a null operatorId nothing is deleted.
        /// </summary>
        public void ClearMessageSettingsByOperator(int? operatorId, GlobalSettings globalSettings)
        {
            Log.Info("Clearing message settings, Operator: " + (operatorId.HasValue ? operatorId.Value.ToString() : "NULL"));
            ((IResettable)globalSettings.Operator).ResetState();
            if (operatorId.HasValue)
                using (IDbConnection connection = dataContext.Data.CreateConfigConnection())
                    using (
                        IDbCommand command =
                            connection.CreateCommand())
                    {
                        command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@operatorId", SqlDbType.Int) { Value = operatorId.Value });
                        command.CommandText =
                            $@"DELETE FROM {TableName} WHERE {OperatorColumn} = @operatorId AND {KeyColumn} LIKE '{MessageResultPrefix}%'";
                        command.ExecuteNonQuery();
                    }

            Log.Info("Cleared message settings");
        }

        #endregion
    }
}
