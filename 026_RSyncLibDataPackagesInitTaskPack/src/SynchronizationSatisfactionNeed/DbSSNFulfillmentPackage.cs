/*
 * Reports that a database SSN has been fulfilled, with a log size and an outcome. The payload is
 * the base fields (GUID, backup-id flag, optional id) followed by a UInt64 log size and the
 * outcome as one byte. Reading and writing keep that order.
 */
using System;
using System.Security.Authentication;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public class DbSSNFulfillmentPackage : DbSsnBasePackage
    {
        private const ushort packageType = 5791;

        #region Attributes
        public ulong LogSize { get; private set; }
        public SSNOutcome Outcome { get; private set; }
        #endregion

        public DbSSNFulfillmentPackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            LogSize = package.ReadUInt64();
            Outcome = (SSNOutcome)package.ReadByte();
        }

        public DbSSNFulfillmentPackage(Guid ssnGuid, Int64 backupId, SSNOutcome outcome, UInt64 logFileSize)
            : base((PackageTypes)packageType, ssnGuid, backupId, 0)
        {
            LogSize = logFileSize;
            Outcome = outcome;
        }

        /// <summary>
        /// This overload builds the package without a backup id. Passing null makes the base write
        /// only a false flag, so the payload has no id field, and the detailed state is zero.
        /// </summary>
        public DbSSNFulfillmentPackage(Guid ssnGuid, UInt64 logFileSize, SSNOutcome outcome)
            : base((PackageTypes)packageType, ssnGuid, null, 0)
        {
            LogSize = logFileSize;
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
