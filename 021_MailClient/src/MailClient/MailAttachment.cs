/*
 * Wraps one MIME entity from a parsed message and exposes it to COM callers as an attachment. Name
 * derives a display name from header parameters, the content ID or the content type.
 * OriginalAttachmentFileName cleans that name for the file system, and a name set through
 * ChangeAttachmentFileName overrides it in AttachmentFileName. Save writes the content under that
 * name into a given folder. The Mime property must be set before any member that reads it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using LumiSoft.Net.MIME;

namespace MailClient
{
    /// <summary>
    /// Klasa reprezentująca załącznik wiadomości e-mail.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMailAttachment))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EFC37F62-19DB-402d-8A5D-55205C65F0BB")]
    public class MailAttachment : IMailAttachment
    {
        /// <summary>
        /// Właściwość opisująca zawartość załącznika
        /// </summary>
        internal MIME_Entity Mime { get; set; }

        /// <summary>
        /// Zwraca nazwę załącznika.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    // Fallback order is the Content-Type name parameter, then the
                    // Content-Disposition filename, then the content ID. Header access errors in
                    // the first two steps are ignored, so the next source is tried.
                    if (Mime.ContentType.Parameters["name"] != null)
                    {
                        return Mime.ContentType.Parameters["name"];
                    }
                }
                catch { }
                try
                {
                    if (Mime.ContentDisposition != null)
                    {
                        if (Mime.ContentDisposition.Param_FileName != null)
                        {
                            return Mime.ContentDisposition.Param_FileName;
                        }
                    }
                }
                catch { }
                if (ContentID.Length > 0)
                    return ContentID;

                if (Mime.ContentDisposition != null)
                {
                    // For example, a message part with a disposition but no filename, whose body
                    // has the subject "Report", gets "Report.eml"; if reading the subject fails,
                    // "message.eml" is kept.
                    if (Mime.ContentType.Type == "message" && Mime.ContentDisposition.Param_FileName == null)
                    {
                        string defaulttName = "message.eml";
                        try
                        {
                            if ((Mime.Body as MIME_b_MessageRfc822) != null)
                            {
                                defaulttName = (((MIME_b_MessageRfc822)Mime.Body).Message.Subject) + ".eml";
                            }
                        }
                        catch { }
                        return defaulttName;
                    }

                    if (Mime.ContentType.Type == "application" && Mime.ContentDisposition.Param_FileName == null)
                    {
                        // Outlook item subtypes are compared lower-cased, so
                        // "application/Vnd.MS-Outlook" without a filename also becomes
                        // "message.msg".
                        if ((Mime.ContentType.SubType.ToLower() == "x-msg")
                           || (Mime.ContentType.SubType.ToLower() == "outlook")
                           || (Mime.ContentType.SubType.ToLower() == "msoutlook")
                           || (Mime.ContentType.SubType.ToLower() == "vnd.ms-outlook")
                           )
                        {
                            return "message.msg";
                        }
                    }
                    return Mime.ContentDisposition.Param_FileName ?? "Unknown name";
                }

                // Reached only when there is no disposition header at all. For message types a
                // date must still come from the embedded message or a Date header; a missing or
                // unparsable Date yields "Unknown_message_format".
                if (Mime.ContentType.Type == "message")
                {
                    DateTime messageDate;
                    if ((Mime.Body as MIME_b_MessageRfc822) != null)
                    {
                        messageDate = ((MIME_b_MessageRfc822)Mime.Body).Message.Date;
                    }
                    else
                    {
                        if (Mime.ContentType.SubType == "disposition-notification")
                        {
                            return "disposition_notification";
                        }
                        try
                        {
                            if (Mime.Header.GetFirst("Date") == null) return "Unknown_message_format";

                            messageDate = MIME_Utils.ParseRfc2822DateTime(((MIME_h_Unstructured)Mime.Header.GetFirst("Date")).Value);
                        }
                        catch (Exception)
                        {
                            return "Unknown_message_format";
                        }
                    }
                    // The sender is read from the embedded message only when the body is one;
                    // otherwise it is left empty.
                    string senderName = Mime.Body is MIME_b_MessageRfc822 messageBody ? messageBody.Message.From[0].DisplayName : string.Empty;
                    // Only the second argument appears in the format, so the result reads "Email
                    // from " followed by the sender's display name.
                    return string.Format("Email from {1}", messageDate, senderName);

                }
                return "Unknown_type";
            }
        }

        /// <summary>
        /// Zwraca ID załącznika.
        /// </summary>
        public string ContentID
        {
            get
            {
                // Surrounding angle brackets are removed, so "<img1@host>" becomes "img1@host". A
                // missing Content-ID gives an empty string, which Name relies on to skip this
                // fallback.
                if (Mime.ContentID == null)
                    return "";

                return Mime.ContentID.TrimStart('<').TrimEnd('>');
            }
        }

        /// <summary>
        /// Zwraca strumień załącznika
        /// </summary>
        public Stream FileStream
        {
            get
            {
                // Each read serializes the whole entity into a new MemoryStream. Its position is
                // left at the end of the written data, so a reader has to rewind it first.
                MemoryStream st = new MemoryStream();
                Mime.ToStream(st, null, null);
                return st;
            }
        }
        private bool contentIdInHtml = false;

        /// <summary>
        /// Zwraca czy załącznik jest wykorzystywany w ciele wiadomości
        /// </summary>
        public bool ContentIdInHtml
        {
            get { return contentIdInHtml; }
            set { contentIdInHtml = value; }
        }

        private string attachmentFileName = null;

        public void ChangeAttachmentFileName(string newName)
        {
            this.attachmentFileName = newName;
        }

        /// <summary>
        /// Używane do nadania nazwy pliku podczas zapisywania na dysk
        /// </summary>
        public string AttachmentFileName
        {
            get
            {
                // A name set through ChangeAttachmentFileName wins, even an empty one; only null
                // falls back to the cleaned original name.
                if (attachmentFileName != null)
                    return attachmentFileName;
                return OriginalAttachmentFileName;
            }
        }

        public string OriginalAttachmentFileName
        {
            get
            {
                string resName = Name;
                // Every character invalid in a file name, plus '?', becomes '_'; for example,
                // "a/b?.txt" gives "a_b_.txt".
                foreach (char ch in System.IO.Path.GetInvalidFileNameChars())
                {
                    resName = resName.Replace(ch, '_');
                }

                resName = resName.Replace('?', '_');

                return resName;
            }
        }

        public int HasSignature(string path)
        {
            try
            {
                // GetExtension keeps the leading dot and the value is lower-cased, so "Scan.PDF"
                // matches ".pdf". The result is 1 for a signed PDF and 0 otherwise, including on
                // any error.
                string ext = System.IO.Path.GetExtension(path);
                ext = ext.ToLower();
                if ((ext == "pdf") || (ext == ".pdf"))
                {
                    if (FileSignature.HasSignature(path))
                    {
                        return 1;
                    }
                }
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Zapisuje zawartość załącznika w podanej ścieżce
        /// </summary>
        /// <param name="path">Ścieżka docelowa</param>
        public void Save(string path)
        {
            var contentType = "";
            try
            {
                // If reading the content type fails, the subtype stays empty and the part is saved
                // through the general branch.
                if (Mime.ContentType != null)
                    contentType = Mime.ContentType.SubType;
            }
            catch { }
            if (contentType != "disposition-notification")
            {
                // Every branch writes to the folder joined with a backslash and
                // AttachmentFileName, so any rename must happen before Save.
                if (Mime.Body is MIME_b_SinglepartBase)
                {
                    var fs = new FileStream(path + "\\" + AttachmentFileName, FileMode.Create);
                    var binary = (MIME_b_SinglepartBase)Mime.Body;

                    byte[] bin = null;
                    // Decoded data is preferred; if decoding throws, the still-encoded bytes are
                    // written instead.
                    try
                    {
                        bin = binary.Data;
                    }
                    catch (Exception)
                    {
                        bin = binary.EncodedData;
                    }
                    fs.Write(bin, 0, bin.Length);
                    fs.Flush();
                    fs.Close();
                }
                else if (Mime.Body is MIME_b_MessageRfc822)
                {
                    // it is an attached e-mail message:
                    var attachedMessage = (MIME_b_MessageRfc822)Mime.Body;
                    attachedMessage.Message.ToFile(path + "\\" + AttachmentFileName, null, null);
                }
                else
                {
                    Mime.ToFile(path + "\\" + AttachmentFileName, null, null);
                }
            }
            else
            {
                // Disposition notifications are written from the decoded single-part data with no
                // encoded fallback; the body is cast to a single-part body here.
                var fs = new FileStream(path + "\\" + AttachmentFileName, FileMode.Create);
                var binary = (MIME_b_SinglepartBase)Mime.Body;
                fs.Write(binary.Data, 0, binary.Data.Length);
                fs.Flush();
                fs.Close();
            }
        }
    }
}
