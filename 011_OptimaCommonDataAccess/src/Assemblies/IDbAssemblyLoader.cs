/*
 * Contract for loading one named assembly on demand, with an optional forced reload and
 * caller-supplied bytes.
 */
using System.Reflection;

namespace Optima.Common.DataAccess.Assemblies
{
    public interface IDbAssemblyLoader
    {
        string AssemblyName { get; }

        bool IsAssemblyLoaded { get; }
        
        Assembly GetAssembly(bool forceLoad = false);

        void SetCustomAssembly(byte[] assemblyBytes);
    }
}
