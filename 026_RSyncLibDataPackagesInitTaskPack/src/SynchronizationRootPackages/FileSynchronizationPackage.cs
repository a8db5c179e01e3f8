/*
 * Abstract base that adds a user SID string to a single-file operation package. The base
 * constructor reads its fields first and the SID comes next. GetRawPackage writes the base payload
 * and then the SID, so subclasses append any further fields after the SID.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    public abstract class FileSynchronizationPackage : SingleFileOperationPackage
    {
        private string _userSid;

        public string UserSid
        { get { return _userSid; } }

        public FileSynchronizationPackage(PackageTypes type, RawPackage package) : base(type, package)
        {
            _userSid = package.ReadString();
        }

        public FileSynchronizationPackage(PackageTypes type, long fileId, string userSid) : base(type, fileId)
        {
            _userSid = userSid;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteString(this._userSid);
            return package;
        }
    }
}
