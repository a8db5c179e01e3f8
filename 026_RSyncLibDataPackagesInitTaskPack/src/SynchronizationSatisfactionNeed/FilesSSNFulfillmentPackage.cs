/*
 * Reports that a file SSN has been fulfilled, with a log size and an outcome. The base fields come
 * first, then a UInt64 log size, then the outcome as one byte, in both the reading constructor and
 * GetRawPackage.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class FilesSSNFulfillmentPackage : FilesSSNBasePackage
    {
        private const ushort packageType = 5790;

        #region Attributes
        public ulong LogSize { get; private set; }
        public SSNOutcome Outcome { get; private set; }
        #endregion

        public FilesSSNFulfillmentPackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            LogSize = package.ReadUInt64();
            Outcome = (SSNOutcome)package.ReadByte();
        }

        public FilesSSNFulfillmentPackage(Guid ssnGuid, Int64 fileId, SSNOutcome outcome, UInt64 logSize)
            : base((PackageTypes)packageType, ssnGuid, fileId, 0)
        {
            LogSize = logSize;
            Outcome = outcome;
        }

        /// <summary>
        /// This overload takes no file id, so the base writes a false flag with no id after it, and
        /// the detailed state is zero.
        /// </summary>
        public FilesSSNFulfillmentPackage(Guid ssnGuid, UInt64 logSize, SSNOutcome outcome)
            : base((PackageTypes)packageType, ssnGuid, null, 0)
        {
            LogSize = logSize;
            Outcome = outcome;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();

            package.WriteUInt64(LogSize);
            package.WriteByte((byte)Outcome);
            return package;
        }
    }
}
