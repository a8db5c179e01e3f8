/*
 * Extends the database backup setup package with a schedule name, which is appended after the base
 * fields.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages
{
    public class SetUpNewDatabaseBackupPackageV2 : SetUpNewDatabaseBackupPackage
    {
        private const ushort packageTypeId = 5798;

        private static PackageTypes packageType = PackageTypes.SetUpNewDatabaseBackupPackageV2;

        public SetUpNewDatabaseBackupPackageV2(string sid, string serverName, string databaseName, uint maxAmountOfBackups, string scheduleName)
            : base((PackageTypes)packageTypeId, sid, serverName, databaseName, maxAmountOfBackups, scheduleName)
        {
        }

        public SetUpNewDatabaseBackupPackageV2(RawPackage package)
            : base(packageType, package)
        {
            // This runs after the base constructor has consumed its fields. That matches
            // GetRawPackage, which calls the base first and writes ScheduleName last.
            _scheduleName = package.ReadString();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteString(ScheduleName);
            return package;
        }
    }
}
