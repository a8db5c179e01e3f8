/*
 * The first version of the new-database-backup setup package adds no fields of its own. Its
 * building constructor passes an empty schedule name to the shared base constructor.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    public class SetUpNewDatabaseBackupPackageV1 : SetUpNewDatabaseBackupPackage
    {
        private static PackageTypes packageType = PackageTypes.SetUpNewDatabaseBackupPackage;

        public SetUpNewDatabaseBackupPackageV1(string sid, string serverName, string databaseName, uint maxAmountOfBackups)
            : base(packageType, sid, serverName, databaseName, maxAmountOfBackups, string.Empty)
        {
        }

        public SetUpNewDatabaseBackupPackageV1(RawPackage package)
            : base(packageType, package)
        {
        }
    }
}
