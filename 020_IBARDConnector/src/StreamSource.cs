using System.IO;

namespace IBARDConnector
{
    /// <summary>
    /// Wraps a stream, byte array or file as an upload source; the wrapped stream is never disposed
    /// here.
    /// </summary>
    public class StreamSource : IFileSource
    {
        private readonly Stream _stream;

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
        }
        public long Length => _stream.Length;

        /// <summary>
        /// Forwards straight to the stream, so a return of 0 means the end of the source.
        /// </summary>
        public int Read(byte[] buffer, int offset, int lentgh)
        {
            return _stream.Read(buffer, offset, lentgh);
        }
    }
}
