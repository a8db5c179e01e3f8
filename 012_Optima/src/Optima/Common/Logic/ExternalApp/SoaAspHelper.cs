/*
 * Records in the central SOA configuration table whether the SOA service is needed for the current
 * data. UpdateDatabase counts enabled sync flags and active automations. It then builds and runs a
 * T-SQL batch against the SoaConnectStr table on the configuration server. That batch either
 * inserts or enables the row keyed by the connection string, or disables an existing row.
 * SaveConfigInAspMode runs this only in CIV access mode and then shows a message saying when the
 * change takes effect.
 */
namespace Optima.Common.Logic.ExternalApp
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Text;
    using log4net;
    using Helpers;
    using Optima.Common.Helpers;
    using Logic.Properties;

    [Localizable(false)]
    public class SoaAspHelper
    {
        /// <summary>
        /// Used as the database part of a four-part name on the configuration server, not as a
        /// table name.
        /// </summary>
        private const string SoaConfigTable = "cdn__soa";

        private readonly OptimaContext _context;

        public SoaAspHelper(OptimaContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Updatetuje informacje o SOA w bazie cdn__soa (dbo.)SoaConnectStr
        /// </summary>
        public void UpdateDatabase()
        {
            if (DateTime.Now < new DateTime(2014, 11, 01))
            {
                var log = LogManager.GetLogger(typeof (SoaAspHelper));
                log.Info("SOA items query: " + SoaKonfigQueryParams);
            }

            // Sums the CDN.Sync rows with any of the three Snc_ flags set and the
            // CDN.CrmAutomatyWind rows that count as active under the per-type rules. A total
            // above zero selects registration, and zero selects deregistration.
            var consistencyItems = _context.Data.SqlUtils.GetSqlInt(SoaKonfigQueryParams, true) > 0;

            var optimaServer = _context.OptimaAccess.ConfigDatabase.Server;
            // With server SRV and database CDN_X this becomes [SRV].[cdn__soa]. GetFullTableName
            // then extends it to [SRV].[cdn__soa].[dbo].[SoaConnectStr].
            var soaConfigTableLocation = string.Format("[{0}].[{1}]", optimaServer, SoaConfigTable);

            var configDatabase = _context.OptimaAccess.ConfigDatabase.Database;
            var companyName = FirmNameFromConfigDataBaseName(configDatabase);

            // For the same example this gives NET:CDN_X,SRV,NT=1, the value stored in
            // KonfigConnectStr and matched against it.
            var optimaDataSource = BuildDataSource(optimaServer, configDatabase);

            var query = consistencyItems
                            ? UpdateSoaRegistration(optimaDataSource, companyName, soaConfigTableLocation)
                            : DeregisterSoa(optimaDataSource, soaConfigTableLocation);

            if (DateTime.Now < new DateTime(2014, 11, 01))
            {
                var log = LogManager.GetLogger(typeof(SoaAspHelper));
                log.Info("SOA update query: " + query);
            }

            _context.Data.SqlUtils.ExecuteSqlQuery(query, true);
        }

        /// <summary>
        /// Nazwa firmy generowana z nazwy bazy danych Adm
        /// </summary>
        /// <param name="configDataBaseName"></param>
        /// <returns></returns>
        public string FirmNameFromConfigDataBaseName(string configDataBaseName)
        {
            // usuwanie prefixów typu CDN_
            return configDataBaseName.RemoveStartChars("CDN_").RemoveStartChars("KNF_");
        }

        private string BuildDataSource(string server, string database)
        {
            // pipes -> musimy w taki sposób używać SOA
            return string.Format("NET:{0},{1},NT={2}", database, server, 1);
        }

        private string SoaKonfigQueryParams
        {
            get
            {
                var query = new StringBuilder("SELECT SUM(allItems) FROM (");
                query.AppendLine("SELECT COUNT(*) AS allItems FROM CDN.Sync WHERE Snc_ESklep = 1 OR Snc_XL = 1 OR Snc_Detal = 1");
                query.AppendLine("UNION ALL");
                query.AppendLine("SELECT COUNT(*) AS allItems FROM CDN.CrmAutomatyWind WHERE");
                // Type 0 counts when any of its action flags is set, and type 1 only with
                // CrAK_FaCyklGenDok.
                query.AppendLine("    (CrAK_TypAutomatu=0 AND (CrAK_Mail=1 OR CrAK_Crm=1 OR CrAK_BlokadaSprzedazy=1 OR CrAK_PonaglenieZaplaty=1 OR CrAK_Sms=1))");
                query.AppendLine(" OR (CrAK_TypAutomatu=1 AND CrAK_FaCyklGenDok=1)");
                query.AppendLine(" OR (CrAK_TypAutomatu>1 AND CrAK_Aktywny=1)"); // dla jakichkolwiek innych rodzajów automatów
                query.AppendLine(")  soa");

                return query.ToString();
            }
        }


        /// <summary>
        /// An upsert keyed by KonfigConnectStr. A new row gets the company name, 'brak' for
        /// HaspSerwer, SoaWlaczony 1, the current time and SoaPrawaNadane 0. An existing row only
        /// has SoaWlaczony set back to 1 and its timestamp refreshed, so its stored company name is
        /// left unchanged.
        /// </summary>
        private string UpdateSoaRegistration(string dataSource, string companyName, string configTable)
        {
            var fullTableName = GetFullTableName(configTable);
            var query = new StringBuilder();

            // AppendFormat adds no line break, so the leading spaces in each fragment keep the SQL
            // keywords apart.
            query.AppendFormat("IF NOT EXISTS(SELECT * FROM {0} WHERE [KonfigConnectStr] = {1})", fullTableName, dataSource.ToSql());
            query.AppendLine(" BEGIN ");
            query.AppendFormat(" INSERT INTO {0}([NazwaFirmy], [KonfigConnectStr], [HaspSerwer], [SoaWlaczony], [SoaWlaczonyTS], [SoaPrawaNadane])", fullTableName);
            query.AppendFormat(" VALUES({0}, {1}, 'brak', 1, GetDate(), 0)", companyName.ToSql(), dataSource.ToSql());
            query.AppendLine(" END");
            query.AppendLine(" ELSE ");
            query.AppendLine(" BEGIN ");
            query.AppendFormat(" UPDATE {0} SET SoaWlaczony=1,  SoaWlaczonyTS=GetDate() FROM {0} WHERE [KonfigConnectStr] = {1}", fullTableName, dataSource.ToSql());
            query.AppendLine(" END");

            return query.ToString();
        }

        /// <summary>
        /// Only updates an existing row, setting SoaWlaczony to 0 with a new timestamp. When no row
        /// exists, nothing is inserted.
        /// </summary>
        private string DeregisterSoa(string dataSource, string configTable)
        {
            var fullTableName = GetFullTableName(configTable);
            var query = new StringBuilder();

            query.AppendFormat("IF EXISTS(SELECT * FROM {0} WHERE [KonfigConnectStr] = {1})", fullTableName, dataSource.ToSql());
            query.AppendLine(" BEGIN ");
            query.AppendFormat(" UPDATE {0} SET SoaWlaczony=0,  SoaWlaczonyTS=GetDate() FROM {0} WHERE [KonfigConnectStr] = {1}", fullTableName, dataSource.ToSql());
            query.AppendLine(" END");

            return query.ToString();
        }

        private string GetFullTableName(string configTable)
        {
            const string schemaName = "dbo";

            return string.Format("{0}.[{1}].[SoaConnectStr]", configTable, schemaName);
        }

        public void SaveConfigInAspMode()
        {
            // Outside CIV mode the method returns without touching the database or showing a
            // message.
            if (!IsInAspMode)
            {
                return;
            }

            UpdateDatabase();
            _context.MessageShower.ShowMessage(OptimaMessageId.OptimaMessage_30114, UpdateDetailsMessage);
        }

        /// <summary>
        /// With _quietMode true, the database is still updated, but the confirmation message is not
        /// shown.
        /// </summary>
        public void SaveConfigInAspMode(bool _quietMode = false)
        {
            if (!IsInAspMode)
            {
                return;
            }

            UpdateDatabase();
            if (!_quietMode)
            {
                _context.MessageShower.ShowMessage(OptimaMessageId.OptimaMessage_30114, UpdateDetailsMessage);
            }
        }
        private bool IsInAspMode
        {
            get { return _context.OptimaAccess.CIV; }
        }

        private string ServiceDescription
        {
            get { return WindowsServicesConstValues.SoaServiceDesc; }
        }

        private string UpdateDetailsMessage
        {
            get { return string.Format(Resources.Wprowadzone_zmiany_zostaną_uwzględnione_przez_0_najpóźniej_w_ciągu_10_minut, ServiceDescription); }
        }
    }
}
