/*
 * Abstract root of the SSN packages. The reading constructor checks the type and then reads the
 * SSN GUID from a byte array. GetRawPackage starts a new RawPackage holding that GUID, so
 * subclasses append their fields after it.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public abstract class GuidSSNPackage : DataPackage
    {
        #region Attributes
        public Guid SsnGuid { get; private set; }
        #endregion

        public GuidSSNPackage(PackageTypes packageType, RawPackage package)
            : base(packageType)
        {
            ThrowIfPackageTypeDiffers(package);
            // The Guid constructor needs exactly 16 bytes and throws ArgumentException for any
            // other length.
            SsnGuid = new Guid(package.ReadBytesArray());
        }

        public GuidSSNPackage(PackageTypes packageType, Guid ssnGuid)
            : base(packageType)
        {
            SsnGuid = ssnGuid;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteBytesArray(SsnGuid.ToByteArray());
            return package;
        }
    }
}
