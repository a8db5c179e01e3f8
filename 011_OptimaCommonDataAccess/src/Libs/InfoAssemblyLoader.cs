/*
 * Loads the assembly stored under the fixed name INFO in the configuration database's binary table
 * and keeps it for the instance's lifetime. Unlike DbAssembliesManager, it holds its own state:
 * one pending byte array set by SetCustomAssembly, and the loaded assembly. GetAssembly uses the
 * pending bytes if present and otherwise queries the table. It then loads the bytes into the
 * current AppDomain and clears the pending bytes. Once an assembly is held, later calls return it
 * directly and SetCustomAssembly has no effect.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Assemblies;
using Optima.Common.DataAccess.SqlClient;
using System;
using System.Data;
using System.Reflection;
using System.Resources;

namespace Optima.Common.DataAccess.Libs
{
    class InfoAssemblyLoader : IDbAssemblyLoader
    {
        private readonly IDataContext dataContext;
        private Assembly assembly;
        private byte[] assemblyBytes;

        public InfoAssemblyLoader(IDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        public string AssemblyName
        {
            get { return "INFO"; }
        }

        public bool IsAssemblyLoaded
        {
            get { return assembly != null; }
        }

        public Assembly GetAssembly(bool forceLoad = false)
        {
            try
            {
                if (!this.IsAssemblyLoaded)
                {
                    byte[] assemblyBytes = this.assemblyBytes;
                    if (assemblyBytes == null)
                    {
                        using (var connection = this.dataContext.CreateConfigConnection())
                        {
                            using (IDbCommand cmd = connection.CreateCommand())
                            {
                                cmd.CommandText = $"SELECT DAB_Wartosc, DAB_Wersja FROM CDN.DaneBinarne WHERE DAB_Typ = 12 AND DAB_Nazwa = '{this.AssemblyName}'";
                                IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                                DataTable dt = new DataTable();
                                dt.Load(reader);
                                // Exactly one row is required; zero rows, or several rows with the
                                // same name, leave the bytes null, so null is returned.
                                if (dt.Rows.Count == 1)
                                {
                                    assemblyBytes = (byte[])dt.Rows[0]["DAB_Wartosc"];
                                }
                            }
                        }
                    }

                    if (assemblyBytes != null)
                    {
                        this.assembly = AppDomain.CurrentDomain.Load(assemblyBytes);
                        this.assemblyBytes = null;
                    }
                }
                return this.assembly;
            }
            catch
            {
                // Any failure in the query or the load returns null without storing an assembly,
                // so the next call tries again.
                return null;
            }
        }

        public void SetCustomAssembly(byte[] assemblyBytes)
        {
            if (!this.IsAssemblyLoaded)
            {
                this.assemblyBytes = assemblyBytes;
            }
        }
    }
}
