/*
 * Locates the Sample folder next to this source file and creates empty scratch directories for
 * tests that must not change it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MilaTo.Tests
{
    /// <summary>Sample/ beside these sources, and scratch copies of it.</summary>
    internal static class Samples
    {
        public static string Dir => Path.Combine(Path.GetDirectoryName(SourceFile()), "Sample");
        public static string Instance => Path.Combine(Dir, "instance");
        public static string Package => Path.Combine(Dir, "package");

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so Dir points
        /// into the source tree, not the build output.
        /// </summary>
        private static string SourceFile([CallerFilePath] string path = null) => path;

        public static string TempDir()
        {
            // A GUID in N format makes each call a new directory. The tests that use it delete it
            // themselves.
            var dir = Path.Combine(Path.GetTempPath(), "milato-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
