/*
 * Reports transfer progress as three Int64 values: backup id, total bytes and transferred bytes.
 * The reading constructor checks the type and reads them in that order, and GetRawPackage writes
 * them in the same order into a new RawPackage. The class is not abstract, but DbsProgressPackage
 * and FilesProgressPackage only supply their own type codes.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.TransferProgress
{
    public class ProgressBasePackage : DataPackage
    {
        public long BackupId { get; private set; }
        public long TotalBackupBytes { get; private set; }
        public long TransferredBytes { get; private set; }

        public ProgressBasePackage(PackageTypes packageType, RawPackage package)
            : base(packageType)
        {
            ThrowIfPackageTypeDiffers(package);
            BackupId = package.ReadInt64();
            TotalBackupBytes = package.ReadInt64();
            TransferredBytes = package.ReadInt64();
        }

        public ProgressBasePackage(PackageTypes packageType, long backupId, long totalBackupBytes, long transferredBytes)
            : base(packageType)
        {
            BackupId = backupId;
            TotalBackupBytes = totalBackupBytes;
            TransferredBytes = transferredBytes;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt64(BackupId);
            package.WriteInt64(TotalBackupBytes);
            package.WriteInt64(TransferredBytes);
            return package;
        }
    }
}
