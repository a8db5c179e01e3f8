/*
 * Frames packages over a stream. Send builds one buffer of header plus payload and writes it in a
 * single call. ReadPackage reads the six-byte header and then exactly the announced number of
 * payload bytes, looping because Stream.Read may return fewer bytes than asked.
 */
using System;
using System.IO;
using RSyncLib.DataPackages;

namespace RSyncLib
{
    /// <summary>
    /// Sends and reads whole packages over a byte stream. Each package travels as its type
    /// (UInt16), the payload length (Int32) and the payload, little-endian.
    /// </summary>
    public class PackageOrientedStream
    {
        /// <summary>
        /// Two bytes of type plus four bytes of length.
        /// </summary>
        private const int HeaderSize = 6;

        private readonly Stream _stream;

        public PackageOrientedStream(Stream stream)
        {
            _stream = stream;
        }

        public void SendPackage(DataPackage package)
        {
            Send(package.GetRawPackage());
        }

        /// <summary>
        /// Blocks until a whole package has arrived; a stream that ends first throws
        /// EndOfStreamException.
        /// </summary>
        public RawPackage ReadPackage()
        {
            byte[] header = ReadExactly(HeaderSize);
            // BitConverter follows the machine's byte order, both here and in Send.
            ushort packageType = BitConverter.ToUInt16(header, 0);
            int length = BitConverter.ToInt32(header, 2);
            // Rejected so that a corrupt length never reaches the byte array allocation in
            // ReadExactly.
            if (length < 0)
                throw new InvalidDataException("Negative package length " + length + ".");
            return new RawPackage(packageType, ReadExactly(length));
        }

        public void SendProtocolVersion(int version)
        {
            RawPackage package = new RawPackage((ushort)PackageTypes.ProtocolVersionPackage);
            package.WriteInt32(version);
            Send(package);
        }

        public void SendOk()
        {
            SendPackage(new OperationSuccessfulPackage());
        }

        private void Send(RawPackage package)
        {
            byte[] payload = package.GetPayload();
            byte[] frame = new byte[HeaderSize + payload.Length];
            BitConverter.GetBytes(package.PackageType).CopyTo(frame, 0);
            BitConverter.GetBytes(payload.Length).CopyTo(frame, 2);
            payload.CopyTo(frame, HeaderSize);
            _stream.Write(frame, 0, frame.Length);
            // Flushed after every package so buffered data is not held back after the call
            // returns.
            _stream.Flush();
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = _stream.Read(buffer, offset, count - offset);
                // Read returns 0 only at the end of the stream, so this means the stream closed in
                // the middle of a package.
                if (read == 0)
                    throw new EndOfStreamException("The stream ended inside a package.");
                offset += read;
            }
            return buffer;
        }
    }
}
