// Stands in for the program's copy of the LumiSoft.Net IMAP client that MailReceiverImap and ImapMatchMailbox use;
// hands every command on to MailKit's ImapClient. Server refusals come out as IMAP_ClientException (NO/BAD), a
// refused login as AuthenticateUserException, a failed TLS handshake as the AuthenticationException under it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Text;
using LumiSoft.Net.AUTH;
using LumiSoft.Net.Log;
using MailClient;
using MailClient.IMAP;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;

namespace LumiSoft.Net.IMAP.Client
{
    /// <summary>
    /// Wraps one MailKit ImapClient that Connect creates and Disconnect releases; m_pSelected
    /// remembers the folder SelectFolder opened, so Expunge, Fetch, Search, MoveMessages and
    /// StoreMessageFlags only work after Connect, Authenticate and SelectFolder, in that order.
    /// </summary>
    public class IMAP_Client : IDisposable
    {
        /// <summary>
        /// Null before Connect and after Disconnect; IsConnected and EnsureConnected test it before
        /// any command is sent.
        /// </summary>
        private ImapClient m_pClient;
        /// <summary>
        /// The folder last opened read-write by SelectFolder; Disconnect clears it and the Selected
        /// property checks it.
        /// </summary>
        private IMailFolder m_pSelected;

        public Logger Logger { get; set; }

        /// <summary>Command timeout in milliseconds.</summary>
        public int Timeout { get; set; } = 60000;

        /// <summary>
        /// Copied into the MailKit client only when Connect runs, so changing it later affects only
        /// the next connection.
        /// </summary>
        public RemoteCertificateValidationCallback ValidateCertificateCallback { get; set; }

        public bool IsConnected
        {
            get { return m_pClient != null && m_pClient.IsConnected; }
        }

        /// <summary>The hierarchy separator of the personal namespace.</summary>
        public char FolderSeparator
        {
            get
            {
                EnsureConnected();
                // The first personal namespace gives the separator; a server that reports no
                // personal namespace falls back to the separator of INBOX.
                if (m_pClient.PersonalNamespaces.Count > 0)
                    return m_pClient.PersonalNamespaces[0].DirectorySeparator;
                return m_pClient.Inbox.DirectorySeparator;
            }
        }

        public void Connect(string host, int port, bool ssl)
        {
            // Only a live connection is refused; once the connection has dropped, a new ImapClient
            // takes the field's place.
            if (IsConnected)
                throw new InvalidOperationException("Client is already connected.");
            m_pClient = new ImapClient();
            // Timeout is copied here, so changing it after Connect applies only to the next
            // connection.
            m_pClient.Timeout = Timeout;
            m_pClient.ServerCertificateValidationCallback = ValidateCertificateCallback;
            // ssl true starts TLS on the first byte (SslOnConnect); false uses
            // SecureSocketOptions.None, a plain connection with no STARTTLS.
            Run(() => m_pClient.Connect(host, port, ssl ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.None));
            LogAddText("Connected to " + host + ":" + port + ".");
        }

        /// <summary>CAPABILITY (MailKit asks for it on connecting and after logging in).</summary>
        public void Capability()
        {
            // Throws InvalidOperationException when not connected; otherwise nothing is sent.
            EnsureConnected();
        }

        public void Authenticate(AUTH_SASL_Client sasl)
        {
            EnsureConnected();
            try
            {
                // Run already turns NO or BAD replies into IMAP_ClientException; MailKit's
                // AuthenticationException for a refused login passes through Run and is wrapped
                // below.
                Run(() => m_pClient.Authenticate(sasl.ToMailKit()));
            }
            catch (MailKit.Security.AuthenticationException x)
            {
                // Keeps MailKit's message text and passes its exception on as the inner exception.
                throw new AuthenticateUserException(x.Message, x);
            }
        }

