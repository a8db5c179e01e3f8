/*
 * Sets the schedule name for a synchronization root identified by a file id. The single-file base
 * handles the id. This class reads the schedule name after the base constructor and the type
 * check, and GetRawPackage appends it after the base payload.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public class UpdateSynchronizationRootSchedulePackage : SingleFileOperationPackage
    {
        private const ushort packageType = 5782;

        private string _schdeuldeName;
        public string SchdeuldeName
        { get { return _schdeuldeName; } }

        public UpdateSynchronizationRootSchedulePackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            ThrowIfPackageTypeDiffers(package);
            _schdeuldeName = package.ReadString();
        }

        public UpdateSynchronizationRootSchedulePackage(long fileId, string scheduleName)
            :base((PackageTypes)packageType, fileId)
        {
            _schdeuldeName = scheduleName;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteString(_schdeuldeName);
            return package;
        }
    }
}
