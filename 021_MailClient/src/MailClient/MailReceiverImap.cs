/*
 * Keeps one mail account's IMAP folders and the database tables in the CDN schema in step over
 * ADODB, and hands the messages still to be downloaded to a COM caller one at a time.
 * OpenSessionImap drives a session. It starts a heartbeat thread, connects and runs repeated
 * passes: push local deletes and moves, upload locally created messages, then select each
 * synchronised folder, record new server UIDs, prune vanished ones and save folder counters. An
 * ImapMailboxChangedException thrown after a database repair restarts the pass. Then a fetch
 * thread and the consumer calls checkHasMoreMessages and DownloadNextMessage trade messages
 * through the shared mailItem fields, gated by two AutoResetEvents. Every loop polls the shared
 * requestStop flag.
 */
namespace MailClient
{
    using ADODB;
    using LumiSoft.Net;
    using LumiSoft.Net.AUTH;
    using LumiSoft.Net.IMAP;
    using LumiSoft.Net.IMAP.Client;
    using LumiSoft.Net.Log;
    using LumiSoft.Net.Mail;
    using MailClient.IMAP;
    using MailClient.Properties;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Security;
    using System.Runtime.InteropServices;
    using System.Security.Authentication;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Exposed to COM under a fixed GUID with no generated class interface, so COM clients reach
    /// the object only through IMailReceiver.
    /// </summary>
    [Guid("B37243F1-0D7A-4904-88ED-4030F6B3ED1B"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IMailReceiver)), ComVisible(true)]
    public class MailReceiverImap : MailReceiverBase, IMailReceiver
    {
        /// <summary>
        /// Raised with a null sender when OAuth2 authentication fails and a non-blank token is
        /// held; the handler must put the replacement token into NewToken.
        /// </summary>
        public event EventHandler<RequestNewTokenEventArgs> RequestNewToken;

        /// <summary>
        /// The single protocol client. CreateClient makes it lazily and DisconnectClient sets it
        /// back to null, which is why the folder methods below reconnect when they find it null.
        /// </summary>
        private IMAP_Client imap;
        /// <summary>
        /// Cooperative stop flag polled by the sync loops, the fetch thread and the fetch callback.
        /// It is set by the RequestStop setter and by the heartbeat thread, and cleared only at the
        /// start of OpenSessionImap.
        /// </summary>
        private bool requestStop;

        /// <summary>
        /// Filled by GetMessagesCount at the end of OpenSessionImap and reported by both
        /// TotalMessagesToDownload and NewMessagesCount.
        /// </summary>
        private int newMessagesCount;

        /// <summary>
        /// The consumer sets this to ask the fetch thread for the next message; the producer blocks
        /// on it after publishing each one.
        /// </summary>
        private AutoResetEvent NeedNextDataEvent;
        /// <summary>
        /// The producer sets this once mailItem holds a message, or holds null to say nothing is
        /// left; checkHasMoreMessages blocks on it.
        /// </summary>
        private AutoResetEvent DataReadyEvent;
        /// <summary>
        /// The one-message slot filled by FetchImapMessageCallback and emptied by
        /// DownloadNextMessage; the identity and draft fields below always describe the message
        /// currently in it.
        /// </summary>
        private IMAP_r_u_Fetch mailItem;
        private long mailItemUID;
        private bool mailItemIsDraft;
        private string mailItemImapIdentity;

        /// <summary>
        /// MFLID of the folder whose new UIDs are being recorded. FetchUidCallback writes it into
        /// every inserted row, so it must be set before ImapFetchUid runs.
        /// </summary>
        private int SelectedMailboxMLFID;
        /// <summary>
        /// Chooses the message identity used everywhere in this class: the X-GM-MSGID value when
        /// true, otherwise a SHA-256 hash of the raw header bytes.
        /// </summary>
        private bool SupportGMMsgId;

        /// <summary>
        /// Heartbeat thread running TimeStampWorker. It is aborted by the RequestStop setter, by
        /// OpenSessionImap before a new one starts, and by EndSession.
        /// </summary>
        private Thread TimeStampWorkThread;
        /// <summary>
        /// Result slot written by FetchUidCreateMessageCallback; CreateMessages clears it before
        /// each fetch, so an empty string afterwards means no identity came back.
        /// </summary>
        private string UidCreateMessage;

        #region ImapMethods
        public MailReceiverImap():base()
        {
            requestStop = false;
        }

        /// <summary>
        /// Integer form of the stop flag for COM callers: reading gives 1 or 0. Setting any
        /// non-zero value raises the flag and aborts the heartbeat, whose abort handler then sets
        /// MKE_SynchronizacjaTS to NULL. Setting 0 does nothing, because only OpenSessionImap
        /// clears the flag.
        /// </summary>
        public int RequestStop
        {
            get
            {
                return requestStop ? 1 : 0;
            }
            set
            {
                if (value != 0)
                {
                    requestStop = true;
                    if (TimeStampWorkThread != null)
                        TimeStampWorkThread.Abort();
                }
            }
        }

        public byte[] AcceptedCertificate { get => acceptedCertificate; set => acceptedCertificate = value; }

        /// <summary>
        /// Creates the client only once and attaches the logger at that point; later calls keep the
        /// existing client object.
        /// </summary>
        protected override void CreateClient()
        {
            if (imap == null)
            {
                imap = new IMAP_Client();
                imap.Logger = mailLogger;
            }
        }

        /// <summary>
        /// Connects, builds the folder tree through ImapMatchMailbox and returns it. When
        /// authentication fails with certificate details recorded, it rethrows as a
        /// MailClientException carrying the certificate, the policy errors and "server:port". For
        /// example m_serv "mailhost" and m_port 993 give "mailhost:993". Any other authentication
        /// failure is rethrown unchanged.
        /// </summary>
        public List<ImapMailBoxNode> GetMailBoxStruct(string MailIdConnectionString, string MailIdTableName, int mkeid)
        {
            ConfigConnectionString = MailIdConnectionString;
            Mkeid = mkeid;

            try
            {
                // The catch below treats non-default values here as a certificate problem, so they
                // are cleared first to keep values from an earlier call out of that decision.
                LastInvalidCertificate = null;
                LastSslPolicyErrors = SslPolicyErrors.None;
                ConnectAndAutheticate();
            }
            catch (AuthenticationException ae)
            {
                if (LastInvalidCertificate != null || LastSslPolicyErrors != SslPolicyErrors.None)
                {
                    var mclientEx = new MailClientException(ae.Message, ae);
                    var extData = new List<object>();
                    extData.Add(LastInvalidCertificate);
                    extData.Add(LastSslPolicyErrors);
                    extData.Add(m_serv + ":" + m_port.ToString());
                    mclientEx.OtherExceptionData = extData;
                    throw mclientEx;
                }
                else
                    throw;
            }

            ImapMatchMailbox imapMatchMailbox = new ImapMatchMailbox();
            List<ImapMailBoxNode> mailBoxStruct = imapMatchMailbox.MatchMailBoxes(imap, ConfigConnectionString, Mkeid);
            // ClientDisconnect has an empty body in this class, so the connection stays open; only
            // DisconnectClient closes it.
            ClientDisconnect();
            return mailBoxStruct;
        }

        /// <summary>
        /// Same connect-then-match sequence as GetMailBoxStruct, but ImapMatchMailbox writes the
        /// given folders. Certificate failures are not wrapped here.
        /// </summary>
        public void UpdateMailBoxes(string MailIdConnectionString, string MailIdTableName, int mkeid, List<ImapMailBoxNode> mailboxes)
        {
            ConfigConnectionString = MailIdConnectionString;
            Mkeid = mkeid;
            ConnectAndAutheticate();

            ImapMatchMailbox imapMatchMailbox = new ImapMatchMailbox();
            imapMatchMailbox.UpdateMailBoxes(imap, ConfigConnectionString, Mkeid, mailboxes);
            ClientDisconnect();
        }

        /// <summary>
        /// The validation callback must be in place before Connect, because the TLS handshake
        /// happens there. Capability is requested before authenticating, and this exact order is
        /// repeated in ClientTestConnection.
        /// </summary>
        private void ConnectAndAutheticate()
        {
            CreateClient();
            imap.ValidateCertificateCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            imap.Connect(m_serv, m_port, m_SSL);
            imap.Capability();
            ImapAuthenticate();
        }

        /// <summary>
        /// When m_authMethod is 6 it authenticates with SASL OAUTH2, using m_pass as the bearer
        /// token, and otherwise with SASL PLAIN. An OAuth2 rejection gets one retry with a token
        /// from RequestNewToken, and only when a subscriber exists and the old token isn't blank. A
        /// failure on the retry propagates as it is.
        /// </summary>
        private void ImapAuthenticate()
        {
            if (m_authMethod == 6)
            {
                try
                {
                    imap.Authenticate(new AUTH_SASL_Client_OAUTH2(m_user, m_pass));
                }
                catch (AuthenticateUserException aue)
                {
                    if (RequestNewToken != null && !String.IsNullOrWhiteSpace(m_pass))
                    {
                        RequestNewTokenEventArgs args = new RequestNewTokenEventArgs() { OldToken = m_pass };
                        try
                        {
                            RequestNewToken(null, args);
                            // Keeping the new token in m_pass means every later reconnect made by
                            // this object uses the refreshed token.
                            m_pass = args.NewToken;
                        }
                        catch (Exception ex)
                        {
                            // Both the original rejection and the handler's failure are logged.
                            // The thrown exception keeps the first message and nests the handler's
                            // exception.
                            imap.LogAddException("Cannot authenticate: ", aue);
                            imap.LogAddException("Cannot refresh token: ", ex);
                            throw new AuthenticateUserException(aue.Message, ex);
                        }
                        imap.Authenticate(new AUTH_SASL_Client_OAUTH2(m_user, m_pass));
                    }
                    else 
                        throw;
                }
            }
            else
            {
                imap.Authenticate(new AUTH_SASL_Client_Plain(m_user, m_pass));
            }
        }

        /// <summary>
        /// Works on an already created client with the same connect, capability and authenticate
        /// order, but first sets Timeout to 20000. No other method in this class changes Timeout.
        /// It disconnects at the end, so nothing stays open after the test.
        /// </summary>
        protected override void ClientTestConnection()
        {
            imap.ValidateCertificateCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            imap.Timeout = 20000;
            imap.Connect(m_serv, m_port, m_SSL);
            imap.Capability();
            ImapAuthenticate();
            imap.Disconnect();
        }

        protected override void ClientDisconnect()
        {
        }

        /// <summary>
        /// Runs the whole synchronisation and starts the download hand-off, then returns the
        /// UIDLSupported argument unchanged.
        /// </summary>
        public override int OpenSessionClient(string MailIdTableName, int UIDLSupported)
        {
            OpenSessionImap();
            return UIDLSupported;
        }

        /// <summary>
        /// Every 60 seconds (60 * 1000 ms) opens a fresh connection and touches
        /// MKE_SynchronizacjaTS for this account, but only while that column is not NULL. When no
        /// row matches, it sets requestStop and exits, which stops the sync loops. On abort it sets
        /// the column to NULL and raises requestStop; the runtime re-raises the abort after that
        /// handler, so the loop ends. Any other error is logged and the loop goes on.
        /// </summary>
        private void TimeStampWorker()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(60 * 1000);
                    Connection conn = new Connection();
                    conn.CursorLocation = CursorLocationEnum.adUseClient;
                    conn.Open(ConfigConnectionString, "", "", -1);
                    object retVal;
                    conn.Execute("UPDATE [CDN].[MailKontaEMail] SET MKE_SynchronizacjaTS = GETDATE() WHERE MKE_SynchronizacjaTS IS NOT NULL AND MKE_MKEID=" + Mkeid.ToString(), out retVal);
                    conn.Close();
                    // retVal receives the number of affected rows. Zero means the row is gone or
                    // its timestamp was set to NULL, and that is read as a request to stop.
                    if ((int)retVal == 0)
                    {
                        requestStop = true;
                        break;
                    }
                }
                catch (ThreadAbortException)
                {
                    try
                    {
                        Connection conn = new Connection();
                        conn.CursorLocation = CursorLocationEnum.adUseClient;
                        conn.Open(ConfigConnectionString, "", "", -1);
                        object retVal;
                        conn.Execute("UPDATE [CDN].[MailKontaEMail] SET MKE_SynchronizacjaTS = NULL WHERE MKE_SynchronizacjaTS IS NOT NULL AND MKE_MKEID=" + Mkeid.ToString(), out retVal);
                        conn.Close();
                        requestStop = true;
                    }
                    catch (Exception ex)
                    {
                        if (imap != null)
                            imap.LogAddException(ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    if (imap != null)
                        imap.LogAddException(ex.Message, ex);
                }
            }
        }

        private void OpenSessionImap()
        {
            // The previous heartbeat is aborted and joined before requestStop is reset. Its abort
            // handler sets requestStop to true, so without the Join it could do so after the reset
            // and stop the new session.
            synchroErrors.Clear();
            if (TimeStampWorkThread != null)
            {
                TimeStampWorkThread.Abort();
                TimeStampWorkThread.Join();
            }
            requestStop = false;

            TimeStampWorkThread = new Thread(TimeStampWorker);
            TimeStampWorkThread.Start();
            // Catches a stop requested since the reset. In that case no connection is made and the
            // hand-off events aren't created.
            if (requestStop)
                return;

            ConnectAndAutheticate();
            // Each iteration is one full pass. An ImapMailboxChangedException from any repair step
            // jumps to continue and reruns the pass from the start against the corrected database,
            // while a pass that finishes hits break. Local deletes and moves run before uploads,
            // and both run before new server UIDs are read. This lets FetchUidCallback find the
            // uploaded rows by identity instead of inserting duplicates.
            do
            {
                try
                {
                    MoveAndDeleteMessages();
                    CreateMessages();
                    List<string> selectedFolders = GetSynchroMailBoxList();
                    foreach (string folderName in selectedFolders)
                    {
                        if (requestStop)
                            return;

                        // If no folder row matches the path, the returned info keeps its defaults
                        // and MFLID stays 0, which the check below reacts to.
                        ImapMailBoxSynchroInfo synchroInfo = CheckSynchroMailboxStruct(folderName);
                        ImapSelectResponse msgCounts;
                        try
                        {
                            if (requestStop)
                                return;

                            // Besides the NO handling below, SafeSelectMailbox throws
                            // ImapMailboxChangedException itself when the stored UIDVALIDITY
                            // differs from the server's, after it has already reset the folder's
                            // rows.
                            msgCounts = SafeSelectMailbox(folderName, synchroInfo.UIdValidity);
                            // Must be set before ImapFetchUid, because FetchUidCallback stamps
                            // every inserted row with this folder id.
                            SelectedMailboxMLFID = synchroInfo.MFLID;

                            synchroInfo.UIdValidity = msgCounts.Uidvalidity;
                            synchroInfo.Messages = msgCounts.MessageCount;
                        }
                        catch (IMAP_ClientException ex)
                        {
                            // A NO status from the server is turned into a pass restart; every
                            // other status propagates and ends the session.
                            if (ex.StatusCode.ToUpper() == "NO")
                            {
                                throw new ImapMailboxChangedException();
                            }
                            else
                                throw;
                        }

                        if (requestStop)
                            return;

                        // A zero MFLID means the selected path has no folder row, so the folder
                        // list is reconciled; that method throws the restart exception whenever it
                        // changed anything.
                        if (synchroInfo.MFLID == 0)
                            UpdateAfterServerMailboxChanged();

                        if (requestStop)
                            return;

                        ImapFetchUid(synchroInfo);

                        if (requestStop)
                            return;

                        if (synchroInfo.SynchroOldMessagesNeed)
                            ImapDeleteOldUid(synchroInfo);

                        // Saves the UIDNext, message count and UIDVALIDITY gathered above, and
                        // only after the fetch and prune for this folder have finished.
                        UpdateSynchroMailboxStruct(synchroInfo);
                    }
                    // Runs after all folders. It throws the restart exception when rows marked -1
                    // were found and reset, so a further pass uploads them.
                    CheckSubscribeMailboxOn();
                }
                catch (ImapMailboxChangedException)
                {
                    continue;
                }
                break;
            }
            while (!requestStop);

            // Once the passes settle, identity rows are linked to existing message rows, so only
            // messages that are really new stay unlinked and get counted below.
            MatchMailIdentifikatory();

            // Fresh unsignalled events for each session. The fetch thread waits until the
            // consumer's first checkHasMoreMessages signals NeedNextDataEvent.
            NeedNextDataEvent = new AutoResetEvent(false);
            DataReadyEvent = new AutoResetEvent(false);

            // When nothing is pending, the slot is emptied and DataReadyEvent set up front, so the
            // first checkHasMoreMessages returns at once and reports that no messages remain.
            newMessagesCount = GetMessagesCount();
            if (newMessagesCount > 0 && !requestStop)
            {
                Thread ImapFetchThread = new Thread(this.ImapFetchThread);
                ImapFetchThread.Start();
            }
            else
            {
                mailItem = null;
                DataReadyEvent.Set();
            }
        }

        /// <summary>
        /// Finds this account's identity rows with MID_IMAPUID = -1 and resets them to 0. That
        /// makes them match the MID_IMAPUID = 0 selection in CreateMessages. The connection is
        /// closed before the restart exception is thrown, so the next pass uploads those messages.
        /// </summary>
        private void CheckSubscribeMailboxOn()
        {
            Connection conn = new Connection();
            Command comm = new Command();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            // Type.Missing passed by reference fills ADODB's optional RecordsAffected argument.
            object retVal, recordsAffected = Type.Missing;
            string s = "SELECT MID_IMAPUID FROM CDN.MailIdentyfikatory WHERE MID_IMAPUID=-1 AND MID_MKEID = " + Mkeid.ToString();
            comm.CommandText = s;
            comm.ActiveConnection = conn;
            Recordset r = comm.Execute(out retVal, ref recordsAffected, -1);
            bool changeMade = r.RecordCount > 0;

            if (changeMade)
            {
                s = "UPDATE CDN.MailIdentyfikatory SET MID_IMAPUID=0 WHERE MID_IMAPUID=-1 AND MID_MKEID =" + Mkeid.ToString();
                comm.CommandText = s;
                comm.ActiveConnection = conn;
                comm.Execute(out retVal, ref recordsAffected, -1);
            }

            conn.Close();
            if (changeMade)
                throw new ImapMailboxChangedException();
        }

        /// <summary>
        /// Uploads messages that exist only in the database: rows with MID_IMAPUID = 0 in
        /// subscribed, selectable folders of this account. Ordering by MID_MFLID lets each folder
        /// be selected once for a run of rows. A row with no matching DaneBinarne content is
        /// skipped and keeps MID_IMAPUID = 0, so it is tried again on later passes.
        /// </summary>
        private void CreateMessages()
        {
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            List<ImapMessageIdentity> identities;
            GetMessagesIdentity(conn, out identities, "MID_IMAPUID =0 AND MID_DoUsuniecia IS NULL AND MFL_ImapSubskrypcja = 1 AND MFL_ImapNoSelect =0 AND MFL_MKEID = " + Mkeid.ToString() + " ORDER BY MID_MFLID", false);
            if (requestStop)
                return;

            string command;
            Recordset r;
            string lastMailbox = "";
            foreach (ImapMessageIdentity identity in identities)
            {
                if (requestStop)
                    return;

                // If a pending move source row with MID_DoUsuniecia = 1 still carries the same
                // identity, the message already exists on the server, so appending it would create
                // a second copy and the row is left alone.
                if (identity.ImapIdentity.Length > 0)
                {
                    command = "SELECT MID_ImapIdentity FROM [CDN].[MailIdentyfikatory] " +
                            "INNER JOIN [CDN].[MailFoldery] ON [MID_MFLID] = [MFL_MFLID] WHERE MID_MWDID IS NULL AND MID_DoUsuniecia=1 AND MFL_ImapSubskrypcja = 1 AND MID_IMAPUID>0 AND MID_ImapIdentity = '" + identity.ImapIdentity + "' AND MFL_MKEID = " + Mkeid.ToString();
                    r = new Recordset();
                    r.Open(command, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                    if (!r.BOF && !r.EOF && r.RecordCount > 0)
                    {
                        continue;
                    }
                }

                if (lastMailbox != identity.MailBox)
                {
                    lastMailbox = identity.MailBox;
                    // Selection happens only when the folder changes. SafeSelectMailbox may throw
                    // the restart exception here if the folder's UIDVALIDITY has changed.
                    SafeSelectMailbox(identity.MailBox, identity.MailBoxUidVal);
                }

                long resultUID = -1;

                command = "SELECT [DAB_DABID],[DAB_MagazynDanych],[DAB_MagazynDanychId],[DAB_Typ],[DAB_Flaga],[DAB_TwAID],[DAB_Wartosc],[DAB_Rozmiar],[DAB_RozmiarWartosci],[DAB_NazwaPliku]" +
                    ",[DAB_Nazwa],[DAB_Rozszerzenie],[DAB_Sciezka],[DAB_Wersja],[DAB_OpeZalID],[DAB_StaZalId],[DAB_TS_Zal],[DAB_OpeModID],[DAB_StaModId],[DAB_TS_Mod],[DAB_GUID] " +
                    "FROM [CDN].[DaneBinarne] WHERE DAB_Typ =15 AND DAB_TwAID= " + identity.MWDID.ToString();
                r = new Recordset();
                r.Open(command, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                if (!r.BOF && !r.EOF && r.RecordCount > 0)
                {
                    // The stored content is written by the native LoadImageToFileWChar to a
                    // temporary file named after DAB_NazwaPliku, then streamed to the server and
                    // deleted.
                    string tempPath = Path.Combine(Path.GetTempPath(), (string)r.Fields[9].Value);  //[DAB_NazwaPliku]
                    int dataLength = Convert.ToInt32(r.Fields[7].Value); //[DAB_Rozmiar]
                    int realDataLength = Convert.ToInt32(r.Fields[8].Value); //[DAB_RozmiarWartosci]
                    LoadImageToFileWChar(r, "DAB", 0, tempPath);
                    using (FileStream fs = File.Open(tempPath, FileMode.Open))
                    {
                        string[] flags = new string[] { };
                        if (identity.Status == 0)
                            flags = new string[] { IMAP_t_MsgFlags.Draft };

                        DateTime date1 = Convert.ToDateTime(r.Fields[19].Value); //[DAB_TS_Mod]
                        // The length passed to the append comes from DAB_Rozmiar when it is
                        // positive and from DAB_RozmiarWartosci otherwise. For example 0 and 2048
                        // give 2048, while 4096 and 2048 give 4096.
                        int lengthTemp = realDataLength;
                        if (dataLength > 0)
                            lengthTemp = dataLength;
                        resultUID = imap.StoreMessage(identity.MailBox, flags, date1, fs, lengthTemp);
                        fs.Close();
                    }
                    File.Delete(tempPath);

                    // A result below 1 is treated as no UID returned, and the new copy is looked
                    // for by search among UIDs at or above the folder's stored UIDNext.
                    if (resultUID < 1)
                    {
                        GetUIdAfterCreateMessage(conn, identity, ref resultUID);
                    }

                    if (resultUID > 0)
                    {
                        // A one-UID range "N:N", fetched by UID, asks only for the identity item
                        // so the uploaded copy gets the same identity that later fetches will
                        // compute.
                        IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(resultUID.ToString() + ":" + resultUID.ToString());
                        IMAP_t_Fetch_i[] items = new IMAP_t_Fetch_i[1];
                        if (SupportGMMsgId)
                            items[0] = new IMAP_t_Fetch_i_X_GM_MSGID();
                        else
                            items[0] = new IMAP_t_Fetch_i_Rfc822Header();

                        // Cleared before the fetch so that an empty value afterwards really means
                        // the callback found no identity.
                        UidCreateMessage = "";
                        imap.Fetch(true, seqSet, items, this.FetchUidCreateMessageCallback);
                        if (UidCreateMessage.Length > 0)
                        {
                            // Writing the identity to both the identifier row and the message row
                            // lets MatchMailIdentifikatory and FetchUidCallback map later server
                            // copies back to this message.
                            conn.Execute("UPDATE cdn.MailIdentyfikatory SET MID_IMAPUID=" + resultUID.ToString() + " ,MID_ImapIdentity = '" + UidCreateMessage + "' WHERE MID_MWDID = " + identity.MWDID.ToString() + " AND MID_MFLID=" + identity.Mflid.ToString(), out _);
                            conn.Execute("UPDATE cdn.MailWiadomosci SET MWD_ImapIdentity = '" + UidCreateMessage + "' WHERE MWD_MWDID = " + identity.MWDID.ToString(), out _);

                            // Counters move only when the stored UIDNext equals the new UID.
                            // Stored 57 with appended UID 57 gives UIDNext 58 and one more
                            // message. With a stored 50 nothing changes, and ImapFetchUid later
                            // scans from 50.
                            conn.Execute("UPDATE cdn.MailFoldery SET MFL_ImapMessages = MFL_ImapMessages+1, MFL_ImapUIDNext = MFL_ImapUIDNext + 1 WHERE MFL_ImapUIDNext = " + resultUID.ToString() + "AND MFL_MFLID = " + identity.Mflid.ToString(), out _);

                            //MoveMessages wykona FETCH, jeśli te miało miejsce, to usuwamy cały plik w DaneBianrne
                            conn.Execute("DELETE T FROM [CDN].[DaneBinarne] T INNER JOIN cdn.MailWiadomosci ON DAB_TwAID = MWD_MWDID WHERE MWD_STATUS NOT IN (0,6) AND DAB_Typ =15 AND DAB_TwAID=" + identity.MWDID.ToString(), out _);
                        }
                        else
                        {
                            //to i tak wyszukamy w IMAP za pomocą ID
                            conn.Execute("UPDATE cdn.MailIdentyfikatory SET MID_IMAPUID=-2 WHERE MID_MWDID = " + identity.MWDID.ToString() + " AND MID_MFLID=" + identity.Mflid.ToString(), out _);

                            //MoveMessages wykona FETCH, jeśli te miało miejsce, to usuwamy cały plik w DaneBianrne
                            conn.Execute("DELETE T FROM [CDN].[DaneBinarne] T INNER JOIN cdn.MailWiadomosci ON DAB_TwAID = MWD_MWDID WHERE MWD_STATUS NOT IN (0,6) AND DAB_Typ =15 AND DAB_TwAID=" + identity.MWDID.ToString(), out _);
                        }
                    }

                }
            }
            conn.Close();
        }

        /// <summary>
        /// Builds one SELECT over the identifier rows joined to their folders. For non-move queries
        /// it also joins the message rows and adds MWD_SerwerID and MWD_Status as fields 8 and 9.
        /// The query text goes after WHERE and may end with ORDER BY. Fields are read by position,
        /// so the column order here and the indexes below must change together.
        /// </summary>
        private void GetMessagesIdentity(Connection connection, out List<ImapMessageIdentity> ids, string query, bool moveMessageQuery)
        {
            ids = new List<ImapMessageIdentity>();
            string command = "SELECT MID_MWDID, MID_MFLID, MFL_ImapMailBox, MID_ImapIdentity, MFL_ImapUIDValidity, MFL_ImapUIDNext, MID_IMAPUID, MID_MFLIDDocelowy";
            if (!moveMessageQuery)
                command += ", MWD_SerwerID, MWD_Status";
            command += " FROM [CDN].[MailIdentyfikatory] ";
            if (!moveMessageQuery)
                command += " INNER JOIN [CDN].[MailWiadomosci] ON [MID_MWDID] = [MWD_MWDID]";
            command += " INNER JOIN [CDN].[MailFoldery] ON [MID_MFLID] = [MFL_MFLID] WHERE " + query;

            Recordset r = new Recordset();
            r.Open(command, connection, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
            // The RecordCount test stops an empty recordset from being read. If a stop is
            // requested mid-read, the list returned holds only the rows read so far.
            while (!r.BOF && !r.EOF && r.RecordCount > 0)
            {
                if (requestStop)
                    return;

                long MWDID = RSHelper.GetValOrDefaultLong(r.Fields[0].Value);
                int MFLID = (int)RSHelper.GetValOrDefaultLong(r.Fields[1].Value);
                string MailBox = RSHelper.GetValOrDefaultString(r.Fields[2].Value);
                string imapIdentity = RSHelper.GetValOrDefaultString(r.Fields[3].Value);
                long uidVal = RSHelper.GetValOrDefaultLong(r.Fields[4].Value);
                long UidNext = RSHelper.GetValOrDefaultLong(r.Fields[5].Value);
                long UID = RSHelper.GetValOrDefaultLong(r.Fields[6].Value);
                int MFLIDDocel = (int)RSHelper.GetValOrDefaultLong(r.Fields[7].Value);

                // Move queries don't join the message table, so those identities carry an empty
                // MessageId and Status 0.
                string messageID = "";
                long Status = 0;
                if (!moveMessageQuery)
                {
                    messageID = RSHelper.GetValOrDefaultString(r.Fields[8].Value);
                    Status = RSHelper.GetValOrDefaultLong(r.Fields[9].Value);
                }

                ids.Add(new ImapMessageIdentity
                {
                    MWDID = MWDID,
                    Mflid = MFLID,
                    MailBox = MailBox,
                    MailBoxUidVal = uidVal,
                    MailBoxUidNext = UidNext,
                    ImapIdentity = imapIdentity,
                    MessageId = messageID,
                    Status = (int)Status,
                    UID = UID,
                    MflidDestination = MFLIDDocel
                });
                r.MoveNext();
            }
        }

        /// <summary>
        /// Finds the UID of a message just appended or moved when the server returned none. The
        /// target folder must be selected. Only UIDs at or above MailBoxUidNext count as
        /// candidates, and the last candidate wins. For example, with UIDNext 120 a result of 15
        /// and 121 picks 121, while 121 and 125 pick 125 but flag a duplicate. Stages narrow the
        /// search while nothing or more than one is found.
        /// </summary>
        private void GetUIdAfterCreateMessage(Connection connection, ImapMessageIdentity identity, ref long resultUID)
        {
            int[] foundUids = new int[0];
            bool duplicateFound = false;
            // The Message-ID search runs only when the caller passed exactly -1; any other value
            // below 1 skips it.
            if (resultUID == -1)
            {
                if (identity.MessageId.Length > 0)
                {
                    foundUids = imap.Search(true, Encoding.UTF8, new IMAP_Search_Key_Header("Message-ID", identity.MessageId));
                }
                foreach (int uid in foundUids)
                {
                    if (uid >= identity.MailBoxUidNext)
                    {
                        if (resultUID > -1)
                            duplicateFound = true;
                        resultUID = uid;
                    }
                }
            }

            // A search group sends its keys together, so the server returns only messages matching
            // both Message-ID and Subject, which narrows down duplicates.
            if (resultUID == -1 | duplicateFound)
            {
                IMAP_Search_Key_Group searchGroup = new IMAP_Search_Key_Group();
                if (identity.MessageId.Length > 0)
                    searchGroup.Keys.Add(new IMAP_Search_Key_Header("Message-ID", identity.MessageId));

                string strippedSubject = "";
                string clientName = "";
                string queryCommand = "SELECT MWD_Temat, MWD_Adresaci, MWD_Watek FROM [CDN].[MailWiadomosci] WHERE [MWD_MWDID] = " + identity.MWDID.ToString();
                Recordset r = new Recordset();
                r.Open(queryCommand, connection, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                if (!r.BOF && !r.EOF && r.RecordCount > 0)
                {
                    strippedSubject = RSHelper.GetValOrDefaultString(r.Fields[0].Value);
                    string threadDetails = RSHelper.GetValOrDefaultString(r.Fields[2].Value);
                    // Extracts clientName when the subject ends in a bracket holding
                    // "prefix:thread" and the thread part equals MWD_Watek, ignoring case. "Order
                    // status [ab:T42]" with MWD_Watek "t42" gives wat "ab:T42", colon at 2, and
                    // clientName "Order status ". A leading '[' or colon fails the position
                    // checks.
                    if (strippedSubject.Length > (threadDetails.Length + 1) && threadDetails.Length > 0 && strippedSubject.Contains('[') && strippedSubject.Contains(']'))
                    {
                        int pos1 = strippedSubject.LastIndexOf('[');
                        int pos2 = strippedSubject.LastIndexOf(']');
                        if (pos1 > 0 && pos2 > 0 && pos1 < pos2)
                        {
                            string wat = strippedSubject.Substring(pos1 + 1, (pos2 - pos1) - 1);
                            int pt = wat.IndexOf(':');
                            if (pt > 0)
                            {
                                if (wat.Substring(pt + 1).ToLower() == threadDetails.ToLower())
                                    clientName = strippedSubject.Substring(0, pos1);
                            }
                        }
                    }
                }
                if (strippedSubject.Length > 0)
                    searchGroup.Keys.Add(new IMAP_Search_Key_Header("Subject", strippedSubject));
                if (searchGroup.Keys.Count > 0)
                {
                    foundUids = imap.Search(true, Encoding.UTF8, searchGroup);
                    // Each stage starts from -1, so a candidate from the previous stage is
                    // discarded and replaced by this stage's result.
                    resultUID = -1;
                    duplicateFound = false;
                    foreach (int uid in foundUids)
                    {
                        if (uid >= identity.MailBoxUidNext)
                        {
                            if (resultUID > -1)
                                duplicateFound = true;
                            resultUID = uid;
                        }
                    }
                }

                //w ostateczności, próbujemy wyszukać tylko po Message-ID oraz clientName
                if (resultUID == -1)
                {
                    searchGroup = new IMAP_Search_Key_Group();
                    if (identity.MessageId.Length > 0)
                        searchGroup.Keys.Add(new IMAP_Search_Key_Header("Message-ID", identity.MessageId));
                    if (clientName.Length > 0)
                        searchGroup.Keys.Add(new IMAP_Search_Key_Header("Subject", clientName));
                    if (searchGroup.Keys.Count > 0)
                    {
                        foundUids = imap.Search(true, Encoding.UTF8, searchGroup);
                        resultUID = -1;
                        duplicateFound = false;
                        foreach (int uid in foundUids)
                        {
                            if (uid >= identity.MailBoxUidNext)
                            {
                                if (resultUID > -1)
                                    duplicateFound = true;
                                resultUID = uid;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects a folder and returns its message count and UIDVALIDITY, asking STATUS when
        /// SELECT reported -1 for either. A known stored UIDVALIDITY (UIDVal &gt; 0) that differs
        /// from the server's deletes the folder's rows with UIDs, resets its counters and stores
        /// the new value before the restart exception. Stored 1700 against server 1805 gives
        /// UIDNext 1. UIDVal 0 never resets anything.
        /// </summary>
        private ImapSelectResponse SafeSelectMailbox(string mailbox, long UIDVal)
        {
            ImapSelectResponse msgCounts = null;
            try
            {
                msgCounts = imap.SelectFolder(mailbox);
                if (msgCounts.MessageCount == -1 || msgCounts.Uidvalidity == -1)
                {
                    IMAP_r_u_Status status = imap.FolderStatus(mailbox)[0];
                    msgCounts.MessageCount = status.MessagesCount;
                    msgCounts.Uidvalidity = status.FolderUid;
                }
            }
            catch (IMAP_ClientException z)
            {
                imap.LogAddException(String.Format(Resources.MailReceiverImap_NieMoznaOtworzycFolderu, mailbox, UIDVal), z);

                // A missing folder triggers reconciliation, which normally throws
                // ImapMailboxChangedException. If it returns without throwing, the folder exists
                // but cannot be selected, so the error is raised in a form that does not restart
                // the pass.
                if (z.StatusCode.ToUpper() == "NO")
                {
                    //nie ma folderu na serwerze, zmieniamy na niesynchronizowany
                    UpdateAfterServerMailboxChanged();
                    throw new MailClientException(z.Message, z);
                }
                else
                    throw;
            }

            // UIDs are only valid under the UIDVALIDITY they were read with, so every stored UID
            // for the old value is dropped and the folder is read again from UID 1.
            if (msgCounts.Uidvalidity != UIDVal && UIDVal > 0)
            {
                Connection conn = new Connection();
                conn.CursorLocation = CursorLocationEnum.adUseClient;
                conn.Open(ConfigConnectionString, "", "", -1);

                string commandString = "DELETE T FROM CDN.MailIdentyfikatory AS T INNER JOIN CDN.MailFoldery ON MFL_MFLID = MID_MFLID " +
                    "WHERE MID_IMAPUID >0 AND MFL_ImapUIDValidity = " + UIDVal.ToString() + " AND MFL_ImapMailBox =N'" + mailbox.Replace("'", "''") + "' AND MFL_MKEID=" + Mkeid.ToString() + " " + 
                    "UPDATE CDN.MailFoldery SET MFL_ImapMessages = 0, MFL_ImapUIDNext =1, MFL_ImapUIDValidity = '" + msgCounts.Uidvalidity.ToString() + 
                    "' WHERE MFL_ImapUIDValidity = " + UIDVal.ToString() + " AND MFL_ImapMailBox =N'" + mailbox.Replace("'", "''") + "' AND MFL_MKEID=" + Mkeid.ToString();

                conn.Execute(commandString, out _);
                conn.Close();
                throw new ImapMailboxChangedException();
            }
            return msgCounts;
        }

        /// <summary>
        /// Compares this account's subscribed folders in the database with the server's selectable
        /// folders by exact path, one-to-one. Missing folders get their pending moves restored and
        /// become local, unsubscribed folders. Folders whose UIDVALIDITY changed get their UIDs
        /// reset. Either case ends in the restart exception; a rename branch alone doesn't raise
        /// it.
        /// </summary>
        private void UpdateAfterServerMailboxChanged()
        {
            char sep = imap.FolderSeparator;
            string command = "SELECT MFL_ImapMailBox, MFL_ImapUIDValidity, MFL_Systemowy, MFL_MFLID, MFL_Nazwa FROM CDN.MailFoldery WHERE MFL_ImapSubskrypcja = 1 AND MFL_ImapNoSelect = 0 AND MFL_MKEID=" + Mkeid.ToString();
            List<ImapMailBox> mailBoxes = new List<ImapMailBox>();
            Recordset r2 = new Recordset();
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            r2.Open(command, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);

            while (!r2.EOF)
            {
                if (requestStop)
                    return;

                string serverPath = RSHelper.GetValOrDefaultString(r2.Fields[0].Value);
                long longUIDVal = RSHelper.GetValOrDefaultLong(r2.Fields[1].Value);
                ImapMailBox mbox = new ImapMailBox { ServerPath = serverPath, UIdValidity = longUIDVal, Systemowy = Convert.ToInt32(r2.Fields[2].Value), MFLID = Convert.ToInt32(r2.Fields[3].Value), Name = (string)r2.Fields[4].Value };
                mailBoxes.Add(mbox);
                r2.MoveNext();
            }

            List<ImapMailBox> serverBoxes = new List<ImapMailBox>();
            foreach (IMAP_r_u_List fld in imap.GetFolders("*"))
            {
                if (requestStop)
                    return;

                bool noSelect = false;
                foreach (string fa in fld.FolderAttributes)
                {
                    // The attribute test ignores case, so a \Noselect attribute in any letter case
                    // excludes the folder.
                    if (fa.ToUpper() == "\\NOSELECT")
                    {
                        noSelect = true;
                    }
                }
                if (!noSelect)
                {
                    // One STATUS round trip per selectable server folder supplies the UIDVALIDITY
                    // that is compared below.
                    long uidval = imap.FolderStatus(fld.FolderName)[0].FolderUid;
                    ImapMailBox mbox = new ImapMailBox { ServerPath = fld.FolderName, UIdValidity = uidval };
                    serverBoxes.Add(mbox);
                }
            }

            bool changeObserved = false;
            foreach (ImapMailBox mailbox in mailBoxes)
            {
                if (requestStop)
                    return;

                foreach (ImapMailBox serverBox in serverBoxes)
                {
                    // The Matched flags make the pairing one-to-one, so a database folder is never
                    // paired with two server entries or the reverse.
                    if (mailbox.ServerPath == serverBox.ServerPath && !mailbox.Matched && !serverBox.Matched)
                    {
                        mailbox.Matched = true;
                        serverBox.Matched = true;
                        if (mailbox.UIdValidity != serverBox.UIdValidity)
                        {
                            mailbox.UIdValidity = serverBox.UIdValidity;
                            mailbox.Action = MailboxAction.ChangedUid;
                        }
                    }
                }
                if (!mailbox.Matched)
                {
                    string logm = "Nie można synchronizować folderu \"" + mailbox.ServerPath + "\", folder nie istnieje na serwerze IMAP. Folder został zmieniony na lokalny, wiadomości które nie zostały pobrane w całości nie będą mogły być wyświetlone.";
                    synchroErrors.Add(logm);
                    imap.LogAddText(logm);

                    List<ImapMessageIdentity> ids;
                    GetMessagesIdentity(conn, out ids, "MID_MWDID IS NULL AND MID_DoUsuniecia=1 AND MFL_ImapSubskrypcja = 1 AND MID_IMAPUID>0 AND MID_MFLID = " + mailbox.MFLID.ToString() + " OR MID_MFLIDDocelowy=" + mailbox.MFLID.ToString() + " ORDER BY MID_MFLID", true);
                    foreach (ImapMessageIdentity identity in ids)
                    {
                        // For each pending move touching the missing folder, looks for the waiting
                        // destination row. When it is found, the identity gets that message's id,
                        // server id and status, and RestoreMovedMessages reverts the move under a
                        // synthesised server error that names the folder.
                        string queryCommand = "select MID_MWDID, MWD_SerwerID, MWD_Status, MFL_ImapMailBox FROM CDN.MailIdentyfikatory " +
                            "JOIN CDN.MailWiadomosci ON MID_MWDID = MWD_MWDID\r\n" +
                            "join cdn.MailFoldery on MID_MFLID = MFL_MFLID\r\n" +
                            "where MID_MFLID = " + identity.MflidDestination.ToString() + " AND MID_ImapIdentity = '" + identity.ImapIdentity + "' AND MFL_ImapSubskrypcja = 1 AND MFL_ImapNoSelect =0 AND MID_IMAPUID =0 AND MID_DoUsuniecia IS NULL";
                        Recordset r = new Recordset();
                        r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                        if (!r.BOF && !r.EOF && r.RecordCount > 0)
                        {
                            identity.MWDID = RSHelper.GetValOrDefaultLong(r.Fields[0].Value);
                            identity.MessageId = RSHelper.GetValOrDefaultString(r.Fields[1].Value);
                            identity.Status = (int)RSHelper.GetValOrDefaultLong(r.Fields[2].Value);
                            string backToMailbox = RSHelper.GetValOrDefaultString(r.Fields[3].Value);

                            RestoreMovedMessages(conn, identity, backToMailbox, new IMAP_ClientException(new IMAP_r_ServerStatus("", String.Format(Resources.MailReceiverImap_FolderNieIsniejeNaSerwerze, mailbox.ServerPath))));
                        }
                    }

                    //jako niesynchronizowany
                    string disableFolder = "UPDATE CDN.MailFoldery SET MFL_ImapMailBox = '', MFL_ImapSubskrypcja = 0 WHERE MFL_MFLID = " +
                        mailbox.MFLID.ToString() + "; UPDATE T SET MWD_ImapTylkoNaglowek=0 FROM CDN.MailWiadomosci AS T INNER JOIN CDN.MailIdentyfikatory ON MID_MWDID=MWD_MWDID WHERE MID_MFLID=" + mailbox.MFLID.ToString();
                    // The folder loses its server path and subscription, and its messages have
                    // MWD_ImapTylkoNaglowek cleared.
                    command = disableFolder;
                    conn.Execute(command, out _);
                    changeObserved = true;
                }
                else if (mailbox.Action == MailboxAction.ChangedName)
                {
                    //zmiana nazwy
                    command = "UPDATE CDN.MailFoldery SET MFL_ImapMailBox = N'" + mailbox.ServerPath.Replace("'", "''") + "', MFL_Nazwa = N'" + mailbox.Name.Replace("'", "''") + "' WHERE MFL_MFLID = " + mailbox.MFLID.ToString();
                    conn.Execute(command, out _);
                }
                else if (mailbox.Action == MailboxAction.ChangedUid)
                {
                    //zmiana uidvalidity
                    command = "UPDATE CDN.MailFoldery SET MFL_ImapMessages = 0, MFL_ImapUIDNext =1, MFL_ImapUIDValidity = " + mailbox.UIdValidity.ToString() + " WHERE MFL_MFLID = " + mailbox.MFLID.ToString() +
                        " DELETE CDN.MailIdentyfikatory WHERE MID_IMAPUID >0 AND MID_MFLID = " + mailbox.MFLID.ToString();
                    // Resetting UIDNext to 1 and deleting the UID rows makes ImapFetchUid read the
                    // whole folder again under the new UIDVALIDITY.
                    conn.Execute(command, out _);
                    changeObserved = true;
                }
            }
            conn.Close();

            if (changeObserved)
                throw new ImapMailboxChangedException();
        }

        /// <summary>
        /// Computes the identity of a single fetched response the same way FetchUidCallback and
        /// FetchImapMessageCallback do, either the X-GM-MSGID as decimal text or the SHA-256 hash
        /// of the header bytes. That match is what ties the uploaded copy to the row that created
        /// it. A response without the needed item leaves the slot empty.
        /// </summary>
        private void FetchUidCreateMessageCallback(object sender, EventArgs<IMAP_r_u> e)
        {
            if (!(e.Value is IMAP_r_u_Fetch))
                return;
            IMAP_r_u_Fetch fetch = (IMAP_r_u_Fetch)e.Value;
            long validUid = fetch.UID.UID;
            string id = "";
            if (SupportGMMsgId)
            {
                if (fetch.X_GM_MSGID == null)
                    return;
                id = fetch.X_GM_MSGID.MsgID.ToString();
            }
            else
            {
                if (fetch.Rfc822Header == null)
                    return;
                byte[] headerBody = new byte[fetch.Rfc822Header.Stream.Length];
                fetch.Rfc822Header.Stream.Position = 0;
                fetch.Rfc822Header.Stream.Read(headerBody, 0, (int)fetch.Rfc822Header.Stream.Length);
                id = Net_Utils.GetHashAsString(SHA256.Create(), headerBody);
            }
            UidCreateMessage = id;
        }

        /// <summary>
        /// Replays local deletes and moves on the server. Source rows with MID_DoUsuniecia = 1, no
        /// message link and a UID are walked in folder order. Rows with an identity and a waiting
        /// destination row are moved first. Every source row is then deleted from the database and
        /// flagged \Deleted on the server. EXPUNGE runs before each folder switch, because the
        /// flags only affect the selected folder.
        /// </summary>
        private void MoveAndDeleteMessages()
        {
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            List<ImapMessageIdentity> identities;
            GetMessagesIdentity(conn, out identities, "MID_MWDID IS NULL AND MID_DoUsuniecia=1 AND MFL_ImapSubskrypcja = 1 AND MID_IMAPUID>0 AND MFL_MKEID = " + Mkeid.ToString() + " ORDER BY MID_MFLID", true);

            string lastMailbox = "";
            foreach (ImapMessageIdentity identity in identities)
            {
                if (requestStop)
                    return;

                if (lastMailbox != identity.MailBox)
                {
                    if (lastMailbox.Length > 0)
                        imap.Expunge();

                    lastMailbox = identity.MailBox;
                    SafeSelectMailbox(identity.MailBox, identity.MailBoxUidVal);
                }
                // A one-UID range addressing the source message, used by both the move and the
                // \Deleted flag below.
                IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(identity.UID.ToString() + ":" + identity.UID.ToString());
                if (identity.ImapIdentity.Length > 0)
                {
                    string queryCommand = "select MFL_ImapMailBox, MFL_ImapUIDValidity, MFL_ImapUIDNext FROM cdn.MailIdentyfikatory AS t1 \r\n" +
                        "inner join cdn.MailFoldery AS t2 on t1.MID_MFLID = t2.MFL_MFLID\r\n" +
                        "where MID_MFLID = " + identity.MflidDestination.ToString() + " AND MID_ImapIdentity = '" + identity.ImapIdentity + "' AND MFL_ImapSubskrypcja = 1 AND MFL_ImapNoSelect =0 AND MID_IMAPUID =0 AND MID_DoUsuniecia IS NULL";
                    Recordset r = new Recordset();
                    r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                    if (!r.BOF && !r.EOF && r.RecordCount > 0)
                    {
                        string destMailbox = RSHelper.GetValOrDefaultString(r.Fields[0].Value);
                        long destMailboxUidVal = RSHelper.GetValOrDefaultLong(r.Fields[1].Value);
                        long nextUid = RSHelper.GetValOrDefaultLong(r.Fields[2].Value);

                        Recordset r2 = conn.Execute("SELECT MID_MWDID, MWD_SerwerID, MWD_Status, MID_MKEID FROM CDN.MailIdentyfikatory JOIN CDN.MailWiadomosci ON MID_MWDID = MWD_MWDID WHERE MID_IMAPUID=0 AND MID_DoUsuniecia IS NULL AND MID_MFLID=" +
                            identity.MflidDestination.ToString() + " AND MID_ImapIdentity='" + identity.ImapIdentity + "'", out _);
                        if (r2.RecordCount > 0)
                        {
                            // A destination row that belongs to another account is skipped
                            // entirely, leaving the source row in place to be selected again on a
                            // later pass.
                            if (RSHelper.GetValOrDefaultLong(r2.Fields[3].Value) != Mkeid)
                                continue;

                            identity.MWDID = RSHelper.GetValOrDefaultLong(r2.Fields[0].Value);
                            identity.MessageId = RSHelper.GetValOrDefaultString(r2.Fields[1].Value);
                            identity.Status = (int)RSHelper.GetValOrDefaultLong(r2.Fields[2].Value);
                        }
                        long newUID = -1;
                        IMAP_ClientException moveException = null;
                        try
                        {
                            newUID = imap.MoveMessages(true, seqSet, destMailbox, false, false);
                            // When no UID comes back, the destination folder is selected and
                            // searched from its stored UIDNext. The source folder is then selected
                            // again, and lastMailbox updated, so the STORE and EXPUNGE below act
                            // on the right folder.
                            if (newUID < 1) //prawdopodobnie brak obsługi MOVE
                            {
                                SafeSelectMailbox(destMailbox, destMailboxUidVal);
                                identity.MailBoxUidNext = nextUid;
                                GetUIdAfterCreateMessage(conn, identity, ref newUID);
                                lastMailbox = identity.MailBox;
                                SafeSelectMailbox(identity.MailBox, identity.MailBoxUidVal);
                            }
                        }
                        catch (IMAP_ClientException z)
                        {
                            moveException = z;
                        }

                        // A thrown error or a UID that still can't be found both revert the move;
                        // the source message is then neither deleted nor flagged.
                        if (moveException != null || newUID < 1)
                        {
                            RestoreMovedMessages(conn, identity, destMailbox, moveException);
                            continue;
                        }
                        else
                        {
                            if (newUID > 0)
                            {
                                conn.Execute("UPDATE cdn.MailIdentyfikatory SET MID_IMAPUID=" + newUID.ToString() + " WHERE MID_MWDID=" + identity.MWDID.ToString() +
                                " AND MID_MFLID=" + identity.MflidDestination.ToString() + " AND MID_ImapIdentity = '" + identity.ImapIdentity + "' AND MID_IMAPUID =0 AND MID_DoUsuniecia IS NULL", out _);

                                // The same conditional counter bump as in CreateMessages, applied
                                // to the destination folder.
                                conn.Execute("UPDATE cdn.MailFoldery SET MFL_ImapMessages = MFL_ImapMessages+1, MFL_ImapUIDNext = MFL_ImapUIDNext + 1 WHERE MFL_ImapUIDNext = " + newUID.ToString() + "AND MFL_MFLID = " + identity.MflidDestination.ToString(), out _);
                            }
                        }
                    }
                    // Clears the identity on every move row for this message and destination, so
                    // CreateMessages' duplicate test stops matching it.
                    conn.Execute("UPDATE cdn.MailIdentyfikatory SET MID_ImapIdentity = NULL WHERE MID_DoUsuniecia=1 AND MID_ImapIdentity='" + identity.ImapIdentity + "' AND MID_MFLIDDocelowy=" + identity.MflidDestination.ToString(), out _);
                }

                // Runs for every source row, with or without an identity. The \Deleted flag
                // removes the message at the next EXPUNGE.
                conn.Execute("DELETE cdn.MailIdentyfikatory WHERE MID_DoUsuniecia=1 AND MID_MFLID = " + identity.Mflid.ToString() + "AND MID_IMAPUID = " + identity.UID.ToString(), out _);
                imap.StoreMessageFlags(true, seqSet, IMAP_Flags_SetType.Add, IMAP_t_MsgFlags.Parse(IMAP_t_MsgFlags.Deleted));
            }

            // The loop expunges only on folder changes, so the last selected folder is expunged
            // here.
            if (lastMailbox.Length > 0)
                imap.Expunge();

            conn.Close();
        }

        /// <summary>
        /// Reports and undoes a failed move. The error text names the subject in quotes, the source
        /// and the target, plus the server response when an exception is given, and goes to the log
        /// and to synchroErrors. The source row gets its message link back and loses its move
        /// markers. The waiting destination row is deleted and a history row is written with quotes
        /// doubled.
        /// </summary>
        private void RestoreMovedMessages(Connection connection, ImapMessageIdentity identity, string targetMailbox, IMAP_ClientException moveException)
        {
            string name = "";
            string errorData = "";
            string queryCommand = "SELECT [MWD_Temat] FROM [CDN].[MailWiadomosci] WHERE [MWD_MWDID] = " + identity.MWDID.ToString();
            Recordset r = connection.Execute(queryCommand, out _);
            if (r.RecordCount > 0)
            {
                name = "\"" + RSHelper.GetValOrDefaultString(r.Fields[0].Value) + "\"";
            }
            errorData = String.Format(Resources.MailReceiverImap_NieUdalosiePrzeniescWiadomosci, name, identity.MailBox, targetMailbox);
            if (moveException != null)
            {
                errorData += Resources.MailReceiverImap_SerwerOdpowiedzial + moveException.ResponseText;
                imap.LogAddException(errorData, moveException);
            }
            else
                imap.LogAddText(errorData);

            synchroErrors.Add(errorData);

            //naprawa danych
            queryCommand = "UPDATE cdn.MailIdentyfikatory SET MID_MWDID =" + identity.MWDID.ToString() + ", MID_DoUsuniecia=NULL, MID_MFLIDDocelowy = NULL WHERE MID_IMAPUID=" + identity.UID.ToString() + " AND MID_MFLID=" + identity.Mflid.ToString() + " AND MID_ImapIdentity='" + identity.ImapIdentity + "'";
            connection.Execute(queryCommand, out _);
            queryCommand = "DELETE cdn.MailIdentyfikatory WHERE MID_IMAPUID=0 AND MID_DoUsuniecia IS NULL AND MID_MFLID=" + identity.MflidDestination.ToString() + " AND MID_ImapIdentity='" + identity.ImapIdentity + "'";
            connection.Execute(queryCommand, out _);
            queryCommand = "INSERT INTO CDN.MailWiadomosciHistoria(MWH_MWDID, MWH_Akcja, MWH_Komentarz, MWH_OperatorWykonujacy, MWH_Data) VALUES( " + identity.MWDID.ToString() + ", 'Przywrócenie wiadomości do poprzedniego folderu', 'Błąd przenoszenia wiadomości z \"" + (identity.MailBox ?? "").Replace("'", "''") + "\" do \"" + (targetMailbox ?? "").Replace("'", "''") + "\"', '[SERWER IMAP]', GetDate())";
            connection.Execute(queryCommand, out _);
        }

        /// <summary>
        /// Returns the database's subscribed, selectable folder paths that also exist on the server
        /// as selectable. A path missing from the server triggers reconciliation and always ends in
        /// the restart exception, even if the reconciliation itself didn't throw. A path present
        /// but \Noselect on the server is quietly left out.
        /// </summary>
        private List<string> GetSynchroMailBoxList()
        {
            List<string> boxes = new List<string>();
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);

            string queryCommand = "SELECT MFL_ImapMailbox FROM [CDN].[MailFoldery] WHERE MFL_ImapSubskrypcja=1 AND MFL_ImapMailbox IS NOT NULL AND MFL_ImapNoSelect =0 AND MFL_MKEID = " + Mkeid.ToString();
            Recordset r = new Recordset();
            r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
            while (!r.BOF && !r.EOF && r.RecordCount > 0)
            {
                if (requestStop)
                    return boxes;

                boxes.Add(RSHelper.GetValOrDefaultString(r.Fields[0].Value));
                r.MoveNext();
            }
            conn.Close();

            // The server list is read once and compared by exact string; each database path stops
            // at its first matching entry.
            IMAP_r_u_List[] serverList = imap.GetFolders("*");
            List<string> result = new List<string>();
            foreach (string fld in boxes)
            {
                bool exists = false;
                bool noSelect = false;
                foreach (IMAP_r_u_List l in serverList)
                {
                    bool select = true;
                    foreach (string atr in l.FolderAttributes)
                    {
                        if (atr.ToUpper() == "\\NOSELECT")
                        {
                            select = false;
                            break;
                        }
                    }
                    if (fld == l.FolderName)
                    {
                        exists = true;
                        if (select)
                            noSelect = false;
                        else
                            noSelect = true;
                        break;
                    }
                }
                if (exists && !noSelect)
                    result.Add(fld);
                else if (!noSelect)
                {
                    UpdateAfterServerMailboxChanged();
                    throw new ImapMailboxChangedException();
                }
            }
            return result;
        }

        /// <summary>
        /// Counts this account's identity rows that have no message link and no MID_DoUsuniecia
        /// mark. The result decides whether the fetch thread starts and is what
        /// TotalMessagesToDownload reports.
        /// </summary>
        private int GetMessagesCount()
        {
            int resultCount = 0;
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);

            string queryCommand = "SELECT COUNT(*) FROM [CDN].[MailIdentyfikatory] WHERE MID_MWDID IS NULL AND MID_DoUsuniecia IS NULL AND MID_MKEID = " + Mkeid.ToString();
            Recordset r = new Recordset();
            r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
            if (!r.BOF && !r.EOF && r.RecordCount > 0)
            {
                resultCount = (int)RSHelper.GetValOrDefaultLong(r.Fields[0].Value);
            }

            conn.Close();

            return resultCount;
        }

        /// <summary>
        /// Reads the stored counters for a folder path. If either UIDNext or Messages is NULL, all
        /// three values stay 0, and a UIDVALIDITY of 0 keeps SafeSelectMailbox from resetting the
        /// folder. MFLID is read whenever the row exists. DBuIdNext and UIdNext start equal, so
        /// ImapFetchUid can later raise UIdNext and still remember where the scan began.
        /// </summary>
        private ImapMailBoxSynchroInfo CheckSynchroMailboxStruct(string ServerPath)
        {
            ImapMailBoxSynchroInfo mailboxInfio = new ImapMailBoxSynchroInfo();
            Connection conn = new Connection();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);

            string queryCommand = "SELECT MFL_ImapUIDNext, MFL_ImapMessages, MFL_ImapUIDValidity, MFL_MFLID FROM [CDN].[MailFoldery] WHERE MFL_ImapMailBox = N'" + ServerPath.Replace("'", "''") + "' AND MFL_MKEID = " + Mkeid.ToString();
            Recordset r = new Recordset();
            r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);

            long UIdNext = 0;
            long Messages = 0;
            long UIdValidity = 0;
            if (!r.BOF && !r.EOF && r.RecordCount > 0)
            {
                if (r.Fields[0].Value != null && r.Fields[1].Value != null && r.Fields[0].Value != DBNull.Value && r.Fields[1].Value != DBNull.Value)
                {
                    UIdNext = Convert.ToInt64(r.Fields[0].Value);
                    Messages = Convert.ToInt64(r.Fields[1].Value);
                    UIdValidity = RSHelper.GetValOrDefaultLong(r.Fields[2].Value);
                }
                mailboxInfio.MFLID = Convert.ToInt32(r.Fields[3].Value);
                mailboxInfio.DBuIdNext = UIdNext;
                mailboxInfio.DBMessages = Messages;
                mailboxInfio.UIdValidity = UIdValidity;
                mailboxInfio.UIdNext = UIdNext;
                mailboxInfio.ServerPath = ServerPath;
            }
            conn.Close();

            return mailboxInfio;
        }

        /// <summary>
        /// Writes the new UIDNext, count and UIDVALIDITY only while the stored UIDVALIDITY equals
        /// the new one or is 0 or NULL. A stored 1700 with a new 1700 or 0 is updated, but a stored
        /// 1805 is left untouched.
        /// </summary>
        private void UpdateSynchroMailboxStruct(ImapMailBoxSynchroInfo mailboxInfio)
        {
            Connection conn = new Connection();
            Command comm = new Command();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            object retVal, recordsAffected = Type.Missing;
            string s = string.Format("UPDATE [CDN].[MailFoldery] SET MFL_ImapUIDNext={0}, MFL_ImapMessages = {1}, MFL_ImapUIDValidity = {2} " +
                "WHERE (MFL_ImapUIDValidity = {2} OR COALESCE(MFL_ImapUIDValidity, 0) = 0) AND MFL_ImapMailBox = N'{3}' AND MFL_MKEID = {4}", mailboxInfio.UIdNext, mailboxInfio.Messages, mailboxInfio.UIdValidity, mailboxInfio.ServerPath.Replace("'", "''"),
                Mkeid
                );
            comm.CommandText = s;
            comm.ActiveConnection = conn;
            comm.Execute(out retVal, ref recordsAffected, -1);
            conn.Close();
        }

        /// <summary>
        /// Links unlinked identity rows to message rows of the same account that carry the same
        /// identity, writing one history row per link with the folder name. The history insert has
        /// to come first, because it selects rows by MID_MWDID IS NULL, which the UPDATE then
        /// fills.
        /// </summary>
        private void MatchMailIdentifikatory()
        {
            Connection conn = new Connection();
            CommandClass comm = new CommandClass();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            object retVal, recordsAffected = Type.Missing;

            string s = "INSERT into [CDN].[MailWiadomosciHistoria]([MWH_MWDID], [MWH_Akcja], [MWH_Komentarz], [MWH_OperatorWykonujacy], [MWH_Data])\r\n" +
                "SELECT t2.MWD_MWDID, 'dodanie do folderu ' + t3.MFL_Nazwa, '',  '[SERWER IMAP]', GETDATE() FROM CDN.MailIdentyfikatory AS t1\r\n" +
                "INNER JOIN  CDN.MailWiadomosci AS t2 ON t1.MID_ImapIdentity = t2.MWD_ImapIdentity AND t1.MID_MKEID = t2.MWD_MKEID\r\n" +
                "INNER JOIN CDN.MailFoldery AS t3 on t1.MID_MFLID = t3.Mfl_MFLID\r\n" +
                "WHERE t1.MID_MWDID IS NULL AND t1.MID_ImapIdentity IS NOT NULL AND MID_DoUsuniecia IS NULL AND t1.MID_MKEID = " + Mkeid.ToString();
            comm.CommandText = s;
            comm.ActiveConnection = conn;
            comm.Execute(out retVal, ref recordsAffected, -1);

            s = "UPDATE t1 SET t1.MID_MWDID = t2.MWD_MWDID FROM CDN.MailIdentyfikatory AS t1 INNER JOIN CDN.MailWiadomosci AS t2 ON t1.MID_ImapIdentity = t2.MWD_ImapIdentity WHERE t1.MID_MWDID IS NULL AND " +
                "t1.MID_ImapIdentity IS NOT NULL AND MID_DoUsuniecia IS NULL AND t1.MID_MKEID =" + Mkeid.ToString() + " AND t2.MWD_MKEID =" + Mkeid.ToString();
            comm.CommandText = s;
            comm.ActiveConnection = conn;
            comm.Execute(out retVal, ref recordsAffected, -1);

            conn.Close();
        }

        /// <summary>
        /// Records server UIDs newer than the database knows. Callback state is prepared first: a
        /// command on a fresh connection, reset counters, and LastUIDInDB set to DBuIdNext - 1. A
        /// stored DBuIdNext of 0 is treated as 1, giving the range "1:*". Afterwards UIdNext is
        /// raised to one past the highest UID seen.
        /// </summary>
        private void ImapFetchUid(ImapMailBoxSynchroInfo mailboxInfio)
        {
            if (mailboxInfio.DBuIdNext == 0)
                mailboxInfio.DBuIdNext = 1;
            // In IMAP, "N:*" also returns the highest existing UID when it is below N. With
            // DBuIdNext 101 and a top UID of 100, UID 100 is returned, the callback drops it, and
            // UIdNext stays 101.
            IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(mailboxInfio.DBuIdNext.ToString() + ":*");
            IMAP_t_Fetch_i[] items = new IMAP_t_Fetch_i[2];
            items[0] = new IMAP_t_Fetch_i_Uid();
            if (SupportGMMsgId)
                items[1] = new IMAP_t_Fetch_i_X_GM_MSGID();
            else
                items[1] = new IMAP_t_Fetch_i_Rfc822Header();

            EventHandler<EventArgs<IMAP_r_u>> DelegateForFetch = this.FetchUidCallback;
            Connection conn = new Connection();

            MailFolderyCommand = new CommandClass();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            MailFolderyCommand.ActiveConnection = conn;
            NewMessagesToDownload = 0;
            LastUID = 0;
            LastUIDInDB = mailboxInfio.DBuIdNext - 1;
            if (requestStop)
                return;
            imap.Fetch(true, seqSet, items, DelegateForFetch);
            conn.Close();

            mailboxInfio.NewMessagesToDownload = NewMessagesToDownload;
            if (mailboxInfio.UIdNext < LastUID + 1)
                mailboxInfio.UIdNext = LastUID + 1;
        }

        /// <summary>
        /// State shared with FetchUidCallback for the length of one ImapFetchUid call;
        /// ImapDeleteOldUid also reuses MailFolderyCommand.
        /// </summary>
        private int NewMessagesToDownload;
        private long LastUID;
        private long LastUIDInDB;
        private Command MailFolderyCommand;

        /// <summary>
        /// Handles each fetched UID above LastUIDInDB. If a row with the same identity, folder and
        /// account has MID_IMAPUID &lt;= 0 or this UID, rows with MID_IMAPUID &lt;= 0 are given
        /// this UID. This covers uploads whose UID wasn't found and rows marked -2. Otherwise a new
        /// unlinked row is inserted for download. LastUID advances even when the identity item is
        /// missing.
        /// </summary>
        private void FetchUidCallback(object sender, EventArgs<IMAP_r_u> e)
        {
            if (!(e.Value is IMAP_r_u_Fetch))
                return;
            IMAP_r_u_Fetch fetch = (IMAP_r_u_Fetch)e.Value;
            long validUid = fetch.UID.UID;
            if (validUid <= LastUIDInDB)
                return;

            if (LastUID < validUid)
                LastUID = validUid;

            string id = "";
            if (SupportGMMsgId)
            {
                if (fetch.X_GM_MSGID == null)
                    return;
                id = fetch.X_GM_MSGID.MsgID.ToString();
            }
            else
            {
                if (fetch.Rfc822Header == null)
                    return;
                byte[] headerBody = new byte[fetch.Rfc822Header.Stream.Length];
                fetch.Rfc822Header.Stream.Position = 0;
                fetch.Rfc822Header.Stream.Read(headerBody, 0, (int)fetch.Rfc822Header.Stream.Length);
                id = Net_Utils.GetHashAsString(SHA256.Create(), headerBody);
            }

            object recordsAffected = Type.Missing;
            string imapQuery = string.Format("IF EXISTS(SELECT 1 FROM CDN.MailIdentyfikatory WHERE MID_ImapIdentity ='{0}' AND (MID_IMAPUID <=0 OR MID_IMAPUID={1}) AND MID_MFLID ={2} AND MID_MKEID = {3})\r\nUPDATE CDN.MailIdentyfikatory SET MID_IMAPUID = {1} WHERE MID_ImapIdentity ='{0}' AND MID_IMAPUID <=0 AND MID_MFLID ={2} AND MID_MKEID = {3}\r\n" +
            "ELSE \r\nINSERT INTO CDN.MailIdentyfikatory(MID_ImapIdentity, MID_IMAPUID, MID_MFLID, MID_MKEID) VALUES('{0}',{1},{2},{3})", id, validUid, SelectedMailboxMLFID, Mkeid);

            MailFolderyCommand.CommandText = imapQuery;
            MailFolderyCommand.Execute(out _, ref recordsAffected, -1);
            // Counts updates as well as inserts, so the value is the number of new UIDs handled
            // rather than only new rows.
            NewMessagesToDownload++;
        }

        /// <summary>
        /// Deletes rows for messages that left the server below the stored UIDNext. Every existing
        /// UID in 1..DBuIdNext-1 goes into #temp, which lives only on this connection and is filled
        /// by DeleteOldCallback through the same command. Unmatched rows then get a history entry
        /// if linked, and are deleted. With DBuIdNext 51 and server UIDs 3 and 7, rows with UIDs
        /// 1-50 other than 3 and 7 go.
        /// </summary>
        private void ImapDeleteOldUid(ImapMailBoxSynchroInfo mailboxInfio)
        {
            if (mailboxInfio.DBuIdNext <= 1)
                return;
            IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse("1:" + (mailboxInfio.DBuIdNext - 1).ToString());
            IMAP_t_Fetch_i[] items = new IMAP_t_Fetch_i[1];
            items[0] = new IMAP_t_Fetch_i_Uid();
            EventHandler<EventArgs<IMAP_r_u>> DelegateForFetch = this.DeleteOldCallback;
            Connection conn = new Connection();
            MailFolderyCommand = new CommandClass();
            conn.CursorLocation = CursorLocationEnum.adUseClient;
            conn.Open(ConfigConnectionString, "", "", -1);
            MailFolderyCommand.ActiveConnection = conn;
            object recordsAffected = Type.Missing;
            string imapQuery = "CREATE TABLE #temp (uid bigint)";
            MailFolderyCommand.CommandText = imapQuery;
            MailFolderyCommand.Execute(out _, ref recordsAffected, -1);
            if (mailboxInfio.DBuIdNext > 1)
                imap.Fetch(true, seqSet, items, DelegateForFetch);

            //wpis w historii wiadomości
            imapQuery = string.Format("INSERT into [CDN].[MailWiadomosciHistoria]([MWH_MWDID], [MWH_Akcja], [MWH_Komentarz], [MWH_OperatorWykonujacy], [MWH_Data])\r\n" +
                "SELECT t1.MID_MWDID, 'usunięcie z folderu ' + t3.MFL_Nazwa, '',  '[SERWER IMAP]', GETDATE() FROM CDN.MailIdentyfikatory AS t1\r\n" +
                "INNER JOIN CDN.MailFoldery AS t3 on t1.MID_MFLID = t3.Mfl_MFLID\r\n" +
                "LEFT JOIN #temp t2 ON t1.MID_IMAPUID=t2.uid\r\n" +
                "WHERE t2.uid IS NULL AND t1.MID_MWDID IS NOT NULL AND t1.MID_IMAPUID>0 AND t1.MID_IMAPUID<{0} AND MID_MFLID = {1}", mailboxInfio.DBuIdNext, mailboxInfio.MFLID);
            MailFolderyCommand.CommandText = imapQuery;
            MailFolderyCommand.Execute(out _, ref recordsAffected, -1);

            //usuwanie rekordów
            imapQuery = string.Format("DELETE t1 FROM CDN.MailIdentyfikatory t1\r\nLEFT JOIN #temp t2 ON t1.MID_IMAPUID=t2.uid\r\n" +
                    "WHERE t2.uid IS NULL AND t1.MID_IMAPUID>0 AND t1.MID_IMAPUID<{0} AND MID_MFLID = {1}", mailboxInfio.DBuIdNext, mailboxInfio.MFLID);

            MailFolderyCommand.CommandText = imapQuery;
            MailFolderyCommand.Execute(out _, ref recordsAffected, -1);

            conn.Close();
        }

        /// <summary>
        /// Adds each UID returned by the range fetch to #temp, on the same connection that created
        /// the table.
        /// </summary>
        private void DeleteOldCallback(object sender, EventArgs<IMAP_r_u> e)
        {
            if (!(e.Value is IMAP_r_u_Fetch))
                return;
            IMAP_r_u_Fetch fetch = (IMAP_r_u_Fetch)e.Value;
            long validUid = fetch.UID.UID;

            object recordsAffected = Type.Missing;
            string imapQuery = string.Format("INSERT INTO #temp VALUES('{0}')", validUid);
            MailFolderyCommand.CommandText = imapQuery;
            MailFolderyCommand.Execute(out _, ref recordsAffected, -1);
        }

        /// <summary>
        /// Makes the fetch thread wait for the consumer only before the first folder; after that,
        /// each wait happens inside FetchImapMessageCallback once a message is published.
        /// </summary>
        private bool NeedNextDataEventAlreadyWaited;
        /// <summary>
        /// Producer thread. It collects the distinct folders holding unlinked rows, full-body
        /// folders first because the order is by MFL_ImapTylkoNaglowek ascending. Then it fetches
        /// each stored UID one at a time, and the callback blocks after each message until the
        /// consumer asks again. Whether it finishes, fails or stops, finally empties the slot and
        /// sets DataReadyEvent, so the waiting consumer sees null.
        /// </summary>
        private void ImapFetchThread()
        {
            Connection conn = new Connection();
            try
            {
                Dictionary<long, System.Collections.Generic.KeyValuePair<string, bool>> folders = new Dictionary<long, KeyValuePair<string, bool>>();
                conn.CursorLocation = CursorLocationEnum.adUseClient;
                conn.Open(ConfigConnectionString, "", "", -1);
                string queryCommand = "SELECT DISTINCT (MID_MFLID), MFL_ImapMailBox, MFL_ImapTylkoNaglowek FROM [CDN].[MailIdentyfikatory] JOIN [CDN].[MailFoldery] ON MID_MFLID=MFL_MFLID WHERE MID_MWDID IS NULL AND MFL_ImapNoSelect=0 AND MID_MKEID=" + Mkeid.ToString() + " ORDER BY MFL_ImapTylkoNaglowek ASC";
                Recordset r = new Recordset();
                r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                while (!r.BOF && !r.EOF && r.RecordCount > 0)
                {
                    if (requestStop)
                        return;

                    long mflid = RSHelper.GetValOrDefaultLong(r.Fields[0].Value);
                    string mailbox = (string)r.Fields[1].Value;
                    bool headerOnly = RSHelper.GetValOrDefaultLong(r.Fields[2].Value) == 1;
                    folders.Add(mflid, new KeyValuePair<string, bool>(mailbox, headerOnly));
                    r.MoveNext();
                }
                NeedNextDataEventAlreadyWaited = false;
                foreach (KeyValuePair<long, KeyValuePair<string, bool>> fld in folders)
                {
                    if (requestStop)
                        return;

                    if (!NeedNextDataEventAlreadyWaited)
                    {
                        // Nothing is selected or fetched until the consumer's first
                        // checkHasMoreMessages call.
                        NeedNextDataEvent.WaitOne();
                        NeedNextDataEventAlreadyWaited = true;
                    }

                    KeyValuePair<string, bool> folder = fld.Value;
                    bool headerOnly = folder.Value;
                    imap.SelectFolder(folder.Key);
                    List<long> uids = new List<long>();
                    queryCommand = "SELECT MID_IMAPUID FROM [CDN].[MailIdentyfikatory] WHERE MID_MWDID IS NULL AND MID_IMAPUID>0 AND MID_MFLID=" + fld.Key.ToString();
                    r = new Recordset();
                    r.Open(queryCommand, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);
                    while (!r.BOF && !r.EOF && r.RecordCount > 0)
                    {
                        if (requestStop)
                            return;

                        long imapUid = RSHelper.GetValOrDefaultLong(r.Fields[0].Value);
                        uids.Add(imapUid);
                        r.MoveNext();
                    }
                    foreach (long uidInDB in uids)
                    {
                        if (requestStop)
                            return;

                        IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(uidInDB.ToString() + ":" + uidInDB.ToString());
                        IMAP_t_Fetch_i[] f;
                        // Header-only folders leave out BODY.PEEK; DownloadNextMessage then falls
                        // back to the header bytes. The PEEK form fetches the body without setting
                        // the \Seen flag.
                        if (!headerOnly)
                            f = new IMAP_t_Fetch_i[4];
                        else
                            f = new IMAP_t_Fetch_i[3];
                        f[0] = new IMAP_t_Fetch_i_Uid();
                        if (SupportGMMsgId)
                            f[1] = new IMAP_t_Fetch_i_X_GM_MSGID();
                        else
                            f[1] = new IMAP_t_Fetch_i_Rfc822Header();
                        f[2] = new IMAP_t_Fetch_i_Flags();
                        if (!headerOnly)
                            f[3] = new IMAP_t_Fetch_i_BodyPeek();
                        EventHandler<EventArgs<IMAP_r_u>> DelegateForFetch = this.FetchImapMessageCallback;
                        imap.Fetch(true, seqSet, f, DelegateForFetch);
                    }
                }
            }
            catch (Exception ex)
            {
                if (imap != null)
                    imap.LogAddException(ex.Message, ex);
            }
            finally
            {
                try
                {
                    if (conn != null)
                        conn.Close();

                    mailItemUID = 0;
                    mailItemIsDraft = false;
                    mailItem = null;
                    mailItemImapIdentity = "";
                    if (DataReadyEvent != null)
                        DataReadyEvent.Set();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Producer half of the hand-off, run once per fetched message. The response and its
        /// identity and draft state go into the shared fields. DataReadyEvent is signalled, then
        /// the callback blocks on NeedNextDataEvent until the consumer asks again. Responses
        /// lacking a UID, identity item or flags return without signalling, and the fetch moves on.
        /// </summary>
        private void FetchImapMessageCallback(object sender, EventArgs<IMAP_r_u> e)
        {
            try
            {
                // A stop throws here, and the catch still signals and waits before the exception
                // leaves Fetch, so the consumer isn't left blocked.
                if (requestStop)
                    throw new ApplicationException("RequestStop");

                if (!(e.Value is IMAP_r_u_Fetch))
                    return;

                IMAP_r_u_Fetch fetch = (IMAP_r_u_Fetch)e.Value;
                if (fetch.UID == null)
                    return;

                long validUid = fetch.UID.UID;

                ulong GMID = 0;
                byte[] headerBody = null;
                if (SupportGMMsgId)
                {
                    if (fetch.X_GM_MSGID == null)
                        return;
                    GMID = fetch.X_GM_MSGID.MsgID;
                }
                else
                {
                    if (fetch.Rfc822Header == null)
                        return;
                    headerBody = new byte[fetch.Rfc822Header.Stream.Length];
                    fetch.Rfc822Header.Stream.Position = 0;
                    fetch.Rfc822Header.Stream.Read(headerBody, 0, (int)fetch.Rfc822Header.Stream.Length);
                }

                if (fetch.Flags == null)
                    return;

                mailItemIsDraft = fetch.Flags.Flags.Contains(IMAP_t_MsgFlags.Draft);
                mailItemUID = validUid;
                mailItem = fetch;

                if (SupportGMMsgId)
                    mailItemImapIdentity = GMID.ToString();
                else
                    mailItemImapIdentity = Net_Utils.GetHashAsString(SHA256.Create(), headerBody);
            }
            catch (Exception DownloadE)
            {
                // The consumer is released even on failure. It finds whatever is in the slot, and
                // if it asks again the exception carries the server error text back out to
                // ImapFetchThread.
                DataReadyEvent.Set();
                NeedNextDataEvent.WaitOne();
                if (!(DownloadE is ThreadAbortException))
                    throw new ApplicationException(Resources.MailReceiverImap_NieUdaloSiePobiracWiadomosciZSerwera + DownloadE.Message, DownloadE);
                else
                    throw;
            }
            DataReadyEvent.Set();
            NeedNextDataEvent.WaitOne();
        }

        /// <summary>
        /// Downloads one message synchronously on the calling thread. NeedNextDataEvent starts
        /// signalled, so the callback's wait after publishing passes at once and Fetch completes.
        /// DownloadNextMessage then reads the slot, which was cleared first, so a UID that returns
        /// nothing gives null.
        /// </summary>
        public byte[] GetMessageImapRaw(int UID, string mailbox)
        {
            if (imap == null)
                ConnectAndAutheticate();
            mailItem = null;
            // These events are shared with this object's fetch thread, so calling this while a
            // session's fetch thread is running replaces that thread's events.
            NeedNextDataEvent = new AutoResetEvent(true);
            DataReadyEvent = new AutoResetEvent(false);
            imap.SelectFolder(mailbox);
            IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(UID.ToString() + ":" + UID.ToString());
            IMAP_t_Fetch_i[] items = new IMAP_t_Fetch_i[4];
            items[0] = new IMAP_t_Fetch_i_Uid();
            if (SupportGMMsgId)
                items[1] = new IMAP_t_Fetch_i_X_GM_MSGID();
            else
                items[1] = new IMAP_t_Fetch_i_Rfc822Header();
            items[2] = new IMAP_t_Fetch_i_Flags();
            items[3] = new IMAP_t_Fetch_i_BodyPeek();
            EventHandler<EventArgs<IMAP_r_u>> DelegateForFetch = this.FetchImapMessageCallback;
            imap.Fetch(true, seqSet, items, DelegateForFetch);
            return DownloadNextMessage(out _, out _, out _);
        }
        /// <summary>
        /// A missing message gives an empty string; otherwise the raw bytes are decoded as UTF-8.
        /// </summary>
        public string GetMessageImapRawString(int UID, string mailbox)
        {
            byte[] rawData = GetMessageImapRaw(UID, mailbox);
            if (rawData == null)
                return "";
            return Encoding.UTF8.GetString(rawData.ToArray(), 0, rawData.Length);
        }

        /// <summary>
        /// The identity and draft state captured by the callback during the fetch go into the built
        /// message together with the parsed MIME data.
        /// </summary>
        public IMailMessage GetMessageImap(int UID, string mailbox)
        {
            byte[] rawData = GetMessageImapRaw(UID, mailbox);
            if (rawData == null)
                return null;
            var mail = Mail_Message.ParseFromByte(rawData);
            return BuildMessageFromRawData(rawData, ref mail, mailItemImapIdentity, mailItemIsDraft, false);
        }

        /// <summary>
        /// Replaces only the last path segment. With separator '/', "Work/Old" and "New" give
        /// "Work/New", and a top-level "Old" becomes "New".
        /// </summary>
        public void RenameMailBox(string serverPath, string newName, out string resultServerPath)
        {
            if (imap == null)
                ConnectAndAutheticate();

            char separator = imap.FolderSeparator;
            string[] t = serverPath.Split(separator);
            t[t.Length - 1] = newName;
            resultServerPath = String.Join(separator.ToString(), t);
            imap.RenameFolder(serverPath, resultServerPath, false);
        }

        /// <summary>
        /// Keeps the folder's own name under the new parent. With separator '/', "Work/Old" moved
        /// to "Archive" gives "Archive/Old".
        /// </summary>
        public void MoveMailBox(string serverPath, string targetServerPath, out string resultServerPath)
        {
            if (imap == null)
                ConnectAndAutheticate();

            char separator = imap.FolderSeparator;
            string[] t = serverPath.Split(separator);
            string name = t[t.Length - 1];
            resultServerPath = targetServerPath + separator + name;
            imap.RenameFolder(serverPath, resultServerPath, true);
        }

        public void DeleteMailBox(string serverPath)
        {
            if (imap == null)
                ConnectAndAutheticate();

            imap.DeleteFolder(serverPath);
        }

        /// <summary>
        /// A '\0' separator means the server's own separator is used, and an empty parent makes the
        /// folder top-level. The new folder's UIDVALIDITY is returned through STATUS. A STATUS
        /// failure becomes an InvalidOperationException with the server text, while a CreateFolder
        /// failure propagates as it is.
        /// </summary>
        public long CreateMailBox(string parentMailbox, string folderName, char separator, out string resultMailBox)
        {
            if (imap == null)
                ConnectAndAutheticate();

            char actSeparator = separator;
            if (separator == '\0')
                actSeparator = imap.FolderSeparator;

            if (parentMailbox.Length == 0)
                resultMailBox = folderName;
            else
                resultMailBox = parentMailbox + actSeparator + folderName;

            imap.CreateFolder(resultMailBox, false);

            try
            {
                IMAP_r_u_Status status = imap.FolderStatus(resultMailBox)[0];
                return status.FolderUid;
            }
            catch (IMAP_ClientException ez)
            {
                throw new InvalidOperationException(String.Format(Resources.MailReceiverImap_NiePowiodloSieUtowrzenieFolderu, ez.ResponseText), ez);
            }
        }

        /// <summary>
        /// Same as the four-argument form with '\0', so the separator always comes from the server.
        /// </summary>
        public long CreateMailBox(string parentMailbox, string folderName, out string resultMailBox)
        {
            return CreateMailBox(parentMailbox, folderName, '\0', out resultMailBox);
        }

        /// <summary>
        /// Returns UIDs (the first argument is true) of messages whose text contains the filter,
        /// sent as UTF-8. The folder stays selected afterwards.
        /// </summary>
        public int[] SearchMessages(string mailbox, string filter)
        {
            if (imap == null)
                ConnectAndAutheticate();

            imap.SelectFolder(mailbox);

            return imap.Search(true, Encoding.UTF8, new IMAP_Search_Key_Text(filter));
        }

        /// <summary>
        /// Releases a fetch thread blocked in the callback by setting NeedNextDataEvent before the
        /// events are disposed. The heartbeat is then aborted and joined, so its handler sets the
        /// timestamp to NULL before the disconnect. Each step swallows its own errors so that
        /// DisconnectClient always runs.
        /// </summary>
        public override void EndSession(bool everythingOK)
        {
            try
            {
                if (NeedNextDataEvent != null)
                {
                    NeedNextDataEvent.Set();
                    NeedNextDataEvent.Dispose();
                    DataReadyEvent.Dispose();
                }
            }
            catch { }
            try
            {
                if (TimeStampWorkThread != null)
                {
                    TimeStampWorkThread.Abort();
                    TimeStampWorkThread.Join();
                }
            }
            catch { }

            DisconnectClient();
        }

        /// <summary>
        /// Setting imap to null makes the folder and download methods reconnect on their next call.
        /// </summary>
        public void DisconnectClient()
        {
            if (imap != null)
                imap.Disconnect();

            imap = null;
            CloseLogFile();
        }
        #endregion

        public override long TotalMessagesToDownload
        {
            get
            {
                return newMessagesCount;
            }
        }

        /// <summary>
        /// No sizes are tracked for this protocol, so the total is always 0.
        /// </summary>
        public override long TotalSizeMessagesToDownload
        {
            get
            {
                return 0L;
            }
        }

        /// <summary>
        /// The server id comes from the parsed Message-ID header, and the IMAP identity from the
        /// value captured at fetch time.
        /// </summary>
        protected override void GetMessageID(Mail_Message mail, IMailMessage msg, string ImapIdentity)
        {
            msg.ServerMsgID = mail.MessageID;
            msg.ImapIdentity = ImapIdentity;
        }

        /// <summary>
        /// Consumer read of the slot. An empty or missing body means the header bytes are returned
        /// and ImapHeaderOnly is true; otherwise the first body section is returned. The slot is
        /// cleared so the same message can't be returned twice, and null means nothing was
        /// published.
        /// </summary>
        protected override byte[] DownloadNextMessage(out string ImapIdentity, out bool isDraft, out bool ImapHeaderOnly)
        {
            if (mailItem == null)
            {
                ImapIdentity = "";
                isDraft = false;
                ImapHeaderOnly = false;
                return null;
            }
            byte[] messageContent;
            if (mailItem.Body == null || mailItem.Body.Length == 0)
            {
                messageContent = new byte[mailItem.Rfc822Header.Stream.Length];
                mailItem.Rfc822Header.Stream.Position = 0;
                mailItem.Rfc822Header.Stream.Read(messageContent, 0, (int)mailItem.Rfc822Header.Stream.Length);
                ImapHeaderOnly = true;
            }
            else
            {
                messageContent = new byte[mailItem.Body[0].Stream.Length];
                mailItem.Body[0].Stream.Position = 0;
                mailItem.Body[0].Stream.Read(messageContent, 0, (int)mailItem.Body[0].Stream.Length);
                ImapHeaderOnly = false;
            }
            mailItem = null;

            ImapIdentity = mailItemImapIdentity;
            isDraft = mailItemIsDraft;
            return messageContent;
        }

        /// <summary>
        /// Consumer half of the hand-off: ask for the next message, wait until the producer
        /// publishes one or gives up, and report the end with ERR_RECORD_NOT_FOUND. Each call
        /// releases the callback blocked on the previous message, so calls must alternate with
        /// DownloadNextMessage.
        /// </summary>
        protected override void checkHasMoreMessages()
        {
            NeedNextDataEvent.Set();
            DataReadyEvent.WaitOne();
            if (mailItem == null)
                throw new COMException("No more messages to fetch", ComUtils.ERR_RECORD_NOT_FOUND);
        }

        protected override void AfterCreateMessage(bool delete)
        {
            //do nothing
        }

        protected override void AfterCreateErrorMessage(IMailMessage msgEx)
        {
            //do nothing
        }

        /// <summary>
        /// Nothing happens here; in this class server-side deletion happens only through the
        /// database rows that MoveAndDeleteMessages processes.
        /// </summary>
        public override void MarkForDeletion(string uidl, string messageid)
        {
            // do nothing
        }

        public override void Delete(IMailMessage mm)
        {
        }

        public override int NewMessagesCount()
        {
            return newMessagesCount;
        }

        public void AdditionalLogSize(int val)
        {
            additionalLogSize = val;
        }

        public override bool Connected
        {
            get
            {
                return imap.IsConnected;
            }
        }

        /// <summary>
        /// Native routine in cdn_sys.dll taking Unicode strings. CreateMessages passes the open
        /// DaneBinarne recordset, "DAB", 0 and a temporary path, then opens that path as the
        /// message to upload.
        /// </summary>
        [DllImport("cdn_sys.dll", CharSet = CharSet.Unicode)]
        public static extern int LoadImageToFileWChar([MarshalAs(UnmanagedType.Interface)] Recordset _pRecordset, [MarshalAs(UnmanagedType.LPWStr)] string select, int _pack, [MarshalAs(UnmanagedType.LPWStr)] string _file);
    }
}
