/*
 * Progress report for a database backup transfer. It adds nothing to ProgressBasePackage, whose
 * three Int64 fields form the payload, and differs from the files variant only in its type code.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.TransferProgress
{
    public class DbsProgressPackage : ProgressBasePackage
    {
        private const ushort packageType = 14004;

        public DbsProgressPackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {

        }
        public DbsProgressPackage(long backupId, long totalBackupBytes, long transferredBytes)
            : base((PackageTypes)packageType, backupId, totalBackupBytes, transferredBytes)
        {

        }
    }
}
