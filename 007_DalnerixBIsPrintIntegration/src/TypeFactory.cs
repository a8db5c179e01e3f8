/*
 * Builds backend objects from an integration assembly inside the sPrint installation. It reads
 * current-version.json to find the active version folder, then loads the first DLL in that
 * folder's integration-dll subfolder whose major version equals the requested one, caching the
 * assembly by folder path. Create then takes the first type in that assembly that implements T and
 * calls its constructor with the installation followed by the given arguments.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Dalnerix.BI.sPrint.Integration
{
    internal static class TypeFactory
    {
        /// <summary>
        /// Keyed by the active version path alone, so the version argument matters only on the
        /// first load for each path.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Assembly> AssemblyCache = new ConcurrentDictionary<string, Assembly>();
        private const string AssemblyPrefix = "Dalnerix.BI.Sprint.Integration";
        private const string IntegrationDllFolder = "integration-dll";

        public static T Create<T>(Version version, SPrintInstallation sPrintInstallation, params object[] args)
        {
            var assembly = LoadAssembly(version, sPrintInstallation);

            Type requestedType = typeof(T);
            var foundTypes = assembly.DefinedTypes
                .Where(x => requestedType.IsAssignableFrom(x))
                .ToList();

            // With no matching type, a plain Exception is thrown that names T, the assembly and
            // its CodeBase.
            if (!foundTypes.Any())
                throw new Exception(requestedType.FullName + " not found in assembly:" + assembly.FullName + " in path: " + assembly.CodeBase);

            // The chosen type needs a constructor that takes the installation first and then args
            // in their given order.
            args = args.Prepend(sPrintInstallation).ToArray();
            // When several types match, the first in DefinedTypes order is used.
            return (T)Activator.CreateInstance(foundTypes[0], args);
        }

        private static Assembly LoadAssembly(Version version, SPrintInstallation sPrintInstallation)
        {
            var currentVersionPath = GetCurrentVersionPath(sPrintInstallation);

            // GetOrAdd may run the factory more than once when first calls for a path happen at
            // the same time, but only one result is stored and returned to every caller.
            return AssemblyCache.GetOrAdd(currentVersionPath, (key) =>
            {
                var integrationDllFolderPath = Path.Combine(currentVersionPath, IntegrationDllFolder);
                return GetCompatibleAssembly(version, integrationDllFolderPath);
            });
        }

        private static Assembly GetCompatibleAssembly(Version version, string integrationDllFolderPath)
        {
            var invalidVersions = new System.Collections.Generic.List<string>();
            Assembly result = null;
            var files = GetCandidatesAssembliesPaths(integrationDllFolderPath);
            foreach (var file in files)
            {
                // A matching .pdb is loaded when it exists so that symbols are available;
                // otherwise an empty array is passed.
                var pdbFile = file.Replace(".dll", ".pdb");
                var pdbFileBytes = Array.Empty<byte>();
                if (!string.IsNullOrEmpty(pdbFile) && File.Exists(pdbFile))
                {
                    pdbFileBytes = File.ReadAllBytes(pdbFile);
                }

                var assemblyBytes = File.ReadAllBytes(file);
                // Loading from bytes leaves the file unlocked, and every candidate examined is
                // loaded, even one that is then rejected.
                var assembly = Assembly.Load(assemblyBytes, pdbFileBytes);
                var fileVersion = assembly.GetName().Version;
                if (fileVersion.Major == version.Major)
                {
                    result = assembly;
                    break;
                }

                invalidVersions.Add($"{fileVersion} | {file}");
            }

            if (result == null)
            {
                // The message states the requested version and lists each rejected entry as
                // "version | file".
                throw new FileNotFoundException(string.Format("Could not found compatible version of target assembly.{0} Requesting version is: {1}{2} Found assemblies:{3}{4}",
                    Environment.NewLine, version, Environment.NewLine, Environment.NewLine, string.Join(Environment.NewLine, invalidVersions)));
            }

            return result;
        }

        private static System.Collections.Generic.IEnumerable<string> GetCandidatesAssembliesPaths(string integrationDllFolderPath)
        {
            // The prefix test ignores letter case, but the extension must be exactly lowercase
            // .dll. Directory.GetFiles does not guarantee an order, so when two files are
            // compatible, which one wins can vary.
            return Directory.GetFiles(integrationDllFolderPath)
                .Where(x =>
                {
                    var fileInfo = new FileInfo(x);
                    return fileInfo.Name.ToLower().StartsWith(AssemblyPrefix.ToLower()) &&
                           fileInfo.Extension == ".dll";
                });
        }

        private static string GetCurrentVersionPath(SPrintInstallation sPrintInstallation)
        {
            var currentVersionFilePath = Path.Combine(sPrintInstallation.ApplicationInstallationPath, "current-version.json");
            // current-version.json is required; without it no assembly is loaded and
            // FileNotFoundException reaches the caller of Create.
            if (!File.Exists(currentVersionFilePath))
            {
                throw new FileNotFoundException($"{currentVersionFilePath} not found");
            }

            var provider = new CurrentVersionDataProvider(File.ReadAllText(currentVersionFilePath));
            var path = provider.GetCurrentVersionPath();
            // An empty or absent currentVersionPath value falls back to the baseVersion folder
            // under the installation.
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(sPrintInstallation.ApplicationInstallationPath, "baseVersion");
            }

            return path;
        }
    }
}
