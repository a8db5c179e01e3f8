using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace RSyncLib.Checksums
{
    /// <summary>
    /// The hashes of one block of a file: the rolling weak hash, the strong hash and the block's
    /// number in the file.
    /// </summary>
    public class HashData
    {
        public uint WeakHash { get; set; }
        public byte[] StrongHash { get; set; }
        public long BlockNumber { get; set; }
    }

    /// <summary>
    /// The server's block hashes, looked up by weak hash first and confirmed by strong hash.
    /// </summary>
    public class HashDataTable
    {
        private readonly Dictionary<uint, List<HashData>> _entries = new Dictionary<uint, List<HashData>>();

        public int Count { get; private set; }

        public void Add(IEnumerable<HashData> hashes)
        {
            foreach (HashData hash in hashes)
            {
                List<HashData> sameWeak;
                if (!_entries.TryGetValue(hash.WeakHash, out sameWeak))
                {
                    sameWeak = new List<HashData>();
                    _entries.Add(hash.WeakHash, sameWeak);
                }
                sameWeak.Add(hash);
                Count++;
            }
        }

        public bool Contains(uint weakHash)
        {
            return _entries.ContainsKey(weakHash);
        }

        /// <summary>
        /// The lowest-numbered block whose weak and strong hashes both match, or null.
        /// </summary>
        public HashData GetEntry(HashData hash)
        {
            List<HashData> sameWeak;
            if (!_entries.TryGetValue(hash.WeakHash, out sameWeak))
                return null;
            return sameWeak.Where(e => e.StrongHash.SequenceEqual(hash.StrongHash))
                           .OrderBy(e => e.BlockNumber)
                           .FirstOrDefault();
        }

        /// <summary>
        /// Drops the blocks numbered below blockNumber.
        /// </summary>
        public void RemoveLowerEntries(long blockNumber)
        {
            foreach (uint weakHash in _entries.Keys.ToList())
            {
                List<HashData> sameWeak = _entries[weakHash];
                Count -= sameWeak.RemoveAll(e => e.BlockNumber < blockNumber);
                if (sameWeak.Count == 0)
                    _entries.Remove(weakHash);
            }
        }
    }

    /// <summary>
    /// The rsync rolling checksum: a = sum of the bytes, b = sum of (length - i) * byte i, both
    /// modulo 2^16, hash = a + b * 2^16. It can be moved by one byte without going over the block.
    /// </summary>
    public static class WeakHash
    {
        public static uint ComputeHash(byte[] data, int offset, uint length)
        {
            uint a = 0;
            uint b = 0;
            for (uint i = 0; i < length; i++)
            {
                byte value = data[offset + i];
                a += value;
                b += (length - i) * value;
            }
            return (a & 0xFFFF) | ((b & 0xFFFF) << 16);
        }

        /// <summary>
        /// The hash of the window moved one byte on: removedByte leaves it, addedByte enters it.
        /// </summary>
        public static uint RollHash(uint hash, int blockSize, byte removedByte, byte addedByte)
        {
            uint a = hash & 0xFFFF;
            uint b = hash >> 16;
            a = (a - removedByte + addedByte) & 0xFFFF;
            b = (b - (uint)blockSize * removedByte + a) & 0xFFFF;
            return a | (b << 16);
        }
    }

    /// <summary>
    /// The strong block hash (MD5), computed only when a weak hash matches.
    /// </summary>
    public class StrongHash
    {
        public byte[] ComputeHash(byte[] data, int offset, int count)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(data, offset, count);
            }
        }
    }
}
