/*
 * Wraps the IBARDConnector cloud-storage service for the iBARD24 virtual disk: logging in, listing
 * folders and files, creating folders, checking existence, deleting, downloading, uploading and
 * sharing. The session state is static, so every instance shares one session: the connector, the
 * authentication token, the login name and the cached root folder id and path. Only the password
 * is held per instance. A caller builds an instance with a user and password, calls Login, then
 * uses the other members. Many of them test IsLogged first and return null, false, 0 or an empty
 * string when there is no session. GetFolderInfo, the download and upload methods and
 * CheckAvaliabilityOfLogin call Login themselves, but only when no connector exists. Remote paths
 * are built by joining a folder path and an item name with "/", and ids are resolved from paths
 * through the connector.
 */
namespace Optima.Common.Logic.IBard24
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;
    using IBARDConnector;
    using IBARDConnector.Exceptions;
    using IBARDConnector.Structures;
    using Optima.Common;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.log4netExtensions;

    /// <summary>
    /// Obsługa wirtualnego dysku iBARD24.
    /// </summary>
    public class IBard24
    {
        /// <summary>
        /// Aktualnie zalogowany użytkownik. Jeżeli niezalogowany - null lub ""
        /// </summary>
        public static string LoginName => m_LoginName;

        /// <summary>
        /// Per-instance password, set only by the two-argument constructor. Login calls ToCharArray
        /// on it, so Login needs an instance that was built with a password.
        /// </summary>
        private readonly string m_Password;
        /// <summary>
        /// Static, like the connector, token and root cache below. Each two-argument construction
        /// overwrites it, so the most recently built instance decides which user the shared session
        /// belongs to.
        /// </summary>
        private static string m_LoginName = string.Empty;
        /// <summary>
        /// Assigned only in Login, which sets it back to null whenever authentication does not
        /// finish. Outside Login, a non-null value therefore means the last Login call
        /// authenticated. Logout does not clear it.
        /// </summary>
        private static IBARDConnector.ICloudStorageService iBardConnector = null;
        /// <summary>
        /// Result of Authenticate. IsLogged needs it to be non-empty. Logout clears it, and so does
        /// constructing an instance for a different user; either one ends the session for every
        /// instance while the connector stays.
        /// </summary>
        private static string iBardTocken = string.Empty;
        /// <summary>
        /// Static logger, so the static members RootFolderID, RootFolderPath and
        /// SaveDownloadedFileStream can log as well as the instance members.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(IBard24));
        /// <summary>
        /// -999999 is the "not fetched yet" sentinel checked by RootFolderID. Logout and a change
        /// of user put it back.
        /// </summary>
        private static long m_RootFolderID = -999999L;
        /// <summary>
        /// An empty value means "not fetched yet"; RootFolderPath fills it on the first read.
        /// </summary>
        private static string m_RootFolderPath = string.Empty;
        /// <summary>
        /// Second logger for the same type. It is used only by the ErrorSpec calls in Login's catch
        /// blocks.
        /// </summary>
        private readonly log4net.ILog _logger;

        /// <summary>
        /// IBard24 constructor.
        /// </summary>
        public IBard24()
        {
            // Leaves all shared session state and m_Password untouched. Such an instance sees
            // whatever session an earlier instance set up, but Login on it has no password to
            // send.
            _logger = log4net.LogManager.GetLogger(typeof(IBard24));
        }

        /// <summary>
        /// IBard24 constructor.
        /// </summary>
        /// <param name="user">Login.</param>
        /// <param name="password">Hasło.</param>
        public IBard24(string user, string password)
        {
            _logger = log4net.LogManager.GetLogger(typeof(IBard24));
            // Only the user name is logged; the password is not.
            logger.Debug("Creating new IBard24 object with user = " + user);
            m_Password = password;
            // Switching user clears the token and the root cache, so IsLogged turns false and root
            // data from the previous account is not reused. Example: after "a" logged in,
            // constructing with "a" keeps the session, while constructing with "b" ends it until
            // Login is called again.
            if (m_LoginName != user)
            {
                iBardTocken = string.Empty;
                m_RootFolderID = -999999L;
                m_RootFolderPath = string.Empty;
            }

            // Assigned after the comparison, because the comparison needs the previous name.
            m_LoginName = user;
        }

        /// <summary>
        /// Metoda zwraca czy Wirt może działać
        /// </summary>
        public static bool Activate
        {
            get
            {
                // Constant true; nothing is checked.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is installed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is installed]; otherwise, <c>false</c>.
        /// </value>
        public static bool IsInstalled
        {
            get
            {
                // Constant true. Login reads it before creating the connector.
                return true;
            }
        }

        /// <summary>
        /// True, gdy zalogowano do iBARD24 loginem login.
        /// </summary>
        public bool IsLoginLogged(string login)
        {
            // A null or empty login means "any user", so the result is just IsLogged.
            if (login.IsNullOrEmpty())
            {
                return this.IsLogged;
            }
            else
            {
                // string.Equals is ordinal and case-sensitive, so "User" does not match a
                // logged-in "user".
                string loginName = LoginName ?? "";
                return login.Equals(loginName) && this.IsLogged;
            }
        }

        /// <summary>
        /// True, gdy ustalono połączenie z iBARD24.
        /// </summary>
        public bool IsLogged
        {
            get
            {
                try 
	            {
                    // The name is checked first. After Logout the name is empty, so the result is
                    // false even though the connector still exists.
                    if (LoginName.IsNullOrEmpty())
                    {
                        return false;
                    }

                    // Both parts are needed. The connector survives Logout, and a failed Login
                    // leaves the token as "alt" but nulls the connector, so either case still
                    // gives false here.
                    return iBardConnector != null && !string.IsNullOrEmpty(iBardTocken);
	            }
                catch (TypeLoadException)
                {
                    // A TypeLoadException, raised when a type cannot be loaded, reaches callers as
                    // the IBardNotInstalled message instead.
                    throw new OptimaMessageException(OptimaMessageId.IBardNotInstalled);
                }
            }
        }

        /// <summary>
        /// Zaloguj się do iBARD24. 
        /// </summary>
        /// <exception cref="Optima.Common.Exceptions.OptimaMessageException">OptimaMessageId.IBardLoginError</exception>
        /// <exception cref="Optima.Common.Exceptions.OptimaMessageException">OptimaMessageId.IBardNotInstalled</exception>
        public void Login()
        {
            // Uses the throwing variant, so a failed authentication reaches the caller as
            // OptimaMessageException with IBardLoginError.
            this.Login(true);
        }

        /// <summary>
        /// Zaloguj się do iBARD24. 
        /// </summary>
        /// <exception cref="Optima.Common.Exceptions.OptimaMessageException">OptimaMessageId.IBardLoginError</exception>
        /// <exception cref="Optima.Common.Exceptions.OptimaMessageException">OptimaMessageId.IBardNotInstalled</exception>
        public bool Login(bool throwException)
        {
            logger.Debug("iBardConnector - Logging in user " + LoginName + "...");
            // The connector is created lazily and then reused by later Login calls, including
            // calls after Logout, because only a failed Login nulls it.
            if (iBardConnector == null)
            {
                if (!IsInstalled)
                {
                    throw new OptimaMessageException(OptimaMessageId.IBardNotInstalled);
                }

                logger.Debug("Creating iBardConnector object...");
                // The environment is fixed to Prod; no other environment is selected anywhere in
                // this class.
                iBardConnector = IBARDService.Create(IBARDService.IBARDEnvironment.Prod);
                logger.Debug("Created.");
            }

            bool retVal = false;
            try
            {
                // The placeholder keeps the token non-empty while Authenticate runs. If
                // Authenticate throws, the token stays "alt", but the finally block nulls the
                // connector, so IsLogged still reports false.
                iBardTocken = "alt";
                logger.Debug("Authenticating iBardConnector object...");
                // Authenticate receives the password as a char array and returns the session token
                // that IsLogged checks.
                iBardTocken = iBardConnector.Authenticate(LoginName, m_Password.ToCharArray());
                logger.Debug("Authenticated.");
                // retVal is set before the return so the finally block sees success and keeps the
                // connector.
                retVal = true;
                return true;
            }
            catch (System.Security.SecurityException ex)
            {
                // All three catch blocks behave the same way: they log through ErrorSpec, then
                // either throw IBardLoginError or fall through to return false.
                _logger.ErrorSpec("IBARD Login", ex);
                if (throwException)
                {
                    throw new OptimaMessageException(OptimaMessageId.IBardLoginError);
                }
            }
            catch (IBARDConnector.Exceptions.UnauthorizedAccessException ex)
            {
                _logger.ErrorSpec("IBARD Login", ex);
                if (throwException)
                {
                    throw new OptimaMessageException(OptimaMessageId.IBardLoginError);
                }
            }
            catch (ApplicationException ex)
            {
                _logger.ErrorSpec("IBARD Login", ex);
                if (throwException)
                {
                    throw new OptimaMessageException(OptimaMessageId.IBardLoginError);
                }
            }
            finally
            {
                // This runs on every failure path, including exceptions of other types that
                // propagate out of ToCharArray or Authenticate. The next Login then creates a new
                // connector.
                if (!retVal)
                {
                    iBardConnector = null;
                }                
            }

            // Reached only when throwException is false and one of the three handled exception
            // types occurred.
            return false;
        }

        /// <summary>
        /// Wyloguj się z iBARD24.
        /// </summary>
        public void Logout()
        {
            // Logout clears the name, the token and the cached root id and path. The connector
            // object stays.
            if (IsLogged)
            {
                // Reached only while IsLogged is true, so calling Logout twice, or before Login,
                // changes nothing. The name is copied first so it can still be logged after the
                // field is cleared.
                string loggedOutName = m_LoginName;
                m_LoginName = "";
                iBardTocken = "";
                m_RootFolderID = -999999L;
                m_RootFolderPath = string.Empty;
                logger.Debug("Wylogowano z IBARD: " + loggedOutName);
            }
        }

        /// <summary>
        /// Metoda zwraca id głównego folderu w iBARD24.
        /// </summary>
        public static long RootFolderID
        {
            get
            {
                // -999999 marks "not fetched yet". Once a real id is cached it is not refetched
                // until Logout or a change of user resets it.
                const long undefinedId = -999999L;
                if (m_RootFolderID != undefinedId)
                {
                    return m_RootFolderID;
                }

                logger.Debug($"Getting RootFolderID (iBardConnector.GetRootFileId())...");
                // Without a connector, the value 1 is cached and kept until Logout or a change of
                // user restores the sentinel. Example: reading RootFolderID before Login gives 1,
                // and reading it again after a successful Login still gives 1.
                m_RootFolderID = iBardConnector != null ? iBardConnector.GetRootFileId() : 1;
                logger.Debug(string.Format("RootFolderID = {0}", m_RootFolderID));

                return m_RootFolderID;
            }
        }

        /// <summary>
        /// Metoda zwraca Path głównego folderu w iBARD24.
        /// </summary>
        public static string RootFolderPath
        {
            get
            {
                // A non-empty cached path is returned as is. A path the server reports as empty
                // would be fetched again on every read.
                if (!string.IsNullOrEmpty(m_RootFolderPath))
                {
                    return m_RootFolderPath;
                }

                logger.Debug($"Getting RootFolderPath...");
                // RootFolderID is evaluated first and may itself call the server. Unlike
                // RootFolderID, this line has no fallback when the connector is null.
                m_RootFolderPath = iBardConnector.GetFilePathById(RootFolderID);
                logger.Debug($"RootFolderPath = {m_RootFolderPath}");

                return m_RootFolderPath;
            }
        }

        #region GetFolder
        /// <summary>
        /// Podajemy ścieżkę do folderu.
        /// Metoda zwraca informacje o folderze.
        /// Wymagane jest wcześniejsze zalogowanie do iBARD24.
        /// </summary>
        /// <returns></returns>
        public IBardFolderInfo GetFolderInfo(string folderPath)
        {
            logger.Debug($"IBardFolderInfo GetFolderInfo(string folderPath = {folderPath})");
            // When no connector exists, Login() is tried with exceptions enabled, so a failed
            // login for the three handled error types reaches the caller as
            // OptimaMessageException.
            if (iBardConnector == null)
            {
                Login();
            }

            if (iBardConnector != null)
            {
                // A connector can exist without a session, after Logout or a change of user. In
                // that case a default info object is returned and no new login is attempted.
                if (!this.IsLogged)
                {
                    logger.Debug($"Not logged in, returning new IBardFolderInfo()");
                    return new IBardFolderInfo();
                }

                logger.Debug($"callig return GetIBardFolderInfoFromFolderPath(folderPath)");
                return GetIBardFolderInfoFromFolderPath(folderPath);
            }

            logger.Debug($"iBardConnector == null, returning new IBardFolderInfo()");
            return new IBardFolderInfo();
        }

        private IBardFolderInfo GetIBardFolderInfoFromFolderPath(string folderPath)
        {
            // The root flag comes from exact string equality with RootFolderPath, so "/x" and
            // "/x/" differ. The id is looked up on the server on every call. The attributes and
            // the date are fixed to Normal and today's date, not read from the server.
            return new IBardFolderInfo(
                folderPath == RootFolderPath,
                GetFolderIdByPath(folderPath),
                folderPath,
                FileAttributes.Normal,
                DateTime.Today, true, false, false);
        }

        /// <summary>
        /// Metoda zwraca foldery podrzędne utworzone w głównym folderze.
        /// Wymagane jest wcześniejsze zalogowanie do iBARD24.
        /// </summary>
        public IBardFolderInfo[] GetRootSubfolders()
        {
            logger.Debug($"IBardFolderInfo[] GetRootSubfolders()");

            // With no session, null is returned before RootFolderID or RootFolderPath are touched,
            // so no root lookup happens.
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return null;
            }

            logger.Debug($"callig IBardFolderInfo[] retVal = GetFolders(RootFolderID, RootFolderPath)");
            // On first use, RootFolderID and RootFolderPath fetch from the server and cache their
            // values for later calls.
            IBardFolderInfo[] retVal = GetFolders(RootFolderID, RootFolderPath);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca foldery podrzędne utworzone w folderze o podanej ścieżce.
        /// Wymagane jest wcześniejsze zalogowanie do iBARD24.
        /// </summary>
        public IBardFolderInfo[] GetFolders(string inFolderPath)
        {
            logger.Debug($"IBardFolderInfo[] GetFolders(string inFolderPath = {inFolderPath})");
            // A null or empty path returns null before the session is checked.
            if (String.IsNullOrEmpty(inFolderPath))
            {
                logger.Debug($"Empty inFolderPath! Returning.");
                return null;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return null;
            }

            logger.Debug($"callig IBardFolderInfo[] retVal = GetIBardFolderInfosFromRemoteFoldersResponse(iBardConnector?.GetFolders(GetFolderIdByPath({inFolderPath})), {inFolderPath})");
            // The path is resolved to an id, that folder's children are listed, and the same path
            // becomes the prefix of every child path.
            IBardFolderInfo[] retVal = GetIBardFolderInfosFromRemoteFoldersResponse(iBardConnector?.GetFolders(GetFolderIdByPath(inFolderPath)), inFolderPath);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca foldery podrzędne utworzone we wskazanym folderze.
        /// Wymagane jest wcześniejsze zalogowanie do iBARD24.
        /// </summary>
        public IBardFolderInfo[] GetFolders(long inFolderId, string inFolderPath)
        {
            logger.Debug($"IBardFolderInfo[] GetFolders(long inFolderId = {inFolderId}, string inFolderPath = {inFolderPath})");
            // -1 is treated as "no folder" and gives null. The file variant GetFiles(long, string)
            // uses 0 for the same purpose.
            if (inFolderId == -1)
            {
                logger.Debug($"inFolderId == -1! Returning.");
                return null;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in. Returning.");
                return null;
            }

            logger.Debug($"callig IBardFolderInfo[] retVal = GetIBardFolderInfosFromRemoteFoldersResponse(iBardConnector?.GetFolders({inFolderId}), {inFolderPath})");
            // inFolderPath is used only as the prefix for child paths; the listing itself is done
            // by id.
            IBardFolderInfo[] retVal = GetIBardFolderInfosFromRemoteFoldersResponse(iBardConnector?.GetFolders(inFolderId), inFolderPath);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Tworzy instancje obiektu opisującego foldery z systemowego obiektu opisującego foldery.
        /// </summary>
        /// <returns></returns>
        private IBardFolderInfo[] GetIBardFolderInfosFromRemoteFoldersResponse(RemoteFoldersListResponse inRemoteFolders, string inFolderPath)
        {
            // inRemoteFolders must be non-null, since its Files.Count is read here and again to
            // size the array.
            logger.Debug($"GetIBardFolderInfosFromRemoteFoldersResponse: Adding {inRemoteFolders.Files.Count} item(s) to folder {inFolderPath}...");
            IBardFolderInfo[] retVal = new IBardFolderInfo[inRemoteFolders.Files.Count];
            // Examples: "/Docs" or "/Docs/" with the name "Rok" both give "/Docs/Rok". A null or
            // empty path gives "/Rok", because the null-conditional comparison evaluates to false
            // and "/" is used.
            string delimiter = inFolderPath?.Length > 0 && inFolderPath.Sub(inFolderPath.Length - 1, 1) == "/"
                             ? "" // If the path already ends with Separator char, we dont need to add another.
                             : "/";
            int i = 0;
            // Every entry is kept and its order preserved, unlike the file variant, which drops
            // folders.
            foreach (var remoteFolder in inRemoteFolders.Files)
            {
                string newPath = inFolderPath + delimiter + remoteFolder.Name;
                logger.Debug($"Adding item remoteFolder.Id = {remoteFolder.Id} with path {newPath}");
                retVal[i]
                     = new IBardFolderInfo(
                            (remoteFolder.Id == RootFolderID)
                            ,
                            remoteFolder.Id
                            ,
                            newPath
                            ,
                            FileAttributes.Normal
                            ,
                            DateTime.Today, true, false, false);
                i++;
            }
            logger.Debug($"Returning {retVal.Length} item(s)");
            return retVal;
        }

        /// <summary>
        /// Zwraca Ścieżkę iBard do wybranego foldery specjalnego.
        /// </summary>
        /// <returns></returns>
        public string GetSpecialFolder(SpecialFileType specialFileType, string appName)
        {
            logger.Debug($"string GetSpecialFolder(SpecialFileType specialFileType = {specialFileType}, string appName = {appName})");
            // With no session, null is returned without calling the connector.
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return null;
            }

            logger.Debug($"callig iBardConnector.GetSpecialFolder({specialFileType}, {appName})");
            string retVal = iBardConnector.GetSpecialFolder(specialFileType, appName);
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Metoda dodaje folder o nazwie newFolderName do folderu inFolderPath ścieżki z informacją.
        /// </summary>
        public void CreateFolder(string inFolderPath, string newFolderName)
        {
            logger.Debug($"void CreateFolder(string inFolderPath = {inFolderPath}, string newFolderName = {newFolderName})");
            // None of the CreateFolder overloads check the session; they call the connector
            // directly, so a connector must already exist. The parent path is resolved to an id on
            // the server first.
            long inFolderId = GetFolderIdByPath(inFolderPath);
            logger.Debug($"inFolderId = {inFolderId}");
            logger.Debug($"calling iBardConnector.AddFolder({inFolderId}, {newFolderName})");
            iBardConnector.AddFolder(inFolderId, newFolderName);
            logger.Debug($"Folder created.");
        }

        /// <summary>
        /// Metoda dodaje folder o nazwie newFolderName do folderu o podanym Id.
        /// </summary>
        public void CreateFolder(long inFolderId, string newFolderName)
        {
            logger.Debug($"void CreateFolder(long inFolderId = {inFolderId}, string newFolderName = {newFolderName})");
            logger.Debug($"calling iBardConnector.AddFolder({inFolderId}, {newFolderName})");
            // The id is passed through unchanged; it is not checked against -1 or 0.
            iBardConnector.AddFolder(inFolderId, newFolderName);
            logger.Debug($"Folder created.");
        }

        /// <summary>
        ///  Metoda dodaje folder o nazwie newFolderName do folderu inFolderInfo.
        /// </summary>
        public void CreateFolder(IBardFolderInfo inFolderInfo, string newFolderName)
        {
            logger.Debug($"void CreateFolder(IBardFolderInfo inFolderInfo, string newFolderName = {newFolderName})");
            logger.Debug($"calling iBardConnector.AddFolder({inFolderInfo.Id}, {newFolderName})");
            // Only the Id of inFolderInfo is used, and inFolderInfo must be non-null.
            iBardConnector.AddFolder(inFolderInfo.Id, newFolderName);
            logger.Debug($"Folder created.");
        }

        /// <summary>
        /// Metoda dodaje folder o nazwie newFolderName do folderu głównego: iBARD24.RootFolder.
        /// </summary>
        public void CreateFolderInRootFolder(string newFolderName)
        {
            logger.Debug($"void CreateFolderInRootFolder(string newFolderName = {newFolderName})");
            logger.Debug($"calling iBardConnector.AddFolder({RootFolderID}, {newFolderName})");
            // RootFolderID is evaluated, and fetched if not yet cached, before AddFolder is
            // called.
            iBardConnector.AddFolder(RootFolderID, newFolderName);
            logger.Debug($"Folder created.");
        }

        /// <summary>
        /// Metoda zwraca true, gdy istnieje folder o podanej scieżce.
        /// </summary>
        public bool FolderExists(string iBard24Path)
        {
            logger.Debug($"bool FolderExists(string iBard24Path = {iBard24Path})");

            // This method has no session check and no exception handling, unlike
            // FileExists(string), which uses the same connector call but catches errors and
            // returns false.
            bool retVal = iBardConnector.CheckIfFileExists(iBard24Path);
            logger.Debug($"{(retVal ? "Folder exists." : "Folder does NOT exist.")}");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca Id folderu o podanej ścieżce.
        /// </summary>
        private long GetFolderIdByPath(string folderPath)
        {
            logger.Debug($"long GetFolderIdByPath(string folderPath = {folderPath})");
            // Unlike GetFileIdByPath, this method has no connector null check. Every caller except
            // CreateFolder(string, string) tests IsLogged before reaching it.
            long retVal = iBardConnector.GetFileIdByPath(folderPath);
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Zwraca FileID pliku na podstawie ścieżki.
        /// </summary>
        public long GetFileId(string filePath)
        {
            logger.Debug($"long GetFileId(string filePath = {filePath})");
            // An empty path gives 0 without asking the server. GetFileIdByPath also returns 0 when
            // there is no connector, and DeleteFile and FileExists treat 0 as "no file".
            if (filePath.IsNullOrEmpty())
            {
                logger.Debug($"Empty filePath! Returning.");
                return 0;
            }

            logger.Debug($"callig retVal = GetFileIdByPath({filePath})");
            long retVal = GetFileIdByPath(filePath);
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca pliki z podanego folderu.
        /// </summary>
        public IBardFileInfo[] GetFiles(long folderID, string inFolderPath)
        {
            logger.Debug($"IBardFolderInfo[] GetFolders(string inFolderPath = {inFolderPath})");
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return null;
            }

            // 0 means "no folder" here and gives null. GetFolders(long, string) rejects -1
            // instead.
            if (folderID == 0)
            {
                logger.Debug($"folderID = 0. Returning.");
                return null;
            }

            logger.Debug($"callig retVal = GetIBardFileInfosFromRemoteFileListResponse(iBardConnector.GetFiles({folderID}), {inFolderPath})");
            // inFolderPath is only the prefix for the built file paths; the files are listed by
            // folderID.
            IBardFileInfo[] retVal = GetIBardFileInfosFromRemoteFileListResponse(iBardConnector.GetFiles(folderID), inFolderPath);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca pliki z podanego folderu.
        /// </summary>
        public IBardFileInfo[] GetFiles(string folderPath)
        {
            logger.Debug($"IBardFileInfo[] GetFiles(string folderPath = {folderPath})");
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return null;
            }

            // Here the session is checked before the path, the reverse of the order in
            // GetFolders(string).
            if (string.IsNullOrEmpty(folderPath))
            {
                logger.Debug($"folderPath null or empty! Returning.");
                return null;
            }

            logger.Debug($"callig retVal = GetIBardFileInfosFromRemoteFileListResponse(iBardConnector.GetFiles(GetFolderIdByPath({folderPath})), {folderPath})");
            IBardFileInfo[] retVal = GetIBardFileInfosFromRemoteFileListResponse(iBardConnector.GetFiles(GetFolderIdByPath(folderPath)), folderPath);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca pliki z podanego folderu.
        /// </summary>
        public IBardFileInfo[] GetFiles(IBardFolderInfo folderInfo)
        {
            logger.Debug($"IBardFileInfo[] GetFiles(IBardFolderInfo folderInfo)");

            logger.Debug($"callig retVal = GetFiles({folderInfo.Path})");
            // Only Path is used, so the folder id is looked up again from the path and
            // folderInfo.Id is ignored. folderInfo must be non-null.
            IBardFileInfo[] retVal = GetFiles(folderInfo.Path);
            logger.Debug($"retVal received");
            return retVal;
        }

        private IBardFileInfo[] GetIBardFileInfosFromRemoteFileListResponse(RemoteFileListResponse remoteFiles, string inFolderPath)
        {
            // The logged count is an upper bound, because folder entries are dropped below.
            logger.Debug($"GetIBardFileInfosFromRemoteFileListResponse: Adding n <= {remoteFiles.Files.Count} item(s) to folder {inFolderPath}...");
            List<IBardFileInfo> tmpFiles = new List<IBardFileInfo>();
            string delimiter = inFolderPath?.Length > 0 && inFolderPath.Sub(inFolderPath.Length - 1, 1) == "/"
                             ? "" // If the path already ends with Separator char, we dont need to add another.
                             : "/";
            int i = 0;
            foreach (var remoteFile in remoteFiles.Files)
            {
                // Folder entries are skipped, so only files are returned.
                if (remoteFile.IsFolder)
                {
                    logger.Debug($"Skipping folder remoteFile.Id = {remoteFile.Id} with name {remoteFile.Name}");
                    continue;
                }
                string newPath = inFolderPath + delimiter + remoteFile.Name;
                logger.Debug($"Adding file remoteFile.Id = {remoteFile.Id} with path {newPath}");
                // Size comes from the server. Both dates are set to today, not to server
                // timestamps.
                tmpFiles.Add(new IBardFileInfo(remoteFile.Id, newPath, remoteFile.Size, FileAttributes.Normal, DateTime.Today, DateTime.Today, false, false, false));
                i++;
            }
            // The list is copied into an array of exactly the kept count. Example: 5 entries, 2 of
            // them folders, give an array of 3.
            IBardFileInfo[] result = new IBardFileInfo[tmpFiles.Count];
            i = 0;
            foreach (var item in tmpFiles)
            {
                result[i++] = item;
            }
            logger.Debug($"Returning {result.Length} item(s)");
            return result;
        }

        /// <summary>
        /// Metoda usuwa plik z wirtualnego dysku.
        /// </summary>
        public bool DeleteFile(long fileID, string filePath)
        {
            logger.Debug($"void DeleteFile(string fileID = {fileID}, string filePath = {filePath})");
            // The id is tried first when it is non-zero. The path is used when the id is 0, when
            // the id delete returns false, or when the id delete throws and a path is available.
            // Example: id 0 with "/a.txt" deletes by path only.
            if (fileID != 0)
            {
                try
                {
                    if (DeleteFile(fileID))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    // An exception is swallowed only when a path fallback exists; otherwise the
                    // original exception is rethrown with its stack trace.
                    if (string.IsNullOrEmpty(filePath))
                    {
                        throw;
                    }
                }
            }

            // If the id delete returned false for lack of a session, this path call also returns
            // false at its own IsLogged check.
            return DeleteFile(filePath);
        }

        /// <summary>
        /// Metoda usuwa plik z wirtualnego dysku.
        /// </summary>
        /// <param name="fileID">Id pliku do usunięcia.</param>
        public bool DeleteFile(long fileID)
        {
            logger.Debug($"void DeleteFile(string fileID = {fileID})");
            // An id of 0 gives false without calling the connector. A true result means the
            // connector call returned without throwing.
            if (fileID == 0)
            {
                logger.Debug($"fileID = 0! Returning.");
                return false;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return false;
            }

            logger.Debug($"callig iBardConnector.DeleteFile({fileID})");
            // Exceptions from the connector propagate to the caller; DeleteFile(long, string)
            // relies on this to fall back to the path.
            iBardConnector.DeleteFile(fileID);
            logger.Debug($"Fle deleted.");
            return true;
        }

        /// <summary>
        /// Metoda usuwa plik z wirtualnego dysku.
        /// </summary>          
        /// <param name="filePath">Lokalizacja pliku do usunięcia.</param>
        public bool DeleteFile(string filePath)
        {
            logger.Debug($"void DeleteFile(string filePath = {filePath})");
            // A path rejected by StringExtensions.IsNullOrBlank gives false.
            if (StringExtensions.IsNullOrBlank(filePath))
            {
                logger.Debug($"Empty filePath! Returning.");
                return false;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return false;
            }

            logger.Debug($"callig iBardConnector.DeleteFile(GetFileIdByPath({filePath}))");
            // The path is resolved to an id and deleted in one step, and true is returned without
            // checking what id was found.
            iBardConnector.DeleteFile(this.GetFileIdByPath(filePath));
            logger.Debug($"Fle deleted.");
            return true;
        }

        /// <summary>
        /// Metoda sprawdza czy istnieje plik lub folder o podanej lokalizacji na wirtualnym dysku.
        /// </summary>
        /// <param name="filePath">Lokalizacja pliku lub folderu do sprawdzenia.</param>
        /// <returns>Wartość <see langword="true"/>, jeśli plik/folder exist on the server; w przeciwnym razie <see langword="false"/>.</returns>
        public bool FileExists(string filePath)
        {
            logger.Debug($"bool FileExists(string filePath = {filePath})");
            if (StringExtensions.IsNullOrBlank(filePath))
            {
                logger.Debug($"Empty filePath! Returning.");
                return false;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return false;
            }

            // Any exception from the connector is logged at Debug and reported as false, so a
            // connection error looks the same as a missing file.
            bool retVal = false;
            try
            {
                logger.Debug($"callig retVal = iBardConnector.CheckIfFileExists({filePath})");
                retVal = iBardConnector.CheckIfFileExists(filePath);
            }
            catch (Exception ex)
            {
                logger.Debug($"iBardConnector.CheckIfFileExists Error.", ex);
            }

            logger.Debug($"{(retVal ? "File exists." : "File does NOT exist.")}");
            return retVal;
        }

        /// <summary>
        /// Metoda sprawdza czy istnieje plik o podanym numerze na wirtualnym dysku.
        /// </summary>
        /// <param name="fileId">Id pliku lub folderu do sprawdzenia.</param>
        /// <returns>Wartość <see langword="true"/>, jeśli plik/folder exist on the server; w przeciwnym razie <see langword="false"/>.</returns>
        public bool FileExists(long fileId)
        {
            logger.Debug($"bool FileExists(long fileId = {fileId})");
            if (fileId == 0)
            {
                logger.Debug($"fileId = 0! Returning.");
                return false;
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return false;
            }

            bool retVal = false;
            try
            {
                logger.Debug($"callig retVal = iBardConnector.CheckIfFileExists({fileId})");
                // Same rule as the path overload: errors become false, and a fileId of 0 never
                // reaches the server.
                retVal = iBardConnector.CheckIfFileExists(fileId);
            }
            catch (Exception ex)
            {
                logger.Debug($"iBardConnector.CheckIfFileExists Error.", ex);
            }

            logger.Debug($"{(retVal ? "File exists." : "File does NOT exist.")}");
            return retVal;
        }

        /// <summary>
        /// Metoda zwraca idFile na podstawie path pliku na wirtualnym dysku. (Np. /Moje Dokumenty/raport.xls).
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        private long GetFileIdByPath(string fileFullPath)
        {
            logger.Debug($"long GetFileIdByPath(string fileFullPath = {fileFullPath})");

            // With no connector this returns 0 instead of throwing. GetFileId and
            // DeleteFile(string) share 0 as the "no id" value.
            if (iBardConnector == null)
            {
                logger.Debug($"iBardConnector == null! Returning.");
                return 0;
            }

            logger.Debug($"callig retVal = iBardConnector.GetFileIdByPath({fileFullPath})");
            long retVal = iBardConnector.GetFileIdByPath(fileFullPath);
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Metoda pobiera plik o podanym Id z wirtualnego dysku do pliku lokalnego.
        /// </summary>
        /// <param name="srcIBardFileId">Id pliku do pobrania z wirtualnego dysku.</param>
        /// <param name="destLocalFilePath">Lokalizacja lokalna gdzie zostanie zapisany pobrany plik.</param>
        public void DownloadEx(long srcIBardFileId, string destLocalFilePath)
        {
            logger.Debug($"void DownloadEx(long srcIBardFileId = {srcIBardFileId}, string destLocalFilePath = {destLocalFilePath})");
            // Login is attempted only when no connector exists. After Logout the connector
            // remains, so this method returns silently without downloading instead of logging in
            // again.
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return;
            }

            logger.Debug($"callig DownloadStream downloadStream = iBardConnector.DownloadElement({srcIBardFileId})");
            // The element is requested by id, and its Stream is copied to the local path by
            // SaveDownloadedFileStream.
            IBARDConnector.GardenGate.DownloadStream downloadStream = iBardConnector.DownloadElement(srcIBardFileId);
            SaveDownloadedFileStream(destLocalFilePath, downloadStream.Stream);
        }

        public void Download(string srcIBardFilePath, string destLocalFilePath)
        {
            logger.Debug($"void Download(string srcIBardFilePath = {srcIBardFilePath}, string destLocalFilePath = {destLocalFilePath})");
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return;
            }

            logger.Debug($"callig DownloadStream downloadStream = iBardConnector.DownloadElement(GetFileIdByPath({srcIBardFilePath}))");
            // The remote path is resolved to an id first; IsLogged above guarantees a connector,
            // so the lookup reaches the server.
            IBARDConnector.GardenGate.DownloadStream downloadStream = iBardConnector.DownloadElement(GetFileIdByPath(srcIBardFilePath));
            SaveDownloadedFileStream(destLocalFilePath, downloadStream.Stream);
        }

        /// <summary>
        /// Metoda pobiera wersje pliku z iBard24.
        /// </summary>
        public void DownloadFileVersion(string iBardPath, long iBardFileVersion, string localLocation)
        {
            logger.Debug($"void DownloadFileVersion(string iBardPath = {iBardPath}, long iBardFileVersion = {iBardFileVersion}, string localLocation = {localLocation})");
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return;
            }

            logger.Debug($"callig iBardConnector.DownloadFileVersion({iBardPath}, {iBardFileVersion}, {localLocation})");
            // The connector writes the local file itself, unlike Download and DownloadEx, which
            // copy a returned stream in this class.
            iBardConnector.DownloadFileVersion(iBardPath, iBardFileVersion, localLocation); 
            logger.Debug($"File downloaded.");
        }

        /// <summary>
        /// Zapisuje w pliku lokalnym zawartość ściągniętą z iBARD24.
        /// </summary>
        /// <param name="savePath">Ścieżka pliku </param>
        /// <param name="contentStream">Zawartość pliku</param>
        private static void SaveDownloadedFileStream(string savePath, Stream contentStream)
        {
            // FileMode.Create creates the file or truncates an existing one at savePath; the
            // parent folder must already exist.
            logger.Debug($"void SaveDownloadedFileStream(string savePath = {savePath}, Stream contentStream)");
            // Create the file.
            using (FileStream fileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write))
            {
                // The content is copied in 256-byte chunks.
                int bufferSize = 256;
                byte[] buffer = new byte[bufferSize];

                // Read the data off the NetworkStream.
                int bytesRead = contentStream.Read(buffer, 0, bufferSize);

                // A Read result of 0 ends the copy. Partial reads are written using bytesRead, so
                // the last chunk is not padded.
                while (bytesRead > 0)
                {
                    fileStream.Write(buffer, 0, bytesRead);
                    bytesRead = contentStream.Read(buffer, 0, bufferSize);
                }
                // The source stream is closed only after a complete copy. The using block also
                // disposes fileStream, and closing a FileStream twice is harmless.
                contentStream.Close();
                fileStream.Close();
            }
            logger.Debug($"File saved.");
        }

        /// <summary>
        /// Metoda wysyła plik lokalny na wirtualny dysk pod wskazaną ścieżkę.
        /// </summary>
        /// <param name="srcLocalFilePath">Lokalizacja lokalna pliku do wysłania.</param>
        /// <param name="destIBardFilePath">Lokalizacja pliku docelowego (folder docelowy + nazwa pliku docelowego),</param>
        public void Upload(string srcLocalFilePath, string destIBardFilePath)
        {
            logger.Debug($"void Upload(string srcLocalFilePath = {srcLocalFilePath}, string destIBardFilePath = {destIBardFilePath})");
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return;
            }

            // The destination is split by IBard24Path into its parent folder name and its file
            // name. The parent is then resolved to a server id.
            string destIBardFolderPath = IBard24Path.GetParentFolderName(destIBardFilePath);
            string destIBardFileName = IBard24Path.GetFileName(destIBardFilePath);
            logger.Debug($"destIBardFolderPath = {destIBardFolderPath}, destIBardFileName = {destIBardFileName}");
            // The new file id returned by AddFileWithClosingFileStream is dropped here; UploadEx
            // returns it.
            this.AddFileWithClosingFileStream(srcLocalFilePath, GetFolderIdByPath(destIBardFolderPath), destIBardFileName);
        }

        public long UploadEx(string srcLocalFilePath, string destIBardFilePath)
        {
            logger.Debug($"long UploadEx(string srcLocalFilePath = {srcLocalFilePath}, string destIBardFilePath = {destIBardFilePath})");
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in");
                // 0 tells the caller that nothing was uploaded.
                return 0;
            }

            string destIBardFolderPath = IBard24Path.GetParentFolderName(destIBardFilePath);
            string destIBardFileName = IBard24Path.GetFileName(destIBardFilePath);
            logger.Debug($"destIBardFolderPath = {destIBardFolderPath}, destIBardFileName = {destIBardFileName}");
            var parentId = this.GetFolderIdByPath(destIBardFolderPath);
            logger.Debug($"parentId = {parentId}");
            // Delegates to the id overload, which repeats the connector and session checks before
            // uploading.
            return UploadEx(srcLocalFilePath, parentId, destIBardFileName);
        }

        /// <summary>
        /// Metoda wysyła plik lokalny na wirtualny dysk do folderu o podanym Id.
        /// </summary>
        /// <param name="srcLocalFilePath">Lokalizacja lokalna pliku do wysłania.</param>
        /// <param name="destIBbardFolderId">Id folderu docelowego.</param>
        /// <param name="destIBardFileName">Nazwa pliku docelowego.</param>
        public long UploadEx(string srcLocalFilePath, long destIBbardFolderId, string destIBardFileName)
        {
            logger.Debug($"long UploadEx(string srcLocalFilePath = {srcLocalFilePath}, long destIBbardFolderId = {destIBbardFolderId}, string destIBardFileName = {destIBardFileName})");
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return 0;
            }

            // Only while the current time is before this hard-coded cutoff is the local file
            // passed through FileHelper.Rename with the destination name, and the returned path
            // uploaded. After the cutoff, the file is sent from its original path.
            if (DateTime.Now < new DateTime(2018, 9, 1))
            {
                srcLocalFilePath = FileHelper.Rename(srcLocalFilePath, destIBardFileName, true, true);
                logger.Debug($"DateTime.Now < new DateTime(2018, 9, 1); srcLocalFilePath = {srcLocalFilePath}");
            }
            return AddFileWithClosingFileStream(srcLocalFilePath, destIBbardFolderId, destIBardFileName);
        }

        private long AddFileWithClosingFileStream(string srcLocalFilePath, long destIBbardFolderId, string destIBardFileName)
        {
            logger.Debug($"long AddFileWithClosingFileStream(string srcLocalFilePath = {srcLocalFilePath}, long destIBbardFolderId = {destIBbardFolderId}, string destIBardFileName = {destIBardFileName})");
            // File.OpenRead throws if the local file is missing. The stream is wrapped in a
            // StreamSource for the connector and closed after AddFile returns.
            var srcFileStream = File.OpenRead(srcLocalFilePath);
            var streamSource = new StreamSource(srcFileStream);
            // The connector returns the id of the new remote file, which becomes the return value
            // of both UploadEx overloads.
            long retVal = iBardConnector.AddFile(destIBbardFolderId, destIBardFileName, true, streamSource);
            srcFileStream.Close();
            logger.Debug($"File added. File ID = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Share file by Inside method.
        /// </summary>
        public string ShareFileTo(long iBardFileId, string shareToLogin, bool sendEmail = false)
        {
            logger.Debug($"string ShareFileTo(long iBardFileId = {iBardFileId}, string shareToLogin = {shareToLogin}, bool sendEmail = {sendEmail})");
            // With no session, an empty string is returned instead of a share result.
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return string.Empty;
            }

            logger.Debug($"callig iBardConnectorretVal = iBardConnector.ShareFileInside({iBardFileId}, {shareToLogin}, false)");
            string retVal = iBardConnector.ShareFileInside(iBardFileId, shareToLogin, false); // Sendmail name is incorrect, it does not work this way and we don't know what to do with it, so we always send 'false'
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Share file by Outside method.
        /// </summary>
        public string ShareFileOutside(long iBardFileId)
        {
            logger.Debug($"string ShareFileOutside(long iBardFileId = {iBardFileId})");
            if (!IsLogged)
            {
                logger.Debug($"Not logged in! Returning.");
                return string.Empty;
            }

            logger.Debug($"callig sharingLink = iBardConnector.ShareFileOutside(iBardFileId, IBard24Path.GetFileName(iBardConnector?.GetFilePathById(iBardFileId)), null, null)");
            string sharingLink = "";
            // The file's server path is fetched by id, and its file name is passed as the second
            // argument; the last two arguments are null.
            sharingLink = iBardConnector.ShareFileOutside(iBardFileId, IBard24Path.GetFileName(iBardConnector?.GetFilePathById(iBardFileId)), null, null);
            logger.Debug($"sharingLink = {sharingLink}");
            return sharingLink;
        }

        /// <summary>
        /// Gets fileVersion of file stored in the iBard virtual disk.
        /// </summary>
        /// <param name="iBardFullFilePath">File path.</param>
        /// <returns></returns>
        public long GetCurrentFileVersion(string iBardFullFilePath)
        {
            // The helper logs this signature, logs in if there is no connector, and 0 is returned
            // when there is still no session.
            if (!CheckAvaliabilityOfLogin("long GetCurrentFileVersion(string iBardFullFilePath = " + iBardFullFilePath + ")"))
            {
                return 0;
            }

            logger.Debug($"callig iBardConnectorretVal = iBardConnector.GetCurrentFileVersion({iBardFullFilePath})");
            long retVal = iBardConnector.GetCurrentFileVersion(iBardFullFilePath);
            logger.Debug($"retVal = {retVal}");
            return retVal;
        }

        /// <summary>
        /// Multicontent/placeholder search across the entire file database. Search strings may use * to indicate any characters. Exclusion list may be used to exclude folders or files.
        /// </summary>
        /// <param name="konta">Zbiór nazw folderów lub plików do wykluczenia z wyszukiwania.</param>
        /// <param name="tresc">Nazwa pliku do wyszukania używając symboli zastepczych *.</param>
        /// <returns></returns>
        public string[] FindFilesIncluding(string[] konta, string tresc)
        {
            // null is returned when there is no session; konta and tresc are passed to the
            // connector unchanged.
            if (!CheckAvaliabilityOfLogin("string[] FindFilesIncluding(string[] konta, string tresc = " + tresc + ")"))
            {
                return null;
            }

            logger.Debug($"callig string[] retVal = iBardConnector.FindFilesIncluding(konta, {tresc});");
            string[] retVal = iBardConnector.FindFilesIncluding(konta, tresc);
            logger.Debug($"retVal received");
            return retVal;
        }

        /// <summary>
        /// Determines wheter current login has right to write in folder of given name
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public bool HasWritePrivilegeInFolder(string folderName)
        {
            // GetFolderInfo may call Login and returns a default info object when there is no
            // session. When logged in, the info comes from GetIBardFolderInfoFromFolderPath with
            // fixed boolean arguments, not with privileges read from the server.
            IBardFolderInfo folder = GetFolderInfo(folderName);
            return folder.HasWritePrivilege;
        }

        /// <summary>
        /// Zapisuje w logu wywołanie i sprawdza, czy jest zalogowany do iBARD24 (w razie potrzeby loguje).
        /// </summary>
        /// <returns>True, jeżeli jest zalogowany.</returns>
        private bool CheckAvaliabilityOfLogin(string methodSignature)
        {
            logger.Debug($"{methodSignature}");
            // Login() runs only when no connector exists, and it throws on a handled login
            // failure. An existing connector without a token gives false, with no new login
            // attempt.
            if (iBardConnector == null)
            {
                Login();
            }

            if (!IsLogged)
            {
                logger.Debug($"Not logged in. Returning.");
                return false;
            }

            return true;
        }
        #endregion
    }
}
