/*
 * Progress report for a file transfer. It adds nothing to ProgressBasePackage, whose three Int64
 * fields form the payload, and differs from the database variant only in its type code.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.TransferProgress
{
    public class FilesProgressPackage : ProgressBasePackage
    {
        private const ushort packageType = 14003;

        public FilesProgressPackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {

        }
        public FilesProgressPackage(long backupId, long totalBackupBytes, long transferredBytes)
            : base((PackageTypes)packageType, backupId, totalBackupBytes, transferredBytes)
        {

        }
    }
}
