/*
 * Wraps the admin web-service proxy for account and division work: creating the account, checking
 * credentials, getting a division certificate, submitting and listing divisions, and uploading
 * exchange permissions. The credentials stored in the inherited fields are sent again through
 * admin.Login before most service calls. Login, SetCredentials or SetCredentialsEx must come
 * first. The chosen division's id, symbol, address and certificate, and the account login, are
 * kept in config under the "ADE.CurrentDivision.*" and "ADE.CurrentAccount.Login" keys. Other
 * methods read those keys back. Most SOAP faults are rethrown as AdeClientException, and the
 * Divisions property keeps a client-side collection in step with the service's list.
 */
using System;
using System.Runtime.InteropServices;
using CDNBase;
using OP_IMPEXPLib;
using AdeClient.AdminSrv;
using System.Web.Services.Protocols;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CDNLib;
using ADODB;
using System.Security.Permissions;

namespace AdeClient
{
    /// <summary>
    /// With ClassInterfaceType.None and IAdmin as the default interface, COM clients see this class
    /// only through the IAdmin members.
    /// </summary>
    [Guid("B70A927A-0F07-328D-8874-82E7B3FAE6C5"), ClassInterface(ClassInterfaceType.None), ComVisible(true), ComDefaultInterface(typeof(IAdmin))]
    public class CommunicationAdmin : CommunicationCommon, IAdmin, IDisposable
    {
        /// <summary>
        /// Service proxy owned by this instance; Dispose(true) disposes it and sets it to null.
        /// </summary>
        Admin admin;

        /// <summary>
        /// Created on the first read of Divisions and reused by every later read.
        /// </summary>
        IClientCollection _divisions;

        public CommunicationAdmin()
        {
            this.admin = new Admin();
            // A cookie container makes the proxy keep cookies the service sets, such as on Login,
            // and send them back on later calls made through this same proxy.
            CookieContainer cookies = new CookieContainer();
            admin.CookieContainer = cookies;
            // The proxy's Timeout is in milliseconds, so each call may take up to 200 seconds.
            admin.Timeout = 200000;


        }

        /// <param name="login"></param>
        public void SetLogin(ILogin login)
        {
            // Passes an empty suffix on to the base SetLogin, which hands it to config.
            this.SetLogin(login, "");
        }

