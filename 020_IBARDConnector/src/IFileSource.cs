/*
 * Readable byte source with a known total length. The uploader reads it in chunks and treats a
 * zero read as the end of the data.
 */
namespace IBARDConnector
{
	public interface IFileSource
	{
		long Length { get; }
		int Read(byte[] buffer, int offset, int lentgh);
	}
}
