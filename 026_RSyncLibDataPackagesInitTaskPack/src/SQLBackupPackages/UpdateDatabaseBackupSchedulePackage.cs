/*
 * Assigns a schedule name to a database backup identified by a signed 64-bit id. On the wire the
 * name string comes first and the Int64 id second, the opposite of the building constructor's
 * parameter order (backupId, scheduleName). The reading constructor and GetRawPackage both keep
 * the name-then-id order.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    public class UpdateDatabaseBackupSchedulePackage : DataPackage
    {
        private string _schdeuldeName;
        private long _backupId;
        public string SchdeuldeName
        { get { return _schdeuldeName; } }

        public long BackupId
        {
            get { return _backupId; }
        }

        public UpdateDatabaseBackupSchedulePackage(RawPackage package)
            : base(PackageTypes.UpdateDatabaseBackupSchedulePackage)
        {
            ThrowIfPackageTypeDiffers(package);
            _schdeuldeName = package.ReadString();
            _backupId = package.ReadInt64();
        }

        public UpdateDatabaseBackupSchedulePackage(long backupId, string scheduleName)
            :base(PackageTypes.UpdateDatabaseBackupSchedulePackage)
        {
            _schdeuldeName = scheduleName;
            _backupId = backupId;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteString(_schdeuldeName);
            package.WriteInt64(_backupId);
            return package;
        }
    }
}
