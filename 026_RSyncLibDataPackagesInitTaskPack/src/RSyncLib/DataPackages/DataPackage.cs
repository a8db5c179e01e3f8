using System.IO;
using RSyncLib.Exceptions;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Base of every package: a typed message that turns itself into a RawPackage for sending and
    /// is built back from one when received.
    /// </summary>
    public abstract class DataPackage
    {
        public PackageTypes PackageType { get; }

        protected DataPackage(PackageTypes packageType)
        {
            PackageType = packageType;
        }

        internal abstract RawPackage GetRawPackage();

        /// <summary>
        /// A received error package becomes ErrorPackageRecievedException; any other type than this
        /// package's own is a protocol fault.
        /// </summary>
        protected void ThrowIfPackageTypeDiffers(RawPackage package)
        {
            if (package.PackageType == (ushort)PackageType)
                return;
            if (package.PackageType == (ushort)PackageTypes.ErrorPackage)
                throw new ErrorPackageRecievedException(new ErrorPackage(package));
            throw new InvalidDataException(string.Format("Expected package {0}, received {1}.", (ushort)PackageType, package.PackageType));
        }
    }
}
