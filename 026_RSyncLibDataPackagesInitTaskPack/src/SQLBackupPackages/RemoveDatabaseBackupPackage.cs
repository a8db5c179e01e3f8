/*
 * Asks for a database backup to be removed by its identifier, sent as a payload of one UInt64
 * after the type header. The reading constructor checks the package type before it reads anything.
 * GetRawPackage starts a fresh RawPackage instead of extending a base payload.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    public class RemoveDatabaseBackupPackage : DataPackage
    {
        private const PackageTypes DatabaseBackupRemovePackageType = PackageTypes.RemoveDatabaseBackupPackage;

        private ulong _backupId;
        public ulong BackupId
        { get { return _backupId; } }

        public RemoveDatabaseBackupPackage(ulong backupId)
            : base(RemoveDatabaseBackupPackage.DatabaseBackupRemovePackageType)
        {
            _backupId = backupId;
        }

        public RemoveDatabaseBackupPackage(RawPackage package)
            : base(RemoveDatabaseBackupPackage.DatabaseBackupRemovePackageType)
        {
            ThrowIfPackageTypeDiffers(package);
            _backupId = package.ReadUInt64();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteUInt64(BackupId);
            return package;
        }
    }
}
