/*
 * Version 3 file SSAct package, which appends the detailed backup state as a single byte after the
 * base fields.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class FilesSSActPackageV3 : FilesSSActPackage
    {
        private const ushort packageType = 14001;

        public FilesSSActPackageV3(RawPackage package) : base((PackageTypes)packageType, package)
        {
            // This is read after the GUID, the file-id flag and the optional id that the base
            // constructors consume. It matches the final WriteByte in GetRawPackage.
            DetailedState = (DetailedBackupState)package.ReadByte();
        }

        public FilesSSActPackageV3(Guid ssnGuid, Int64 fileId, byte detailedState)
            : base((PackageTypes)packageType, ssnGuid, fileId, detailedState)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();
            package.WriteByte((byte)DetailedState);
            return package;
        }
    }
}
