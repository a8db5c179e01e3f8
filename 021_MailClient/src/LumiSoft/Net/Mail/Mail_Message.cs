// Stands in for the LumiSoft.Net mail message the mail classes build, send and read: an RFC 5322 message whose
// fields are kept in its header; MimeKit writes and parses it.
using System;
using System.Collections.Generic;
using System.IO;
using LumiSoft.Net.MIME;
using MimeKit;

namespace LumiSoft.Net.Mail
{
    /// <summary>
    /// The top-level entity of a message; its own fields are read and written through the Header
    /// inherited from MIME_Entity, as text by field name or via the address and date helpers below.
    /// </summary>
    public class Mail_Message : MIME_Entity
    {
        public static Mail_Message ParseFromByte(byte[] data)
        {
            // A null array is rejected before parsing; the whole message is held in memory and
            // handed to MIME_MimeKit.Parse.
            if (data == null)
                throw new ArgumentNullException("data");
            using (MemoryStream ms = new MemoryStream(data))
            {
                return MIME_MimeKit.Parse(ms);
            }
        }

        public string MimeVersion
        {
            get { return GetText("MIME-Version"); }
            set { SetText("MIME-Version", value); }
        }

        public string MessageID
        {
            get { return GetText("Message-ID"); }
            set { SetText("Message-ID", value); }
        }

        public string InReplyTo
        {
            get { return GetText("In-Reply-To"); }
            set { SetText("In-Reply-To", value); }
        }

        public string References
        {
            get { return GetText("References"); }
            set { SetText("References", value); }
        }

        public string Subject
        {
            get { return GetText("Subject"); }
            set { SetText("Subject", value); }
        }

        public string Importance
        {
            get { return GetText("Importance"); }
            set { SetText("Importance", value); }
        }

        /// <summary>The Date field in local time; DateTime.MinValue when missing or not a date.</summary>
        public DateTime Date
        {
            get
            {
                DateTimeOffset date;
                // Only the first Date field counts, and it must be held as MIME_h_Unstructured;
                // any other field kind also reads as DateTime.MinValue.
                MIME_h_Unstructured dateField = Header.GetFirst("Date") as MIME_h_Unstructured;
                // Parses the raw, undecoded value with MimeKit's DateUtils; a date that cannot be
                // read gives DateTime.MinValue instead of an exception.
                if (dateField != null && MimeKit.Utils.DateUtils.TryParse(dateField.MimeHeader.RawValue, out date))
                    return date.LocalDateTime;
                return DateTime.MinValue;
            }
            // Stores the RFC 2822 date text that MIME_Utils makes from the value.
            set { SetText("Date", MIME_Utils.DateTimeToRfc2822(value)); }
        }

        public Mail_t_MailboxList From
        {
            get { return GetAddresses("From"); }
            set { SetAddresses("From", value); }
        }

        /// <summary>
        /// A missing or unreadable field reads as null; setting null or an empty list removes every
        /// field of the name.
        /// </summary>
        public Mail_t_AddressList To
        {
            get { return GetAddresses("To"); }
            set { SetAddresses("To", value); }
        }

        public Mail_t_AddressList Cc
        {
            get { return GetAddresses("Cc"); }
            set { SetAddresses("Cc", value); }
        }

        public Mail_t_AddressList ReplyTo
        {
            get { return GetAddresses("Reply-To"); }
            set { SetAddresses("Reply-To", value); }
        }

        public Mail_t_MailboxList DispositionNotificationTo
        {
            get { return GetAddresses("Disposition-Notification-To"); }
            set { SetAddresses("Disposition-Notification-To", value); }
        }

        /// <summary>The Received fields whose date could be read, topmost (latest) first.</summary>
        public Mail_h_Received[] Received
        {
            get
            {
                List<Mail_h_Received> result = new List<Mail_h_Received>();
                // Header["Received"] keeps header order, so the topmost field comes first in the
                // result.
                foreach (MIME_h receivedField in Header["Received"])
                {
                    string value = receivedField.ValueToString();
                    // The date follows the last semicolon, as in "from x by y; <date>"; a field
                    // with no semicolon or with an unreadable date is skipped, not reported.
                    int semicolon = value.LastIndexOf(';');
                    DateTimeOffset date;
                    if (semicolon >= 0 && MimeKit.Utils.DateUtils.TryParse(value.Substring(semicolon + 1).Trim(), out date))
                        result.Add(new Mail_h_Received(date.LocalDateTime));
                }
                return result.ToArray();
            }
        }

        /// <summary>The text of the first text/plain part that is no attachment; null when there is none.</summary>
        public string BodyText
        {
            get
            {
                // Depth-first search, so with multipart/alternative holding plain then html,
                // BodyText finds the plain part and BodyHtmlText the html part.
                MIME_Entity entity = FindBodyText(this, "plain");
                // The cast cannot fail, because FindBodyText returns only entities whose Body is
                // MIME_b_Text.
                return entity == null ? null : ((MIME_b_Text)entity.Body).Text;
            }
        }

        /// <summary>The text of the first text/html part that is no attachment; null when there is none.</summary>
        public string BodyHtmlText
        {
            get
            {
                MIME_Entity entity = FindBodyText(this, "html");
                return entity == null ? null : ((MIME_b_Text)entity.Body).Text;
            }
        }

