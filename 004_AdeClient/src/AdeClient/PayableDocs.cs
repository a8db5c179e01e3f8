/*
 * Collects payable document entries in insertion order and writes them under a Payment element.
 * Entries are grouped into Documents elements carrying a Type attribute, with one Item per entry
 * holding Number, Foreign_Number and ID_zr attributes. Grouping follows runs of equal type codes,
 * not distinct codes: types 1, 1, 2, 1 give three groups, Type 1 with two items, then Type 2, then
 * Type 1 again.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace AdeClient
{
    /// <summary>
    /// Klasa umożliwiająca zbudowanie listy opłaconych dokumentów do wysłania.
    /// </summary>
    [Guid("54970503-6224-44b8-8914-32D275B11C88")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PayableDocs : IPayableDocs
    {
        private struct PayableDocItem
        {
            public string Number;
            public string ForeignNumber;
            public long TypeCode;
            public string ZrId;
        }

        private List<PayableDocItem> _payables;
        /// <summary>
        /// Set only while WriteXML runs, because Append creates attributes through it. Outside that
        /// call it is null.
        /// </summary>
        private XmlDocument doc;

        public PayableDocs()
        {
            doc = null;
            _payables = new List<PayableDocItem>();
        }

        /// <summary>
        /// Entries are neither checked nor merged, so the same number can be added twice.
        /// </summary>
        public void Add(string number, string foreignNumber, long type, string ID_zr) {
            PayableDocItem raw;
            raw.Number = number;
            raw.ForeignNumber = foreignNumber;
            raw.TypeCode = type;
            raw.ZrId = ID_zr;

            _payables.Add(raw);
        }

        public void WriteXML(XmlNode node)
        {
        doc = (node.NodeType == XmlNodeType.Document) ? node as XmlDocument : node.OwnerDocument;
            XmlElement item;
            XmlElement docs;

            XmlElement root = doc.CreateElement("Payment");

            // With no entries the Payment element is still written, just empty.
            if (_payables.Count > 0)
            {
                long type = -1;
                
                type = _payables[0].TypeCode;

                docs = doc.CreateElement("Documents");
                Append(docs, "Type", type.ToString());
                

                foreach (PayableDocItem entry in _payables)
                {
                    // A change of type code closes the current group and starts a new one.
                    if ( entry.TypeCode != type )
                    {
                        root.AppendChild(docs);
                        
                        docs = doc.CreateElement("Documents");
                        Append(docs, "Type", entry.TypeCode.ToString());

                        type = entry.TypeCode;
                    }
                    item = doc.CreateElement("Item");

                    Append(item, "Number", entry.Number);
                    Append(item, "Foreign_Number", entry.ForeignNumber);
                    Append(item, "ID_zr", entry.ZrId);

                    docs.AppendChild(item);
                }
                // The last open group is only attached here, after the loop.
                root.AppendChild(docs);
            }

            node.AppendChild(root);

            doc = null;
        }

        private void Append(XmlElement e, string name, string value)
        {
            XmlAttribute a = doc.CreateAttribute(name);
            a.Value = value;
            e.Attributes.Append(a);
        }
    }
}
#pragma warning restore 1591