        public void Disconnect()
        {
            // Calling Disconnect again, or from Dispose after an explicit Disconnect, returns here
            // because the client is already null.
            if (m_pClient == null)
                return;
            // LOGOUT is sent only while the connection is up; I/O and protocol errors during it
            // are swallowed so the client is always disposed and the state reset.
            try
            {
                if (m_pClient.IsConnected)
                    m_pClient.Disconnect(true);
            }
            catch (IOException)
            {
            }
            catch (ImapProtocolException)
            {
            }
            m_pClient.Dispose();
            m_pClient = null;
            // With the selection cleared, Selected throws until SelectFolder runs on a new
            // connection.
            m_pSelected = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void LogAddText(string text)
        {
            // Without a Logger the text is dropped.
            if (Logger != null)
                Logger.AddText(text, null);
        }

        public void LogAddException(string text, Exception x)
        {
            // Recorded as an exception entry with an empty id and no identity or endpoints.
            if (Logger != null)
                Logger.AddException("", null, text, null, null, x);
        }

        /// <summary>LIST "" pattern ("*": every folder).</summary>
        public IMAP_r_u_List[] GetFolders(string filter)
        {
            EnsureConnected();
            List<IMAP_r_u_List> result = new List<IMAP_r_u_List>();
            // Only the personal namespaces are listed; shared and other-user namespaces are not
            // searched.
            foreach (FolderNamespace ns in m_pClient.PersonalNamespaces)
            {
                // false asks for every folder, not only subscribed ones.
                foreach (IMailFolder folder in Run(() => m_pClient.GetFolders(ns, false)))
                {
                    // "*" keeps every folder; any other filter is compared with the full name
                    // case-insensitively, not as a wildcard, so "inbox/sent" finds "INBOX/Sent"
                    // but "INBOX/%" finds only a folder of that exact name.
                    if (filter == "*" || string.Equals(folder.FullName, filter, StringComparison.OrdinalIgnoreCase))
                        result.Add(new IMAP_r_u_List(folder.FullName, folder.DirectorySeparator, Attributes(folder.Attributes)));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// One attribute string per set flag: NoSelect becomes "\Noselect" and any other flag is a
        /// backslash plus its enum name, e.g. HasChildren gives "\HasChildren".
        /// </summary>
        private static string[] Attributes(FolderAttributes attributes)
        {
            List<string> result = new List<string>();
            foreach (FolderAttributes flag in Enum.GetValues(typeof(FolderAttributes)))
            {
                if (flag != FolderAttributes.None && (attributes & flag) == flag)
                    result.Add(flag == FolderAttributes.NoSelect ? "\\Noselect" : "\\" + flag);
            }
            return result.ToArray();
        }

        /// <summary>SELECT: the folder's message count and UIDVALIDITY.</summary>
        public ImapSelectResponse SelectFolder(string folder)
        {
            // An unknown folder ends as IMAP_ClientException with "NO", since GetFolder runs
            // through Run.
            IMailFolder selected = GetFolder(folder);
            // Opened read-write so StoreMessageFlags, MoveMessages and Expunge may change it.
            Run(() => selected.Open(FolderAccess.ReadWrite));
            // Assigned only after the open succeeds, so a failed SELECT keeps the earlier
            // selection.
            m_pSelected = selected;
            return new ImapSelectResponse { MessageCount = selected.Count, Uidvalidity = selected.UidValidity, ServerPath = selected.FullName };
        }

        /// <summary>STATUS (MESSAGES UIDNEXT UIDVALIDITY).</summary>
        public IMAP_r_u_Status[] FolderStatus(string folder)
        {
            IMailFolder target = GetFolder(folder);
            // Status fills Count, UidNext and UidValidity on the folder object, which the next
            // line reads.
            Run(() => target.Status(StatusItems.Count | StatusItems.UidNext | StatusItems.UidValidity));
            // UidNext is reported as 0 when the server gives none.
            return new[] { new IMAP_r_u_Status(target.FullName, target.Count, target.UidNext.HasValue ? target.UidNext.Value.Id : 0, target.UidValidity) };
        }

        /// <summary>CREATE a folder by its full path; subscribe adds it to the subscribed folders.</summary>
        public void CreateFolder(string folder, bool subscribe)
        {
            string parentPath, name;
            SplitPath(folder, out parentPath, out name);
            // SplitPath decides the parent: with separator '/', "Archive/Old" is created as "Old"
            // under "Archive", while "Archive" has no separator and goes under the root of the
            // first personal namespace; a missing parent ends as "NO".
            IMailFolder parent = parentPath.Length == 0 ? m_pClient.GetFolder(m_pClient.PersonalNamespaces[0]) : GetFolder(parentPath);
            // true asks for a folder that can hold messages.
            IMailFolder created = Run(() => parent.Create(name, true));
            if (subscribe)
                Run(() => created.Subscribe());
        }

        /// <summary>RENAME a folder from one full path to another (under the same or another parent).</summary>
        public void RenameFolder(string folder, string newFolder, bool move)
        {
            IMailFolder source = GetFolder(folder);
            string parentPath, name;
            SplitPath(newFolder, out parentPath, out name);
            // The new parent comes only from newFolder's path, split the same way as in
            // CreateFolder.
            IMailFolder parent = parentPath.Length == 0 ? m_pClient.GetFolder(m_pClient.PersonalNamespaces[0]) : GetFolder(parentPath);
            Run(() => source.Rename(parent, name));
        }

        public void DeleteFolder(string folder)
        {
            IMailFolder target = GetFolder(folder);
            Run(() => target.Delete());
        }

        /// <summary>EXPUNGE in the selected folder.</summary>
        public void Expunge()
        {
            // Selected throws InvalidOperationException when no folder is open.
            Run(() => Selected.Expunge());
        }

        /// <summary>APPEND count bytes of the stream; the new message's UID, or -1 when the server tells none.</summary>
        public long StoreMessage(string folder, string[] flags, DateTime internalDate, Stream message, int count)
        {
            // Reads at most count bytes; the loop stops early at end of stream, so a shorter
            // stream appends only what it gave.
            IMailFolder target = GetFolder(folder);
            byte[] data = new byte[count];
            int read = 0, n;
            while (read < count && (n = message.Read(data, read, count - read)) > 0)
                read += n;
            // The bytes are parsed into a MimeMessage, and MimeKit writes that parsed message out
            // for APPEND.
            MimeKit.MimeMessage mime = MimeKit.MimeMessage.Load(new MemoryStream(data, 0, read));
            // Only backslash system flags survive ToMessageFlags; keywords and unknown names are
            // dropped.
            MessageFlags messageFlags = ToMessageFlags(flags);
            UniqueId? uid = Run(() => target.Append(new AppendRequest(mime, messageFlags, internalDate)));
            return uid.HasValue ? uid.Value.Id : -1;
        }

        /// <summary>FETCH (by UID when uid) in the selected folder; every message's response goes to the callback.</summary>
        public void Fetch(bool uid, IMAP_t_SeqSet seqSet, IMAP_t_Fetch_i[] items, EventHandler<EventArgs<IMAP_r_u>> callback)
        {
            IMailFolder folder = Selected;
            // UniqueId is always fetched because every response carries the UID and the header and
            // body downloads are made by UID.
            MessageSummaryItems summaryItems = MessageSummaryItems.UniqueId;
            bool header = false, body = false;
            // Item types other than these four add nothing to the request.
            foreach (IMAP_t_Fetch_i item in items)
            {
                if (item is IMAP_t_Fetch_i_Flags)
                    summaryItems |= MessageSummaryItems.Flags;
                else if (item is IMAP_t_Fetch_i_X_GM_MSGID)
                    summaryItems |= MessageSummaryItems.GMailMessageId;
                else if (item is IMAP_t_Fetch_i_Rfc822Header)
                    header = true;
                else if (item is IMAP_t_Fetch_i_BodyPeek)
                    body = true;
            }
            IList<IMessageSummary> summaries;
            // With uid the set holds UIDs; otherwise it holds 1-based sequence numbers, which
            // ToIndexes turns into 0-based indexes clipped to the folder's message count.
            if (uid)
                summaries = Run(() => folder.Fetch(ToUids(seqSet), new FetchRequest(summaryItems)));
            else
                summaries = Run(() => folder.Fetch(ToIndexes(seqSet, folder.Count), new FetchRequest(summaryItems)));
            foreach (IMessageSummary summary in summaries)
            {
                // MailKit's Index is 0-based, so adding one restores the IMAP sequence number:
                // Index 0 becomes message 1.
                IMAP_r_u_Fetch fetch = new IMAP_r_u_Fetch(summary.Index + 1);
                fetch.UID = new IMAP_t_Fetch_r_i_Uid(summary.UniqueId.Id);
                if (summary.Flags.HasValue)
                    fetch.Flags = new IMAP_t_Fetch_r_i_Flags(new IMAP_t_MsgFlags(FromMessageFlags(summary.Flags.Value)));
                if (summary.GMailMessageId.HasValue)
                    fetch.X_GM_MSGID = new IMAP_t_Fetch_r_i_X_GM_MSGID(summary.GMailMessageId.Value);
                // Header and body each cost one more round trip per message after the summary
                // fetch: "HEADER" gets the header section and "" the whole message.
                if (header)
                    fetch.Rfc822Header = new IMAP_t_Fetch_r_i_Rfc822Header(Download(folder, summary.UniqueId, "HEADER"));
                if (body)
                    fetch.Body = new[] { new IMAP_t_Fetch_r_i_Body("", Download(folder, summary.UniqueId, "")) };
                // Responses go to the callback one at a time, in the order MailKit returned them;
                // with no callback the fetch and downloads still run.
                if (callback != null)
                    callback(this, new EventArgs<IMAP_r_u>(fetch));
            }
        }

        private MemoryStream Download(IMailFolder folder, UniqueId uid, string section)
        {
            MemoryStream copy = new MemoryStream();
            // The section is copied into memory and rewound, so the caller reads it from the start
            // after the server stream is closed.
            using (Stream stream = Run(() => folder.GetStream(uid, section)))
                stream.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }

        /// <summary>SEARCH (UID SEARCH when uid) in the selected folder.</summary>
        public int[] Search(bool uid, Encoding charset, IMAP_Search_Key criteria)
        {
            IMailFolder folder = Selected;
            // ToQuery converts the criteria first, so an unsupported key throws
            // NotSupportedException before anything is sent; the UIDs found are returned cast to
            // int.
            IList<UniqueId> found = Run(() => folder.Search(ToQuery(criteria)));
            List<int> result = new List<int>();
            foreach (UniqueId id in found)
                result.Add((int)id.Id);
            return result.ToArray();
        }

        /// <summary>MOVE (UID MOVE) to another folder; the message's new UID, or -1 when the server tells none.</summary>
        public long MoveMessages(bool uid, IMAP_t_SeqSet seqSet, string targetFolder, bool expunge, bool createIfNotExists)
        {
            IMailFolder folder = Selected;
            IMailFolder target = GetFolder(targetFolder);
            UniqueIdMap map = Run(() => folder.MoveTo(ToUids(seqSet), target));
            // No UID map or an empty destination list gives -1.
            if (map == null || map.Destination.Count == 0)
                return -1;
            // With several messages moved, only the last destination UID in the map is returned.
            return map.Destination[map.Destination.Count - 1].Id;
        }

        /// <summary>STORE flags (FLAGS.SILENT) on messages of the selected folder.</summary>
        public void StoreMessageFlags(bool uid, IMAP_t_SeqSet seqSet, IMAP_Flags_SetType setType, IMAP_t_MsgFlags flags)
        {
            IMailFolder folder = Selected;
            // Add and Remove map directly; every other set type replaces the message flags.
            StoreAction action = setType == IMAP_Flags_SetType.Add ? StoreAction.Add : setType == IMAP_Flags_SetType.Remove ? StoreAction.Remove : StoreAction.Set;
            // The flags pass through ToMessageFlags, so only backslash system flags are stored.
            MessageFlags messageFlags = ToMessageFlags(flags.ToArray());
            Run(() => folder.Store(ToUids(seqSet), new StoreFlagsRequest(action, messageFlags) { Silent = true }));
        }

        private IMailFolder Selected
        {
            get
            {
                EnsureConnected();
                // Also throws when the selected folder has been closed since it was opened.
                if (m_pSelected == null || !m_pSelected.IsOpen)
                    throw new InvalidOperationException("No folder is selected.");
                return m_pSelected;
            }
        }

        private IMailFolder GetFolder(string path)
        {
            EnsureConnected();
            // INBOX is matched in any letter case and always maps to the client's Inbox; other
            // names are looked up by path, where an unknown folder ends as "NO".
            if (string.Equals(path, "INBOX", StringComparison.OrdinalIgnoreCase))
                return m_pClient.Inbox;
            return Run(() => m_pClient.GetFolder(path));
        }

        private void SplitPath(string path, out string parentPath, out string name)
        {
            char separator = FolderSeparator;
            // Splits at the last separator only: "A/B/C" gives parent "A/B" and name "C", and a
            // path without separator gives an empty parent.
            int last = path.LastIndexOf(separator);
            parentPath = last < 0 ? "" : path.Substring(0, last);
            name = last < 0 ? path : path.Substring(last + 1);
        }

        private static IList<UniqueId> ToUids(IMAP_t_SeqSet seqSet)
        {
            UniqueIdSet uids = new UniqueIdSet(SortOrder.Ascending);
            foreach (KeyValuePair<long, long> range in seqSet.Items)
            {
                // A range ending at long.MaxValue becomes an open range from its start to
                // UniqueId.MaxValue and is returned at once, alone, without the other ranges.
                if (range.Value == long.MaxValue)
                    return new UniqueIdRange(new UniqueId((uint)range.Key), UniqueId.MaxValue);
                // A closed range adds each UID in turn, e.g. 5..7 adds 5, 6 and 7; the set keeps
                // them ascending.
                for (long id = range.Key; id <= range.Value; id++)
                    uids.Add(new UniqueId((uint)id));
            }
            return uids;
        }

        private static IList<int> ToIndexes(IMAP_t_SeqSet seqSet, int count)
        {
            List<int> indexes = new List<int>();
            foreach (KeyValuePair<long, long> range in seqSet.Items)
            {
                // Numbers above count are skipped, so an end of long.MaxValue stops at the last
                // message: 3..long.MaxValue with 5 messages gives indexes 2, 3 and 4.
                for (long seq = range.Key; seq <= Math.Min(range.Value, count); seq++)
                    indexes.Add((int)seq - 1);
            }
            return indexes;
        }

        private static SearchQuery ToQuery(IMAP_Search_Key key)
        {
            if (key is IMAP_Search_Key_Header)
                return SearchQuery.HeaderContains(((IMAP_Search_Key_Header)key).FieldName, ((IMAP_Search_Key_Header)key).Value);
            if (key is IMAP_Search_Key_Text)
                return SearchQuery.MessageContains(((IMAP_Search_Key_Text)key).Value);
            IMAP_Search_Key_Group group = key as IMAP_Search_Key_Group;
            if (group == null)
                throw new NotSupportedException("Search key " + key.GetType().Name + " is not supported.");
            // A group ANDs its parts onto All, so an empty group matches every message.
            SearchQuery query = SearchQuery.All;
            foreach (IMAP_Search_Key part in group.Keys)
                query = query.And(ToQuery(part));
            return query;
        }

        private static MessageFlags ToMessageFlags(string[] flags)
        {
            MessageFlags result = MessageFlags.None;
            foreach (string flag in flags ?? new string[0])
            {
                MessageFlags parsed;
                // The name after the backslash is parsed case-insensitively, e.g. "\deleted" gives
                // Deleted; names without a backslash are skipped.
                if (flag.StartsWith("\\", StringComparison.Ordinal) && Enum.TryParse(flag.Substring(1), true, out parsed))
                    result |= parsed;
            }
            return result;
        }

        private static string[] FromMessageFlags(MessageFlags flags)
        {
            List<string> result = new List<string>();
            foreach (MessageFlags flag in Enum.GetValues(typeof(MessageFlags)))
            {
                // None and UserDefined are never written out; each other set flag becomes a
                // backslash plus its enum name, e.g. Seen|Flagged gives "\Seen" and "\Flagged".
                if (flag != MessageFlags.None && flag != MessageFlags.UserDefined && (flags & flag) == flag)
                    result.Add("\\" + flag);
            }
            return result.ToArray();
        }

        private void EnsureConnected()
        {
            if (!IsConnected)
                throw new InvalidOperationException("Client is not connected.");
        }

        private static void Run(Action action)
        {
            // Wraps the action so void calls share the error mapping of the generic Run.
            Run(() => { action(); return 0; });
        }

        /// <summary>Runs a MailKit call, turning its errors into the ones the callers catch.</summary>
        private static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (ImapCommandException x)
            {
                // The reply kind is upper-cased, e.g. No gives "NO"; the server's response text is
                // preferred over the exception message.
                throw new IMAP_ClientException(x.Response.ToString().ToUpperInvariant(), x.ResponseText ?? x.Message);
            }
            catch (FolderNotFoundException x)
            {
                throw new IMAP_ClientException("NO", x.Message);
            }
            catch (MailKit.Security.SslHandshakeException x)
            {
                // A TLS failure with an AuthenticationException inside is thrown as that inner
                // exception; any other handshake failure is rethrown unchanged with its stack.
                if (x.InnerException is System.Security.Authentication.AuthenticationException)
                    throw x.InnerException;
                throw;
            }
        }
    }
}
