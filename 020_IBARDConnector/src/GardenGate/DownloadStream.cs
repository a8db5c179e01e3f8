/*
 * Pairs a downloaded content stream with the element name given for it, both fixed at
 * construction.
 */
using System.IO;

namespace IBARDConnector.GardenGate
{
	public class DownloadStream
	{
		public Stream Stream { get; }

		public string ElementName { get; }

		public DownloadStream(Stream stream, string elementName)
		{
			this.Stream = stream;
			this.ElementName = elementName;
		}
	}
}
