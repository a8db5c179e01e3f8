/*
 * Appends rows to the [CDN].[Log] table with one INSERT per call, using a connection created by
 * the Optima context. Action entries and message entries share this table and differ in which
 * columns they fill. Every value is written into the SQL text as a literal produced by an MS SQL
 * field value converter. The table name is qualified with a database prefix, and optionally a
 * server prefix, built from MlLogConfig and cached statically.
 */
using System;
using System.Data;
using System.Text;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.ML
{
    [System.ComponentModel.Localizable(false)]
    public class MlLogDbWriter : IMlLogWriter
    {
        private readonly IFieldValueConverter _fieldValueConverter;
        /// <summary>
        /// Cached table qualifier shared by all instances; an empty string means it has not been
        /// built yet.
        /// </summary>
        private static String _dbPrefix = String.Empty;

        public MlLogDbWriter()
        {
            _fieldValueConverter = new MsSqlFieldValueConverter();
        }

        private IDbConnection GetDbConnection()
        {
            return OptimaContext.Instance.Data.CreateConfigConnection();
        }

        /// <summary>
        /// Builds the qualifier once and then returns the cached string, so later configuration
        /// changes are not picked up. For example, DbName "MlDb" with no server gives "[MlDb].",
        /// and with ServerName "Srv" it gives "[Srv].[MlDb].".
        /// </summary>
        private static String GetDbPrefix()
        {
            if (String.IsNullOrEmpty(_dbPrefix))
            {
                var prefix = new StringBuilder($"[{MlLogConfig.DbName}].");
                if (!String.IsNullOrEmpty(MlLogConfig.ServerName))
                {
                    // Each piece is inserted at position 0, so they are added in reverse order to
                    // make the result read [server].[db].
                    prefix.Insert(0, "].");
                    prefix.Insert(0, MlLogConfig.ServerName);
                    prefix.Insert(0, "[");
                }
                _dbPrefix = prefix.ToString();
            }

            return _dbPrefix;
        }

        /// <summary>
        /// Uses the string form of the view identifier as the logged view name.
        /// </summary>
        public void WriteAction(String opeGuid, String opeModules, Guid sessionGuid, ViewId viewId, String formEditMode, String viewParameters, String controlPath, MlLogActions action)
        {
            WriteAction(opeGuid, opeModules, sessionGuid, viewId.ToString(), formEditMode, viewParameters, controlPath, action);
        }

        public void WriteAction(String opeGuid, String opeModules, Guid sessionGuid, String viewName, String formEditMode, String viewParameters, String controlPath, MlLogActions action)
        {
            var dbPrefix = GetDbPrefix();

            // The connection and command are disposed at the end of each call, even when the
            // insert throws.
            using (var dbConnection = GetDbConnection())
            {
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    // Log_Time comes from the database server's clock through GETDATE(), and the
                    // action is stored as its integer enum value.
                    dbCommand.CommandText = $"INSERT INTO {dbPrefix}[CDN].[Log]\r\n(Log_OpeGuid, Log_OpeModules, Log_SessionGuid, Log_Time, Log_ViewName, Log_ControlPath, Log_Action, Log_FormEditMode, Log_ViewParameters)\r\nVALUES ({
                            _fieldValueConverter.ConvertValue(opeGuid, false)}, {
                            _fieldValueConverter.ConvertValue(opeModules, false)}, {
                            _fieldValueConverter.ConvertValue(sessionGuid.ToString(), false)}, GETDATE(), {
                            _fieldValueConverter.ConvertValue(viewName, false)}, {
                            _fieldValueConverter.ConvertValue(controlPath, false)}, {
                            (Int32)action}, {
                            _fieldValueConverter.ConvertValue(formEditMode, false)}, {
                            _fieldValueConverter.ConvertValue(viewParameters, false)})";

                    dbCommand.ExecuteNonQuery();
                }
            }
        }

        public void WriteMessage(String opeGuid, String opeModules, Guid sessionGuid, ViewId viewId, String formEditMode, String viewParameters, Int32? messageId, String messageText)
        {
            WriteMessage(opeGuid, opeModules, sessionGuid, viewId.ToString(), formEditMode,viewParameters,  messageId, messageText);
        }

        public void WriteMessage(String opeGuid, String opeModules, Guid sessionGuid, String viewName, String formEditMode, String viewParameters, Int32? messageId, String messageText)
        {
            var dbPrefix = GetDbPrefix();

            using (var dbConnection = GetDbConnection())
            {
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    // Message rows leave out the control path and store the fixed Message action
                    // code. A missing message id is written as the SQL literal NULL rather than
                    // passed to the converter.
                    dbCommand.CommandText = $"INSERT INTO {dbPrefix}[CDN].[Log]\r\n(Log_OpeGuid, Log_OpeModules, Log_SessionGuid, Log_Time, Log_ViewName, Log_Action, Log_MessageId, Log_Message, Log_FormEditMode, Log_ViewParameters)\r\nVALUES ({
                            _fieldValueConverter.ConvertValue(opeGuid, false)}, {
                            _fieldValueConverter.ConvertValue(opeModules, false)}, {
                            _fieldValueConverter.ConvertValue(sessionGuid.ToString(), false)}, GETDATE(), {
                            _fieldValueConverter.ConvertValue(viewName, false)}, {
                            (Int32)MlLogActions.Message}, {
                            (!messageId.HasValue ? "NULL" : _fieldValueConverter.ConvertValue(messageId, false))}, {
                            _fieldValueConverter.ConvertValue(messageText, false)}, {
                            _fieldValueConverter.ConvertValue(formEditMode, false)}, {
                            _fieldValueConverter.ConvertValue(viewParameters, false)})";

                    dbCommand.ExecuteNonQuery();
                }
            }
        }

    }
}
