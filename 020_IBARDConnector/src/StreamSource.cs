using System;
using System.IO;

namespace IBARDConnector
{
    /// <summary>
    /// Wraps a stream, byte array or file as an upload source; a stream the caller passes is never
    /// disposed here, and Dispose closes only a file opened here.
    /// </summary>
    public class StreamSource : IFileSource, IDisposable
    {
        private readonly Stream _stream;
        private readonly bool _ownsStream;

        public StreamSource(Stream stream)
        {
            _stream = stream;
        }

        public StreamSource(byte[] array)
        {
            _stream = new MemoryStream(array);
        }

        public StreamSource(string filePath)
        {
            _stream = File.OpenRead(filePath);
            _ownsStream = true;
        }
        public long Length => _stream.Length;

        /// <summary>
        /// Forwards straight to the stream, so a return of 0 means the end of the source.
        /// </summary>
        public int Read(byte[] buffer, int offset, int lentgh)
        {
            return _stream.Read(buffer, offset, lentgh);
        }

        public void Dispose()
        {
            if (_ownsStream)
                _stream.Dispose();
        }
    }
}
