/*
 * Holds the sPrint install folder, where TypeFactory expects current-version.json and the
 * baseVersion fallback.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration
{
    public class SPrintInstallation
    {
        public SPrintInstallation(string applicationInstallationPath)
        {
            ApplicationInstallationPath = applicationInstallationPath;
        }

        public String ApplicationInstallationPath { get; }
    }
}
