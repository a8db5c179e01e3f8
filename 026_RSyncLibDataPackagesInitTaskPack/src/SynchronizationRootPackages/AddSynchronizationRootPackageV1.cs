/*
 * The first add-synchronization-root version has its own type code and passes a null schedule
 * name. Its payload is only the file id and user SID handled by the base classes.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public class AddSynchronizationRootPackageV1 : AddSynchronizationRootPackage
    {
        private const ushort packageType = 5480;

        public AddSynchronizationRootPackageV1(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public AddSynchronizationRootPackageV1(long fileId, string userSid)
            : base((PackageTypes)packageType, fileId, userSid, null)
        {
        }
    }
}
