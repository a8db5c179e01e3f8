/*
 * Version 3 database SSAct package, which also carries the detailed backup state as one byte
 * appended after the base payload.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class DbSSActPackageV3 : DbSSActPackage
    {
        private const ushort packageType = 14002;

        public DbSSActPackageV3(RawPackage package) : base((PackageTypes)packageType, package)
        {
            // This is read last, after the base constructors have consumed the GUID, the backup-id
            // flag and the optional id. GetRawPackage writes the byte last as well.
            DetailedState = (DetailedBackupState)package.ReadByte();
        }

        public DbSSActPackageV3(Guid ssnGuid, Int64 backupId, byte detailedState)
            : base((PackageTypes)packageType, ssnGuid, backupId, detailedState)
        {
        }
        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteByte((byte)DetailedState);
            return package;
        }
    }
}