        /// <summary>
        /// Parts that are attachments: those disposed as attachment, those disposed inline (when includeInline), and
        /// undisposed parts that are not text (an image in multipart/related, an attached message ...). The body text
        /// parts and the parts of an attached message are not listed.
        /// </summary>
        public MIME_Entity[] GetAttachments(bool includeInline)
        {
            List<MIME_Entity> result = new List<MIME_Entity>();
            // The two body parts are found first, so CollectAttachments can leave out exactly
            // those entities and no others.
            MIME_Entity plain = FindBodyText(this, "plain");
            MIME_Entity html = FindBodyText(this, "html");
            CollectAttachments(this, includeInline, plain, html, result);
            return result.ToArray();
        }

        private static void CollectAttachments(MIME_Entity entity, bool includeInline, MIME_Entity plain, MIME_Entity html, List<MIME_Entity> result)
        {
            // Multipart entities are never listed themselves, only their leaves.
            MIME_b_Multipart multipart = entity.Body as MIME_b_Multipart;
            if (multipart != null)
            {
                // The recursion enters only multipart bodies, so a message/rfc822 part is one leaf
                // and the parts inside it are not listed.
                foreach (MIME_Entity part in multipart.BodyParts)
                    CollectAttachments(part, includeInline, plain, html, result);
                return;
            }
            // Compared by reference: only the very parts chosen as BodyText and BodyHtmlText are
            // skipped.
            if (entity == plain || entity == html)
                return;
            MIME_h_ContentDisposition disposition = entity.ContentDisposition;
            // A part with no Content-Type counts as text, so it is listed only when it carries a
            // disposition.
            string type = entity.ContentType == null ? "text" : entity.ContentType.Type;
            // For example, image/png with no disposition is listed, text/plain with no disposition
            // is not, and text/plain disposed as an attachment is.
            if (disposition != null && string.Equals(disposition.DispositionType, MIME_DispositionTypes.Attachment, StringComparison.OrdinalIgnoreCase))
                result.Add(entity);
            else if (disposition != null && string.Equals(disposition.DispositionType, MIME_DispositionTypes.Inline, StringComparison.OrdinalIgnoreCase))
            {
                if (includeInline)
                    result.Add(entity);
            }
            else if (!string.Equals(type, "text", StringComparison.OrdinalIgnoreCase))
                result.Add(entity);
        }

        /// <summary>
        /// Returns the first match in document order, going down into multiparts; a matching part
        /// disposed as an attachment is passed over and the search goes on.
        /// </summary>
        private static MIME_Entity FindBodyText(MIME_Entity entity, string subType)
        {
            MIME_b_Multipart multipart = entity.Body as MIME_b_Multipart;
            if (multipart != null)
            {
                foreach (MIME_Entity part in multipart.BodyParts)
                {
                    MIME_Entity found = FindBodyText(part, subType);
                    if (found != null)
                        return found;
                }
                return null;
            }
            // Any body that is not MIME_b_Text stops the search here, including an attached
            // message, so its inner parts are never searched.
            if (!(entity.Body is MIME_b_Text) || !string.Equals(entity.ContentType.SubType, subType, StringComparison.OrdinalIgnoreCase))
                return null;
            MIME_h_ContentDisposition disposition = entity.ContentDisposition;
            // Only an attachment disposition excludes a part; inline and undisposed text parts
            // qualify.
            if (disposition != null && string.Equals(disposition.DispositionType, MIME_DispositionTypes.Attachment, StringComparison.OrdinalIgnoreCase))
                return null;
            return entity;
        }

        private Mail_t_AddressList GetAddresses(string name)
        {
            // Only the first field of the name counts, and it must be held as MIME_h_Unstructured.
            MIME_h_Unstructured field = Header.GetFirst(name) as MIME_h_Unstructured;
            if (field == null)
                return null;
            InternetAddressList list;
            // The raw bytes are parsed by MimeKit; a parse failure gives null instead of an
            // exception.
            if (!InternetAddressList.TryParse(field.MimeHeader.RawValue, out list))
                return null;
            return Mail_t_AddressList.FromMimeKit(list);
        }

        /// <summary>Sets an address field; a null or empty list removes it.</summary>
        private void SetAddresses(string name, Mail_t_MailboxList value)
        {
            // Null or an empty list removes every field of the name instead of writing an empty
            // one.
            if (value == null || value.Count == 0)
            {
                Header.RemoveAll(name);
                return;
            }
            InternetAddressList list = new InternetAddressList();
            foreach (Mail_t_Mailbox mailbox in value)
                list.Add(mailbox.ToMimeKit());
            // The field is built with an empty value and then given its raw bytes, so the text
            // MimeKit formats is stored unchanged.
            MimeKit.Header header = new MimeKit.Header(name, "");
            // The true argument asks MimeKit for encoded output; the leading space and trailing
            // CRLF are the raw form of a value after the colon.
            header.SetRawValue(System.Text.Encoding.ASCII.GetBytes(" " + list.ToString(FormatOptions.Default, true) + "\r\n"));
            // Takes the place of the first field of the name and drops any others, keeping the
            // header order.
            Header.ReplaceFirst(new MIME_h_Unstructured(header));
        }
    }
}
