namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Confirms that the other side finished an operation; it has no payload.
    /// </summary>
    public class OperationSuccessfulPackage : DataPackage
    {
        public OperationSuccessfulPackage() : base(PackageTypes.OperationSuccessfulPackage)
        {
        }

        public OperationSuccessfulPackage(RawPackage package) : base(PackageTypes.OperationSuccessfulPackage)
        {
            ThrowIfPackageTypeDiffers(package);
        }

        internal override RawPackage GetRawPackage()
        {
            return new RawPackage((ushort)PackageType);
        }
    }

    /// <summary>
    /// One Int64 value: a new file or folder id, a size, a block size or a count.
    /// </summary>
    public class NumberValuePackage : DataPackage
    {
        public long DataSize { get; }

        public NumberValuePackage(long dataSize) : base(PackageTypes.NumberValuePackage)
        {
            DataSize = dataSize;
        }

        public NumberValuePackage(RawPackage package) : base(PackageTypes.NumberValuePackage)
        {
            ThrowIfPackageTypeDiffers(package);
            DataSize = package.ReadInt64();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt64(DataSize);
            return package;
        }
    }

    /// <summary>
    /// Outcome of a satisfaction need, sent as one byte (the character code).
    /// </summary>
    public enum SSNOutcome : byte
    {
        None = (byte)'N',
        Success = (byte)'S',
        Warning = (byte)'W',
        Error = (byte)'E'
    }

    /// <summary>
    /// Stage a backup run is in, sent as one byte.
    /// </summary>
    public enum DetailedBackupState : byte
    {
        None = 0,
        Analyzing = 1,
        ConnectingToSQLServer = 2,
        MakingDump = 3,
        Compresion = 4,
        WaitingForTransfer = 5,
        Transfering = 6
    }
}
