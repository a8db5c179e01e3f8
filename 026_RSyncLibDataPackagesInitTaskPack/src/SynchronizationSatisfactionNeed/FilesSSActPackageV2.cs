/*
 * Version 2 file SSAct package with its own type code. It passes a detailed state of zero and adds
 * nothing after the base payload.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class FilesSSActPackageV2 : FilesSSActPackage
    {
        private const ushort packageType = 5792;

        public FilesSSActPackageV2(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public FilesSSActPackageV2(Guid ssnGuid, Int64 fileId)
            : base((PackageTypes)packageType, ssnGuid, fileId, 0)
        {
        }
    }
}
