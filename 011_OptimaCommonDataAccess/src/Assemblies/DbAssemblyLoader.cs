/*
 * Binds one assembly name to a shared DbAssembliesManager so callers can use that assembly through
 * IDbAssemblyLoader without repeating the name. Every member forwards to the manager with the
 * stored name. The cache, custom bytes and forced reloads are therefore shared with any other
 * caller that uses the same manager and name.
 */
using System.Reflection;

namespace Optima.Common.DataAccess.Assemblies
{
    public class DbAssemblyLoader : IDbAssemblyLoader
    {
        private readonly DbAssembliesManager dbAssembliesManager;
        private readonly string assemblyName;

        public DbAssemblyLoader(DbAssembliesManager dbAssembliesManager, string assemblyName)
        {
            this.dbAssembliesManager = dbAssembliesManager;
            this.assemblyName = assemblyName;
        }

        public string AssemblyName
        {
            get { return this.assemblyName; }
        }

        public bool IsAssemblyLoaded
        {
            get { return this.dbAssembliesManager.IsAssemblyLoaded(this.AssemblyName); }
        }

        public Assembly GetAssembly(bool forceLoad = false)
        {
            return this.dbAssembliesManager.GetAssembly(this.AssemblyName, forceLoad);
        }

        public void SetCustomAssembly(byte[] assemblyBytes)
        {
            this.dbAssembliesManager.SetCustomAssembly(this.AssemblyName, assemblyBytes);
        }
    }
}
