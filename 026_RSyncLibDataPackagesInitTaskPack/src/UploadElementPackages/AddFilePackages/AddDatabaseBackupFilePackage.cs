/*
 * Adds a database backup file as an AddFilePackageV4 whose payload is followed by a backup info id
 * (Int64), a comment string and the backup type (UInt32). Each field is read in that order after
 * the base constructor has consumed its part. GetRawPackage appends them in the same order after
 * the base output. The reading and building constructors each come in two forms. One form uses
 * this class's own type code; the other takes a type code, so a subclass can reuse this layout
 * under its own code and append more fields.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages
{
    public class AddDatabaseBackupFilePackage : AddFilePackageV4
    {
        private const ushort packageType = 5631;

        /// <summary>
        /// The uint underlying type matches the UInt32 that is written and read for BackupType.
        /// </summary>
        public enum DatabaseBackupType : uint
        {
            Full = 0,
            Incremental = 1
        }
        #region Attributes
        private long _databaseBackupInfoId;
        public long DatabaseBackupInfoId { get { return _databaseBackupInfoId; } }

        private string _backupComment;
        public string BackupComment { get { return _backupComment; } }
        private DatabaseBackupType _backupType;
        public DatabaseBackupType BackupType { get { return _backupType; } }
        #endregion
        public AddDatabaseBackupFilePackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            _databaseBackupInfoId = package.ReadInt64();
            _backupComment = package.ReadString();
            // An enum cast does not validate the value, so a number other than 0 or 1 is kept as
            // it is.
            _backupType = (DatabaseBackupType)package.ReadUInt32();
        }

        /// <summary>
        /// Subclasses use this form to supply their own type code while sharing the three fields
        /// read below.
        /// </summary>
        public AddDatabaseBackupFilePackage(RawPackage package, PackageTypes packageType)
            : base(packageType, package)
        {
            _databaseBackupInfoId = package.ReadInt64();
            _backupComment = package.ReadString();
            _backupType = (DatabaseBackupType)package.ReadUInt32();
        }

        public AddDatabaseBackupFilePackage(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, 
            long backupInfoId, DatabaseBackupType backupType, string backupComment)
            : base((PackageTypes)packageType, parentId, fileName, fileSize, lastLocalModificationDate, attributes, contentType, encryptionType)
        {
            this._databaseBackupInfoId = backupInfoId;
            this._backupType = backupType;
            this._backupComment = backupComment;
        }

        public AddDatabaseBackupFilePackage(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType,
            long backupInfoId, DatabaseBackupType backupType, string backupComment, PackageTypes package)
            : base(package, parentId, fileName, fileSize, lastLocalModificationDate, attributes, contentType, encryptionType)
        {
            this._databaseBackupInfoId = backupInfoId;
            this._backupType = backupType;
            this._backupComment = backupComment;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteInt64(DatabaseBackupInfoId);
            package.WriteString(BackupComment);
            package.WriteUInt32((UInt32)BackupType);
            return package;
        }
    }
}
