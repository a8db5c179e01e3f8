/*
 * Version 2 database SSAct package with its own type code. It passes a detailed state of zero and
 * writes nothing beyond the base payload.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class DbSSActPackageV2 : DbSSActPackage
    {
        private const ushort packageType = 5793;

        public DbSSActPackageV2(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public DbSSActPackageV2(Guid ssnGuid, Int64 backupId)
            : base((PackageTypes)packageType, ssnGuid, backupId, 0)
        {
        }
    }
}
