/*
 * Abstract base for add-synchronization-root packages that puts a settable ScheduleName on top of
 * the file id and user SID. It does not serialize ScheduleName itself and leaves that to versions
 * that carry it.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public abstract class AddSynchronizationRootPackage : FileSynchronizationPackage
    {
        public string ScheduleName { get; set; }
        public AddSynchronizationRootPackage(PackageTypes packageType, RawPackage package)
            : base(packageType, package)
        {
        }

        public AddSynchronizationRootPackage(PackageTypes packageType, long fileId, string userSid, string scheduleName)
            : base(packageType, fileId, userSid)
        {
            ScheduleName = scheduleName;
        }
    }
}
