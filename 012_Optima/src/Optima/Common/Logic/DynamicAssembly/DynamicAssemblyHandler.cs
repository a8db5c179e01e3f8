/*
 * Abstract base bound to one assembly name whose assembly is obtained through a DbAssemblyLoader
 * built from the data context's assemblies manager. GetAssembly first refreshes the loader when
 * nothing is loaded yet or a reload is forced. The refresh reads "<name>.dll" from the entry
 * assembly's folder and hands its bytes to the loader through SetCustomAssembly. The loader then
 * returns the assembly. The throwing variant does the same but reports a missing file. Both
 * refresh methods are virtual, so subclasses can change how the bytes are supplied.
 */
using System;
using System.IO;
using System.Reflection;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Assemblies;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.DynamicAssembly
{
    public abstract class DynamicAssemblyHandler
    {
        private readonly DbAssemblyLoader _loader;
        private readonly string _assemblyName;
        
        protected DynamicAssemblyHandler(IDataContext dataContext, string assemblyName)
        {
            _loader = new DbAssemblyLoader(dataContext.DbAssembliesManager, assemblyName);
            _assemblyName = assemblyName;
        }
       
        public bool IsAssemblyLoaded
        {
            get { return _loader.IsAssemblyLoaded; }
        }

        public Assembly GetAssembly(bool forceLoad = false)
        {
            // The refresh runs when nothing is loaded yet or a reload is requested. forceLoad is
            // also passed on to the loader.
            if (!_loader.IsAssemblyLoaded | forceLoad)
                UpdateAssemblyVersion();

            return _loader.GetAssembly(forceLoad);
        }

        protected virtual void UpdateAssemblyVersion()
        {
            Assembly roboczyAsmFlag = Assembly.GetEntryAssembly();
            // GetEntryAssembly returns null when the process was started from unmanaged code. In
            // that case there is no folder and the refresh silently does nothing.
            string currentAssemblyFilePath = roboczyAsmFlag != null ? Path.GetDirectoryName(roboczyAsmFlag.Location) : string.Empty;
            if (!string.IsNullOrEmpty(currentAssemblyFilePath))
            {
                string assemblyFilePath = Path.Combine(currentAssemblyFilePath, _assemblyName + ".dll");
                // If the file is missing, the loader keeps whatever source it already had.
                if (File.Exists(assemblyFilePath))
                {
                    byte[] assemblyData;
                    using (FileStream stream = new FileStream(assemblyFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // The buffer is sized to the whole file, cast to int.
                        assemblyData = new byte[stream.Length];
                        stream.Read(assemblyData, 0, (int)stream.Length);
                    }
                    _loader.SetCustomAssembly(assemblyData);
                }
            }
        }

        protected virtual void UpdateAssemblyVersionThrowException()
        {
            // Here a null entry assembly raises an exception instead of being skipped.
            string currentAssemblyFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            if (!string.IsNullOrEmpty(currentAssemblyFilePath))
            {
                string assemblyFilePath = Path.Combine(currentAssemblyFilePath, _assemblyName + ".dll");
                if (File.Exists(assemblyFilePath))
                {
                    byte[] assemblyData;
                    using (FileStream stream = new FileStream(assemblyFilePath, FileMode.Open, FileAccess.Read))
                    {
                        assemblyData = new byte[stream.Length];
                        stream.Read(assemblyData, 0, (int)stream.Length);
                    }
                    _loader.SetCustomAssembly(assemblyData);
                }
                else
                    throw new InvalidOperationException(string.Format(Properties.Resources.DynamicAssemblyHandler_Nie_znaleziono_biblioteki, assemblyFilePath));
            }
        }
    }
}