        public void CreateAccount()
        {
            // Sends user, pin and password without calling Login first, so SetCredentialsEx must
            // have filled all three. The account login is recorded in config on success and also
            // when the service reports the account already exists. Any other SOAP fault becomes an
            // AdeClientException, and non-SOAP exceptions pass through unchanged.
            try
            {
                AdeClient.AdminSrv.AccountInfo acc = new AccountInfo();
                acc.Id = user;
                acc.Pin = pin;
                acc.Password = password;
                admin.CreateAccount(acc);
                config.SetValue("ADE.CurrentAccount.Login", user);

            }
            catch (SoapException ex)
            {
                AdeClientException clientException = new AdeClientException(ex);
                // Treating an existing account as success means calling again for the same user
                // leaves the same config state as the first call.
                if (clientException.Type == "AccountAlreadyExists")
                {
                    config.SetValue("ADE.CurrentAccount.Login", user);
                }
                else
                {
                    throw clientException;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <param name="division"></param>
        public void SelectDivision(IDivision division)
        {
            // The first block only tries the cached certificate. If the stored value is missing,
            // is not valid base64 or is not a loadable certificate, the exception is swallowed and
            // a new certificate is requested below. Symbol and address are written before the id
            // is compared, so they are updated even when the ids differ. On the new-certificate
            // path they are written again after success.
            try
            {
                X509Certificate2 certLocal = new X509Certificate2(Convert.FromBase64String(config.GetValue("ADE.CurrentDivision.Certificate")), "");
                // Divison same like stored in config, return
                config.SetValue("ADE.CurrentDivision.Symbol", division.Symbol);
                // The address is stored as "Street, PostalCode City". For example, "Main 1",
                // "00-001" and "Town" give "Main 1, 00-001 Town".
                config.SetValue("ADE.CurrentDivision.Address", division.Street + ", " + division.PostalCode + " " + division.City);
                // The method returns early only when a certificate loaded and the stored id
                // matches. Otherwise a fresh certificate is requested.
                if (config.GetIntValue("ADE.CurrentDivision.Id") == division.Id)
                {
                    return;
                }

            }
            catch
            {
            }


            try
            {
                // The same builder receives output from both native calls: first the certificate
                // request, then the accepted certificate's thumbprint.
                StringBuilder sb = new StringBuilder(100000);
                // The certificate request is generated under this temporary container name, and
                // the container is deleted at the end of the success path.
                string tempRandomStore = GenerateReqestStoreName();
                string symbol = division.Symbol;
                string ou = "CN=" + symbol;
                string o = "O=" + user.ToString();
                string repo = "OU=" + division.Id.ToString();
                // The subject is joined as "CN=symbol,O=user,OU=divisionId". For example, symbol
                // "W1", user 1234 and id 5 give "CN=W1,O=1234,OU=5".
                Diagnostics.NativeMethods.newRequest_retval(string.Join(",", new string[] { ou, o, repo }), tempRandomStore, sb);

                // Login happens only after the request is built, just before the service call that
                // needs it.
                admin.Login(user, password, realName());
                // The service takes the division id and the request text. Its return value is
                // passed to the native accept call together with the target store name.
                string thumb = admin.SelectDivision(division.Id, sb.ToString());
                Console.WriteLine(thumb);
                Diagnostics.NativeMethods.acceptCertificate_retval(thumb, "optima", tempRandomStore, sb);
                // The builder now holds the native accept output, which is compared below with
                // certificate thumbprints.
                string thumbc = sb.ToString();
                X509Store st = new X509Store("optima");
                st.Open(OpenFlags.ReadOnly);
                X509Certificate2 cert = null;
                // The thumbprint match is an exact, case-sensitive string comparison. If several
                // certificates match, the last one wins.
                foreach (X509Certificate2 c in st.Certificates)
                {
                    if (c.Thumbprint == thumbc)
                    {
                        cert = c;
                    }
                }

                st.Close();

                // The store is emptied whether or not a match was found, and before the null
                // check, so the copy exported below comes from the certificate object already
                // read.
                DeleteStoreCertificates("optima");
                if (cert == null) throw new Exception("acceptResponse failed");
                // The certificate is exported as PFX with an empty password and stored as base64.
                // This is the value the first block of this method loads on later calls.
                config.SetValue("ADE.CurrentDivision.Certificate", Convert.ToBase64String(cert.Export(X509ContentType.Pfx, "")));
                config.SetValue("ADE.CurrentDivision.Id", division.Id);
                config.SetValue("ADE.CurrentDivision.Symbol", division.Symbol);
                config.SetValue("ADE.CurrentDivision.Address", division.Street + ", " + division.PostalCode + " " + division.City);
                // This line is reached only when every step above succeeded. After a thrown
                // exception the temporary container is not deleted.
                Diagnostics.NativeMethods.deleteContainer(tempRandomStore);
            }
            catch (SoapException ex)
            {
                // Only SOAP faults are wrapped. Native, store and config exceptions propagate as
                // they are.
                throw new AdeClientException(ex);
            }

        }

        /// <param name="store"></param>
        private static void DeleteStoreCertificates(string store)
        {
            // Removes every certificate from the named store, not just the one accepted in
            // SelectDivision.
            X509Store st = new X509Store(store);
            st.Open(OpenFlags.ReadWrite);
            st.RemoveRange(st.Certificates);
            st.Close();
            // The native store call's return value is not used.
            Diagnostics.NativeMethods.CertOpenStore(new IntPtr(10), 1, IntPtr.Zero, 0x10010, store);
        }

        /// <returns></returns>
        private static string GenerateReqestStoreName()
        {
            // The cast to int keeps the low 32 bits of the tick count as the seed. Calls in the
            // same tick get the same seed and therefore the same name.
            Random r = new Random((int)DateTime.Now.Ticks);
            StringBuilder sb = new StringBuilder("CDNOptima-");
            // Adds 16 characters, each one of the 16 uppercase hex digits, after the fixed prefix.
            for (int i = 0; i < 16; i++)
            {
                sb.Append("0123456789ABCDEF"[r.Next(16)]);
            }
            return sb.ToString();
        }

        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="pin"></param>
        public void SetCredentialsEx(int user, string password, string pin)
        {
            // Only stores the values and does not contact the service. Of these, pin is used only
            // by CreateAccount.
            this.user = user;
            this.password = password;
            this.pin = pin;
        }

        /// <param name="user"></param>
        /// <param name="password"></param>
        public void SetCredentials(int user, string password)
        {
            // The credentials are checked by a real Login first. The fields change only if Login
            // succeeds, so after a fault the previous user and password stay in place.
            try
            {
                admin.Login(user, password, realName());
                this.user = user;
                this.password = password;
            }
            catch (SoapException ex)
            {
                throw new AdeClientException(ex);
            }
        }

        public void Dispose()
        {
            // GC.SuppressFinalize is not called, so the finalizer still runs later. It calls
            // Dispose(false), which releases nothing.
            this.Dispose(true);
        }


        ~CommunicationAdmin()
        {
            this.Dispose(false);
        }

        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the proxy. Nulling it makes a second Dispose do
            // nothing.
            if (disposing)
            {
                if (admin != null)
                {
                    admin.Dispose();
                    admin = null;
                }

            }



        }

        /// <param name="division"></param>
        public void AddDivision(IDivision division)
        {
            // An id of -1 submits the division as new. Active is true only when the division's
            // Active equals 1. The id the service returns is written back into the caller's
            // object. SOAP faults are not wrapped here.
            admin.Login(user, password, realName());
            int id = admin.SubmitDivision(new DivisionInfo()
            {
                Id = -1,
                City = division.City,
                Name = division.Name,
                PostalCode = division.PostalCode,
                Street = division.Street,
                Symbol = division.Symbol,
                Active = division.Active == 1,
                VoivodshipSymbol = division.VoivodshipSymbol


            });

            division.Id = id;
        }

        /// <returns></returns>
        public IDivision[] ListDivisions()
        {

            try
            {
                // Each DivisionInfo from the service is wrapped in a Division. SOAP faults are
                // rethrown as AdeClientException.
                List<IDivision> divisions = new List<IDivision>();
                admin.Login(user, password, realName());
                foreach (DivisionInfo info in admin.GetDivisions())
                {
                    divisions.Add(new Division(info));
                }

                return divisions.ToArray();
            }
            catch (SoapException ex)
            {
                throw new AdeClientException(ex);
            }

        }

        /// <param name="konfiguracja"></param>
        public void UploadPermissions(KonfiguracjaBaz konfiguracja)
        {
            try
            {
                List<PermissionInfo> permissions = new List<PermissionInfo>();
                // Permissions are set for the division id saved by SelectDivision.
                int divisionId = config.GetIntValue("ADE.CurrentDivision.Id");
                admin.Login(user, password, realName());
                foreach (KonfBazy baza in konfiguracja)
                {
                    PermissionInfo info = new PermissionInfo();
                    info.AccountFrom = baza.PartnerID;

                    // Exchange types 1 to 4 map to the four permission codes. For any other value,
                    // continue skips the entry and moves to the next database, so it is never
                    // sent.
                    switch (baza.TypWymiany)
                    {
                        case 1:
                            info.PermissionType = "SALE2OFF";
                            break;
                        case 2:
                            info.PermissionType = "SALE2MAIN";
                            break;
                        case 3:
                            info.PermissionType = "OFF2SALE";
                            break;
                        case 4:
                            info.PermissionType = "MAIN2SALE";
                            break;
                        default:
                            continue;
                    }
                    permissions.Add(info);
                }
                // The whole list is sent in one call, even when it is empty.
                admin.SetPermissions(divisionId, permissions.ToArray());
            }
            catch (SoapException ex)
            {
                throw new AdeClientException(ex);
            }
        }

        /// <summary>
        /// Wysyła uprawnienia z formularza i zwraca szczegółowy wynik
        /// </summary>
        /// <param name="konfiguracja">Konfiguracja baz z uprawnieniami</param>
        /// <returns>Wynik operacji z informacjami o błędach</returns>
        public PermissionsUploadResult UploadPermissionsWithResult(KonfiguracjaBaz konfiguracja)
        {
            try
            {
                // Uses the same mapping and upload as UploadPermissions, but reports a missing
                // partner account as a result instead of an exception.
                List<PermissionInfo> permissions = new List<PermissionInfo>();
                int divisionId = config.GetIntValue("ADE.CurrentDivision.Id");
                admin.Login(user, password, realName());
                foreach (KonfBazy baza in konfiguracja)
                {
                    PermissionInfo info = new PermissionInfo();
                    info.AccountFrom = baza.PartnerID;

                    switch (baza.TypWymiany)
                    {
                        case 1:
                            info.PermissionType = "SALE2OFF";
                            break;
                        case 2:
                            info.PermissionType = "SALE2MAIN";
                            break;
                        case 3:
                            info.PermissionType = "OFF2SALE";
                            break;
                        case 4:
                            info.PermissionType = "MAIN2SALE";
                            break;
                        default:
                            continue;
                    }
                    permissions.Add(info);
                }
                admin.SetPermissions(divisionId, permissions.ToArray());

                // Error stays null on success.
                return new PermissionsUploadResult
                {
                    Success = true
                };
            }
            catch (SoapException ex)
            {
                // A result is returned only for an "AccountDoesNotExist" fault whose message
                // yields a partner id. Every other SOAP fault is thrown as AdeClientException, and
                // non-SOAP exceptions propagate.
                AdeClientException clientException = new AdeClientException(ex);
                
                // Sprawdź czy to błąd "konto nie istnieje"
                if (clientException.Type == "AccountDoesNotExist")
                {
                    // Spróbuj wyciągnąć numer PartnerID z komunikatu błędu
                    int partnerId = ExtractPartnerIDFromError(clientException.Message);
                    if (partnerId != -1)
                    {
                        return new PermissionsUploadResult
                        {
                            Success = false,
                            Error = new PermissionsUploadError
                            {
                                PartnerID = partnerId,
                                ErrorType = clientException.Type,
                                ErrorMessage = clientException.Message
                            }
                        };
                    }
                }
                
                // Dla wszystkich innych błędów rzuć wyjątek
                throw clientException;
            }
        }

        /// <summary>
        /// Wyciąga numer PartnerID z komunikatu błędu
        /// </summary>
        /// <param name="errorMessage">Komunikat błędu</param>
        /// <returns>Numer PartnerID lub -1 jeśli nie znaleziono</returns>
        private int ExtractPartnerIDFromError(string errorMessage)
        {
            // Both keyword checks use the lower-cased copy, and the number is searched in the
            // original message. For example, "Account 123456 does not exist" passes both checks
            // and returns 123456. "Account 12 does not exist" has no run of 4 to 8 digits and
            // returns -1.
            string lower = errorMessage.ToLower();

            // Komunikat musi dotyczyć konta
            if (!lower.Contains("konto") && !lower.Contains("konta") && !lower.Contains("account"))
            {
                return -1;
            }

            // Komunikat musi mówić o braku konta
            if (!lower.Contains("nie istnieje") && !lower.Contains("brak") && !lower.Contains("does not exist") && !lower.Contains("does'nt exist"))
            {
                return -1;
            }

            // This takes the first standalone run of 4 to 8 digits. At 8 digits or fewer, an ASCII
            // run always fits in an int. If TryParse still fails, the method returns -1.
            string pattern = @"\b(\d{4,8})\b";
            System.Text.RegularExpressions.Match match =
                System.Text.RegularExpressions.Regex.Match(errorMessage, pattern);

            int partnerId;
            if (match.Success && int.TryParse(match.Groups[1].Value, out partnerId))
            {
                return partnerId;
            }

            return -1;
        }

        /// <param name="partners"></param>
        public void UploadPermissions(params int[] partners)
        {
            try
            {
                // Every partner gets the SALE2OFF permission for the division saved in config.
                // Calling with no partners sends an empty list.
                List<PermissionInfo> permissions = new List<PermissionInfo>();
                int divisionId = config.GetIntValue("ADE.CurrentDivision.Id");
                admin.Login(user, password, realName());
                foreach (int partner in partners)
                {
                    PermissionInfo info = new PermissionInfo();
                    info.AccountFrom = partner;
                    info.PermissionType = "SALE2OFF";
                    permissions.Add(info);
                }
                admin.SetPermissions(divisionId, permissions.ToArray());
            }
            catch (SoapException ex)
            {
                throw new AdeClientException(ex);
            }

        }

        public KonfiguracjaBaz Databases
        {
            get
            {
                // Each read creates a new object from the session and resyncs it, so callers get
                // fresh data rather than a cached instance.
                KonfiguracjaBaz res = (KonfiguracjaBaz)session.CreateObject("{BE01AF2C-DBB6-4D2A-A6D8-1449EFFA0992}");
                res.Resync();
                return res;
            }
        }

        public IClientCollection Divisions
        {
            get
            {

                // The first read builds an empty collection. The query returns no rows because of
                // WHERE 0=1, but its column list and types define the record shape, with div_Id as
                // the key. Later reads first push local rows with a negative id to the service and
                // clear all rows. Both paths then refill from ListDivisions.
                if (_divisions == null)
                {
                    _divisions = (IClientCollection)session.CreateObject("{0198EDC5-5632-4e00-A43D-D42E1F28570E}");
                    _divisions.FieldID = ("div_Id");
                    _divisions.SQL = @"
                    SELECT 
                     1 AS div_Id,
                    '' AS div_Symbol,
                    '' AS div_Name,
                    '' AS div_City,
                    '' AS div_Street,
                    '' AS div_PostalCode,
                    '' AS div_VoivodshipSymbol,
                    1  AS div_Active
                    WHERE 0=1
                    ";
                    _divisions.ItemClass = ("AdeClient.Division");
                }
                else
                {
                    foreach (IDivision cln in _divisions)
                    {
                        // A negative id marks a row added on the client and not yet submitted. Its
                        // id is replaced with the one the service assigns.
                        if (cln.Id < 0)
                        {
                            int id = admin.SubmitDivision(new DivisionInfo()
                            {
                                Id = -1,
                                City = cln.City,
                                Name = cln.Name,
                                PostalCode = cln.PostalCode,
                                Street = cln.Street,
                                Symbol = cln.Symbol,
                                Active = cln.Active == 1,
                                VoivodshipSymbol = cln.VoivodshipSymbol
                            });
                            cln.Id = id;

                        }

                    }
                    // Deletes rows one at a time from the first record onward. The loop stops when
                    // the recordset reports zero rows or moves past either end. With three rows it
                    // deletes, moves, deletes, moves, deletes, then breaks at count 0.
                    if (_divisions.Recordset.RecordCount > 0)
                    {
                        _divisions.Recordset.MoveFirst();
                    }
                    while (!_divisions.Recordset.EOF && !_divisions.Recordset.BOF)
                    {
                        _divisions.Recordset.Delete(AffectEnum.adAffectCurrent);
                        if (_divisions.Recordset.RecordCount == 0)
                        {
                            break;
                        }
                        _divisions.Recordset.MoveNext();

                    }
                }
                // ListDivisions logs in and wraps SOAP faults, so a fault here reaches the caller
                // as AdeClientException.
                foreach (IDivision cl in ListDivisions())
                {
                    // AddNew with Type.Missing creates a Division item in the collection, and its
                    // fields are copied from the service record.
                    IDivision ncln = (IDivision)_divisions.AddNew(Type.Missing);
                    ncln.Id = cl.Id;
                    ncln.Name = cl.Name;
                    ncln.Symbol = cl.Symbol;
                    ncln.City = cl.City;
                    ncln.Street = cl.Street;
                    ncln.PostalCode = cl.PostalCode;
                    ncln.VoivodshipSymbol = cl.VoivodshipSymbol;
                    ncln.Active = cl.Active;


                }
                return _divisions;
            }
            set
            {
                try
                {
                    // Submits every division in the assigned collection with its current id and
                    // writes the returned id back into it. If a fault interrupts the loop,
                    // divisions already submitted keep their new ids.
                    admin.Login(user, password, realName());
                    foreach (IDivision val in value)
                    {
                        DivisionInfo inf = new DivisionInfo();
                        inf.Id = val.Id;
                        inf.Symbol = val.Symbol;
                        inf.Name = val.Name;
                        inf.PostalCode = val.PostalCode;
                        inf.Active = val.Active == 1;
                        inf.City = val.City;
                        inf.VoivodshipSymbol = val.VoivodshipSymbol;
                        inf.Street = val.Street;
                        val.Id = admin.SubmitDivision(inf);
                    }
                }
                catch (SoapException ex)
                {
                    throw new AdeClientException(ex);
                }
            }
        }

        public string CurrentDivisionSymbol
        {
            get
            {
                // Holds the value SelectDivision last wrote.
                return config.GetValue("ADE.CurrentDivision.Symbol");
            }
        }

        public int CurrentAccountId
        {
            get
            {
                // Returns -1 when no account login has been recorded.
                return config.GetIntValue("ADE.CurrentAccount.Login", -1);
            }
        }



        public string CurrentDivisionAddress
        {
            get
            {
                return config.GetValue("ADE.CurrentDivision.Address");
            }
        }

        /// <summary>
        /// Zmienia hasło administratora na platformie ADE
        /// </summary>
        /// <param name="newPassword">Nowe hasło administratora</param>
        public void ChangePassword(string newPassword)
        {
            try
            {
                // Login uses the old password. The field is updated only after the change
                // succeeds, so later Logins send the new password.
                admin.Login(user, password, realName());
                admin.ChangePassword(newPassword);
                password = newPassword;
            }
            catch (SoapException ex)
            {
                throw new AdeClientException(ex);
            }
        }
    }
}
