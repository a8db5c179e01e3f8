/*
 * A query for SSNs, sent as a package with no payload. The reading constructor only checks the
 * type, and GetRawPackage returns a RawPackage that holds just the type code.
 */
using RSyncLib.Encryptions;
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class QuerySSNPackage : DataPackage
    {
        public QuerySSNPackage(RawPackage package)
            : base(PackageTypes.QuerySSNPackage)
        {
            ThrowIfPackageTypeDiffers(package);
        }

        public QuerySSNPackage()
            : base(PackageTypes.QuerySSNPackage)
        {
        }

        [Obsolete]
        public QuerySSNPackage(string sid)
            : base(PackageTypes.QuerySSNPackage)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            return new RawPackage((ushort)PackageType);
        }
    }
}
