/*
 * Abstract base for file SSAct packages that forwards to FilesSSNBasePackage. It takes a
 * non-nullable file id, so every package built through it includes a file id.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public abstract class FilesSSActPackage : FilesSSNBasePackage
    {
        public FilesSSActPackage(PackageTypes packageType, RawPackage package)
            : base(packageType, package)
        {
        }

        public FilesSSActPackage(PackageTypes packageType, Guid ssnGuid, Int64 fileId, byte detailedState)
            : base(packageType, ssnGuid, fileId, detailedState)
        {
        }
    }
}
