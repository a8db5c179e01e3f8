/*
 * Lazily computes and caches, in static fields, the assembly version and the file version of the
 * assembly that contains this class; later calls return the cached Version.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Optima.Common
{
    public static class VersionFactory
    {
        private static Version version;
        private static Version assemblyFileVersion;
        
        public static Version GetVersion()
        {
            return version ?? (version = new Version(Assembly.GetExecutingAssembly().GetName().Version.ToString()));
        }

        public static Version GetAssemblyFileVersion()
        {
            return assemblyFileVersion ?? (assemblyFileVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion));
        }
    }
}
