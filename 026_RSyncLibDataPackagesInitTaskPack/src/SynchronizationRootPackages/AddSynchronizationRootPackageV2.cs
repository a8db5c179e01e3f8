/*
 * This add-synchronization-root version carries the schedule name in its payload, after the file
 * id and the user SID.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public class AddSynchronizationRootPackageV2 : AddSynchronizationRootPackage
    {
        private const ushort packageType = 5780;

        public AddSynchronizationRootPackageV2(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            // This is read after the base constructors have consumed the file id and the SID. That
            // matches GetRawPackage, which appends ScheduleName after the base output.
            ScheduleName = package.ReadString();
        }

        public AddSynchronizationRootPackageV2(long fileId, string userSid, string scheduleName)
            : base((PackageTypes)packageType, fileId, userSid, scheduleName)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package =  base.GetRawPackage();
            package.WriteString(ScheduleName);
            return package;
        }
    }
}
