/*
 * Keeps string statistics as key/value pairs and converts them to and from a StatisticalData XML
 * element, with one item child per pair holding key and value attributes. ReadXml merges into the
 * current entries, WriteXml appends a new element, and XML renders the current contents into a
 * fresh document.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace AdeClient
{
    [Guid("D619C119-A220-4f35-99B3-B307E386AE31")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class MessageStatistics : IMessageStatistics
    {
        Dictionary<string, string> _stat;

        public void ReadXml(XmlNode node)
        {
            // The node passed in must itself be the StatisticalData element. Any other node is
            // ignored without error.
            if ( node.Name != "StatisticalData" ) return;

            foreach (XmlNode n in node.ChildNodes)
            {
                if ( n.Name == "item" )
                {
                    XmlAttribute aKey = n.Attributes["key"];
                    XmlAttribute aValue = n.Attributes["value"];
                    // Indexer assignment lets a repeated key overwrite the earlier value, unlike
                    // Add. An item missing either attribute makes the Value access throw.
                    _stat[aKey.Value] = aValue.Value;
                }
            }
        }

        public void WriteXml(XmlNode node)
        {
            XmlDocument doc = ( node.NodeType == XmlNodeType.Document ) ?
                node as XmlDocument : node.OwnerDocument;

            XmlElement root = doc.CreateElement("StatisticalData");

            foreach (KeyValuePair<string, string> pair in _stat)
            {
                XmlElement element = doc.CreateElement("item");
                XmlAttribute attribute;

                attribute = doc.CreateAttribute("key");
                attribute.Value = pair.Key.ToString();
                element.Attributes.Append(attribute);
                attribute = doc.CreateAttribute("value");
                attribute.Value = pair.Value.ToString();
                element.Attributes.Append(attribute);

                root.AppendChild(element);
            }
            // Appending to a bare XmlDocument makes this the root element, so writing twice into
            // the same document throws.
            node.AppendChild(root);
        }

        public string XML
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                WriteXml(doc);

                return doc.OuterXml;
            }
        }

        public void Add(string path, string value)
        {
            _stat.Add(path, value);
        }

        /// <summary>
        /// Get throws KeyNotFoundException for an unknown name, and Add throws ArgumentException
        /// for a key already present.
        /// </summary>
        public string Get(string name)
        {
            return _stat[name];
        }
#pragma warning restore 1591
        #region Constructor & destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MessageStatistics()
            : base()
        {
            _stat = new Dictionary<string, string>();
        }

        #endregion
    }
}
