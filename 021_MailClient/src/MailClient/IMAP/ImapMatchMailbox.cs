/*
 * Reconciles the folder rows stored in CDN.MailFoldery for one Mkeid with the folders an IMAP
 * server reports, then writes the merged result back. MatchMailBoxes reads the server folders into
 * one tree and the local rows (or five defaults) into another. It grafts each server node onto a
 * local counterpart found by path, name or special-use type, then flattens the merged tree into a
 * list. UpdateMailBoxes takes that list, creates folders on the server where needed, and updates
 * or inserts rows, resolving negative placeholder IDs to real ones as parents are written. The
 * ConfigConnectionString and Mkeid fields set by either public method are read by the private
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.IMAP;
using ADODB;

namespace MailClient.IMAP {
	class ImapMatchMailbox {

        private string ConfigConnectionString;
        private int Mkeid;

        /// <summary>
        /// Flat list of the server folders built by GetServerMailboxes. matchByName scans it to
        /// detect ambiguous fuzzy name matches, so it must be filled before MatchTree runs.
        /// </summary>
        private List<ImapMailBoxNode> serverMailBoxesPlainList;

        public List<ImapMailBoxNode> MatchMailBoxes(IMAP_Client imap, string ConfigConnectionString, int Mkeid) {
            this.ConfigConnectionString = ConfigConnectionString;
            this.Mkeid = Mkeid;

            // The server tree is read first because reading it also fills
            // serverMailBoxesPlainList, which matchByName needs during MatchTree.
            ImapMailBoxNode serverMailBoxes = GetServerMailboxes(imap,true);
            ImapMailBoxNode localMailBoxes = GetLocalMailboxes();

            // Matching changes both trees: matched local nodes take the server path and
            // UIDVALIDITY, and unmatched server nodes are moved into the local tree.
            MatchTree(localMailBoxes, serverMailBoxes);

            var result = new List<ImapMailBoxNode>();
            TreeToPlain(result, localMailBoxes);
            return result;
        }

        /// <summary>
        /// Writes the flattened list to the table in passes. Rows with a positive MFLID are
        /// updated. New nodes are inserted once their parent has a real ID, and nodes whose parent
        /// is still a negative placeholder wait for a later pass. The result list is emptied and
        /// reused as the deferred list, so the caller's list is empty when this returns.
        /// </summary>
        public void UpdateMailBoxes(IMAP_Client imap, string ConfigConnectionString, int Mkeid, List<ImapMailBoxNode> result) {

            this.ConfigConnectionString = ConfigConnectionString;
            this.Mkeid = Mkeid;

            string query = "";

            ADODB.Connection myConn = new ADODB.Connection();
            myConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            myConn.Open(ConfigConnectionString, "", "", -1);

            // Parent ID for nodes whose MFLNID is 0, taken from the system node of type 1 in the
            // list.
            int MFLNID = 0;
            foreach (ImapMailBoxNode mb in result) {
                if (mb.Systemowy == 1 && mb.MailBoxType == 1) {
                    MFLNID = mb.MFLNID;
                    break;
                }
            }
            Dictionary<int, int> mbidDict = new Dictionary<int, int>();

            // Zero is what the default nodes from GetLocalMailboxes carry, so the system rows are
            // read from the table instead. Each row is keyed by the same negative ID those
            // defaults used for its type, e.g. a type 5 row is keyed -3. MFLNID ends as the NID of
            // the last row read.
            if (MFLNID == 0) {
                query = ("SELECT MFL_MFLID, MFL_NID, MFL_Typ FROM [CDN].[MailFoldery] WHERE MFL_Systemowy=1 AND MFL_Typ<9 AND MFL_MKEID = " + Mkeid.ToString());
                ADODB.Recordset rsBic = new ADODB.Recordset();
                rsBic.Open(query, myConn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockUnspecified, -1);
                // An empty result has both BOF and EOF true, so the body never runs; otherwise the
                // loop runs until the cursor passes the last row.
                while ((!rsBic.BOF && !rsBic.EOF && rsBic.RecordCount > 0)) {
                    int MFLID = Convert.ToInt32(rsBic.Fields[0].Value);
                    MFLNID = Convert.ToInt32(rsBic.Fields[1].Value);
                    int Typ = Convert.ToInt32(rsBic.Fields[2].Value);
                    int MFLID_dicKey = 0;
                    switch (Typ) {
                        case 1: MFLID_dicKey = -1; break;
                        case 3: MFLID_dicKey = -2; break;
                        case 5: MFLID_dicKey = -3; break;
                        case 6: MFLID_dicKey = -4; break;
                        case 7: MFLID_dicKey = -5; break;
                    }
                    if (MFLID_dicKey != 0) {
                        mbidDict.Add(MFLID_dicKey, MFLID);
                    }
                    rsBic.MoveNext();
                }
            }

            char folderSeparator = imap.FolderSeparator;
            // A copy is iterated while result collects the nodes that must wait for their parent's
            // real ID.
            List<ImapMailBoxNode> checkList = result.ToList<ImapMailBoxNode>();
            result.Clear();

            while (checkList.Count > 0) {
                foreach (ImapMailBoxNode mb in checkList) {

                    // Top-level nodes, whose parent ID is 0, are attached to the root parent found
                    // above.
                    if (mb.MFLNID == 0 ) mb.MFLNID = MFLNID;
                    int dictValue = 0;
                    // Replaces a negative placeholder ID with the real MFLID read or inserted
                    // earlier, e.g. default inbox -1 becomes the MFLID of the type 1 system row.
                    if (mbidDict.TryGetValue(mb.MFLID, out dictValue)){
                        mb.MFLID = dictValue;
                    }

                    // A positive ID means the row exists: CreateMailboxServer may first create the
                    // folder on the server, then the stored name, path, UIDVALIDITY and flags are
                    // refreshed.
                    if (mb.MFLID > 0) {

                        CreateMailboxServer(imap, myConn, folderSeparator, mb);

                        // Single quotes are doubled so that names containing an apostrophe stay
                        // inside the N'...' literals.
                        query = string.Format("UPDATE [CDN].[MailFoldery] SET MFL_Nazwa = N'{0}', MFL_ImapMailbox = N'{1}', MFL_ImapUIDValidity={2}, MFL_ImapSubskrypcja = {3}, MFL_ImapTylkoNaglowek ={4}, MFL_ImapNoSelect={5} WHERE MFL_MFLID = {6}", mb.Name.Replace("'", "''"), 
                            mb.ServerPath.Replace("'", "''"),
                            mb.UIdValidity,
                            mb.Subscribe,
                            mb.HeadersOnly,
                            mb.NoSelect,
                            mb.MFLID);
                    } else if (mb.ServerPath.Length == 0 || (mb.Subscribe == 0 && mb.CanSelect)){
                        // New nodes without a server path, and selectable ones left unsubscribed,
                        // are not inserted.
                        continue;
                    } else {
                        // The parent was itself new in this run, so its placeholder is looked up
                        // among the IDs assigned by earlier inserts.
                        if (mb.MFLNID < 0) {
                            int mflid = 0;
                            if (mbidDict.TryGetValue(mb.MFLNID, out mflid)){
                                mb.MFLNID = mflid;
                            }
                        }
                        // The parent has not been inserted yet, so this node is deferred to the
                        // next pass.
                        if (mb.MFLNID < 0) {
                            result.Add(mb);
                            continue;
                        } else {

                            CreateMailboxServer(imap, myConn, folderSeparator, mb);

                            // Inserted as a non-system row under the resolved parent.
                            // SCOPE_IDENTITY returns the new MFLID as the recordset, and NOCOUNT
                            // stops a row-count result from coming first.
                            query = string.Format("SET NOCOUNT ON; INSERT INTO [CDN].[MailFoldery] (MFL_NID, MFL_MKEID, MFL_Systemowy, MFL_Nazwa, MFL_ImapMailbox, MFL_ImapUIDValidity, MFL_ImapSubskrypcja, MFL_Typ, MFL_ImapTylkoNaglowek, MFL_ImapNoSelect) " +
                            "VALUES({0}, {1}, {2}, N'{3}', N'{4}', {5}, {6}, {7}, {8}, {9}); SET NOCOUNT OFF; SELECT SCOPE_IDENTITY() AS SCOPE_IDENTITY", mb.MFLNID, Mkeid, 0, mb.Name.Replace("'", "''"), 
                            mb.ServerPath.Replace("'", "''"), 
                            mb.UIdValidity, 
                            mb.Subscribe,
                            mb.MailBoxType,
                            mb.HeadersOnly,
                            mb.NoSelect);
                        }
                    }

                    Object recordsAffected;
                    Object parameterIndex = Type.Missing;
                    ADODB.Command cmdSQL = new ADODB.Command();
                    cmdSQL.CommandText = query;
                    cmdSQL.ActiveConnection = myConn;
                    Recordset rs = cmdSQL.Execute(out recordsAffected, ref parameterIndex, -1);

                    // Only the INSERT branch reaches here with a non-positive ID. Recording the
                    // old-to-new pair lets children still holding the placeholder as MFLNID
                    // resolve it at the parent lookup above.
                    if (mb.MFLID <= 0) {
                        int newId = Convert.ToInt32(rs.Fields[0].Value);
                        mbidDict.Add(mb.MFLID, newId);
                        mb.MFLID = newId;
                    }
                    // A changed UIDVALIDITY makes every stored UID for the folder meaningless. The
                    // message count and UIDNEXT are therefore reset, and the folder's identifier
                    // rows with an IMAP UID are deleted.
                    if (mb.Action == MailboxAction.ChangedUid) {
                        string query2 =  ("UPDATE CDN.MailFoldery SET MFL_ImapMessages = 0, MFL_ImapUIDNext =1, MFL_ImapUIDValidity = " + mb.UIdValidity.ToString() + " WHERE MFL_MFLID = " 
                            + mb.MFLID.ToString() + " DELETE CDN.MailIdentyfikatory WHERE MID_IMAPUID >0 AND MID_MFLID = " + mb.MFLID.ToString());
                        myConn.Execute(query2, out recordsAffected);
                    }
                }
                // A pass that deferred every node made no progress; dropping those nodes ends the
                // loop instead of repeating forever.
                if (result.Count == checkList.Count) result.Clear();
                checkList = result.ToList<ImapMailBoxNode>();
                result.Clear();
			}

            myConn.Close();
        }



        /// <summary>
        /// Acts only on a subscribed, selectable node with no server path. It builds the path from
        /// the parent row's stored mailbox path: parent "INBOX" with separator '.' and name "Work"
        /// gives "INBOX.Work", and a parent without a path gives just the name. It then makes sure
        /// the folder exists and reads its UIDVALIDITY. A NO reply to creation is retried with
        /// accented letters stripped, then with spaces removed as well.
        /// </summary>
        private void CreateMailboxServer(IMAP_Client imap, Connection connection, char folderSeparator, ImapMailBoxNode mb) {
            if (mb.Subscribe != 0 && mb.ServerPath.Length == 0 && mb.CanSelect) {
                ADODB.Command command = new ADODB.Command();
                command.CommandText = "SELECT MFL_ImapMailbox FROM [CDN].[MailFoldery] WHERE MFL_MFLID=" + mb.MFLNID.ToString();
                command.ActiveConnection = connection;
                Object recordsAffected1;
                Object parameterIndex1 = Type.Missing;
                string parentServerPath = RSHelper.GetValOrDefaultString(command.Execute(out recordsAffected1, ref parameterIndex1, -1).Fields[0].Value);
                if (parentServerPath.Length == 0) {
                    mb.ServerPath = mb.Name;
                } else {
                    mb.ServerPath = parentServerPath + folderSeparator + mb.Name;
                }
                // Existence is probed with SELECT plus STATUS; a client exception counts as
                // absent.
                try {
                    bool found = false;
                    try {
                        imap.SelectFolder(mb.ServerPath);
                        imap.FolderStatus(mb.ServerPath);
                        found = true;
                    } catch (IMAP_ClientException) {
                        found = false;
                    }
                    if (!found) {
                        try {
                            imap.CreateFolder(mb.ServerPath, true);
                        } catch (IMAP_ClientException ex2) {
							// The server refused creation, but the folder may already exist under
							// that name, so it is probed again before the error is rethrown.
							if (ex2.Response.ResponseCode.ToUpper() == "NO") {
								try {
									imap.SelectFolder(mb.ServerPath);
                                    imap.FolderStatus(mb.ServerPath);
                                    found = true;
                                } catch (IMAP_ClientException) {
								}
								if (!found) {
									throw ex2;
								}
							}
                        }
                    }
                } catch (IMAP_ClientException ex) {
                    // Only a NO reply is retried with a transliterated name; any other response
                    // propagates.
                    if (ex.Response.ResponseCode.ToUpper() == "NO") {
                        try {
                            mb.ServerPath = RemovePolishChars(mb.ServerPath);
                            imap.CreateFolder(mb.ServerPath, true);
						} catch (IMAP_ClientException ex2) {
							bool found = false;
							try {
								imap.SelectFolder(mb.ServerPath);
								imap.FolderStatus(mb.ServerPath);
								found = true;
							} catch (IMAP_ClientException) {
							}
							// Last attempt: spaces are removed too and false is passed as
							// CreateFolder's second argument; a reply other than NO is rethrown.
							if (!found) {
								if (ex2.Response.ResponseCode.ToUpper() == "NO") {
									mb.ServerPath = mb.ServerPath.Replace(" ", "");
									imap.CreateFolder(mb.ServerPath, false);
								} else {
									throw;
								}

							}
						}
                    } else {
                        throw;
                    }
                }

                // The node now holds its final path, so the UIDVALIDITY read here belongs to the
                // path that the UPDATE or INSERT writes.
                IMAP_r_u_Status[] statuses = imap.FolderStatus(mb.ServerPath);
                mb.UIdValidity = statuses[0].FolderUid;
            }
        }

        /// <summary>
        /// Maps each listed accented letter, lowercase and uppercase, to its plain letter, e.g.
        /// "Łąka" becomes "Laka"; all other characters pass through unchanged.
        /// </summary>
        private string RemovePolishChars(string str) {
			str = str.Replace("ą", "a").Replace("ś", "s").Replace("ł", "l").Replace("ż", "z").Replace("ź", "z").Replace("ć", "c").Replace("ń", "n").Replace("ę", "e").Replace("ó", "o");
			str = str.Replace("Ą", "A").Replace("Ś", "S").Replace("Ł", "L").Replace("Ż", "Z").Replace("Ź", "Z").Replace("Ć", "C").Replace("Ń", "N").Replace("Ę", "E").Replace("Ó", "O");
			return str;
        }

        /// <summary>
        /// Depth-first, pre-order flattening: each node is added before its children. A node of
        /// type 0 takes its parent's nonzero type before recursing, so the type cascades to all
        /// untyped descendants. A stored row (positive MFLID) that is subscribed in the table but
        /// unmatched on the server is unsubscribed and its path cleared.
        /// </summary>
        private void TreeToPlain(List<ImapMailBoxNode> result, ImapMailBoxNode parent) {
            foreach (ImapMailBoxNode node in parent.ChildNodes) {
                if (parent.MailBoxType != 0 && node.MailBoxType == 0) {
                    node.MailBoxType = parent.MailBoxType;
                }
                if (node.SubscribeDB != 0 && !node.Matched && node.MFLID > 0) {
                    node.Subscribe = 0;
                    node.SubscribeDB = 0;
                    node.ServerPath = "";
                }

                result.Add(node);
                TreeToPlain(result, node);
            }
        }

        /// <summary>
        /// For each server child, looks for a local sibling by path or name, then by special-use
        /// type. A match recurses to pair their children. Otherwise the server node, with its
        /// subtree, is adopted under the local parent with MFLNID set to that parent's MFLID.
        /// Adopted nodes join the list that later siblings are matched against.
        /// </summary>
        private void MatchTree(ImapMailBoxNode localMailBoxes, ImapMailBoxNode serverMailBoxes) {
            foreach (ImapMailBoxNode node in serverMailBoxes.ChildNodes) {
				ImapMailBoxNode equaldInLocal = matchByName(localMailBoxes.ChildNodes, node, serverMailBoxesPlainList);
				if (equaldInLocal == null) equaldInLocal = matchByAttribute(localMailBoxes.ChildNodes, node);

                if (equaldInLocal == null) {
                    node.MFLNID = localMailBoxes.MFLID;
                    localMailBoxes.ChildNodes.Add(node);
                } else {
                    MatchTree(equaldInLocal, node);
                }
            }
        }

        /// <summary>
        /// Finds the first server box carrying the special-use attribute for the local type, e.g.
        /// type 6 matches "\TRASH". It copies path and UIDVALIDITY to the local box, gives the
        /// server box the local MFLID and name, and marks both as matched. A type without a name,
        /// such as 5, returns false at once.
        /// </summary>
        public bool findByAttribute(List<ImapMailBox> serverMailBoxes, ImapMailBox localMailBox) {
            string type = getNameByType(localMailBox.MailBoxType);
            if (type.Length == 0) { return false; }

            foreach (ImapMailBox param in serverMailBoxes) {
				foreach (string attr in param.Attributes) {
                    if (attr.ToUpper()  == "\\" + type) {
                        localMailBox.ServerPath = param.ServerPath;
						localMailBox.UIdValidity = param.UIdValidity;
                        param.MFLID = localMailBox.MFLID;
						localMailBox.Matched = true;
						param.Matched = true;
                        param.Name = localMailBox.Name;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Pairs by special-use type only: the first local node with the same nonzero type takes
        /// the server path, separator, attributes and UIDVALIDITY. It does not look at Matched or
        /// compare UIDVALIDITY. A server node with an empty name never matches.
        /// </summary>
        private ImapMailBoxNode matchByAttribute(List<ImapMailBoxNode> LocalNodes, ImapMailBoxNode serverNode) {
            if (serverNode.Name.Length == 0) { return null; }
            foreach (ImapMailBoxNode mb in LocalNodes) {
                if (serverNode.MailBoxType == mb.MailBoxType && serverNode.MailBoxType != 0 ) {

                    mb.Matched = true;
                    mb.ServerPath = serverNode.ServerPath;
                    mb.Separator = serverNode.Separator;
                    mb.Attributes = serverNode.Attributes;
                    mb.CanSelect = serverNode.CanSelect;
                    mb.UIdValidity = serverNode.UIdValidity;
                    serverNode.Matched = true;
                    return mb;
                }
            }
            return null;
        }

        /// <summary>
        /// For each local node, tries in turn: the same non-empty server path ignoring case; the
        /// same name ignoring case; the same name after stripping accents, with or without spaces;
        /// and a server name equal to the local type's special-use name, e.g. local type 3 against
        /// a folder named "Sent". The fuzzy tests are dropped when another server folder would also
        /// fit the local name.
        /// </summary>
        private ImapMailBoxNode matchByName(List<ImapMailBoxNode> LocalNodes, ImapMailBoxNode currentServerNode, List<ImapMailBoxNode> allServerNodes) {
            if (currentServerNode.Name.Length == 0) { return null; }
            foreach (ImapMailBoxNode mb in LocalNodes) {
                bool match = mb.ServerPath.Length > 0 && mb.ServerPath.ToUpper() == currentServerNode.ServerPath.ToUpper();
                if (!match) {
                    string nodeName = mb.Name.ToUpper();
                    string serverName = currentServerNode.Name.ToUpper();

					match = nodeName == serverName;
					if (!match) {
                        match = RemovePolishChars(nodeName) == RemovePolishChars(serverName) || RemovePolishChars(nodeName).Replace(" ", "") == RemovePolishChars(serverName).Replace(" ", "");
                        bool matchAttributes = getNameByType(mb.MailBoxType) == serverName;
                        bool noMoreMatches = false;

                        // Ambiguity scan: local "Różne" matches server "Rozne" after stripping
                        // accents, but not when the server also lists a folder named "Różne".
                        if (match || matchAttributes) {
							foreach (ImapMailBoxNode node in allServerNodes) {
								if (node != currentServerNode) {
									if (nodeName == node.Name.ToUpper()) {
										noMoreMatches = true;
									}
									if (RemovePolishChars(nodeName) == RemovePolishChars(node.Name.ToUpper())) {
										noMoreMatches = true;
									}
									// This clash counts only when the current server name does not
									// already equal the local name after stripping accents.
									if (RemovePolishChars(nodeName).Replace(" ", "") == RemovePolishChars(node.Name.ToUpper()).Replace(" ", "") && 
                                        RemovePolishChars(nodeName) != RemovePolishChars(serverName)) {
										noMoreMatches = true;
									}
								}
							}
						}

						if (noMoreMatches) {
                            match = false;
                        } else if (!match) {
                            match = matchAttributes;

                        }
					}

				}

                if (match) {
                    // A local node that is already paired keeps its first server data; returning
                    // it merges this server node's children into the same subtree.
                    if (mb.Matched) { return mb; }
                    mb.Matched = true;
                    mb.ServerPath = currentServerNode.ServerPath;
                    mb.Separator = currentServerNode.Separator;
                    mb.Attributes = currentServerNode.Attributes;
                    mb.CanSelect = currentServerNode.CanSelect;
                    // A differing UIDVALIDITY sets ChangedUid only if the local row held state:
                    // nonzero validity, at least one message, or UIDNEXT above 1. A fresh default
                    // node with validity 0 just adopts the server value.
                    if (mb.UIdValidity != currentServerNode.UIdValidity) {
                        if (mb.UIdValidity != 0 || mb.Messages >= 1 || mb.UIdNext > 1) {
                            mb.Action = MailboxAction.ChangedUid;
                        }
                    }
                    mb.UIdValidity = currentServerNode.UIdValidity;
                    currentServerNode.Matched = true;
                    return mb;
                }
            }
            return null;
        }

        /// <summary>
        /// Special-use names for local types 1, 3, 6 and 7. Every other type gets an empty string,
        /// which never equals the non-empty server names it is compared with.
        /// </summary>
        private string getNameByType(int optimaMailboxType) {
            switch (optimaMailboxType) {
                case 1: return "INBOX";
                case 3: return "SENT";
                case 6: return "TRASH";
                case 7: return "DRAFTS";
                default: return "";

            }
        }
        /// <summary>
        /// Returns the last path segment, e.g. "INBOX/Work/2" with '/' gives "2"; a path without
        /// the separator is returned whole.
        /// </summary>
        private string getChildMailboxName(string path, char separator) {
            string[] paths = path.Split(separator);
            if (paths.Length == 0) return path;

            return paths[paths.Length - 1];
        }
        /// <summary>
        /// Returns the path before the last separator, e.g. "INBOX/Work" gives "INBOX"; returns an
        /// empty string when there is no separator or it is the first character.
        /// </summary>
        private string getParentMailboxPath(string path, char separator) {
            int last = path.LastIndexOf(separator);
            if (last < 1) return "";

            return path.Substring(0, last);
        }

        /// <summary>
        /// Builds the local tree under an unnamed root. With Mkeid 0 it returns five default system
        /// nodes, whose IDs -1 to -5 match the type keys used in UpdateMailBoxes. Otherwise it
        /// loads the table rows for Mkeid, places system rows directly under the root, and attaches
        /// the other rows to their parent by MFLNID over repeated passes.
        /// </summary>
        private ImapMailBoxNode GetLocalMailboxes() {

            ImapMailBoxNode parent = new ImapMailBoxNode();
			List<ImapMailBoxNode> mailBoxList = new List<ImapMailBoxNode>();

			if (Mkeid == 0) {
                ImapMailBoxNode mb = new ImapMailBoxNode();
				mb = new ImapMailBoxNode(){Name = "Skrzynka odbiorcza", MailBoxType = 1, UIdValidity = 0, ServerPath = "", MFLID = -1, MFLNID = 0,  Systemowy = 1, SubscribeDB =1};
                mailBoxList.Add(mb);
				mb = new ImapMailBoxNode(){Name = "Elementy wysłane", MailBoxType = 3, UIdValidity = 0, ServerPath = "", MFLID = -2, MFLNID = 0, Systemowy = 1, SubscribeDB =1};
                mailBoxList.Add(mb);
                mb = new ImapMailBoxNode(){Name = "Załatwione", MailBoxType = 5, UIdValidity = 0, ServerPath = "", MFLID = -3, MFLNID = 0, Systemowy = 1, SubscribeDB =1};
                mailBoxList.Add(mb);
				mb = new ImapMailBoxNode(){Name = "Elementy usunięte", MailBoxType = 6, UIdValidity = 0, ServerPath = "", MFLID = -4, MFLNID = 0, Systemowy = 1, SubscribeDB =1};
                mailBoxList.Add(mb);
                mb = new ImapMailBoxNode(){ Name = "Kopie robocze", MailBoxType = 7, UIdValidity = 0, ServerPath = "", MFLID = -5, MFLNID = 0, Systemowy = 1, SubscribeDB =1};
				mailBoxList.Add(mb);


				parent = new ImapMailBoxNode();
				foreach (ImapMailBoxNode param in mailBoxList) {
					parent.ChildNodes.Add(param);
					param.Parent = parent;
				}

				return parent;
			}

            string query = "SELECT MFL_Nazwa, MFL_Typ, MFL_ImapUIDValidity, MFL_ImapMailbox, MFL_MFLID, MFL_ImapUIDNext, MFL_ImapMessages, MFL_ImapSubskrypcja, MFL_NID, MFL_Systemowy, MFL_ImapTylkoNaglowek, MFL_ImapNoSelect " +
                "FROM [CDN].[MailFoldery] WHERE MFL_Typ<9 AND MFL_MKEID = " + Mkeid.ToString() ;


            ADODB.Connection myConn = new ADODB.Connection();
            myConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            myConn.Open(ConfigConnectionString, "", "", -1);

            ADODB.Recordset rsBic = new ADODB.Recordset();

            rsBic.Open(query, myConn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockUnspecified, -1);
            while ((!rsBic.BOF && !rsBic.EOF && rsBic.RecordCount > 0))     {
                var netMailboxItem = new ImapMailBoxNode();

                netMailboxItem.Name = (string)rsBic.Fields["MFL_Nazwa"].Value;
                netMailboxItem.MailBoxType = Convert.ToInt32(rsBic.Fields["MFL_Typ"].Value);
                netMailboxItem.UIdValidity = RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_ImapUIDValidity"].Value);
                netMailboxItem.ServerPath = RSHelper.GetValOrDefaultString(rsBic.Fields["MFL_ImapMailbox"].Value);
                netMailboxItem.MFLID = Convert.ToInt32(rsBic.Fields["MFL_MFLID"].Value);

                netMailboxItem.SubscribeDB = (int)RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_ImapSubskrypcja"].Value);
                netMailboxItem.MFLNID = (int)RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_NID"].Value);
                netMailboxItem.Systemowy = (int)RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_Systemowy"].Value);
                netMailboxItem.HeadersOnly = (int)RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_ImapTylkoNaglowek"].Value);
                netMailboxItem.NoSelect = (int)RSHelper.GetValOrDefaultLong(rsBic.Fields["MFL_ImapNoSelect"].Value);

				// Type 2 rows are left out of the tree, so they are never matched or written back.
				if (netMailboxItem.MailBoxType != 2) mailBoxList.Add(netMailboxItem);
                rsBic.MoveNext();
            }
            myConn.Close();

            List<ImapMailBoxNode> checkList = new List<ImapMailBoxNode>();
            Dictionary<int, ImapMailBoxNode> mailBoxParentId = new Dictionary<int, ImapMailBoxNode>();

            // The MFLNID of the system rows marks the root. The last system row read sets it, and
            // non-system rows carrying it become top-level.
            int rootMFLID = 0;

            foreach (ImapMailBoxNode mb in mailBoxList) {
				if (mb.Systemowy == 1) {
					parent.ChildNodes.Add(mb);
                    rootMFLID = mb.MFLNID;
                    mailBoxParentId.Add(mb.MFLID, mb);
				} else {
                    checkList.Add(mb);
                }
            }

            mailBoxList = checkList;
            // Each pass attaches rows whose parent is the root or already placed, so a child
            // listed before its parent waits a pass; e.g. rows C (parent B) and B (parent root)
            // attach B first, then C.
            while (checkList.Count > 0) {

                checkList = new List<ImapMailBoxNode>();

                foreach (ImapMailBoxNode mb in mailBoxList) {
                    
                    ImapMailBoxNode parentNode = null;

                    if (mb.MFLNID == rootMFLID) {
                        parentNode = parent;
                        mb.Parent = parent;
                    }
                    if (parentNode != null) {
                        parentNode.ChildNodes.Add(mb);
                        mb.Parent = parentNode;
                        mailBoxParentId.Add(mb.MFLID, mb);
                    } else if (mailBoxParentId.TryGetValue(mb.MFLNID, out parentNode)) {
                        parentNode.ChildNodes.Add(mb);
                        mb.Parent = parentNode;
                        mailBoxParentId.Add(mb.MFLID, mb);
                    } else {
                        checkList.Add(mb);
                    }
                }

                // When no row is attached in a pass, the remaining rows have no reachable parent
                // and are dropped.
                if (checkList.Count == mailBoxList.Count) checkList.Clear();
                mailBoxList = checkList;

			}
            return parent;
        }

        /// <summary>
        /// Lists all server folders and builds a tree from their delimited paths. It fills in
        /// placeholder parents for paths the server lists only as children, lifts typed folders to
        /// the top, and sets each node's MFLNID to its parent's ID.
        /// </summary>
        private ImapMailBoxNode GetServerMailboxes(IMAP_Client imap, bool getStatus) {
            // Server nodes get distinct negative IDs from -6 downward, below the -1 to -5 used by
            // the default local nodes, so UpdateMailBoxes can map each one to a real ID.
            int pseudoMFLID = -6;
            IMAP_r_u_List[] mailBoxList = imap.GetFolders("*");
            serverMailBoxesPlainList = new List<ImapMailBoxNode>();
            foreach (IMAP_r_u_List netMailboxItem in mailBoxList) {
                // This folder name is skipped; the comparison ignores case.
                if (netMailboxItem.FolderName.ToLower() == "skrzynka nadawcza") { continue; }
                ImapMailBoxNode mb = new ImapMailBoxNode();
                mb.ServerPath = netMailboxItem.FolderName;
                mb.Separator = netMailboxItem.HierarchyDelimiter;
                mb.Attributes = netMailboxItem.FolderAttributes;
                mb.MFLID = pseudoMFLID;
                pseudoMFLID--;
                mb.CanSelect = true;

				foreach (string param in mb.Attributes) {
                    if (param.ToUpper() == @"\NOSELECT"){
                        mb.CanSelect = false;
                    }
                }

                // STATUS is read only for selectable folders; \NOSELECT folders keep UIDVALIDITY
                // and UIDNEXT at 0.
                if (mb.CanSelect && getStatus) {
                    IMAP_r_u_Status[] statuses = imap.FolderStatus(mb.ServerPath);
                    mb.UIdValidity = statuses[0].FolderUid;
					mb.UIdNext = statuses[0].UidNext;
				} else {
					mb.UIdValidity = 0;
					mb.UIdNext = 0;

				}

                mb.Name = getChildMailboxName(netMailboxItem.FolderName, netMailboxItem.HierarchyDelimiter);

                // Special-use attributes set the type: \INBOX gives 1, \SENT 3, \TRASH 6 and
                // \DRAFTS 7; when a folder has several, the last one wins.
                foreach (string attribute in mb.Attributes) {
                    switch (attribute.ToUpper()) {
                        case @"\INBOX": mb.MailBoxType = 1; break;
                        case @"\SENT": mb.MailBoxType = 3; break;
                        case @"\TRASH": mb.MailBoxType = 6; break;
                        case @"\DRAFTS": mb.MailBoxType = 7; break;
                    }
                }

                // Server folders are subscribed by default only when Mkeid is below 1, the name is
                // under 50 characters and the path is under 500.
                if (Mkeid < 1 && mb.Name.Length < 50 && mb.ServerPath.Length < 500) {
                    mb.Subscribe = 1;
                }

                serverMailBoxesPlainList.Add(mb);
            }

            ImapMailBoxNode wirtualParent = new ImapMailBoxNode();
            List<ImapMailBoxNode> wirtualParentList = new List<ImapMailBoxNode>();
			List<ImapMailBoxNode> wirtualParentParentList = new List<ImapMailBoxNode>();
			
			foreach (ImapMailBoxNode node in serverMailBoxesPlainList){
                string[] path = node.ServerPath.Split(node.Separator);
                ImapMailBoxNode serverSearchParent = wirtualParent;
                // Descends one level per intermediate segment through GetOrCreateClild, so "A/B/C"
                // places C under B under A.
                for (int i = 0; i < path.Length - 1; i++) {
                    serverSearchParent = serverSearchParent.GetOrCreateClild(path[i]);
                }
                serverSearchParent.UpdateOrCreateChildNode(node);
                // Typed folders found below the top level are remembered with their parent so they
                // can be moved to the root afterwards.
                if (node.MailBoxType != 0 && serverSearchParent != wirtualParent) {
                    wirtualParentList.Add(node);
					wirtualParentParentList.Add(serverSearchParent);
				}
			}


            foreach (ImapMailBoxNode node in serverMailBoxesPlainList){
                ImapMailBoxNode parent = node;
                ImapMailBoxNode parentParent = parent.Parent;
                while (parentParent != null && parentParent != wirtualParent) {
                    // A parent with MFLID 0 or no path was not filled from the LIST reply. It
                    // takes the child's path minus the last segment, e.g. child "A/B/C" gives
                    // "A/B", and becomes a \NOSELECT node with the next pseudo ID. The walk keeps
                    // climbing while parents are unfilled.
                    if (parentParent.MFLID == 0 || parentParent.ServerPath == "") {
                        string[] path = parent.ServerPath.Split(parent.Separator);
                        string gParentPath = string.Join(parent.Separator.ToString(), path, 0, path.Length - 1);
                        parentParent.ServerPath = gParentPath;
                        parentParent.Separator = parent.Separator;
                        parentParent.Attributes = new List<string>() {@"\NOSELECT"}.ToArray();
                        parentParent.MFLID = pseudoMFLID;
                        pseudoMFLID--;
                        parentParent.CanSelect = false;
                        parentParent.UIdValidity = 0;
                        parentParent.UIdNext = 0;
                        parent = parentParent;
                        parentParent = parent.Parent;
                    } else {
                        break;
                    }
                }
			}

            // Moving typed folders to the root lets them be matched against the top-level local
            // folders.
            for (int i = 0; i < wirtualParentList.Count; i++) {
                wirtualParentParentList[i].ChildNodes.Remove(wirtualParentList[i]);
                wirtualParent.ChildNodes.Add(wirtualParentList[i]);
            }
            // Root ID 0 gives every top-level node MFLNID 0, which UpdateMailBoxes replaces with
            // the root parent ID.
            wirtualParent.MFLID = 0;
            updateServerMflId(wirtualParent);
            return wirtualParent;
		}

        /// <summary>
        /// Recursively sets each node's MFLNID to its parent's MFLID.
        /// </summary>
        private void updateServerMflId(ImapMailBoxNode parent) {
            foreach (ImapMailBoxNode node in parent.ChildNodes) {
                node.MFLNID = parent.MFLID;
                updateServerMflId(node);
            }
        }
	}
}
