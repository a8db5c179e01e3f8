/*
 * Serves RSync connections on a loopback port chosen by the system. A background thread accepts
 * one connection at a time. It reads the version and session packages, then one add-file or
 * overwrite task. For the content it offers the checksums of the stored bytes and rebuilds the new
 * bytes from copy and write chunks. Files, Received and Fault are shared between that thread and
 * the test that reads them after the client returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RSyncLib;
using RSyncLib.Checksums;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages;

namespace IBARDConnector.Tests
{
    /// <summary>
    /// Stands in for the storage service's RSync server on 127.0.0.1 (plain TCP): signs a
    /// connection on with one session id, then takes a new file or a new content for a stored one,
    /// offering the block checksums of the stored content.
    /// </summary>
    internal sealed class RSyncStandIn : IDisposable
    {
        /// <summary>
        /// Stored content is split into blocks of this size for the checksums, and copy chunks
        /// refer to blocks by their index in that split.
        /// </summary>
        public const int BlockSize = 4;

        /// <summary>
        /// Port 0 lets the system pick a free port, which the constructor reads back into Port.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private long _nextId = 100;

        public int Port { get; }
        /// <summary>
        /// Any other session id is refused with an invalid-session error, and the connection is
        /// closed.
        /// </summary>
        public string AcceptedSession { get; set; } = "S-1";
        /// <summary>
        /// When set, this package is the only answer to the task package, and nothing is stored.
        /// </summary>
        public ErrorPackage AnswerToTask { get; set; }
        public Dictionary<long, byte[]> Files { get; } = new Dictionary<long, byte[]>();
        public List<string> Received { get; } = new List<string>();
        /// <summary>
        /// Holds the exception that ended the last failed connection; tests assert it is null.
        /// </summary>
        public Exception Fault { get; private set; }

        public RSyncStandIn()
        {
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            // A background thread does not keep the test process alive after the run.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                // AcceptTcpClient throws once Dispose stops the listener, and returning then ends
                // the thread.
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                using (client)
                {
                    // A failing connection is recorded in Fault and closed, and the loop keeps
                    // accepting.
                    try { Handle(new PackageOrientedStream(client.GetStream())); }
                    catch (Exception e) { Fault = e; }
                }
            }
        }

        private void Handle(PackageOrientedStream pos)
        {
            // The first package carries the client's protocol version as an int; the tests expect
            // 9.
            RawPackage version = pos.ReadPackage();
            Received.Add("version " + version.ReadInt32());

            var auth = new SessionAuthenticationDataPackage(pos.ReadPackage());
            Received.Add("session " + auth.SessionId);
            // After a refusal the client has to renew its session and connect again.
            if (auth.SessionId != AcceptedSession)
            {
                pos.SendPackage(new ErrorPackage(ErrorPackages.ErrorCode.InvalidSession, "e-1", "invalid session"));
                return;
            }
            pos.SendOk();

            RawPackage task = pos.ReadPackage();
            if (AnswerToTask != null)
            {
                pos.SendPackage(AnswerToTask);
                return;
            }
            // Every task that is not an add-file package is read as an overwrite.
            if (task.PackageType == (ushort)PackageTypes.AddFilePackageV6)
            {
                var add = new AddFilePackageV6(task);
                // The new id is sent before the content is received, and ids are never reused.
                long id = _nextId++;
                Received.Add("add " + add.FileName + " to " + add.ParentId);
                pos.SendPackage(new NumberValuePackage(id));
                // A new file has no stored bytes to match against.
                Files[id] = ReceiveContent(pos, add.FileSize, new byte[0]);
            }
            else
            {
                var overwrite = new OverwriteFilePackageV6(task);
                Received.Add("overwrite " + overwrite.FileId);
                // Overwriting an id that is not in Files throws, and the throw ends up in Fault.
                Files[overwrite.FileId] = ReceiveContent(pos, overwrite.FileSize, Files[overwrite.FileId]);
            }
            // After the content, the server confirms and then reads the client's closing package
            // as an OperationSuccessfulPackage, which it discards.
            pos.SendOk();
            new OperationSuccessfulPackage(pos.ReadPackage());
        }

        private byte[] ReceiveContent(PackageOrientedStream pos, long size, byte[] stored)
        {
            // Empty content returns at once, before any checksum package is sent.
            if (size == 0)
                return new byte[0];

            // Rounds up, so 16 stored bytes give 4 blocks and 18 give 5, the last holding 2 bytes.
            List<byte[]> blocks = Enumerable.Range(0, (stored.Length + BlockSize - 1) / BlockSize)
                .Select(i => stored.Skip(i * BlockSize).Take(BlockSize).ToArray()).ToList();
            List<HashData> hashes = blocks.Select((block, i) => new HashData
            {
                BlockNumber = i,
                WeakHash = WeakHash.ComputeHash(block, 0, (uint)block.Length),
                StrongHash = new StrongHash().ComputeHash(block, 0, block.Length)
            }).ToList();

            // Three numbers come before the checksums: 0, the block size and the number of blocks.
            pos.SendPackage(new NumberValuePackage(0));
            pos.SendPackage(new NumberValuePackage(BlockSize));
            pos.SendPackage(new NumberValuePackage(hashes.Count));
            // Checksums go two per package: 4 blocks need 2 packages and 5 blocks need 3.
            for (int i = 0; i < hashes.Count; i += 2)
                pos.SendPackage(new ChecksumsListPackage(hashes.Skip(i).Take(2)));

            var content = new MemoryStream();
            // Chunks are read until the rebuilt content reaches the announced size. A client that
            // sends less leaves this read blocking.
            while (content.Length < size)
            {
                RawPackage chunk = pos.ReadPackage();
                if (chunk.PackageType == (ushort)PackageTypes.CopyFileChunkPackage)
                {
                    var copy = new CopyFileChunkPackage(chunk);
                    Received.Add("copy " + copy.FirstBlockIndex + "-" + copy.LastBlockIndex);
                    // The block range is inclusive, so "copy 0-1" writes blocks 0 and 1.
                    for (long i = copy.FirstBlockIndex; i <= copy.LastBlockIndex; i++)
                        content.Write(blocks[(int)i], 0, blocks[(int)i].Length);
                }
                else if (chunk.PackageType == (ushort)PackageTypes.DeflatedWriteFileChunkPackage)
                {
                    var deflated = new DeflatedWriteFileChunkPackage(chunk);
                    // A deflated chunk is recorded by its uncompressed size and decompressed into
                    // the content.
                    Received.Add("write " + deflated.UncompressedSize);
                    new DeflateStream(new MemoryStream(deflated.Data), CompressionMode.Decompress).CopyTo(content);
                }
                else
                {
                    // Any other package type is read as a plain write chunk.
                    var write = new WriteFileChunkPackage(chunk);
                    Received.Add("write " + write.Data.Length);
                    content.Write(write.Data, 0, write.Data.Length);
                }
            }
            return content.ToArray();
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending accept throw, which ends the serving thread.
            _listener.Stop();
        }
    }

    /// <summary>
    /// A session source that hands out the given session ids one renewal at a time.
    /// </summary>
    internal sealed class SessionSource : Authentication.IAuthenticator<string>
    {
        private readonly Queue<string> _sessions;

        /// <summary>
        /// The first id becomes the current session. Called with no ids, the first Dequeue throws.
        /// </summary>
        public SessionSource(params string[] sessions)
        {
            _sessions = new Queue<string>(sessions);
            Session = _sessions.Dequeue();
        }

        public string Session { get; private set; }
        public int Renewals { get; private set; }

        /// <summary>
        /// Each renewal moves to the next id; renewing past the last one throws from Dequeue.
        /// </summary>
        public void RenewSession()
        {
            Renewals++;
            Session = _sessions.Dequeue();
        }
    }
}
