// Hands the LumiSoft-style MIME entities on to MimeKit: writes them through MimeKit entities and builds them from
// what MimeKit's parser reads (with each entity's offsets in the parsed data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LumiSoft.Net.Mail;
using MimeKit;

namespace LumiSoft.Net.MIME
{
    internal static class MIME_MimeKit
    {
        private static FormatOptions Options()
        {
            // The default options are cloned so switching to DOS line ends (CRLF) does not alter
            // MimeKit's shared default.
            FormatOptions options = FormatOptions.Default.Clone();
            options.NewLineFormat = NewLineFormat.Dos;
            return options;
        }

        internal static void Write(MIME_Entity entity, Stream stream)
        {
            Mail_Message message = entity as Mail_Message;
            if (message != null)
                ToMimeMessage(message).WriteTo(Options(), stream);
            else
                ToMimeEntity(entity, true).WriteTo(Options(), stream);
        }

        internal static byte[] Encode(byte[] data, string transferEncoding)
        {
            ContentEncoding encoding = ParseEncoding(transferEncoding);
            // An empty or unknown encoding returns the same array, not a copy.
            if (encoding == ContentEncoding.Default)
                return data;
            using (MemoryStream output = new MemoryStream())
            {
                using (MimeKit.IO.FilteredStream filtered = new MimeKit.IO.FilteredStream(output))
                {
                    filtered.Add(EncoderFilter(encoding));
                    filtered.Write(data, 0, data.Length);
                    // Flush pushes the encoder's buffered tail into output before ToArray reads
                    // it.
                    filtered.Flush();
                }
                return output.ToArray();
            }
        }

        private static MimeKit.IO.Filters.IMimeFilter EncoderFilter(ContentEncoding encoding)
        {
            return MimeKit.IO.Filters.EncoderFilter.Create(encoding);
        }

        private static ContentEncoding ParseEncoding(string transferEncoding)
        {
            ContentEncoding encoding;
            // Surrounding whitespace is trimmed; a name MimeKit cannot parse counts as Default.
            if (string.IsNullOrEmpty(transferEncoding) || !MimeKit.Utils.MimeUtils.TryParse(transferEncoding.Trim(), out encoding))
                return ContentEncoding.Default;
            return encoding;
        }

        private static bool IsContentField(string name)
        {
            return name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase);
        }

        private static MimeMessage ToMimeMessage(Mail_Message message)
        {
            MimeMessage result = new MimeMessage();
            // Removes the fields a new MimeMessage starts with, so only the message's own fields
            // are written.
            result.Headers.Clear();
            foreach (MIME_h field in message.Header)
            {
                MIME_h_Unstructured text = field as MIME_h_Unstructured;
                // Content-* fields are left out here because ToMimeEntity(message, false) puts
                // them on the body; structured fields such as Content-Type are not
                // MIME_h_Unstructured and are handled there.
                if (text != null && !IsContentField(text.Name))
                    result.Headers.Add(text.MimeHeader.Clone());
            }
            result.Body = ToMimeEntity(message, false);
            return result;
        }

