// Stands in for the LumiSoft.Net MIME entity (header + body) the mail classes build and read; MimeKit writes and
// parses it (MIME_MimeKit).
using System;
using System.IO;
using System.Text;

namespace LumiSoft.Net.MIME
{
    /// <summary>
    /// Owns one header collection for its lifetime; Body and the content properties read and write
    /// fields in it, and MIME_MimeKit does all writing.
    /// </summary>
    public class MIME_Entity
    {
        private readonly MIME_h_Collection m_pHeader = new MIME_h_Collection();
        private MIME_b m_pBody;

        public MIME_h_Collection Header
        {
            get { return m_pHeader; }
        }

        /// <summary>
        /// Set by MIME_EntityCollection.Add to the owning multipart's entity; stays null for a
        /// top-level entity.
        /// </summary>
        public MIME_Entity Parent { get; internal set; }

        /// <summary>Setting the body sets the Content-Type to the body's media type.</summary>
        public MIME_b Body
        {
            get { return m_pBody; }
            set
            {
                m_pBody = value;
                // Clearing the body leaves the Content-Type field as it was.
                if (value == null)
                    return;
                // Links the body back to this entity; a multipart's collection reads this link to
                // set its parts' Parent.
                value.Entity = this;
                // Content-Type is only replaced when missing or of another media type, so setting
                // a text/plain body keeps an existing text/plain field with its parameters.
                if (ContentType == null || !string.Equals(ContentType.TypeWithSubtype, value.MediaType, StringComparison.OrdinalIgnoreCase))
                    ContentType = value.ContentType;
            }
        }

        public MIME_h_ContentType ContentType
        {
            // Gives null when the field is absent or is not a MIME_h_ContentType.
            get { return m_pHeader.GetFirst("Content-Type") as MIME_h_ContentType; }
            set { SetField("Content-Type", value); }
        }

        public MIME_h_ContentDisposition ContentDisposition
        {
            get { return m_pHeader.GetFirst("Content-Disposition") as MIME_h_ContentDisposition; }
            set { SetField("Content-Disposition", value); }
        }

        public string ContentID
        {
            get { return GetText("Content-ID"); }
            set { SetText("Content-ID", value); }
        }

        public string ContentTransferEncoding
        {
            get { return GetText("Content-Transfer-Encoding"); }
            set { SetText("Content-Transfer-Encoding", value); }
        }

        /// <summary>Where the entity (header included) began and ended in the data it was parsed from.</summary>
        public int StreamPositionStart { get; internal set; }

        public int StreamPositionEnd { get; internal set; }

        public void ToStream(Stream stream, MIME_Encoding_EncodedWord headerWordEncoder, Encoding headerParmetersCharset)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            // MimeKit writes the entity with CRLF line ends; a Mail_Message is written as a whole
            // message with its top-level fields.
            MIME_MimeKit.Write(this, stream);
        }

        public void ToFile(string file, MIME_Encoding_EncodedWord headerWordEncoder, Encoding headerParmetersCharset)
        {
            // File.Create truncates an existing file before writing.
            using (FileStream fs = File.Create(file))
            {
                ToStream(fs, headerWordEncoder, headerParmetersCharset);
            }
        }

        public byte[] ToByte(MIME_Encoding_EncodedWord headerWordEncoder, Encoding headerParmetersCharset)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ToStream(ms, headerWordEncoder, headerParmetersCharset);
                return ms.ToArray();
            }
        }

        protected string GetText(string name)
        {
            MIME_h field = m_pHeader.GetFirst(name);
            // Only the first field of that name is read; null when none exists.
            return field == null ? null : field.ValueToString();
        }

        /// <summary>Sets a text field; null or empty removes it.</summary>
        protected void SetText(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                m_pHeader.RemoveAll(name);
            else
                m_pHeader.ReplaceFirst(new MIME_h_Unstructured(name, value));
        }

        private void SetField(string name, MIME_h field)
        {
            // A null field removes every field of that name.
            if (field == null)
                m_pHeader.RemoveAll(name);
            else
                m_pHeader.ReplaceFirst(field);
        }
    }

    /// <summary>Body parts of a multipart body.</summary>
    public class MIME_EntityCollection : System.Collections.Generic.IEnumerable<MIME_Entity>
    {
        private readonly System.Collections.Generic.List<MIME_Entity> m_pList = new System.Collections.Generic.List<MIME_Entity>();
        private readonly MIME_b_Multipart m_pOwner;

        internal MIME_EntityCollection(MIME_b_Multipart owner)
        {
            m_pOwner = owner;
        }

        public int Count
        {
            get { return m_pList.Count; }
        }

        public MIME_Entity this[int index]
        {
            get { return m_pList[index]; }
        }

        public void Add(MIME_Entity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            // Parent comes from the owner's entity at the moment of Add, so a part added before
            // the multipart is set as an entity's Body keeps a null Parent.
            entity.Parent = m_pOwner.Entity;
            m_pList.Add(entity);
        }

        public System.Collections.Generic.IEnumerator<MIME_Entity> GetEnumerator()
        {
            return m_pList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
