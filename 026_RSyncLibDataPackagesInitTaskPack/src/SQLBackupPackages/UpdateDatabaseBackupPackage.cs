/*
 * Changes how many backups are kept for an existing database backup. The payload is a UInt64
 * backup id followed by a UInt32 maximum count. The reading constructor takes them in that order
 * after the type check, and GetRawPackage writes them in the same order into a new RawPackage.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    public class UpdateDatabaseBackupPackage : DataPackage
    {
        private const PackageTypes UpdateBackupPackageType = PackageTypes.UpdateDatabaseBackupPackage;
        
        public uint MaxAmountOfBackups 
        { 
            get { return _maxAmountOfBackups; } 
        }
        uint _maxAmountOfBackups = 1;

        public ulong BackupId
        { get { return _backupId; } }

        private ulong _backupId;

        public UpdateDatabaseBackupPackage(ulong backupId, uint maxAmountOfBackups)
            : base(UpdateDatabaseBackupPackage.UpdateBackupPackageType)
        {
            _backupId = backupId;
            _maxAmountOfBackups = maxAmountOfBackups;
        }

        public UpdateDatabaseBackupPackage(RawPackage package)
            : base(UpdateDatabaseBackupPackage.UpdateBackupPackageType)
        {
            ThrowIfPackageTypeDiffers(package);
            _backupId = package.ReadUInt64();
            // This read must stay after the eight-byte id to mirror GetRawPackage, or both values
            // would be taken from the wrong bytes.
            _maxAmountOfBackups = package.ReadUInt32();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteUInt64(BackupId);
            package.WriteUInt32(MaxAmountOfBackups);
            return package;

        }
    }
}