        /// <summary>The MimeKit entity for an entity: its body, then its header fields (all, or the Content-* ones only).</summary>
        private static MimeEntity ToMimeEntity(MIME_Entity entity, bool allFields)
        {
            MIME_b body = entity.Body;
            // Falls back to the body's own Content-Type, then to text/plain when there is no body.
            MIME_h_ContentType contentType = entity.ContentType ?? (body != null ? body.ContentType : new MIME_h_ContentType(MIME_MediaTypes.Text.plain));
            MimeEntity result;
            if (body is MIME_b_Multipart)
            {
                Multipart multipart = new Multipart(contentType.SubType);
                foreach (MIME_Entity part in ((MIME_b_Multipart)body).BodyParts)
                    multipart.Add(ToMimeEntity(part, true));
                result = multipart;
            }
            else if (body is MIME_b_MessageRfc822)
            {
                // The nested message goes through ToMimeMessage, so its top-level fields and body
                // are converted the same way.
                result = new MessagePart(contentType.SubType) { Message = ToMimeMessage(((MIME_b_MessageRfc822)body).Message) };
            }
            else
            {
                MIME_b_SinglepartBase single = body as MIME_b_SinglepartBase;
                // Any "text" type becomes a TextPart; every other type a plain MimePart with the
                // same type and subtype.
                MimePart part = string.Equals(contentType.Type, "text", StringComparison.OrdinalIgnoreCase)
                    ? new TextPart(contentType.SubType)
                    : new MimePart(contentType.Type, contentType.SubType);
                // Single-part data is used as is; any other body gives an empty content.
                part.Content = new MimeContent(new MemoryStream(single != null ? single.Data : new byte[0]));
                // The entity's own field wins over the body's transfer encoding.
                string transferEncoding = entity.ContentTransferEncoding ?? (single != null ? single.TransferEncoding : null);
                ContentEncoding encoding = ParseEncoding(transferEncoding);
                // With no known encoding, Prepare lets MimeKit pick one that fits 7-bit transport;
                // a known encoding is used as given.
                if (encoding == ContentEncoding.Default)
                    part.Prepare(EncodingConstraint.SevenBit);
                else
                    part.ContentTransferEncoding = encoding;
                result = part;
            }
            result.ContentType.MediaType = contentType.Type;
            result.ContentType.MediaSubtype = contentType.SubType;
            // Parameters are set one by one, so a parameter MimeKit added itself stays unless the
            // field has one of the same name.
            foreach (Parameter parameter in contentType.Inner.Parameters)
                result.ContentType.Parameters[parameter.Name] = parameter.Value;

            foreach (MIME_h field in entity.Header)
            {
                // Content-Disposition comes from its structured field; Content-Transfer-Encoding
                // is skipped because it was set on the part above; with allFields false only
                // Content-* fields are copied.
                if (field is MIME_h_ContentDisposition)
                    result.ContentDisposition = ((MIME_h_ContentDisposition)field).Inner;
                else if (field is MIME_h_Unstructured && (allFields || IsContentField(field.Name))
                    && !string.Equals(field.Name, "Content-Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    result.Headers.Add(((MIME_h_Unstructured)field).MimeHeader.Clone());
            }
            return result;
        }

        /// <summary>Parses a message (MimeKit's parser), keeping where each entity stood in the data.</summary>
        internal static Mail_Message Parse(Stream stream)
        {
            Dictionary<MimeEntity, MimeEntityEndEventArgs> offsets = new Dictionary<MimeEntity, MimeEntityEndEventArgs>();
            MimeParser parser = new MimeParser(stream, MimeFormat.Default);
            // The parser raises MimeEntityEnd once per entity as it finishes it; the last event
            // for an entity is kept.
            parser.MimeEntityEnd += (sender, e) => offsets[e.Entity] = e;
            MimeMessage message = parser.ParseMessage();
            return FromMimeMessage(message, offsets);
        }

        private static Mail_Message FromMimeMessage(MimeMessage message, Dictionary<MimeEntity, MimeEntityEndEventArgs> offsets)
        {
            Mail_Message result = new Mail_Message();
            foreach (Header header in message.Headers)
                result.Header.Add(new MIME_h_Unstructured(header));
            // A message without a body is filled as an empty text/plain part.
            Fill(result, message.Body ?? new TextPart("plain"), offsets);
            return result;
        }

        private static MIME_Entity FromMimeEntity(MimeEntity entity, Dictionary<MimeEntity, MimeEntityEndEventArgs> offsets)
        {
            MIME_Entity result = new MIME_Entity();
            Fill(result, entity, offsets);
            return result;
        }

        private static void Fill(MIME_Entity target, MimeEntity entity, Dictionary<MimeEntity, MimeEntityEndEventArgs> offsets)
        {
            // Content-Type is always the first field, built from what MimeKit parsed even when the
            // header was absent; the parsed header itself is skipped below so it appears once.
            MIME_h_ContentType contentType = new MIME_h_ContentType(entity.ContentType);
            target.Header.Add(contentType);
            foreach (Header header in entity.Headers)
            {
                if (header.Id == HeaderId.ContentType)
                    continue;
                // Falls back to an unstructured field when MimeKit could not parse the
                // disposition.
                if (header.Id == HeaderId.ContentDisposition && entity.ContentDisposition != null)
                    target.Header.Add(new MIME_h_ContentDisposition(entity.ContentDisposition));
                else
                    target.Header.Add(new MIME_h_Unstructured(header));
            }

            MimeEntityEndEventArgs position;
            if (offsets != null && offsets.TryGetValue(entity, out position))
            {
                // Offsets are cast to int; entities not in the map, such as those of a nested
                // message parsed with a null map, keep 0.
                target.StreamPositionStart = (int)position.BeginOffset;
                target.StreamPositionEnd = (int)position.EndOffset;
            }

            string type = contentType.Type.ToLowerInvariant();
            string subType = contentType.SubType.ToLowerInvariant();
            if (entity is Multipart)
            {
                MIME_b_Multipart multipart;
                // Known multipart subtypes get their specialised body classes; any other subtype a
                // generic MIME_b_Multipart.
                switch (subType)
                {
                    case "mixed": multipart = new MIME_b_MultipartMixed(contentType); break;
                    case "alternative": multipart = new MIME_b_MultipartAlternative(contentType); break;
                    case "related": multipart = new MIME_b_MultipartRelated(contentType); break;
                    case "signed": multipart = new MIME_b_MultipartSigned(contentType); break;
                    default: multipart = new MIME_b_Multipart(contentType); break;
                }
                // The body must be set before parts are added: BodyParts.Add takes the Parent from
                // the multipart's entity, which the Body setter links.
                target.Body = multipart;
                foreach (MimeEntity part in (Multipart)entity)
                    multipart.BodyParts.Add(FromMimeEntity(part, offsets));
            }
            else if (entity is MessagePart)
            {
                MIME_b_MessageRfc822 body = new MIME_b_MessageRfc822(contentType);
                MimeMessage inner = ((MessagePart)entity).Message;
                // The nested message is converted without offsets, so its entities carry no stream
                // positions.
                body.Message = inner == null ? null : FromMimeMessage(inner, null);
                target.Body = body;
            }
            else
            {
                MIME_b_SinglepartBase body;
                // Text, PKCS#7 and other application types get their own body classes; everything
                // else is MIME_b_Unknown.
                if (type == "text")
                    body = new MIME_b_Text(contentType);
                else if (type == "application" && (subType == "pkcs7-mime" || subType == "x-pkcs7-mime"))
                    body = new MIME_b_ApplicationPkcs7Mime(contentType);
                else if (type == "application")
                    body = new MIME_b_Application(contentType);
                else
                    body = new MIME_b_Unknown(contentType);
                target.Body = body;
                MimePart part = entity as MimePart;
                byte[] encoded = new byte[0], decoded = new byte[0];
                if (part != null && part.Content != null)
                {
                    using (MemoryStream raw = new MemoryStream())
                    {
                        // WriteTo gives the content still in its transfer encoding and DecodeTo
                        // the decoded bytes, so a base64 part keeps both its base64 text and its
                        // raw bytes.
                        part.Content.WriteTo(raw);
                        encoded = raw.ToArray();
                    }
                    using (MemoryStream plain = new MemoryStream())
                    {
                        part.Content.DecodeTo(plain);
                        decoded = plain.ToArray();
                    }
                }
                // An entity without content is given two empty arrays.
                body.SetParsedData(decoded, encoded);
            }
        }
    }
}
