/*
 * Carries a schedule name and a remote path for migrating a synchronization root. On the wire the
 * schedule name comes first and the remote path second, while the building constructor takes
 * remotePath first. The read order must therefore not be aligned with the parameter list. The
 * reading constructor, after its type check, and GetRawPackage both keep the name-then-path order.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public class MigrateSynchronizationRootPackage : DataPackage
    {
        private string _schdeuldeName;
        public string SchdeuldeName
        { get { return _schdeuldeName; } }

        private string _remotePath;
        public string RemotePath
        {
            get { return _remotePath; }
        }



        public MigrateSynchronizationRootPackage(RawPackage package)
            : base(PackageTypes.MigrateSynchronizationRootHandler)
        {
            ThrowIfPackageTypeDiffers(package);
            _schdeuldeName = package.ReadString();
            _remotePath = package.ReadString();
        }

        public MigrateSynchronizationRootPackage(string remotePath, string scheduleName)
            : base(PackageTypes.MigrateSynchronizationRootHandler)
        {
            _schdeuldeName = scheduleName;
            _remotePath = remotePath;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)base.PackageType);
            package.WriteString(_schdeuldeName);
            package.WriteString(_remotePath);
            return package;
        }
    }
}
