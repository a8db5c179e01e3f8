/*
 * XML-serializable shapes for a certificate list, where each entry holds raw bytes and a friendly
 * name, plus a plain holder of file metadata with a one-line text form.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates; 
using System.Windows.Forms;
using DVCCommunicationServer;


namespace RDPFileLib {
	[XmlRoot("Crts")]
	public class ListOfCertificatesData
	{
		/// <summary>
		/// Each array entry becomes a sibling Crt element directly under Crts, with no wrapping
		/// array element.
		/// </summary>
		[XmlElement(ElementName = "Crt")]
		public CertificateData[] Certificates;
	}
	
	[XmlType("Crt")]
	public class CertificateData
	{
		/// <summary>
		/// XmlSerializer writes this byte array as base64 text.
		/// </summary>
		[XmlElement(ElementName ="Dat")]
		public byte[] RawData;
		[XmlElement(ElementName ="FrN")]
		public string FriendlyName;
	}

	public class FileProperties
	{
       public string FilePath;
       public int FileSize;
       public DateTime DateMod;
       public bool IsReadonly;
       public override string ToString()
       {
        	return "Path: " + FilePath + ", Size: " + FileSize + ", DateMod: " + DateMod + ", IsReadonly: " + IsReadonly;
       }
	}
}
