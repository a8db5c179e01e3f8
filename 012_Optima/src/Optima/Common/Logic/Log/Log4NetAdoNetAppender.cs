/*
 * Creates a log4net AdoNetAppender that sends each logging event to SQL Server by executing the
 * cdn.SoaLogs_InsertNew procedure, and adds it to the root logger of the default repository. One
 * appender is kept per database: its name comes from the Initial Catalog of the connection string,
 * and SetupSoaLogs first asks IsActive whether an appender of that name exists, returning early if
 * it does. Database, service, user and session values are not taken from the message but from
 * event properties, so they are filled only if other code puts them under the matching keys.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Security;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Log
{
    [Localizable(false)]
    public class Log4NetAdoNetAppender
    {
        /// <summary>
        /// Looks through the appenders of the default repository for one whose name matches,
        /// compared with EqualsIC; if the repository is not a Hierarchy, the answer is false.
        /// </summary>
        public static bool IsActive(string connectionString)
        {
            var appenderName = GetAppenderName(connectionString);

            var hierarchy = log4net.LogManager.GetRepository() as Hierarchy;
            if (hierarchy != null)
                foreach (var appender in hierarchy.GetAppenders())
                {
                    if (!appender.Name.IsNullOrEmpty() && appender.Name.EqualsIC(appenderName))
                    {
                        return true;
                    }
                }
            return false;
        }

        public static void SetupSoaLogs(string connectionString, SqlCredential credential)
        {
            // Connection strings that name the same catalog on different servers give the same
            // appender name, so only the first of them gets an appender.
            if (IsActive(connectionString))
                return;

            var appenderName = GetAppenderName(connectionString);

            // Parametry SoaLogs_InsertNew
            var p_log_date = new AdoNetAppenderParameter() //Log_Date
            {
                ParameterName = "@log_date",
                DbType = DbType.DateTime,
                Layout = new RawTimeStampLayout()
            };

            var p_thread = new AdoNetAppenderParameter() //Thread
            {
                ParameterName = "@thread",
                DbType = DbType.String,
                Size = 255,
                Layout = GetLayout("%thread")
            };

            var p_log_level = new AdoNetAppenderParameter() //Log_Level
            {
                ParameterName = "@log_level",
                DbType = DbType.String,
                Size = 50,
                Layout = GetLayout("%level")
            };

            var p_logger = new AdoNetAppenderParameter() //Logger
            {
                ParameterName = "@logger",
                DbType = DbType.String,
                Size = 255,
                Layout = GetLayout("%logger")
            };

            // A Size of -1 lets SqlClient treat the string as unbounded (max) instead of cutting
            // it to a fixed length.
            var p_message = new AdoNetAppenderParameter() //Message
            {
                ParameterName = "@message",
                DbType = DbType.String,
                Size = -1,
                Layout = GetLayout("%message")
            };

            // The exception layout is wrapped for raw use through RawLayoutConverter, as GetLayout
            // does for patterns.
            var p_exception = new AdoNetAppenderParameter() //Exception
            {
                ParameterName = "@exception",
                DbType = DbType.String,
                Size = -1,
                Layout = new RawLayoutConverter().ConvertFrom(new ExceptionLayout()) as IRawLayout
            };

            // From here on, each value is read from the event's properties by key; the user
            // parameter reads the key userId and the session parameter the key sessionId.
            var p_log_databaseName = new AdoNetAppenderParameter() //log_databaseName
            {
                ParameterName = "@log_databaseName",
                DbType = DbType.String,
                Size = 30,
                Layout = GetPropertyLayout("databaseName")
            };

            var p_log_databaseGuid = new AdoNetAppenderParameter() //log_databaseGuid
            {
                ParameterName = "@log_databaseGuid",
                DbType = DbType.String,
                Size = 36,
                Layout = GetPropertyLayout("databaseGuid")
            };

            var p_log_serviceName = new AdoNetAppenderParameter() //log_serviceName
            {
                ParameterName = "@log_serviceName",
                DbType = DbType.String,
                Size = 512,
                Layout = GetPropertyLayout("serviceName")
            };

            var p_log_serviceId = new AdoNetAppenderParameter() //log_serviceId
            {
                ParameterName = "@log_serviceId",
                DbType = DbType.Int32,
                Layout = GetPropertyLayout("serviceId")
            };

            var p_log_user = new AdoNetAppenderParameter() //log_user
            {
                ParameterName = "@log_user",
                DbType = DbType.String,
                Size = 512,
                Layout = GetPropertyLayout("userId")
            };

            var p_log_session = new AdoNetAppenderParameter() //log_session
            {
                ParameterName = "@log_session",
                DbType = DbType.Guid,
                Layout = GetPropertyLayout("sessionId")
            };

            // Any user and password already in the connection string are replaced by those from
            // the credential; with no credential, both become empty strings.
            var csb = new SqlConnectionStringBuilder(connectionString) { UserID = credential?.UserId ?? string.Empty, Password = credential?.Password?.ToInsecureString() ?? string.Empty };
            var newConnectionString = csb.ToString();

            // BufferSize 1 sends each event to the database as soon as it is logged rather than in
            // batches.
            var appender = new AdoNetAppender()
            {
                Name = appenderName,
                BufferSize = 1,
                CommandType = CommandType.Text,
                ConnectionType = "System.Data.SqlClient.SqlConnection,System.Data,Version=4.0.0.0,Culture=neutral,PublicKeyToken=b77a5c561934e089",
                ConnectionString = newConnectionString,
                CommandText = "exec cdn.SoaLogs_InsertNew @log_session " +
                              ",@log_date " +
                              ",@log_serviceId " +
                              ",@log_serviceName " +
                              ",@thread " +
                              ",@log_level " +
                              ",@logger " +
                              ",@log_user" +
                              ", @log_databaseName" +
                              ", @log_databaseGuid " +
                              ",@message  " +
                              ",@exception"
            };

            // Parameters are matched to the placeholders in CommandText by name, so this order
            // does not have to follow the argument order of the exec call.
            appender.AddParameter(p_log_date);
            appender.AddParameter(p_thread);
            appender.AddParameter(p_log_level);
            appender.AddParameter(p_logger);
            appender.AddParameter(p_message);
            appender.AddParameter(p_exception);
            appender.AddParameter(p_log_databaseName);
            appender.AddParameter(p_log_databaseGuid);
            appender.AddParameter(p_log_serviceName);
            appender.AddParameter(p_log_serviceId);
            appender.AddParameter(p_log_user);
            appender.AddParameter(p_log_session);

            // ActivateOptions applies the settings and parameters above, so it must come after
            // them and before the appender is attached.
            appender.ActivateOptions();

            var appenderRepository = (Hierarchy)log4net.LogManager.GetRepository();

            appenderRepository.Root.AddAppender(appender);
            // The level is set on the root of the whole repository, so Debug events stop reaching
            // every appender, not only this one.
            appenderRepository.Root.Level = log4net.Core.Level.Info;
            appenderRepository.Configured = true;

            BasicConfigurator.Configure(appenderRepository);

        }

        /// <summary>
        /// For example, Initial Catalog=Sales Demo gives ADO_Sales_Demo, and a connection string
        /// without a catalog gives just ADO_.
        /// </summary>
        static string GetAppenderName(string connectionString)
        {
            var csb = new SqlConnectionStringBuilder(connectionString);
            return "ADO_" + csb.InitialCatalog.Replace(" ", "_");
        }

        /// <summary>
        /// Turns a pattern such as %thread into a raw layout, which an AdoNetAppenderParameter
        /// needs in place of a text layout.
        /// </summary>
        static IRawLayout GetLayout(string val)
        {
            var converter = new RawLayoutConverter();
            var layout = converter.ConvertFrom(new PatternLayout(val)) as IRawLayout;
            return layout;
        }

        static IRawLayout GetPropertyLayout(string key)
        {
            var layout = new RawPropertyLayout
            {
                Key = key,
            };
            return layout;
        }
    }
}
