/*
 * Wraps a KSeF handler that is loaded at run time, adding company settings, encrypted token
 * storage and a per-company working folder. A constructor reads licence and config data,
 * re-encrypts any stored token that is still short, and prepares a connection service with the
 * working directory. Send, validate, UPO and token calls then read the decrypted token for the
 * current mode and pass it to the handler with the cached company row and the folder. After a
 * send, the connection service's thumbprint is stored back in the context only if no result row
 * has Typ 1. ConfigCompanyData must run first, or the handler receives a null company table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

using log4net;

using Optima.Common.Helpers;
using Optima.Common.Logic.Services;

using KSeFAssemblyBridge;
using Optima.Licensing.Hasp;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Keeps per-instance state (mode, test flag, company table, connection service) that every
    /// call to the handler reuses, so one instance serves one company login.
    /// </summary>
    public class KSeFClass
    {
        /// <summary>
        /// One key shared by appenderTokenProdKeyKSeFOnly and decryptKeyFromConfig, so a token
        /// written by one can be read back by the other.
        /// </summary>
        private static readonly byte[] TokenKeyPlaceholder = new byte[25];

        /// <summary>
        /// Handler that receives every KSeF operation; created in both constructors, so all public
        /// calls assume it is set.
        /// </summary>
        private KSeFDynamicAssemblyHandler obj;
        /// <summary>
        /// Single-row company table filled once by ConfigCompanyData and passed unchanged to every
        /// send, validate and UPO call; null until that method runs.
        /// </summary>
        private DataTable dtFirmaInfo;

        /// <summary>
        /// Set as a side effect by InsertPath to the base folder, with a trailing separator added.
        /// </summary>
        protected string filePath = "";
        /// <summary>
        /// Mode passed to the handler; 2 selects the production token, any other value selects the
        /// demo one. GenerateToken and RevokeToken overwrite it, so later sends use the mode last
        /// given there.
        /// </summary>
        private int TrybPracy = 1;
        /// <summary>
        /// Set by the first constructor only; stays false under the second.
        /// </summary>
        private bool IsTest = false;
        private bool _useDataFromTerminalClient;

        /// <summary>
        /// Static, so every instance shares one logger created lazily by the Logger property.
        /// </summary>
        private static log4net.ILog log;
        private OptimaContext _context;
        private String firmaName;
        /// <summary>
        /// Holds the thumbprint and authentication type that the handler fills in; read back by
        /// saveThumbPrint and saveAuthIdenType.
        /// </summary>
        private KSeFServiceCIV connectionService;
        private object _cert = null;


        /// <summary>
        /// Full setup. Licence values from HaspKeyReader go to the handler together with the NIP
        /// with dashes and spaces removed. _context and firmaName are assigned before InsertPath
        /// runs, because that method reads both to build the working folder.
        /// </summary>
        public KSeFClass(OptimaContext context, object cert = null)
        {
            int trybPracyKsef = context.ConfigAccess.GetIntValue("KSeFTrybPracy");

            // Strips separators, e.g. "123-456-78 90" becomes "1234567890".
            var nipCheck = context.ConfigAccess.GetValue("FirmaNIP").Replace("-", "").Replace(" ", "");


            var firmaName = context.LoginData.Login.Firm.Name;

            var validator = new HaspKeyReader();
            var TKCIV = validator.GetHaspKeyServer();
            var TKTJV = validator.GetHaspKeyNumber();
            var valRes = validator.ValidateHaspKey(TKCIV);
            bool V = valRes.Item1;
            var VP = valRes.Item2;
            var VPI = valRes.Item3;
            
            // Runs before any token is read, so later decryption sees every stored token in
            // encrypted form.
            OptimaTokenChcekCIV(context);

            _cert = cert;
            _useDataFromTerminalClient = OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient;

            obj = new KSeFDynamicAssemblyHandler(OptimaContext.Instance.Data);
            obj.Licence(TKCIV, TKTJV, VP, VPI, V , nipCheck , _useDataFromTerminalClient  );

            TrybPracy = trybPracyKsef;
            _context = context;
            // Replaces characters that Windows does not allow in file names, because the name
            // becomes a folder in InsertPath; e.g. "A/B: C" becomes "A_B_ C".
            this.firmaName = firmaName.Replace(":", "_").Replace("*", "_")
                .Replace("?", "_").Replace("\"", "_").Replace("<", "_")
                .Replace(">", "_").Replace("/", "_").Replace("\\", "_")
                .Replace("|", "_");

            connectionService = new KSeFServiceCIV( context.OptimaAccess.KSeFThumbPrint ,null )
            {
                Cert = cert
            };
            var fp = InsertPath();
            connectionService.Directory = fp;
            // IsTest becomes true only for the exact, case-sensitive string "true"; "True", "1" or
            // a missing value all leave it false.
            var tmpTest = new AppSettingsHelper().GetValue("KSeFTest");
            if (string.IsNullOrEmpty(tmpTest)) { IsTest = false; }
            else if (tmpTest == "true") { IsTest = true; }
            else { IsTest = false; }


        }

        /// <summary>
        /// Stores prodMode as the mode for later calls, then clears the old thumbprint so the
        /// handler starts without one. After the call, the authentication type the handler reported
        /// is written to config.
        /// </summary>
        public List<string> GenerateToken(string nip, int prodMode)
        {
            TrybPracy = prodMode;

            var FilePath = InsertPath();
            connectionService.ThumbPrintClean();
            List<string> returnList = obj.GenerateToken(nip, TrybPracy, IsTest ,_useDataFromTerminalClient , FilePath , connectionService);

            saveAuthIdenType();
            return returnList;
        }

        public string GetToken() { return obj.GetToken(); }

        public int GetAuthIdenType() { return obj.GetAuthIdenType(); }

        public string GetCredentialsElementReferenceNumber() { return obj.GetCredentialsElementReferenceNumber(); }

        /// <summary>
        /// Trims the token, encrypts it with the shared key and returns Base64 text that fits in a
        /// config string.
        /// </summary>
        private string appenderTokenProdKeyKSeFOnly(string toEncrypt)
        {
            toEncrypt = toEncrypt.Trim();
            var aesHelper = new AesHelper(TokenKeyPlaceholder);
            return Convert.ToBase64String(aesHelper.Encrypt(toEncrypt));
        }
        /// <summary>
        /// Reverses appenderTokenProdKeyKSeFOnly. Blank or whitespace-only input returns "" without
        /// decrypting; text that is not valid Base64 makes FromBase64String throw.
        /// </summary>
        private string decryptKeyFromConfig(string stringToDecrypt)
        {
            if (string.IsNullOrWhiteSpace(stringToDecrypt))
                return "";
            var aesHelper = new AesHelper(TokenKeyPlaceholder);
            var result = aesHelper.Decrypt(Convert.FromBase64String(stringToDecrypt));
            return result;
        }
        /// <summary>
        /// Picks the token by the configured KSeFTrybPracy, not by the TrybPracy field: 2 reads
        /// KSeFTokenProdukcja, e.g. 1 or 0 reads KSeFTokenDemo. The result is decrypted.
        /// </summary>
        private string retriveKeyFromConfig(OptimaContext context)
        {
            int trybPracyKsef = context.ConfigAccess.GetIntValue("KSeFTrybPracy");

            string retString = string.Empty;
            if (trybPracyKsef == 2)
            {
                retString = decryptKeyFromConfig(context.ConfigAccess.GetValue("KSeFTokenProdukcja"));
            }
            else
            {
                retString = decryptKeyFromConfig(context.ConfigAccess.GetValue("KSeFTokenDemo"));
            }
            return retString;
        }


        /// <summary>
        /// Writes to the slot chosen by the configured mode, using the same 2-versus-other rule as
        /// retriveKeyFromConfig, so a later read in the same mode returns this token trimmed.
        /// </summary>
        public void SaveTokenToConfig(OptimaContext context, string token)
        {
            int trybPracyKsef = context.ConfigAccess.GetIntValue("KSeFTrybPracy");
            if (trybPracyKsef == 2)
            {
                context.ConfigAccess.SetValue("KSeFTokenProdukcja", appenderTokenProdKeyKSeFOnly(token));
            }
            else
            {
                context.ConfigAccess.SetValue("KSeFTokenDemo", appenderTokenProdKeyKSeFOnly(token));
            }
        }

        /// <summary>
        /// An empty or null token clears the production slot instead of encrypting; anything else
        /// is stored encrypted.
        /// </summary>
        public void SaveTokenProdukcjaToConfig(OptimaContext context, string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                context.ConfigAccess.SetValue("KSeFTokenProdukcja", "");
            }
            else
            {
                context.ConfigAccess.SetValue("KSeFTokenProdukcja", appenderTokenProdKeyKSeFOnly(token));
            }
        }

        /// <summary>
        /// Same as SaveTokenProdukcjaToConfig, but for the demo slot.
        /// </summary>
        public void SaveTokenDemoToConfig(OptimaContext context, string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                context.ConfigAccess.SetValue("KSeFTokenDemo", "");
            }
            else
            {
                context.ConfigAccess.SetValue("KSeFTokenDemo", appenderTokenProdKeyKSeFOnly(token));
            }
        }

        /// <summary>
        /// Picks the slot from the productionMode argument (2 = production), decrypts it and
        /// compares it with newToken as plain text. Because the stored value was trimmed on save, a
        /// new token that differs only by outer spaces counts as changed.
        /// </summary>
        public bool IsTokenChanged(OptimaContext context, int productionMode, string newToken)
        {

            string configWartoscTokenaDoPorownania;
            if (productionMode == 2)
            {
                configWartoscTokenaDoPorownania = context.ConfigAccess.GetValue("KSeFTokenProdukcja");
            }
            else
            {
                configWartoscTokenaDoPorownania = context.ConfigAccess.GetValue("KSeFTokenDemo");
            }

            var decryptWartoscTokenuDoPorownania = decryptKeyFromConfig(configWartoscTokenaDoPorownania);

            return newToken != decryptWartoscTokenuDoPorownania;
        }
        /// <summary>
        /// True when the slot for the configured mode decrypts to a non-empty string.
        /// </summary>
        public bool HasSavedTokenInConfig(OptimaContext context)
        {
            var oldToken = retriveKeyFromConfig(context);
            return !string.IsNullOrEmpty(oldToken);
        }

        /// <summary>
        /// The token comes from the slot of the configured mode, while the handler receives
        /// prodMode, which also becomes TrybPracy for later calls.
        /// </summary>
        public List<string> RevokeToken(string nip, int prodMode, OptimaContext context , string referenceNumber, int authType)
        {
            var oldToken = retriveKeyFromConfig(context);
            TrybPracy = prodMode;

            List<string> returnList = obj.RevokeToken(nip, TrybPracy, IsTest , oldToken, referenceNumber , authType);
            return returnList;
        }

        /// <summary>
        /// Sends the selected documents with the stored token and the cached company table. A
        /// single result row with Typ 1 clears the thumbprint on the connection service; otherwise
        /// the thumbprint it now holds is stored in the context.
        /// </summary>
        public DataTable SendInvoices(string nip, Object[] SelectedItemsKeys, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context, X509Certificate2 certificate = null)
        {
            string oldToken = retriveKeyFromConfig(context);
            var FilePath = InsertPath();

            DataTable returnList = obj.SendInvoices(nip, TrybPracy, IsTest, SelectedItemsKeys, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken, certificate,_useDataFromTerminalClient , FilePath, connectionService);
            bool flag = true;
            foreach (DataRow row in returnList.Rows)
            {
                // Convert.ToInt32 throws if a row's Typ is DBNull or not numeric, so the handler
                // must always fill this column.
                if (Convert.ToInt32(row["Typ"]) == 1) flag = false;
            }
            if (flag == true) saveThumbPrint();
            else connectionService?.ThumbPrintClean();
            return returnList;
        }

        /// <summary>
        /// Same flow as SendInvoices, but the handler's token-based send is called; the thumbprint
        /// is handled by the same Typ 1 rule.
        /// </summary>
        public DataTable SendInvoicesToken(string nip, Object[] SelectedItemsKeys, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context, X509Certificate2 certificate = null)
        {
            string oldToken = retriveKeyFromConfig(context);
            var FilePath = InsertPath();

            DataTable returnList = obj.SendInvoicesToken(nip, TrybPracy, IsTest, SelectedItemsKeys, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken, certificate,_useDataFromTerminalClient , FilePath , connectionService);
            bool flag = true;
            foreach (DataRow row in returnList.Rows)
            {
                if (Convert.ToInt32(row["Typ"]) == 1) flag = false;
            }
            if (flag == true) saveThumbPrint();
            else connectionService?.ThumbPrintClean();
            return returnList;
        }

        /// <summary>
        /// Sends one document only when KSeF exchange is switched on and the activation date is on
        /// or before the issue date; otherwise it returns a DataTable with no columns or rows.
        /// </summary>
        public DataTable SendInvoice(string nip, int invoiceId, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context, X509Certificate2 certificate = null, DateTime? dataWys = null)
        {
            string oldToken = retriveKeyFromConfig(context);

            // With no date given, the issue date is read from TraNag for this invoice id.
            if (!dataWys.HasValue)
                dataWys = context.Data.SqlUtils.GetSqlDateTime($"select TrN_DataWys from cdn.TraNag where TrN_TrNId = {invoiceId}", false);

            // MaxValue makes the date check fail when the setting is "0", e.g. activation "0" with
            // issue date 2024-05-10 gives MaxValue <= that date, which is false, so nothing is
            // sent.
            DateTime result = DateTime.MaxValue;
            string dontaActiveKSeFRaw = context.ConfigAccess.GetValue("DataAktywacjiWymianuDanychZKSeF");
            if (dontaActiveKSeFRaw != "0")
            {
                // On a failed parse, TryParse writes DateTime.MinValue, so a setting that cannot
                // be read lets every issue date pass the check.
                DateTime.TryParse(dontaActiveKSeFRaw, out result);
            }
            if (context.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") == 1)
            {
                // Comparing with a nullable date gives false when dataWys is null, so a missing
                // issue date also skips the send.
                if (result <= dataWys)
                {
                    var FilePath = InsertPath();

                    var returnSend = obj.SendInvoice(nip, TrybPracy, IsTest, invoiceId, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken, certificate, _useDataFromTerminalClient , FilePath , connectionService);
                    bool flag = true;
                    foreach (DataRow row in returnSend.Rows)
                    {
                        if (Convert.ToInt32(row["Typ"]) == 1) flag = false;
                    }
                    if (flag == true) saveThumbPrint();
                    else connectionService?.ThumbPrintClean();
                    return returnSend;
                }
            }

            return new DataTable();
        }

        public DataTable GetUPO(string nip, Object[] SelectedItemsKeys, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context)
        {
            string oldToken = retriveKeyFromConfig(context);
            return obj.GetUPO(nip, TrybPracy, IsTest, SelectedItemsKeys, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken);
        }

        /// <summary>
        /// Uses the same switch-and-date gate as SendInvoice and returns "" when it blocks;
        /// otherwise it returns the handler's validation text.
        /// </summary>
        public string ValidateInvoice(string nip, int invoiceId, DateTime dataWys, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context)
        {
            string oldToken = retriveKeyFromConfig(context);

            DateTime result = DateTime.MaxValue;
            string dontaActiveKSeFRaw = context.ConfigAccess.GetValue("DataAktywacjiWymianuDanychZKSeF");
            if (dontaActiveKSeFRaw != "0")
                DateTime.TryParse(dontaActiveKSeFRaw, out result);
            if (context.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") == 1)
            {
                if (result <= dataWys)
                    return obj.ValidateInvoice(nip, TrybPracy, IsTest, invoiceId, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken);
            }
            return string.Empty;
        }

        /// <summary>
        /// Validates from tables already in memory; the issue date comes from the first row of
        /// dokNag, so that table needs at least one row, or the row indexer throws.
        /// </summary>
        public string ValidateInvoice(string nip, DataTable dokNag, DataTable dokElem, DataTable dokVat, DataTable dokAtr, DataTable dokZal, DataTable dokZam, DataTable dokZamElem, Func<System.Data.IDbConnection> companyConnectionFactory, Func<System.Data.IDbConnection> configConnectionFactory, OptimaContext context)
        {
            string oldToken = retriveKeyFromConfig(context);

            DateTime result = DateTime.MaxValue;
            string dontaActiveKSeFRaw = context.ConfigAccess.GetValue("DataAktywacjiWymianuDanychZKSeF");
            var dataWysDokumentu = dokNag.Rows[0];
            // Convert.ToDateTime throws if TrN_DataWys is DBNull.
            var dataWys = Convert.ToDateTime(dataWysDokumentu["TrN_DataWys"]);
            if (dontaActiveKSeFRaw != "0")
                DateTime.TryParse(dontaActiveKSeFRaw, out result);
            if (context.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") == 1)
            {
                if (result <= dataWys)
                    return obj.ValidateInvoice(nip, TrybPracy, IsTest, dokNag, dokElem, dokVat, dokAtr, dokZal, dokZam, dokZamElem, companyConnectionFactory, configConnectionFactory, dtFirmaInfo, oldToken);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the company row once and caches it. Later calls do nothing even if settings have
        /// changed, so a fresh instance is needed to pick up edits.
        /// </summary>
        public void ConfigCompanyData()
        {
            if (dtFirmaInfo == null)
            {
                // Column names the handler reads from the company table; each must match a value
                // set below, or the cell stays DBNull.
                var mapyKolumnDoDataTable = new[]
                {
                    "NazwaFirmy", "NazwaOperatora", "NazwaSystemu", "Email", "Telefon", "PieczNIP", "FirmaNIPKraj", "PieczPelnaNazwa", "PieczRegon",
                    "PieczAdrKodKraju", "PieczAdrWojewodztwo", "PieczAdrPowiat", "PieczAdrGmina", "PieczAdrMiejscowosc", "PieczAdrUlica",
                    "PieczAdrNrDomu", "PieczAdrNrLokalu", "PieczAdrKodP", "PieczAdrPoczta", "OsobaFizyczna", "Imie", "Nazwisko",
                    "WalutaSystemowa", "EORI", "BDO", "REGON", "NrKRS", "FilePath", "OpeID", "OpeKod", "OpeNazwsko", "GLN", "DataAktywacjiKSeF" , "AktywujKSeF", "FSStopka"
                };
                var res = new DataTable();
                foreach (var name in mapyKolumnDoDataTable)
                    res.Columns.Add(name);

                var row = res.NewRow();
                row["NazwaFirmy"] = _context.LoginData.Login.Firm.Name;
                row["NazwaOperatora"] = _context.OptimaAccess.LoginInfo.OperatorParam.Akronim;
                row["NazwaSystemu"] = $"{Optima.ERP.ErpResources.ErpName} {_context.Version.ToString()}";
                row["Email"] = _context.ConfigAccess.GetValue("F_PieczatkaEmail");
                row["PieczNIP"] = _context.ConfigAccess.GetValue("FirmaNIP");
                row["FirmaNIPKraj"] = _context.ConfigAccess.GetValue("FirmaNIPKraj");
                // Joins the three name lines with single spaces; empty lines still leave their
                // spaces.
                row["PieczPelnaNazwa"] = _context.ConfigAccess.GetValue("F_PieczatkaNazwa_1") + " " + _context.ConfigAccess.GetValue("F_PieczatkaNazwa_2") + " " + _context.ConfigAccess.GetValue("F_PieczatkaNazwa_3");
                row["PieczRegon"] = _context.ConfigAccess.GetValue("FirmaREGON");
                row["PieczAdrKodKraju"] = _context.ConfigAccess.GetValue("F_PieczatkaKrajISO");
                row["PieczAdrWojewodztwo"] = _context.ConfigAccess.GetValue("F_PieczatkaWojewodztwo");
                row["PieczAdrPowiat"] = _context.ConfigAccess.GetValue("F_PieczatkaPowiat");
                row["PieczAdrGmina"] = _context.ConfigAccess.GetValue("F_PieczatkaGmina");
                row["PieczAdrMiejscowosc"] = _context.ConfigAccess.GetValue("F_PieczatkaMiejscowosc");
                row["PieczAdrUlica"] = _context.ConfigAccess.GetValue("F_PieczatkaUlica");
                row["PieczAdrNrDomu"] = _context.ConfigAccess.GetValue("F_PieczatkaNrDomu");
                row["PieczAdrNrLokalu"] = _context.ConfigAccess.GetValue("F_PieczatkaNrLokalu");
                row["PieczAdrKodP"] = _context.ConfigAccess.GetValue("F_PieczatkaKodP");
                row["PieczAdrPoczta"] = _context.ConfigAccess.GetValue("F_PieczatkaPoczta");
                row["OsobaFizyczna"] = _context.ConfigAccess.GetIntValue("Osoba fizyczna");
                row["Imie"] = _context.ConfigAccess.GetValue("FirmaImie");
                row["Nazwisko"] = _context.ConfigAccess.GetValue("FirmaNazwaPelna");
                row["WalutaSystemowa"] = _context.OptimaAccess.SystemCurrencySymbol;
                row["EORI"] = _context.ConfigAccess.GetValue("PuescIdSiscP");
                row["BDO"] = _context.ConfigAccess.GetValue("NumerRejGIOS");
                row["REGON"] = _context.ConfigAccess.GetValue("REGON");
                row["NrKRS"] = _context.ConfigAccess.GetValue("F_PieczatkaNrKRS");
                // Also creates the company KSeF folder on disk, as in every other call to
                // InsertPath.
                row["FilePath"] = InsertPath();
                row["GLN"] = _context.ConfigAccess.GetValue("F_PieczatkaGLNWlasny");
                row["DataAktywacjiKSeF"] = _context.ConfigAccess.GetValue("DataAktywacjiWymianuDanychZKSeF");
                row["AktywujKSeF"] = _context.ConfigAccess.GetValue("AktywujWymianeDanychZKSeF");
                row["FSStopka"] = _context.ConfigAccess.GetValue("WydrFiP_Opis2");


                // A representative's VAT phone is used when set; an empty value falls back to the
                // firm's VAT7 phone.
                var phone = _context.ConfigAccess.GetValue("VatTelefonPrzedstawiciel");
                if (phone == string.Empty)
                {
                    phone = _context.ConfigAccess.GetValue("FirmaTelefonVAT7");
                }
                row["Telefon"] = phone;
                row["OpeID"] = _context.OptimaAccess.LoginInfo.OperatorParam.ID;
                row["OpeKod"] = _context.OptimaAccess.LoginInfo.OperatorParam.Akronim;
                row["OpeNazwsko"] = _context.OptimaAccess.LoginInfo.OperatorParam.Nazwisko;
                res.Rows.Add(row);

                dtFirmaInfo = res;
            }
        }
        /// <summary>
        /// Builds "&lt;base&gt;\&lt;firmaName&gt;\KSeF\" and creates it if missing. CIV logins use
        /// z:\ as the base; others use the eDeklaracjeKatalogWymiany setting. An empty base becomes
        /// c:\. E.g. "D:\Wymiana" gets a separator and becomes "D:\Wymiana\Firma_X\KSeF\".
        /// </summary>
        private String InsertPath()
        {
            if (_context.LoginData.CIV)
            {
                filePath = "z:\\";
            }
            else
            {
                filePath = _context.ConfigAccess.GetValue("eDeklaracjeKatalogWymiany").ToString();
            }

            // Index of the last character; -1 means the base is empty, which the branch below
            // handles before the character check.
            int length = filePath.Length - 1;
            if (length == -1)
            {
                if (_context.LoginData.CIV)
                {
                    filePath = "z:\\";
                }
                filePath = "c:\\";
                length = filePath.Length - 1;
            }
            // Either slash counts as a separator, so "D:/Dane/" is kept as it is and not doubled.
            if (filePath[length] != '\\' && filePath[length] != '/') filePath = filePath + "\\";
            var pathKSeF = $"{filePath}{firmaName}\\KSeF\\";
            if (!Directory.Exists(pathKSeF))
                Directory.CreateDirectory(pathKSeF);
            return pathKSeF;
        }
        /// <summary>
        /// Falls back to the global context when none is set, because InsertPath reads _context.
        /// </summary>
        private String GetPathWithContext()
        {
            if (_context == null) _context = OptimaContext.Instance;

            return InsertPath();
        }

        /// <summary>
        /// Copies the handler's certificate into the context only when one is present.
        /// </summary>
        public void saveCert()
        {
            if (obj.GetCertificate() != null)
            {
                _context.OptimaAccess.KSeFCertificate = obj.GetCertificate();
            }
        }

        /// <summary>
        /// Stores the connection service's thumbprint in the context only when it is non-empty, so
        /// an empty value never overwrites a saved one.
        /// </summary>
        public void saveThumbPrint()
        {
            if (connectionService != null && connectionService.ThumbPrint() != null && connectionService.ThumbPrint() != string.Empty)
            {
                _context.OptimaAccess.KSeFThumbPrint = connectionService.ThumbPrint();
            }
        }

        /// <summary>
        /// Writes the authentication type to the KSeFRodzajCertyfikatu setting only when the
        /// service reports a non-empty value.
        /// </summary>
        public void saveAuthIdenType()
        {
            if (connectionService != null && connectionService.AuthIdenType() != null && connectionService.AuthIdenType() != string.Empty)
            {
                _context.ConfigAccess.SetValue("KSeFRodzajCertyfikatu", connectionService.AuthIdenType());
            }
        }

        /// <summary>
        /// Encrypts each stored token in place when its text is 1 to 64 characters long; values of
        /// 65 or more characters and empty values are left as they are. Runs in both constructors
        /// before any token is read.
        /// </summary>
        private void OptimaTokenChcekCIV(OptimaContext context)
        {
            if (context.ConfigAccess.GetValue("KSeFTokenProdukcja").Length > 0 &&
                context.ConfigAccess.GetValue("KSeFTokenProdukcja").Length < 65)
            {
                context.ConfigAccess.SetValue("KSeFTokenProdukcja", appenderTokenProdKeyKSeFOnly(context.ConfigAccess.GetValue("KSeFTokenProdukcja")));
            }

            if (context.ConfigAccess.GetValue("KSeFTokenDemo").Length > 0 &&
                context.ConfigAccess.GetValue("KSeFTokenDemo").Length < 65)
            {
                context.ConfigAccess.SetValue("KSeFTokenDemo", appenderTokenProdKeyKSeFOnly(context.ConfigAccess.GetValue("KSeFTokenDemo")));
            }
        }

        /// <summary>
        /// Lazily creates the shared static logger on first use.
        /// </summary>
        public log4net.ILog Logger
        {
            get
            {
                if (log == null)
                {
                    log = log4net.LogManager.GetLogger(typeof(KSeFClass));
                }
                return log;
            }
        }

        /// <summary>
        /// Lighter setup: builds the handler and connection service, encrypts stored tokens and
        /// sets the cleaned company name. Licence data, certificate, terminal-client flag and test
        /// flag are not set here, and TrybPracy keeps its initial value of 1.
        /// </summary>
        public KSeFClass(OptimaContext context)
        {
            Logger.Info("KSeFClass::KSeFClass:PassA");

            obj = new KSeFDynamicAssemblyHandler(OptimaContext.Instance.Data);
            connectionService = new KSeFServiceCIV(context.OptimaAccess.KSeFThumbPrint, null);
            OptimaTokenChcekCIV(context);
            _context = context;
            this.firmaName = context.LoginData.Login.Firm.Name.Replace(":", "_").Replace("*", "_")
                .Replace("?", "_").Replace("\"", "_").Replace("<", "_")
                .Replace(">", "_").Replace("/", "_").Replace("\\", "_")
                .Replace("|", "_");

            Logger.Info("KSeFClass::KSeFClass:PassB");
        }

        /// <summary>
        /// Passes straight to the handler, with log lines before and after.
        /// </summary>
        public void TerminateSession()
        {
            Logger.Info("KSeFClass::TerminateSession:PassA");

            obj.TerminateSession();

            Logger.Info("KSeFClass::TerminateSession:PassB");
        }
        /// <summary>
        /// Passes the search filters to the handler and returns its integer result.
        /// </summary>
        public int GetByCriteria(string _nip, string _invoiceNumber, string _ksefReferenceNumber, System.DateTime _dateFrom, System.DateTime _dateTo)
        {
            Logger.Info("KSeFClass::GetByCriteria:PassA");

            return obj.GetByCriteria(_nip, _invoiceNumber, _ksefReferenceNumber, _dateFrom, _dateTo);
        }
        /// <summary>
        /// The handler keeps the results; nothing is returned here.
        /// </summary>
        public void GetByDateRange(int _dateType, System.DateTime _dateFrom, System.DateTime _dateTo)
        {
            Logger.Info("KSeFClass::GetByDateRange:PassA");

            obj.GetByDateRange(_dateType, _dateFrom, _dateTo);

            Logger.Info("KSeFClass::GetByDateRange:PassB");
        }
        public string GetInvoice(string _ksefReferenceNumber)
        {
            Logger.Info("KSeFClass::GetInvoice:PassA");

            return obj.GetInvoice(_ksefReferenceNumber);
        }
        public object GetInvoiceAsObject(string _ksefReferenceNumber)
        {
            Logger.Info("KSeFClass::GetInvoiceAsObject:PassA");

            return obj.GetInvoiceAsObject(_ksefReferenceNumber);
        }
        /// <summary>
        /// Reads a value at _path from JSON text; any exception, including bad JSON or a bad path,
        /// is swallowed and returns null.
        /// </summary>
        public object GetJSonData(string _json, string _path)
        {
            Logger.Info("KSeFClass::GetJSonData:PassA");

            object resultValue = null;
            try
            {
                resultValue = new Optima.Common.Logic.Services.DeklaracjeWeb.Common.DynamicClasser(_json).GetV2(_path);
            }
            catch (Exception)
            {
                resultValue = null;
            }

            Logger.Info("KSeFClass::GetJSonData:PassB");
            return resultValue;
        }
        /// <summary>
        /// Returns _default both when the lookup throws and when it finds null, so callers can tell
        /// neither case from a stored value equal to _default.
        /// </summary>
        public object GetJSonData(string _json, string _path, object _default)
        {
            Logger.Info("KSeFClass::GetJSonData(3):PassA");

            object resultValue = _default;
            try
            {
                resultValue = new Optima.Common.Logic.Services.DeklaracjeWeb.Common.DynamicClasser(_json).GetV2(_path);
                resultValue = resultValue != null ? resultValue : _default;
            }
            catch (Exception)
            {
                resultValue = _default;
            }

            Logger.Info("KSeFClass::GetJSonData(3):PassB");

            return resultValue;
        }
        public object GetInvoiceFromJson(string _json)
        {
            Logger.Info("KSeFClass::GetInvoiceFromJson:PassA");

            return obj.GetInvoiceFromJson(_json);
        }
        /// <summary>
        /// Logs handler and assembly details for diagnostics, then returns the handler's own
        /// session state.
        /// </summary>
        public bool SessionInitialized()
        {
            Logger.Info("KSeFClass::SessionInitialized:PassA");

            if (obj == null) Logger.Info("handler is NULL");
            Assembly assembly = obj.LoadedAssembly();

            if (assembly == null) Logger.Info("Assembly is NULL");
            Logger.Info("assembly.Location = " + assembly?.Location);
            Logger.Info("assembly.FullName = " + assembly?.FullName);

            return obj.SessionInitialized();
        }
        /// <summary>
        /// Reads the global context rather than _context: true for a CIV login or when
        /// terminal-client data use is non-zero.
        /// </summary>
        public bool GetCIV()
        {
            Logger.Info("KSeFClass::GetCIV:PassA");

            return OptimaContext.Instance.LoginData.CIV || OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;
        }

        /// <summary>
        /// The handler performs the conversion; this method only logs the call and returns the
        /// HTML.
        /// </summary>
        public string TransformInvoiceXMLToHTML(string invoiceXml)
        {
            Logger.Info("KSeFClass::TransformInvoiceXMLToHTML:PassA");

            return obj.TransformInvoiceXMLToHTML(invoiceXml);
        }
    }
}
