/*
 * Announces a multi-file upload by carrying an Int32 upload count as its only payload. The reading
 * constructor checks the type before it reads the count, and GetRawPackage writes the count into a
 * new RawPackage.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages
{
    public class MultiUploadPackage:DataPackage
    {
        private int _uploadCount;

        public int UploadCount
        { get { return _uploadCount; } }

        public MultiUploadPackage(RawPackage package)
            : base(PackageTypes.MultiUploadPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            _uploadCount = package.ReadInt32();
        }

        public MultiUploadPackage(int uploadCount) : base(PackageTypes.MultiUploadPackage)
        {
            _uploadCount = uploadCount;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((UInt16)base.PackageType);
            package.WriteInt32(this.UploadCount);
            return package;
        }
    }
}
