/*
 * Sets an optional progress interval. The payload is a bool flag followed by an Int32 only when
 * the flag is true. For example, an interval of 5 is written as true then 5, and null is written
 * as false alone.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.TransferProgress
{
    public class ProgressIntervalPackage : DataPackage
    {
        public int? Interval { get; private set; }
        public bool IntervalIncluded { get; private set; }

        public ProgressIntervalPackage(RawPackage package)
            : base(PackageTypes.ProgressIntervalPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            IntervalIncluded = package.ReadBool();

            // The reader needs the flag to know whether an Int32 follows.
            if (IntervalIncluded)
                Interval = package.ReadInt32();
            else
                Interval = null;
        }

        public ProgressIntervalPackage(int? interval)
            : base(PackageTypes.ProgressIntervalPackage)
        {
            IntervalIncluded = interval.HasValue;
            Interval = interval;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteBool(IntervalIncluded);

            if (Interval.HasValue)
                package.WriteInt32(Interval.Value);

            return package;
        }
    }
}
