// Stands in for the LumiSoft.Net MIME header fields the mail classes read and set; values are held in MimeKit's
// header objects, which encode and parse them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace LumiSoft.Net.MIME
{
    /// <summary>A header field.</summary>
    public abstract class MIME_h
    {
        /// <summary>
        /// The name as it appears in the header; MIME_h_Collection compares it without regard to
        /// case when looking fields up.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>The field's value as text (decoded).</summary>
        public abstract string ValueToString();

        public override string ToString()
        {
            // Builds "Name: value" from the decoded value, e.g. "Subject: Hello", not from the raw
            // header bytes.
            return Name + ": " + ValueToString();
        }
    }

    /// <summary>A field kept as text: any field other than Content-Type and Content-Disposition.</summary>
    public class MIME_h_Unstructured : MIME_h
    {
        /// <summary>
        /// The MimeKit header is the only store of this field's name and value; Value reads and
        /// writes it, and Mail_Message parses its RawValue directly for dates and addresses.
        /// </summary>
        internal MimeKit.Header MimeHeader;

        public MIME_h_Unstructured(string name, string value)
        {
            // A null value is stored as empty text, and MimeKit encodes the value with UTF-8 where
            // it needs encoding.
            MimeHeader = new MimeKit.Header(Encoding.UTF8, name, value ?? "");
        }

        internal MIME_h_Unstructured(MimeKit.Header header)
        {
            MimeHeader = header;
        }

        public override string Name
        {
            get { return MimeHeader.Field; }
        }

        public string Value
        {
            // Surrounding whitespace of the decoded value is trimmed, so a value read as " Hello"
            // comes back as "Hello".
            get { return MimeHeader.Value.Trim(); }
            // Setting the value re-encodes it with UTF-8; null is stored as empty text.
            set { MimeHeader.SetValue(Encoding.UTF8, value ?? ""); }
        }

        public override string ValueToString()
        {
            return Value;
        }
    }

    /// <summary>Parameters of a Content-Type or Content-Disposition field; a missing one reads as null.</summary>
    public class MIME_h_ParameterCollection : IEnumerable<MimeKit.Parameter>
    {
        /// <summary>
        /// The list belongs to the MimeKit Content-Type or Content-Disposition, so every change
        /// made through this wrapper changes that header field itself.
        /// </summary>
        private readonly MimeKit.ParameterList m_pList;

        internal MIME_h_ParameterCollection(MimeKit.ParameterList list)
        {
            m_pList = list;
        }

        public string this[string name]
        {
            get
            {
                string value;
                // A missing parameter reads as null instead of throwing, which the Param_
                // properties and MIME_b_Text.GetCharset rely on.
                return m_pList.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                // Assigning null removes the parameter, so e.g. Param_Name = null drops name= from
                // the field; any other value adds the parameter or replaces it.
                if (value == null)
                    m_pList.Remove(name);
                else
                    m_pList[name] = value;
            }
        }

        public int Count
        {
            get { return m_pList.Count; }
        }

        public IEnumerator<MimeKit.Parameter> GetEnumerator()
        {
            return m_pList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Content-Type field.</summary>
    public class MIME_h_ContentType : MIME_h
    {
        internal MimeKit.ContentType Inner;

        public MIME_h_ContentType(string mediaType)
        {
            if (mediaType == null)
                throw new ArgumentNullException("mediaType");
            // Splits on the first slash and trims both halves, so " text / plain" gives "text" and
            // "plain".
            int slash = mediaType.IndexOf('/');
            // A result of -1 (no slash) or 0 (slash first, as in "/plain") means there is no type,
            // and the media type is rejected.
            if (slash < 1)
                throw new ArgumentException("Invalid media type '" + mediaType + "'.", "mediaType");
            Inner = new MimeKit.ContentType(mediaType.Substring(0, slash).Trim(), mediaType.Substring(slash + 1).Trim());
        }

        internal MIME_h_ContentType(MimeKit.ContentType inner)
        {
            Inner = inner;
        }

        public override string Name
        {
            get { return "Content-Type"; }
        }

        public string Type
        {
            get { return Inner.MediaType; }
        }

        public string SubType
        {
            get { return Inner.MediaSubtype; }
        }

        public string TypeWithSubtype
        {
            get { return Inner.MimeType; }
        }

        public MIME_h_ParameterCollection Parameters
        {
            // Builds a new wrapper on each read over the same MimeKit list; the wrapper holds no
            // state of its own.
            get { return new MIME_h_ParameterCollection(Inner.Parameters); }
        }

        public string Param_Name
        {
            get { return Parameters["name"]; }
            set { Parameters["name"] = value; }
        }

        public string Param_Charset
        {
            // Written by MIME_b_Text.SetText and read by GetCharset, which falls back to UTF-8
            // when the value is missing or unknown.
            get { return Parameters["charset"]; }
            set { Parameters["charset"] = value; }
        }

        public string Param_Boundary
        {
            get { return Parameters["boundary"]; }
            set { Parameters["boundary"] = value; }
        }

        public override string ValueToString()
        {
            // Cuts the field name off the text MimeKit gives for the whole field and trims the
            // rest, leaving e.g. "text/plain; charset=utf-8".
            return Inner.ToString().Substring("Content-Type:".Length).Trim();
        }
    }

    /// <summary>Content-Disposition field.</summary>
    public class MIME_h_ContentDisposition : MIME_h
    {
        internal MimeKit.ContentDisposition Inner;

        public MIME_h_ContentDisposition(string dispositionType)
        {
            // Takes a disposition such as "attachment" or "inline"; Mail_Message compares these
            // without regard to case when it sorts parts into body text and attachments.
            Inner = new MimeKit.ContentDisposition(dispositionType);
        }

        internal MIME_h_ContentDisposition(MimeKit.ContentDisposition inner)
        {
            Inner = inner;
        }

        public override string Name
        {
            get { return "Content-Disposition"; }
        }

        public string DispositionType
        {
            get { return Inner.Disposition; }
        }

        public MIME_h_ParameterCollection Parameters
        {
            get { return new MIME_h_ParameterCollection(Inner.Parameters); }
        }

        public string Param_FileName
        {
            // Goes through MimeKit's FileName property instead of the parameter indexer.
            get { return Inner.FileName; }
            set { Inner.FileName = value; }
        }

        public long Param_Size
        {
            // -1 stands for a missing size parameter, and setting any negative value removes the
            // parameter.
            get { return Inner.Size ?? -1; }
            set { Inner.Size = value < 0 ? (long?)null : value; }
        }

        public DateTime Param_CreationDate
        {
            // A missing date reads as DateTime.MinValue; a present one is converted to local time.
            get { return Inner.CreationDate.HasValue ? Inner.CreationDate.Value.LocalDateTime : DateTime.MinValue; }
            // The DateTime converts implicitly to a DateTimeOffset, taking the local offset unless
            // its Kind is Utc.
            set { Inner.CreationDate = value; }
        }

        public DateTime Param_ModificationDate
        {
            get { return Inner.ModificationDate.HasValue ? Inner.ModificationDate.Value.LocalDateTime : DateTime.MinValue; }
            set { Inner.ModificationDate = value; }
        }

        public DateTime Param_ReadDate
        {
            get { return Inner.ReadDate.HasValue ? Inner.ReadDate.Value.LocalDateTime : DateTime.MinValue; }
            set { Inner.ReadDate = value; }
        }

        public override string ValueToString()
        {
            return Inner.ToString().Substring("Content-Disposition:".Length).Trim();
        }
    }

    /// <summary>An entity's header: fields in order, names compared without case.</summary>
    public class MIME_h_Collection : IEnumerable<MIME_h>
    {
        /// <summary>
        /// Fields stay in the order they were added, and several fields may share a name (e.g.
        /// several Received fields).
        /// </summary>
        private readonly List<MIME_h> m_pFields = new List<MIME_h>();

        public int Count
        {
            get { return m_pFields.Count; }
        }

        public MIME_h GetFirst(string name)
        {
            // Linear scan in which the earliest-added field of that name wins; returns null when
            // there is none.
            foreach (MIME_h field in m_pFields)
            {
                if (string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase))
                    return field;
            }
            return null;
        }

        public MIME_h[] this[string name]
        {
            // Returns a new array, empty when the name is absent, so callers can change the
            // collection while looping over the result.
            get { return m_pFields.FindAll(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)).ToArray(); }
        }

        public void Add(MIME_h field)
        {
            if (field == null)
                throw new ArgumentNullException("field");
            m_pFields.Add(field);
        }

        public void Remove(MIME_h field)
        {
            // Removes by reference; a field that is not in the list is ignored.
            m_pFields.Remove(field);
        }

        public void RemoveAll(string name)
        {
            m_pFields.RemoveAll(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Puts the field in place of the first one of its name (others of the name go), or adds it.</summary>
        internal void ReplaceFirst(MIME_h field)
        {
            // The first field of that name keeps its position, so the header order stays stable
            // when a field is replaced.
            int index = m_pFields.FindIndex(f => string.Equals(f.Name, field.Name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                m_pFields.Add(field);
                return;
            }
            m_pFields[index] = field;
            // Walks back from the end, so RemoveAt does not shift indexes still to be visited. For
            // fields To, Cc, To, To and a new To, index 0 is replaced, then indexes 3 and 2 are
            // removed, leaving To, Cc.
            for (int i = m_pFields.Count - 1; i > index; i--)
            {
                if (string.Equals(m_pFields[i].Name, field.Name, StringComparison.OrdinalIgnoreCase))
                    m_pFields.RemoveAt(i);
            }
        }

        public IEnumerator<MIME_h> GetEnumerator()
        {
            return m_pFields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
