// Stands in for the LumiSoft.Net MIME body classes the mail classes build and test for (text, application, multipart,
// attached message); the body holds its decoded data, MimeKit encodes and decodes it.
using System;
using System.IO;
using System.Text;
using LumiSoft.Net.Mail;

namespace LumiSoft.Net.MIME
{
    /// <summary>
    /// Base of every body kind; single-part bodies add bytes, multipart bodies add child entities,
    /// and an attached message body adds a Mail_Message, while all of them share the Content-Type
    /// given here.
    /// </summary>
    public abstract class MIME_b
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so MediaType and the charset parameter
        /// always go through this same object.
        /// </summary>
        internal readonly MIME_h_ContentType ContentType;

        /// <summary>
        /// A null content type is rejected here, so MediaType and the subclasses can read
        /// ContentType without null checks.
        /// </summary>
        protected MIME_b(MIME_h_ContentType contentType)
        {
            if (contentType == null)
                throw new ArgumentNullException("contentType");
            ContentType = contentType;
        }

        /// <summary>The entity that holds this body.</summary>
        public MIME_Entity Entity { get; internal set; }

        public string MediaType
        {
            // Gives the bare type and subtype, e.g. "text/plain", with no parameters.
            get { return ContentType.TypeWithSubtype; }
        }
    }

    /// <summary>A body of one part (no nested entities).</summary>
    public abstract class MIME_b_SinglepartBase : MIME_b
    {
        /// <summary>
        /// Starts as an empty array, not null, so Data and Text on a body that never got data give
        /// zero bytes and an empty string.
        /// </summary>
        private byte[] m_pData = new byte[0];
        /// <summary>
        /// Null whenever the body was not filled by SetParsedData or its data has changed since;
        /// EncodedData then encodes m_pData anew on each read.
        /// </summary>
        private byte[] m_pEncodedData;

        protected MIME_b_SinglepartBase(MIME_h_ContentType contentType) : base(contentType)
        {
        }

        /// <summary>The transfer encoding given with the data, used where the entity names none.</summary>
        internal string TransferEncoding { get; set; }

        /// <summary>Decoded data.</summary>
        public byte[] Data
        {
            get { return m_pData; }
        }

        /// <summary>The data as it stood in the parsed message (still transfer-encoded); set data is encoded on demand.</summary>
        public byte[] EncodedData
        {
            get
            {
                if (m_pEncodedData != null)
                    return m_pEncodedData;
                // The entity's Content-Transfer-Encoding takes precedence over the one passed with
                // the data. For example, data set with "base64" on a body whose entity names
                // "quoted-printable" is encoded as quoted-printable; with no entity,
                // TransferEncoding is used.
                return MIME_MimeKit.Encode(m_pData, Entity != null && Entity.ContentTransferEncoding != null ? Entity.ContentTransferEncoding : TransferEncoding);
            }
        }

        /// <summary>
        /// Copies the stream from its current position to its end; the caller's stream is not
        /// closed here.
        /// </summary>
        public void SetData(Stream stream, string transferEncoding)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                // The bytes are taken as already decoded; transferEncoding only names the encoding
                // used when they are written out.
                SetDecodedData(ms.ToArray(), transferEncoding);
            }
        }

        public void SetDataFromFile(string file, string transferEncoding)
        {
            // The file is opened read-only and closed when the copy ends, even if the copy throws.
            using (FileStream fs = File.OpenRead(file))
            {
                SetData(fs, transferEncoding);
            }
        }

        /// <summary>
        /// Single path by which new data enters a single-part body: SetData, SetDataFromFile and
        /// MIME_b_Text.SetText all end here.
        /// </summary>
        internal void SetDecodedData(byte[] data, string transferEncoding)
        {
            m_pData = data;
            // Drops any parsed encoded form, so the next EncodedData read encodes the new bytes
            // instead of returning the old message bytes.
            m_pEncodedData = null;
            TransferEncoding = transferEncoding;
            // With no entity yet, the encoding is kept only in TransferEncoding; a null encoding
            // leaves the entity's field as it is.
            if (Entity != null && transferEncoding != null)
                Entity.ContentTransferEncoding = transferEncoding;
        }

        /// <summary>
        /// Keeps both forms of a parsed body, so EncodedData returns the bytes exactly as received
        /// instead of re-encoding; TransferEncoding is left unchanged.
        /// </summary>
        internal void SetParsedData(byte[] data, byte[] encodedData)
        {
            m_pData = data;
            m_pEncodedData = encodedData;
        }
    }

    public class MIME_b_Text : MIME_b_SinglepartBase
    {
        public MIME_b_Text(string mediaType) : this(new MIME_h_ContentType(mediaType))
        {
        }

        internal MIME_b_Text(MIME_h_ContentType contentType) : base(contentType)
        {
        }

        public void SetText(string transferEncoding, Encoding charset, string text)
        {
            if (charset == null)
                throw new ArgumentNullException("charset");
            // Records the charset's web name (e.g. "utf-8" for Encoding.UTF8), so GetCharset and
            // Text decode the bytes with the same encoding; null text gives an empty body.
            ContentType.Param_Charset = charset.WebName;
            SetDecodedData(charset.GetBytes(text ?? ""), transferEncoding);
        }

        /// <summary>The charset the Content-Type names; an unknown or missing one reads as UTF-8 (ASCII is a subset).</summary>
        public Encoding GetCharset()
        {
            string charset = ContentType.Param_Charset;
            if (!string.IsNullOrEmpty(charset))
            {
                try
                {
                    // Surrounding double quotes are stripped before the lookup; a name the
                    // platform does not know throws and falls through to UTF-8.
                    return Encoding.GetEncoding(charset.Trim('"'));
                }
                catch (ArgumentException)
                {
                }
                catch (NotSupportedException)
                {
                }
            }
            return Encoding.UTF8;
        }

        public string Text
        {
            // Decodes Data on each read, so a later change of the charset parameter changes the
            // text returned.
            get { return GetCharset().GetString(Data); }
        }
    }

    public class MIME_b_Application : MIME_b_SinglepartBase
    {
        public MIME_b_Application(string mediaType) : this(new MIME_h_ContentType(mediaType))
        {
        }

        internal MIME_b_Application(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    /// <summary>application/pkcs7-mime: an enveloped or opaque-signed message.</summary>
    public class MIME_b_ApplicationPkcs7Mime : MIME_b_Application
    {
        internal MIME_b_ApplicationPkcs7Mime(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    /// <summary>Any other single part (image, audio, video, message/delivery-status ...).</summary>
    public class MIME_b_Unknown : MIME_b_SinglepartBase
    {
        internal MIME_b_Unknown(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    /// <summary>
    /// Holds child entities instead of bytes; the multipart subclasses below add nothing but their
    /// type.
    /// </summary>
    public class MIME_b_Multipart : MIME_b
    {
        private readonly MIME_EntityCollection m_pBodyParts;

        public MIME_b_Multipart(MIME_h_ContentType contentType) : base(contentType)
        {
            // The collection is created with this body as its owner and lives as long as the body;
            // BodyParts always returns this same instance.
            m_pBodyParts = new MIME_EntityCollection(this);
        }

        public MIME_EntityCollection BodyParts
        {
            get { return m_pBodyParts; }
        }
    }

    public class MIME_b_MultipartMixed : MIME_b_Multipart
    {
        public MIME_b_MultipartMixed(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    public class MIME_b_MultipartAlternative : MIME_b_Multipart
    {
        public MIME_b_MultipartAlternative(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    public class MIME_b_MultipartRelated : MIME_b_Multipart
    {
        public MIME_b_MultipartRelated(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    public class MIME_b_MultipartSigned : MIME_b_Multipart
    {
        public MIME_b_MultipartSigned(MIME_h_ContentType contentType) : base(contentType)
        {
        }
    }

    /// <summary>message/rfc822: an attached message.</summary>
    public class MIME_b_MessageRfc822 : MIME_b
    {
        internal MIME_b_MessageRfc822(MIME_h_ContentType contentType) : base(contentType)
        {
        }

        /// <summary>
        /// The attached message is held as a parsed Mail_Message, so this body has no Data or
        /// EncodedData, and the attachment search in Mail_Message treats it as one leaf part.
        /// </summary>
        public Mail_Message Message { get; set; }
    }
}
