/*
 * Four package types for a block-based file update: the server's per-block checksums, an
 * instruction to reuse a run of the server's existing blocks, and literal new bytes, either plain
 * or deflated. Each class has a constructor for sending and a constructor that decodes a
 * RawPackage after ThrowIfPackageTypeDiffers. Each also has GetRawPackage, which must write its
 * fields in exactly the order the decoding constructor reads them.
 */
using System.Collections.Generic;
using RSyncLib.Checksums;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Part of the server's block checksums of the file being replaced: block number, weak and
    /// strong hash of each block.
    /// </summary>
    public class ChecksumsListPackage : DataPackage
    {
        public List<HashData> Checksums { get; }

        public ChecksumsListPackage(IEnumerable<HashData> checksums) : base(PackageTypes.ChecksumsListPackage)
        {
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not change this package.
            Checksums = new List<HashData>(checksums);
        }

        public ChecksumsListPackage(RawPackage package) : base(PackageTypes.ChecksumsListPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            // The count comes first on the wire and also presizes the list; a negative count makes
            // the List constructor throw ArgumentOutOfRangeException.
            int count = package.ReadInt32();
            Checksums = new List<HashData>(count);
            for (int i = 0; i < count; i++)
            {
                HashData hash = new HashData();
                hash.BlockNumber = package.ReadInt64();
                hash.WeakHash = package.ReadUInt32();
                // The strong hash is length-prefixed, so its size is whatever the sender wrote,
                // not a size fixed here.
                hash.StrongHash = package.ReadBytesArray();
                Checksums.Add(hash);
            }
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt32(Checksums.Count);
            foreach (HashData hash in Checksums)
            {
                package.WriteInt64(hash.BlockNumber);
                package.WriteUInt32(hash.WeakHash);
                package.WriteBytesArray(hash.StrongHash);
            }
            return package;
        }
    }

    /// <summary>
    /// Tells the server to copy its own blocks FirstBlockIndex..LastBlockIndex (inclusive) into the
    /// new content.
    /// </summary>
    public class CopyFileChunkPackage : DataPackage
    {
        public long FirstBlockIndex { get; }
        /// <summary>
        /// Only this bound has a setter; the range is inclusive, so 3..5 means blocks 3, 4 and 5.
        /// </summary>
        public long LastBlockIndex { get; set; }

        public CopyFileChunkPackage(long firstBlockIndex, long lastBlockIndex) : base(PackageTypes.CopyFileChunkPackage)
        {
            FirstBlockIndex = firstBlockIndex;
            LastBlockIndex = lastBlockIndex;
        }

        public CopyFileChunkPackage(RawPackage package) : base(PackageTypes.CopyFileChunkPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            FirstBlockIndex = package.ReadInt64();
            LastBlockIndex = package.ReadInt64();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt64(FirstBlockIndex);
            package.WriteInt64(LastBlockIndex);
            return package;
        }
    }

    /// <summary>
    /// Bytes of the new content that the server does not have.
    /// </summary>
    public class WriteFileChunkPackage : DataPackage
    {
        public byte[] Data { get; }

        public WriteFileChunkPackage(byte[] data) : base(PackageTypes.WriteFileChunkPackage)
        {
            // The array is stored as given, not copied; a null array is sent as length -1 and read
            // back as null.
            Data = data;
        }

        public WriteFileChunkPackage(RawPackage package) : base(PackageTypes.WriteFileChunkPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            Data = package.ReadBytesArray();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteBytesArray(Data);
            return package;
        }
    }

    /// <summary>
    /// Like WriteFileChunkPackage, with the bytes deflated; UncompressedSize is their size before.
    /// </summary>
    public class DeflatedWriteFileChunkPackage : DataPackage
    {
        public byte[] Data { get; }
        /// <summary>
        /// Set by the sender and not checked against Data anywhere in this class.
        /// </summary>
        public int UncompressedSize { get; }

        public DeflatedWriteFileChunkPackage(byte[] data, int uncompressedSize) : base(PackageTypes.DeflatedWriteFileChunkPackage)
        {
            Data = data;
            UncompressedSize = uncompressedSize;
        }

        public DeflatedWriteFileChunkPackage(RawPackage package) : base(PackageTypes.DeflatedWriteFileChunkPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            // The uncompressed size comes before the data on the wire, the reverse of the
            // constructor's argument order; GetRawPackage writes them in the same order.
            UncompressedSize = package.ReadInt32();
            Data = package.ReadBytesArray();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt32(UncompressedSize);
            package.WriteBytesArray(Data);
            return package;
        }
    }
}
