/*
 * Abstract base that adds an optional backup id to a GUID-keyed SSN package. After the GUID, the
 * payload holds a bool flag and then the id only when the flag is true. DetailedState is held here
 * but not written here; only subclasses that append it serialize it.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public abstract class DbSsnBasePackage : GuidSSNPackage
    {
        #region Attributes
        public Int64? BackupId { get; private set; }
        public bool BackupIdIncluded { get; private set; }
        public DetailedBackupState DetailedState { get; protected set; }
        #endregion

        public DbSsnBasePackage(PackageTypes packageType, RawPackage package)
            : base(packageType, package)
        {
            BackupIdIncluded = package.ReadBool();

            // The flag decides whether an id follows. When it is false nothing more is read here,
            // so subclass fields start right after the flag.
            if (BackupIdIncluded)
                BackupId = package.ReadInt64();
            else
                BackupId = null;
        }

        public DbSsnBasePackage(PackageTypes packageType, Guid ssnGuid, Int64? backupId, byte detailedState)
            : base(packageType, ssnGuid)
        {
            BackupIdIncluded = backupId.HasValue;
            BackupId = backupId;
            DetailedState = (DetailedBackupState)detailedState;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteBool(BackupIdIncluded);

            // For example, a backup id of 42 gives a true flag followed by 42, while null gives
            // only a false flag.
            if (BackupId != null)
                package.WriteUInt64((ulong)BackupId);

            return package;
        }
    }
}
