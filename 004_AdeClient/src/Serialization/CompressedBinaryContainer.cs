/*
 * Holds one text payload in two forms: raw text, and a transfer form. The transfer form is base64
 * of zlib-compressed UTF-8 when compression is on, and the raw text itself when it is off. Each
 * setter stores one form and clears the other, and each getter rebuilds the missing form on demand
 * through ZipTool. WriteXml emits a BinaryContainer element with a compressionType attribute of
 * none or zlib and the transfer form as text. ReadXml reverses this and keeps only the transfer
 * form until raw data is requested.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using ZIPMODLib;

namespace Serialization
{
    class CompressedBinaryContainer
    {
        /// <summary>
        /// At least one of content and _compressedContent is kept current; a null field means that
        /// form must be rebuilt from the other.
        /// </summary>
        private string content;
        private string _compressedContent;
        private CompressionType fCompressionType;

        public virtual void WriteXml(XmlNode node)
        {
            XmlDocument doc = (node.NodeType == XmlNodeType.Document) ? (XmlDocument)node : node.OwnerDocument;

            XmlElement BinaryContainer = doc.CreateElement("BinaryContainer");
            
            XmlAttribute Attribute = doc.CreateAttribute("compressionType");
            switch (fCompressionType)
            {
                case CompressionType.Uncompressed:
                    Attribute.Value = "none";
                    break;
                case CompressionType.Compressed:
                    Attribute.Value = "zlib";
                    break;
            }
            BinaryContainer.Attributes.Append(Attribute);

            XmlText text = doc.CreateTextNode(GetCompressedData());
            BinaryContainer.AppendChild(text);
            
            node.AppendChild(BinaryContainer);
        }

        public virtual void ReadXml(XmlNode node)
        {
            if (node.Name != "BinaryContainer")
                return;

            // Any value other than zlib, including none, is read as uncompressed; a missing
            // attribute throws NullReferenceException.
            if (node.Attributes["compressionType"].Value == "zlib")
                fCompressionType = CompressionType.Compressed;
            else
                fCompressionType = CompressionType.Uncompressed;

            SetCompressedData(node.InnerText);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        private void updateCompressed()
        {
            // Copies the raw text first, and compress replaces it only when compression is on, so
            // for Uncompressed both forms hold the same text.
            _compressedContent = (string)content.Clone();
            compress();
        }

        private void compress()
        {
            if (fCompressionType == CompressionType.Uncompressed)
                return;
            
            int insize;
            int outsize;
            Object result;
            
            ZipTool zt = new ZipTool();
            // The UTF-8 bytes of the text go to ZipTool, and the returned byte array is base64
            // encoded.
            zt.m_KompresujWPamieci(System.Text.Encoding.UTF8.GetBytes(_compressedContent), out result, out outsize, out insize);
            
            _compressedContent = Convert.ToBase64String((byte[])result);
        }

        private void updateContent()
        {
            content = (string)_compressedContent.Clone();
            decompress();
        }

        private void decompress()
        {
            // Mirrors compress: only Compressed content is base64-decoded, inflated by ZipTool and
            // read back as UTF-8.
            if (fCompressionType != CompressionType.Compressed)
                return;

            int insize;
            int outsize;
            Object result;

            ZipTool zt = new ZipTool();
            zt.m_DekompresujWPamieci(Convert.FromBase64String(content), out result, out insize, out outsize);

            content = System.Text.Encoding.UTF8.GetString((byte[])result);
        }        
        
        public string GetRawData()
        {
            // When neither form is set, both getters return an empty string rather than null.
            if ((content == null) && (_compressedContent == null))
                return String.Empty;

            if (content == null)
                updateContent();

            return content;
        }

        public void SetRawData(string value)
        {
            content = value;
            _compressedContent = null;
        }

        public string GetCompressedData()
        {
            if ((content == null) && (_compressedContent == null))
                return String.Empty;

            if (_compressedContent == null)
                updateCompressed();

            return _compressedContent;
        }

        public void SetCompressedData(string value)
        {
            _compressedContent = value;
            content = null;
        }

        public void SetCompressionType(CompressionType value)
        {
            // The raw text is first made to exist, and then the transfer form is dropped so that
            // it is rebuilt with the new setting. For example, data read as zlib and switched to
            // none is decompressed under the old type, before the field changes.
            if (value != fCompressionType)
            {
                GetRawData();
                _compressedContent = null;
            }
            fCompressionType = value;
        }
    }
}
