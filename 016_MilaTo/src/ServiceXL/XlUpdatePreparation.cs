/*
 * Checks the XL database before an instance update and later applies the SQL update script.
 * Prepare loads the instance's database settings and checks prerequisites against the package
 * script. When the database is unavailable, it keeps a null database instead of failing. Apply
 * must follow Prepare: with no database it returns a files-only result carrying a warning,
 * otherwise it runs the script and reports completion.
 */
using System;
using System.IO;
using MilaTo.ServiceBase;
using NorvoNor;
using log4net;

namespace MilaTo.ServiceXL
{
    internal sealed class XlUpdatePreparation
    {
        private readonly XlDatabaseUpdate database;
        public bool CanStartServices => database != null;

        private XlUpdatePreparation(XlDatabaseUpdate database) => this.database = database;

        public static XlUpdatePreparation Prepare(string instancePath, string packagePath, ILog logger)
        {
            try
            {
                var database = new XlDatabaseUpdate(XlDatabaseSettings.Load(instancePath),
                    Path.Combine(packagePath, "TalderixXLWebService_UpdateScript.sql"));
                // Only XlDatabaseUnavailableException turns into a files-only preparation, and any
                // other failure here propagates out of Prepare.
                database.CheckPrerequisites();
                logger.Info("[UPDATE] XL database prerequisites verified; SHA256=" + database.ScriptHash);
                return new XlUpdatePreparation(database);
            }
            catch (XlDatabaseUnavailableException ex)
            {
                logger.Warn("[UPDATE] XL database preflight unavailable; continuing with files only. " + ex.Message);
                return new XlUpdatePreparation(null);
            }
        }

        public InstanceUpdateResult Apply(string instancePath, ILog logger)
        {
            if (!CanStartServices)
                return InstanceUpdateResult.FilesOnly(
                    "Pliki instancji zostały zaktualizowane, ale konfiguracja bazy jest niepełna lub nie udało się połączyć z bazą danych. Schemat bazy nie został sprawdzony ani zaktualizowany. Sprawdź konfigurację połączenia i dostępność serwera SQL, a następnie wykonaj test bazy w konfiguratorze. Zgodność bazy z nową wersją webservice nie jest potwierdzona. WS i loader nie zostały uruchomione, a ich istniejące zadania pozostają wyłączone. Po poprawnym teście ponów ręczną aktualizację, aby je włączyć.");
            try
            {
                // Runs the script from the instance folder rather than the package folder given to
                // Prepare, and forwards progress messages to the log.
                database.Apply(Path.Combine(instancePath, "TalderixXLWebService_UpdateScript.sql"), message => logger.Info(message));
                return InstanceUpdateResult.Completed();
            }
            catch (Exception ex)
            {
                // Keeps the original exception as the inner exception and appends its message.
                throw new InvalidOperationException("Aktualizacja bazy XL nie powiodla sie. WS i loader pozostaja wylaczone. Usun przyczyne bledu i ponow reczna aktualizacje. " + ex.Message, ex);
            }
        }
    }
}
