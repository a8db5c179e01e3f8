/*
 * A removal request for a synchronization root, with its own type code. It adds no fields, so its
 * payload is the file id and user SID from FileSynchronizationPackage.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public class RemoveSynchronizationRootPackage : FileSynchronizationPackage
    {
        private const ushort packageType = 5481;

        public RemoveSynchronizationRootPackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public RemoveSynchronizationRootPackage(long fileId, string userSid)
            : base((PackageTypes)packageType, fileId, userSid)
        {
        }
    }
}
