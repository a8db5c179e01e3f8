/*
 * Loads assemblies stored as binary rows in the configuration database and caches them by name for
 * the life of the manager. GetAssembly looks first in the loaded-assembly cache, then at bytes
 * registered through SetCustomAssembly, and only then queries the database. Whichever bytes it
 * finds go through LoadAssemblyFromBytes, which loads them into the current AppDomain and records
 * the result under the name. Custom bytes carry the version marker MOCK, which suppresses the load
 * log entry. ClearCache or forceLoad empties both dictionaries, so the next lookup for that name
 * goes back to the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Optima.Common.DataAccess.SqlClient;
using System.Data.SqlClient;
using log4net;

namespace Optima.Common.DataAccess.Assemblies
{
    public class DbAssembliesManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DbAssembliesManager));

        private readonly IDataContext dataContext;
        /// <summary>
        /// Assemblies already loaded, keyed by the exact name passed to GetAssembly or
        /// SetCustomAssembly.
        /// </summary>
        private readonly IDictionary<string, Assembly> assemblies;
        /// <summary>
        /// Bytes registered by SetCustomAssembly while the name was not yet loaded; the next
        /// GetAssembly for that name uses them and removes them.
        /// </summary>
        private readonly IDictionary<string, byte[]> customAssemblyBytesByName;

        /// <summary>
        /// Internal, so only code in this assembly can construct a manager; the context supplies
        /// the configuration-database connections.
        /// </summary>
        internal DbAssembliesManager(IDataContext dataContext)
        {
            this.assemblies = new Dictionary<string, Assembly>();
            this.customAssemblyBytesByName = new Dictionary<string, byte[]>();

            this.dataContext = dataContext;
        }

        public bool IsAssemblyLoaded(string assemblyName)
        {
            return this.assemblies.ContainsKey(assemblyName);
        }

        public void ClearCache()
        {
            this.assemblies.Clear();
            this.customAssemblyBytesByName.Clear();
        }

        /// <summary>
        /// Returns null when neither the cache, the custom bytes nor the database yields bytes;
        /// nothing is cached in that case, so a later call queries again.
        /// </summary>
        public Assembly GetAssembly(string assemblyName, bool forceLoad = false)
        {
            Assembly assembly = null;

            // forceLoad discards both the cached assembly and any pending custom bytes, so the
            // database row is always reread; if the database has no row, the call returns null
            // even though an assembly was cached before.
            if (forceLoad)
            {
                this.assemblies.Remove(assemblyName);
                this.customAssemblyBytesByName.Remove(assemblyName);
            }

            if (forceLoad || !this.assemblies.TryGetValue(assemblyName, out assembly))
            {
                byte[] assemblyBytes = null;
                string assemblyVersion = string.Empty;
                if (forceLoad || !this.customAssemblyBytesByName.TryGetValue(assemblyName, out assemblyBytes))
                {
                    using (IDbConnection connection = this.dataContext.CreateConfigConnection())
                    {
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            SqlParameter parameter = new SqlParameter("@assemblyName", SqlDbType.NVarChar) { Value = assemblyName };
                            cmd.Parameters.Add(parameter);
                            // TOP 1 with DAB_DABID DESC picks the row with the highest id when
                            // several share the name.
                            cmd.CommandText = "SELECT Top 1 DAB_Wartosc, DAB_Wersja FROM CDN.DaneBinarne WHERE DAB_Typ = 12 AND DAB_Nazwa = @assemblyName order by DAB_DABID DESC";
                            IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                            var dt = new DataTable();
                            dt.Load(reader);

                            // Zero rows leave assemblyBytes null and assemblyVersion empty, which
                            // skips the load below.
                            if (dt.Rows.Count == 1)
                            {
                                DataRow row = dt.Rows[0];
                                assemblyBytes = (byte[])row["DAB_Wartosc"];
                                assemblyVersion = (string)row["DAB_Wersja"];
                            }
                        }
                    }
                }
                else
                {
                    // Custom bytes are used once; after this removal, later calls get the cached
                    // assembly instead.
                    assemblyVersion = "MOCK";
                    this.customAssemblyBytesByName.Remove(assemblyName);
                }

                if (assemblyBytes != null)
                {
                    assembly = LoadAssemblyFromBytes(assemblyName, assemblyBytes, assemblyVersion);
                }
            }

            return assembly;
        }
        /// <summary>
        /// If the name is already loaded, the bytes are loaded at once and replace the cache entry;
        /// otherwise they wait until the next GetAssembly for that name. Example:
        /// SetCustomAssembly("X", b) followed by GetAssembly("X") loads b with version MOCK and
        /// writes no log line.
        /// </summary>
        public void SetCustomAssembly(string assemblyName, byte[] assemblyBytes)
        {
            if (this.assemblies.ContainsKey(assemblyName))
            {
                LoadAssemblyFromBytes(assemblyName, assemblyBytes, "MOCK");
                return;
            }

            this.customAssemblyBytesByName[assemblyName] = assemblyBytes;
        }

        private Assembly LoadAssemblyFromBytes(string assemblyName, byte[] assemblyBytes, string assemblyVersion)
        {
            Assembly assembly = AppDomain.CurrentDomain.Load(assemblyBytes);
            this.assemblies[assemblyName] = assembly;
            // MOCK is the version passed for custom bytes, so only database loads are logged,
            // together with their stored version.
            if (assemblyVersion != "MOCK")
            {
                log.Info("Dynamic Assembly loaded - Name: " + assemblyName + " - Version: " + assemblyVersion);
            }
            return assembly;
        }
    }
}
