/*
 * Abstract base for database SSAct packages that forwards to DbSsnBasePackage. It takes a
 * non-nullable backup id, so every package built through it carries an included backup id.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public abstract class DbSSActPackage : DbSsnBasePackage
    {
        public DbSSActPackage(PackageTypes packageType, RawPackage package)
            : base(packageType, package)
        {
        }

        public DbSSActPackage(PackageTypes packageType, Guid ssnGuid, Int64 backupId, byte detailedState)
            : base(packageType, ssnGuid, backupId, detailedState)
        {
        }
    }
}
