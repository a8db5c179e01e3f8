/*
 * Second database backup file version, which appends an uncompressed size (Int64), a server name
 * and a database name after the parent's backup info id, comment and backup type. It calls the
 * parent constructors that accept a type code, so the parent fields are read and written under
 * this class's code. Its own three fields come last in both directions.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages
{
    public class AddDatabaseBackupFilePackageV2 : AddDatabaseBackupFilePackage
    {
        private const ushort packageType = 14000;

        public long UncompressedSize { get; protected set; }
        public string ServerName { get; protected set; }
        public string DatabaseName { get; protected set; }

        public AddDatabaseBackupFilePackageV2(RawPackage package)
            : base(package, (PackageTypes)packageType)
        {
            // These reads must follow the parent's three fields, in the same order as the writes
            // in GetRawPackage.
            UncompressedSize = package.ReadInt64();
            ServerName = package.ReadString();
            DatabaseName = package.ReadString();
        }

        public AddDatabaseBackupFilePackageV2(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType,
            long backupInfoId, DatabaseBackupType backupType, string backupComment, long uncompressedSize, string serverName,
            string databaseName)
            : base(parentId, fileName, fileSize, lastLocalModificationDate, attributes, contentType, encryptionType,
                  backupInfoId, backupType, backupComment, (PackageTypes)packageType)
        {
            UncompressedSize = uncompressedSize;
            ServerName = serverName;
            DatabaseName = databaseName;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteInt64(UncompressedSize);
            package.WriteString(ServerName);
            package.WriteString(DatabaseName);

            return package;
        }
    }
}
