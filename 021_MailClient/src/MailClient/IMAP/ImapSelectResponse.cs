/*
 * Plain result holder for a folder select; numbers default to -1.
 */
using LumiSoft.Net.IMAP.Client;

namespace MailClient.IMAP {
    public class ImapSelectResponse
    {
        public int MessageCount = -1;
        public long Uidvalidity = -1;
        public string ServerPath = "";

    }
}
