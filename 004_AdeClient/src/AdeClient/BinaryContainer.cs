/*
 * Holds a payload as raw text and as processed text. With compression None the processed text
 * equals the raw text; with Zlib it is the UTF-8 bytes compressed through ZipToolClass and then
 * Base64-encoded. Only the form set last is stored, and the other is computed on first read and
 * cached. WriteXml and ReadXml carry the processed form and a compressionType attribute through a
 * BinaryContainer element, so the compression type must be right before RawData is read.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;

using ZIPMODLib;

namespace AdeClient
{
	class BinaryContainer
	{
		private string processedData = null;
		private string rawData = null;
		private CompressionType compressionType;

		public BinaryContainer()
		{
		}

		public virtual void WriteXml(XmlNode node)
		{
			XmlDocument xmlDoc = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;
			XmlElement containerElement = xmlDoc.CreateElement("BinaryContainer");

			XmlAttribute ct_attr = xmlDoc.CreateAttribute("compressionType");
			// Any other enum value leaves the attribute's value empty.
			switch (compressionType)
			{
				case CompressionType.None:
					{
						ct_attr.Value = "none";
						break;
					}
				case CompressionType.Zlib:
					{
						ct_attr.Value = "zlib";
						break;
					}
			}

			containerElement.Attributes.Append(ct_attr);

			// Reading ProcessedData here may compress a pending raw value, so CompressionType has
			// to be set before writing.
			XmlText nodeText = xmlDoc.CreateTextNode(ProcessedData);

			containerElement.AppendChild(nodeText);
			node.AppendChild(containerElement);
		}

		public virtual void ReadXml(XmlNode root)
		{
			if (root.Name != "BinaryContainer")
				return;

			if (root.Attributes["compressionType"].Value == "zlib")
				compressionType = CompressionType.Zlib;
			else
				compressionType = CompressionType.None;

			// Setting ProcessedData clears rawData, so RawData decompresses this text on first
			// access.
			ProcessedData = root.InnerText;
		}

		public XmlSchema GetSchema()
		{
			return (null);
		}

		#region private methods
		private void process()
		{
			processedData = (string)rawData.Clone();
			compress();
		}

		private void compress()
		{
			if (compressionType == CompressionType.None)
				return;

			byte[] rawDataBytes = System.Text.Encoding.UTF8.GetBytes(processedData);

			// zlib the above
			IZipTool z = new ZipToolClass();
			object dd;
			int rozmiar;
			int compr;
			// The output comes back as an object that is cast to a byte array; compr and rozmiar
			// are not read.
			z.m_KompresujWPamieci(rawDataBytes, out dd, out compr, out rozmiar);
			byte[] compressedBytes = (byte[])dd;

			// base64 encode the above 
			processedData = Convert.ToBase64String(compressedBytes);
		}

		private void unprocess()
		{
			rawData = (string)processedData.Clone();
			uncompress();
		}

		private void uncompress()
		{
			if (compressionType != CompressionType.Zlib)
				return;

			// base64 decode the above
			byte[] compressedData = Convert.FromBase64String(rawData);

			// zlib the above		
			IZipTool z = new ZipToolClass();
			object dd;
			int rozmiar;
			int decompr;
			z.m_DekompresujWPamieci(compressedData, out dd, out decompr, out rozmiar);
			byte[] decompressedData = (byte[])dd;

			rawData = System.Text.Encoding.UTF8.GetString(decompressedData);
		}
		#endregion

		public string RawData
		{
			get
			{
				// With neither form set, both getters return an empty string and cache nothing.
				if (rawData == null && processedData == null)
					return "";

				if (rawData == null)
					unprocess();
				return (rawData);
			}
			set
			{
				// Clearing the other form forces it to be recomputed from the new value; changing
				// CompressionType alone does not clear a cached form.
				rawData = value;
				processedData = null;
			}
		}

		public string ProcessedData
		{
			get
			{
				if (rawData == null && processedData == null)
					return "";

				if (processedData == null)
					process();
				return (processedData);
			}
			set
			{
				processedData = value;
				rawData = null;
			}
		}

		public CompressionType CompressionType
		{
			set
			{
				compressionType = value;
			}
		}
	}
}
