/*
 * Holds the settings of one attachment for a message being built: a file path and, for inline
 * parts, also a content ID and a content type.
 */
using System;

namespace MailClient
{
    public class EMailCreatorAttachement
    {
        public EMailCreatorAttachement(String Path)
        {
            path = Path;
        }

        public EMailCreatorAttachement(String Path ,String ContentId,String ContentType)
        {
            // Only this constructor marks the attachment inline; the path-only one leaves isInline
            // false and both strings empty.
            isInline = true;
            path = Path;
            contentId = ContentId;
            contentType = ContentType;
        }

        bool isInline;
        public String Path { get{ return path; }set{ path = value; } }
        public String ContentId { get { return contentId; } set { contentId = value;} }
        public String ContentType { get { return contentType; } set { contentType = value; } }

        String path="";
        String contentId="";
        String contentType="";
    }
}
