/*
 * Loads bank payments from cdn.BnkZdarzenia for send, sign, authorisation, XML export, status and
 * confirmation runs, checks whether each loaded row may be sent, and maintains payment batches in
 * cdn.PaczkiPrzelewowNag and cdn.PaczkiPrzelewowElem. Every Wczytaj* loader calls
 * WczytajPrzelewyZBazy, whose columns, joins and ordering depend on the action. The returned
 * DataTable feeds WeryfikujNumeryRachunkow, SprawdzMozliwoscWyslaniaPrzelewu,
 * SprawdzPrzelewSplitPay and the collective split-payment check, which read columns by name and so
 * need a table loaded for a matching action. Most batch-changing methods add an operation-history
 * entry after their SQL, and log errors to the passed ILog or rethrow when it is null. Statement
 * import copies entries into an ADODB recordset built by CreateImportRecordset, optionally after
 * comparing groups of equal entries with rows already stored for the report.
 */
using CDNBase;
using CDNHeal;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MessageType = Optima.Common.Messages.MessageType;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AppConfig;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Helpers.Customer;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.ERP;
using RDPFileLib;
using System.Data.SqlClient;
using ADODB;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public partial class BnkServicesCommonTools
    {
        /// <summary>
        /// Class-level log4net logger. The helpers pass it to LogHelper.LogError together with the
        /// caller's ILog, while the batch-history methods log through a separate log4net logger
        /// supplied by the caller.
        /// </summary>
        static readonly log4net.ILog log4Net = log4net.LogManager.GetLogger(typeof(BnkServicesCommonTools));

        /// <summary>
        /// Tells BnkRachunekNr what to do with a country prefix once dashes and spaces are
        /// stripped: nothing, prepend the bank country's code, prepend "PL", or drop a leading
        /// "PL".
        /// </summary>
        public enum RachunekNrKodKrajuAkcja
        {
            NicNieRob = 0,
            DopiszKK = 1,
            DopiszPL = 2,
            UsunPL = 3,
        }

        /// <summary>
        /// Returns the folder for the bank web-service diagnostic XML and log files and creates it
        /// on request. Locally the path is expanded from %appdata%, with one middle part for
        /// ErpType.Hr and another for Payroll, Erp and Mobile; any other ErpType throws
        /// ArgumentOutOfRangeException. With a terminal client the path is expanded and created
        /// through RDPFile, with one fixed subpath whatever the ErpType.
        /// </summary>
        public static string GetDiagnosticXmlAndLogFilesFolder(bool createIfDoesNotExist)
        {
            string xmlDir = "";

            // 0 selects the local file system; any other value routes path expansion and folder
            // creation through the terminal client.
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
            {
                switch (ErpInfo.Type)
                {
                    case ErpType.Hr:
                        xmlDir = Environment.ExpandEnvironmentVariables(@"%appdata%\Dalnerix\Opt!ma\Logs\WebserwisyBankowe");
                        break;
                    case ErpType.Payroll:
                    case ErpType.Erp:
                    case ErpType.Mobile:
                        xmlDir = Environment.ExpandEnvironmentVariables(@"%appdata%\Dalnerix\Dalnerix HR\Logs\WebserwisyBankowe");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                if (createIfDoesNotExist)
                {
                    // Directory.CreateDirectory also creates missing parent folders, so a single
                    // call covers the whole path.
                    if (!System.IO.Directory.Exists(xmlDir)) { System.IO.Directory.CreateDirectory(xmlDir); }
                }
            }
            else
            {
                // Each level is checked and created before the next part is appended, so every
                // folder on the way exists when createIfDoesNotExist is true.
                var rdpFileHelper = new RDPFile();
                xmlDir = rdpFileHelper.ExpandEnvironmentVariables(@"%appdata%\Dalnerix");
                if (createIfDoesNotExist && !rdpFileHelper.DirectoryExist(xmlDir)) { rdpFileHelper.CreateDirectory(xmlDir); }
                xmlDir += @"\Opt!ma";
                if (createIfDoesNotExist && !rdpFileHelper.DirectoryExist(xmlDir)) { rdpFileHelper.CreateDirectory(xmlDir); }
                xmlDir += @"\Logs";
                if (createIfDoesNotExist && !rdpFileHelper.DirectoryExist(xmlDir)) { rdpFileHelper.CreateDirectory(xmlDir); }
                xmlDir += @"\WebserwisyBankowe";
                if (createIfDoesNotExist && !rdpFileHelper.DirectoryExist(xmlDir)) { rdpFileHelper.CreateDirectory(xmlDir); }
            }

            return xmlDir;
        }

        /// <summary>
        /// Loads payments for sending with action Send, which adds the recipient account, address,
        /// NIP and toVerify columns and the Send ordering. The caller chooses collective mode,
        /// payment type, date type and split-payment mode.
        /// </summary>
        public static DataTable WczytajPrzelewyDoWyslania(
            bool _expZbiorczy,
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            string _expSqlOrder,
            PaymentType _expPaymentsType,
            PaymentsTransferDateType _expRodzajDatyPrzelewu,
            SplitPayMode _expSplitPay,
            OptimaContext _context,
            ILog _log)
        {
            // Send is also the action that makes the returned table usable by
            // WeryfikujNumeryRachunkow and by the collective split-payment check, which need
            // toVerify and PodKod.
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.Send,
              _expZbiorczy,
              _RSZaznaczenia,
              _sqlFilter,
              _expSqlOrder,
              _expPaymentsType,
              _expRodzajDatyPrzelewu,
              _expSplitPay,
              _context,
              _log);
        }

        /// <summary>
        /// Loads payments whose status reports are to be fetched. There is no type or split-payment
        /// filter (All) and no order string, and the date type has no effect because ORDER BY is
        /// built only for Send.
        /// </summary>
        public static DataTable WczytajPrzelewyDoPobraniaStatusow(
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            OptimaContext _context,
            ILog _log)
        {
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.GetStatusReport,
              false,
              _RSZaznaczenia,
              _sqlFilter,
              "",
              PaymentType.All,
              PaymentsTransferDateType.Other,
              SplitPayMode.All,
              _context,
              _log);
        }

        /// <summary>
        /// Loads payments to sign, keeping only NormalOrZUS payments that are not split payments.
        /// The order string is not appended, since ORDER BY exists only for Send, but a non-empty
        /// one still forces the extra joins through hForceJoin because collective mode is false
        /// here.
        /// </summary>
        public static DataTable WczytajPrzelewyDoPodpisania(
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            string _expSqlOrder,
            PaymentsTransferDateType _expRodzajDatyPrzelewu,
            OptimaContext _context,
            ILog _log)
        {
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.Sign,
              false,
              _RSZaznaczenia,
              _sqlFilter,
              _expSqlOrder,
              PaymentType.NormalOrZUS,
              _expRodzajDatyPrzelewu,
              SplitPayMode.NotSplitPayOnly,
              _context,
              _log);
        }

        /// <summary>
        /// Loads payments for partial authorisation with the NormalOrZUS and not-split-payment
        /// filters. AuthorizePart is not among the actions that add batch columns, so the table has
        /// neither PcPN_ columns nor BZd_CDCSendPaymentsXMLRequest.
        /// </summary>
        public static DataTable WczytajPrzelewyDoAutoryzacji(
            bool _expZbiorczy,
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            string _expSqlOrder,
            OptimaContext _context,
            ILog _log)
        {
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.AuthorizePart,
              _expZbiorczy,
              _RSZaznaczenia,
              _sqlFilter,
              _expSqlOrder,
              PaymentType.NormalOrZUS,
              PaymentsTransferDateType.Today,
              SplitPayMode.NotSplitPayOnly,
              _context,
              _log);
        }

        /// <summary>
        /// Same action as WczytajPrzelewyDoWyslania, but it passes an XmlGeneralPaymentsType.
        /// WczytajPrzelewyZBazy recognises that by runtime type, skips the subject-type filters of
        /// PaymentType, and limits the rows only by split-payment mode.
        /// </summary>
        public static DataTable WczytajPrzelewyDoZapisuDoXml(
            bool _expZbiorczy,
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            string _expSqlOrder,
            XmlGeneralPaymentsType _expPaymentsType,
            PaymentsTransferDateType _expRodzajDatyPrzelewu,
            SplitPayMode _splitPayMode,
            OptimaContext _context,
            ILog _log)
        {
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.Send,
              _expZbiorczy,
              _RSZaznaczenia,
              _sqlFilter,
              _expSqlOrder,
              _expPaymentsType,
              _expRodzajDatyPrzelewu,
              _splitPayMode,
              _context,
              _log);
        }

        /// <summary>
        /// Loads payments whose transaction confirmations are to be fetched. The arguments match
        /// WczytajPrzelewyDoPobraniaStatusow apart from the action.
        /// </summary>
        public static DataTable WczytajPrzelewyDoPobraniaPotwierdzenia(
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            OptimaContext _context,
            ILog _log)
        {
            return WczytajPrzelewyZBazy(
              BnkPaymentAction.GetTransactionsConfirmation,
              false,
              _RSZaznaczenia,
              _sqlFilter,
              "",
              PaymentType.All,
              PaymentsTransferDateType.Other,
              SplitPayMode.All,
              _context,
              _log);
        }

        /// <summary>
        /// Weryfikuje wprowadzone numery rachunków 
        /// r ramach Wykazu podatników VAT
        /// </summary>
        /// <param name="_dtbl">Dane z przelewami</param>
        /// <param name="_context">Kontekst Opta!my</param>
        /// <returns>Lista błędów</returns>
        public static List<AccountNumberVerificationError> WeryfikujNumeryRachunkow(DataTable _dtbl, OptimaContext _context, IAdoSession _session, WorkMode workMode, ILog _log = null)
        {
            // Holds one entry per payment whose recipient account did not pass. If the user
            // chooses to continue, the list is cleared at the end, so an empty result means either
            // that all passed or that the failures were accepted. The table must come from a Send
            // load, the only one that carries toVerify, BZd_RachunekNr and KntNip.
            var errorList = new List<AccountNumberVerificationError>();
            // The log level and the continue question apply only in WorkMode.Normal with a log. In
            // any other mode the errors are returned without asking.
            var writeLog = (workMode == WorkMode.Normal) && _log != null;

            if (writeLog && _log != null)
                _log.OpenLevel(Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_Weryfikacja_numerów_rachunków_w_Wykazie_podatników_VAT);

            // global stays true until any checked payment fails. writtenRachunek records that at
            // least one account was checked. readOnlyMode records that a failure came back as
            // ReadOnlyMode, which selects the wording of the question.
            bool global = true;
            bool writtenRachunek = false;
            bool readOnlyMode = false;

            // An empty table skips the loop. With logging on, the level still closes, and no
            // success line is written because nothing was checked.
            int len = _dtbl.Rows.Count;
            if (len > 0)
            {
                // One checker is shared by all rows and is created only when there is at least one
                // row.
                var customerAccountNumberChecker = new CustomerAccountNumberChecker(_context.Data, _session.Login);

                for (int i = 0; i < len; i++)
                {
                    DataRow dr = _dtbl.Rows[i];
                    // WczytajPrzelewyZBazy sets toVerify in SQL to 1 only for outgoing, non-split
                    // payments to a contractor that are to be realised, not settled, carry an
                    // account number, have account type 2 and have a NIP that is numeric or starts
                    // with PL. When the amount limit applies, they must also exceed 15000.
                    if (Convert.ToInt32(dr["toVerify"]) == 1)
                    {
                        // Określanie parametrów wykonania WS

                        string numerOpis = Convert.ToString(dr["NumerOpis"]);
                        int bzdId = Convert.ToInt32(dr["BZd_BZdID"]);
                        int podmiotIDE = Convert.ToInt32(dr["BZd_PodmiotID"]);
                        string KntNip = Convert.ToString(dr["KntNip"]);
                        // The contractor object is loaded to read CzyZagranicznyNIP. Contractors
                        // with a foreign NIP are skipped and never produce an error entry.
                        var podmiot = _session.CreateObject("CDN.Kontrahenci", "Knt_KntID = " + podmiotIDE.ToString()) as IKontrahent;

                        // Jeżeli kontrahent jest polski, tzn. może być bezpośrednio weryfikowany przez MF - to WS dla niego działa. W przeciwnym razie nie ma co weryfikować.
                        if (podmiot.CzyZagranicznyNIP == 0)
                        {
                            string rachunekNr = Convert.ToString(dr["BZd_RachunekNr"]);

                            writtenRachunek = true;
                            string bankAccountNumber;

                            // GetStatusOnToday returns the result and a message used in the error
                            // text. The out bankAccountNumber is not used further.
                            var result = customerAccountNumberChecker.GetStatusOnToday(
                                podmiotIDE,
                                KntNip,
                                rachunekNr,
                                out bankAccountNumber,
                                true,
                                _session,
                                out string resultMessage);

                            // Yes and AssumedCorrect both copy the account into the contractor's
                            // payment schemes. Only Yes counts as passed, so an AssumedCorrect
                            // payment still falls through and is recorded as an error entry.
                            if (result == CustomerWebserviceNipOperationResult.Yes
                                || result == CustomerWebserviceNipOperationResult.AssumedCorrect)
                            {
                                SynchronizeBankAccounts(bzdId, _session);

                                if (result == CustomerWebserviceNipOperationResult.Yes)
                                    continue;
                            }

                            // Every result other than Yes reaches this point, including
                            // AssumedCorrect and ReadOnlyMode. The message is prefixed with the
                            // payment label, e.g. "FV1 - text".
                            global = false;
                            string dispMsg = string.Format("{0} - {1}", numerOpis, resultMessage);

                            errorList.Add(
                                new AccountNumberVerificationError(
                                    numerOpis,
                                    KntNip,
                                    rachunekNr,
                                    result,
                                    dispMsg));

                            // Each failure is logged as a warning inside the level opened at the
                            // start.
                            if (writeLog && _log != null)
                                _log.Append(EventType.Warning, dispMsg);

                            if (result == CustomerWebserviceNipOperationResult.ReadOnlyMode)
                                readOnlyMode = true;
                        }
                    }
                }
            }

            // Zapisywanie wyników w logu

            if (writeLog)
            {
                // All checked payments passed. The success line is written only if at least one
                // account was actually checked, and then the level opened at the start is closed.
                if (global)
                {
                    if (writtenRachunek && _log != null)
                        _log.Append(EventType.Info, Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_Numery_rachunków_bankowych_widnieją_w_Wykazie_podatników_VAT);
                    if (_log != null)
                        _log.CloseLevel();
                }
                else
                {
                    if (_log != null)
                        _log.CloseLevel();
                    // The question is shown after the log level is closed. Answering Yes empties
                    // the returned list so callers carry on as if nothing failed; answering No
                    // keeps the errors.
                    if (readOnlyMode)
                    {
                        if (_context.MessageShower.ShowMessage(
                            MessageType.Question,
                            Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_numer_rachunku_pytanie_o_kontynuacje_w_przypadku_błędów_RO,
                            Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_numer_rachunku_pytanie_o_kontynuacje_w_przypadku_błędów_tytuł_okna,
                            MessageButtons.YesNo
                            ) == ViewResult.Yes)
                        {
                            errorList.Clear();
                        }
                    }
                    else
                    {
                        if (_context.MessageShower.ShowMessage(
                            MessageType.Question,
                            Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_numer_rachunku_pytanie_o_kontynuacje_w_przypadku_błędów,
                            Optima.Common.Logic.Resources.CashAndBankResources.bzd_WeryfNrRach_numer_rachunku_pytanie_o_kontynuacje_w_przypadku_błędów_tytuł_okna,
                            MessageButtons.YesNo
                            ) == ViewResult.Yes)
                        {
                            errorList.Clear();
                        }
                    }
                }
            }

            return errorList;
        }

        /// <summary>
        /// Makes sure the payment's account is among the contractor's payment schemes. The payment
        /// is reloaded in the passed session and each scheme's number is compared through
        /// CashAndBankHelper.PorownajNumeryRachunkow. When none matches, a scheme is added with the
        /// payment's bank, account number, IBAN value and the number as description, and the
        /// session is saved. When a match exists nothing is saved.
        /// </summary>
        private static void SynchronizeBankAccounts(int bzdId, IAdoSession adoSession)
        {
            var zdarzenie = adoSession.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID = " + bzdId.ToString()) as IZdarzenieKB;
            // The subject is cast to IKontrahent; the caller only reaches this for payments whose
            // subject it has already loaded as a contractor.
            var kontrahent = zdarzenie.Podmiot as IKontrahent;

            bool match = false;
            foreach (SchematPlatnosci schPlat in kontrahent.SchematyPlatnosci)
            {
                if (Optima.Common.Logic.Helpers.CashAndBank.CashAndBankHelper.PorownajNumeryRachunkow(((ISchematPlatnosci)schPlat).RachunekNr, zdarzenie.RachunekNr))
                {
                    match = true;
                    break;
                }
            }

            if (!match)
            {
                var schPlatNew = kontrahent.SchematyPlatnosci.AddNew() as ISchematPlatnosci;
                schPlatNew.Podmiot = zdarzenie.Podmiot;
                schPlatNew.Bank = zdarzenie.Bank;
                schPlatNew.RachunekNr = zdarzenie.RachunekNr;
                schPlatNew.IBAN = zdarzenie.IBAN;
                schPlatNew.Opis = zdarzenie.RachunekNr;
                adoSession.Save();
            }
        }

        /// <summary>
        /// Builds and runs the SELECT behind all Wczytaj* loaders. Columns, joins and ORDER BY
        /// depend on _akcja. Rows are limited by payment or XML type, split-payment mode, and
        /// either the selection recordset or _sqlFilter. On failure, with _log given the error is
        /// logged and null is returned; otherwise the exception propagates, so callers that pass a
        /// log must check for null.
        /// </summary>
        public static DataTable WczytajPrzelewyZBazy(
            BnkPaymentAction _akcja,
            bool _expZbiorczy,
            Recordset _RSZaznaczenia,
            string _sqlFilter,
            string _expSqlOrder,
            object _expPaymentsType,
            PaymentsTransferDateType _expRodzajDatyPrzelewu,
            SplitPayMode _expSplitPay,
            OptimaContext _context,
            ILog _log)
        {
            DataTable dtblZdarzeniaBnk;

            try
            {
                var customerUtils = new CustomerUtils(_context);
                var sqlUtils = _context.Data.SqlUtils;

                // Wczytanie danych

                string sqlString;

                #region Wczytywanie danych ...

                // The limit is formatted with the invariant culture so the SQL literal does not
                // depend on the UI culture's number format.
                var limitKwotowy = new decimal(15000);
                var limitKwotowyAsString = limitKwotowy.ToString(System.Globalization.CultureInfo.InvariantCulture);

                // toVerify marks the rows WeryfikujNumeryRachunkow will check. With the amount
                // limit on, a payment with no source document (type times ID is 0) needs its own
                // BZd_KwotaSys above the limit. A payment linked to a document is judged by the
                // sum of all payments for that document: two payments of 9000 for one invoice sum
                // to 18000, so both are marked.
                string toVerify =
                    customerUtils.CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku ?
                        string.Format(
@"toVerify = CASE WHEN (BZd_SplitPay = 0 AND BZd_Kierunek = {0} AND BZd_PodmiotTyp = {1} AND IsNull(BZd_RachunekNr, '') <> '' AND BZd_Stan = {2} AND BZd_Rozliczono <> {3} AND BRa_Typ = {4} AND (BZd_DokumentTyp*BZd_DokumentID = 0 AND BZd_KwotaSys > {5} OR BZd_DokumentTyp*BZd_DokumentID <> 0 AND (SELECT SUM(A1.BZd_KwotaSys) FROM cdn.BnkZdarzenia A1 WHERE A1.BZd_DokumentTyp = A.BZd_DokumentTyp AND A1.BZd_DokumentID = A.BZd_DokumentID) > {5}) AND (IsNull(K.Knt_Nip, '') <> '' AND (ISNUMERIC(K.Knt_Nip) = 1 OR LEN(K.Knt_Nip) > 2 AND SUBSTRING(K.Knt_Nip, 1, 2) = 'PL'))) THEN 1 ELSE 0 END",
                            (int)KierunekKB.Rozchod,
                            (int)PodmiotType.Kontrahent,
                            (int)StanZdarzenia.DoRealizacji,
                            (int)BnkIsSettled.NotSettled,
                            2,
                            limitKwotowyAsString)
                    :
                        string.Format(
@"toVerify = CASE WHEN (BZd_SplitPay = 0 AND BZd_Kierunek = {0} AND BZd_PodmiotTyp = {1} AND IsNull(BZd_RachunekNr, '') <> '' AND BZd_Stan = {2} AND BZd_Rozliczono <> {3} AND BRa_Typ = {4} AND (IsNull(K.Knt_Nip, '') <> '' AND (ISNUMERIC(K.Knt_Nip) = 1 OR LEN(K.Knt_Nip) > 2 AND SUBSTRING(K.Knt_Nip, 1, 2) = 'PL'))) THEN 1 ELSE 0 END",
                            (int)KierunekKB.Rozchod,
                            (int)PodmiotType.Kontrahent,
                            (int)StanZdarzenia.DoRealizacji,
                            (int)BnkIsSettled.NotSettled,
                            2);

                // NumerOpis falls back from the full number to the foreign number and then to the
                // description, giving every row a non-null label for messages. The split-payment
                // columns are wrapped in IsNull so later checks can test for 0 and empty strings.
                // Podpisy is 1 when the payment has any signature row.
                sqlString = @"SELECT " +
                  "BZd_BZdID, BZd_BRaID, BZd_PodmiotTyp, BZd_PodmiotID, BZd_Termin, BZd_DataReal, BZd_DataWys, " +
                  "NumerOpis = CASE WHEN IsNull(BZd_NumerPelny, '') <> '' THEN BZd_NumerPelny ELSE " +
                  "(CASE WHEN IsNull(BZd_NumerObcy, '') <> '' THEN BZd_NumerObcy ELSE IsNull(BZd_Opis, '') END) END, " +
                  "BZd_Stan, BZd_Kwota, BZd_KwotaRoz, BZd_Kierunek, BZd_CDCIdent, BZd_CDCKodKomunikatu, BZd_CDCDataWyslania, " +
                  "BZd_SplitPay, BZd_SplitPayKwotaVAT = IsNull(BZd_SplitPayKwotaVAT, 0), BZd_SplitPayNipE = IsNull(BZd_SplitPayNipE, ''), BZd_SplitPayNrDok = IsNull(BZd_SplitPayNrDok, ''), BZd_Waluta, BZd_PrzelewSEPA, " +
                  (_akcja == BnkPaymentAction.Send ?
                    "BZd_RachunekNr, KntNip = K.Knt_Nip, PodKod = P.Pod_Kod, PodMiasto = IsNull(P.Pod_Miasto, ''), PodUlica = IsNull(P.Pod_Ulica, ''), " + toVerify + ", "
                  :
                    "") +
                  "Podpisy = CASE WHEN (SELECT COUNT(*) FROM cdn.BnkZdarzeniaPodpisy WHERE BZdP_BZdID = BZd_BZdID) > 0 THEN 1 ELSE 0 END";

                // The stored send-request XML is needed only when signing or sending.
                if (_akcja == BnkPaymentAction.Sign || _akcja == BnkPaymentAction.Send)
                {
                    sqlString += ", BZd_CDCSendPaymentsXMLRequest";
                }

                // These batch-header columns come from the left joins added below for the same
                // four actions. PcPN_PcPNID is 0 for a payment that is in no batch.
                if (_akcja == BnkPaymentAction.Sign || _akcja == BnkPaymentAction.Send || _akcja == BnkPaymentAction.GetStatusReport || _akcja == BnkPaymentAction.GetTransactionsConfirmation)
                {
                    sqlString += @", PcPN_PcPNID = IsNull(PcPN_PcPNID, 0), PcPN_BnkIdentyfikator = IsNull(PcPN_BnkIdentyfikator, ''), PcPN_Nazwa = IsNull(PcPN_Nazwa, ''), PcPN_Status, PcPN_Podpisy = IsNull(PcPN_Podpisy, '') ";
                }

                // Alias A is what the toVerify subquery and all the joins below refer to.
                sqlString += " FROM cdn.BnkZdarzenia A ";

                // The selection recordset is read from its first record and turned into an ID
                // list, e.g. IDs 5, 9 and 12 give BZd_BZdID IN (5,9,12).
                string _expFilterWithORs = string.Empty;
                if (_RSZaznaczenia != null)
                {
                    _RSZaznaczenia.MoveFirst();
                    int i = 1;
                    while (!_RSZaznaczenia.EOF)
                    {
                        int dokumentID = Convert.ToInt32(_RSZaznaczenia.Fields["ID"].Value);
                        if (i == 1)
                        {
                            _expFilterWithORs = "BZd_BZdID IN (" + dokumentID.ToString();
                        }
                        else
                        {
                            _expFilterWithORs = _expFilterWithORs + "," + dokumentID.ToString();
                        }
                        _RSZaznaczenia.MoveNext();
                        i++;
                    }
                    if (_expFilterWithORs != string.Empty)
                    {
                        _expFilterWithORs += ")";
                    }
                }

                // The extra joins are forced when rows are chosen by the caller's free filter
                // instead of a selection, or when a caller order is used outside collective mode.
                // That filter or order text may name columns of the account, category,
                // collection-scheme and document tables, which only these joins make available.
                var hForceJoin =
                    (string.IsNullOrEmpty(_expFilterWithORs) && !string.IsNullOrEmpty(_sqlFilter))
                    || (!_expZbiorczy && !string.IsNullOrEmpty(_expSqlOrder));

                if ((_akcja == BnkPaymentAction.Send) || hForceJoin)
                {
                    // The account join supplies BRa_Typ, which the toVerify expression needs for
                    // Send.
                    sqlString += @"LEFT OUTER JOIN CDN.BnkRachunki B ON A.BZd_BRaID = B.BRa_BraID ";

                    if (_akcja == BnkPaymentAction.Send)
                    {
                        // The subject view and the contractor join supply the address columns,
                        // KntNip and the NIP test inside toVerify.
                        sqlString += @"LEFT OUTER JOIN CDN.PodmiotyView P ON (A.BZd_PodmiotID = P.Pod_PodID AND A.BZd_PodmiotTyp = P.Pod_PodmiotTyp) ";
                        sqlString += @"LEFT OUTER JOIN CDN.Kontrahenci K ON K.Knt_KntID = A.BZd_PodmiotID ";
                    }

                    if (hForceJoin)
                    {
                        sqlString += @"LEFT OUTER JOIN CDN.Kategorie D ON A.BZd_KatID = D.Kat_KatID ";
                        sqlString += @"LEFT OUTER JOIN CDN.SchematyWindykacji E ON E.SwN_SwNID = A.BZd_WindykacjaSchematID ";
                    }

                    // The document header is joined only for payments whose BZd_DokumentTyp is 1.
                    sqlString += @"LEFT OUTER JOIN CDN.TraNag F ON A.BZd_DokumentTyp = 1 AND F.TrN_TrNID = A.BZd_DokumentID ";
                }

                if (_akcja == BnkPaymentAction.Sign || _akcja == BnkPaymentAction.Send || _akcja == BnkPaymentAction.GetStatusReport || _akcja == BnkPaymentAction.GetTransactionsConfirmation)
                {
                    // A payment in a batch gets its element and header rows. For a payment in no
                    // batch the batch columns are null: the IsNull wrappers turn them into 0 or
                    // empty, except PcPN_Status, which stays null.
                    sqlString += "LEFT OUTER JOIN cdn.PaczkiPrzelewowElem ON PcPE_BZdID = A.BZd_BZdID LEFT OUTER JOIN cdn.PaczkiPrzelewowNag ON PcPN_PcPNID = PcPE_PcPNID ";
                }

                string _expFilterWithANDs = string.Empty;
                // The branch is chosen by the runtime type of _expPaymentsType. PaymentType.All
                // adds no subject filter, but the split-payment mode below still applies.
                if (_expPaymentsType is PaymentType)
                {
                    var paymentsType = (PaymentType)_expPaymentsType;
                    string ifIsInstitution;

                    // Both subqueries read Urz_Standardowy of the office named by BZd_PodmiotID.
                    // ifIsInstitution holds when it is 0, zasilajPodatkowyString when it is 1.
                    ifIsInstitution = "((SELECT Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = BZd_PodmiotID) = 0)";
                    var zasilajPodatkowyString = "((SELECT Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = BZd_PodmiotID) = 1)";

                    var podmiotTyp = Convert.ToString((int)PodmiotType.Urzad);

                    // NormalOnly keeps any payment whose subject is not an office, plus office
                    // payments with Urz_Standardowy 0 and a non-empty currency.
                    if (paymentsType == PaymentType.NormalOnly)
                    {
                        var sql = "(BZd_PodmiotTyp <> " + podmiotTyp + " OR BZd_PodmiotTyp = " + podmiotTyp + " AND " + ifIsInstitution + " AND BZd_Waluta <> '')";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = _expFilterWithANDs + " AND " + sql;
                        }
                    }
                    else if (paymentsType == PaymentType.NormalOrZUS)
                    {
                        // NormalOrZUS keeps the same rows as NormalOnly, plus office payments
                        // whose office has Urz_Standardowy 1, whatever the currency.
                        var sql = "(BZd_PodmiotTyp <> " + podmiotTyp + " OR (BZd_PodmiotTyp = " + podmiotTyp + " AND (" + ifIsInstitution + " AND BZd_Waluta <> '' OR " + zasilajPodatkowyString + ")))";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = _expFilterWithANDs + " AND " + sql;
                        }
                    }
                    else if (paymentsType == PaymentType.US)
                    {
                        // US keeps office payments with Urz_Standardowy 0 and an empty BZd_Waluta.
                        var sql = "(BZd_PodmiotTyp = " + podmiotTyp + " AND " + ifIsInstitution + " AND BZd_Waluta = '')";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = _expFilterWithANDs + " AND " + sql;
                        }
                    }
                    else if (paymentsType == PaymentType.ZUS)
                    {
                        // ZUS keeps office payments whose office has Urz_Standardowy 1.
                        var sql = "(BZd_PodmiotTyp = " + podmiotTyp + " AND " + zasilajPodatkowyString + ")";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = _expFilterWithANDs + " AND " + sql;
                        }
                    }

                    // The split-payment mode is ANDed after the type filter; All adds nothing.
                    if (_expSplitPay != SplitPayMode.All)
                    {
                        // Any mode other than All and NotSplitPayOnly is treated as split payments
                        // only.
                        string val = (_expSplitPay == SplitPayMode.NotSplitPayOnly) ? "0" : "1";
                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = "BZd_SplitPay = " + val;
                        }
                        else
                        {
                            _expFilterWithANDs = _expFilterWithANDs + " AND BZd_SplitPay = " + val;
                        }
                    }
                }
                else if (_expPaymentsType is XmlGeneralPaymentsType)
                {
                    // For XML export only the split-payment mode limits the rows; the subject type
                    // is not filtered.
                    if (_expSplitPay == SplitPayMode.NotSplitPayOnly)
                    {
                        var sql = "(BZd_SplitPay = 0)";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = string.Format("{0} AND {1}", _expFilterWithANDs, sql);
                        }
                    }

                    else if (_expSplitPay == SplitPayMode.SplitPayOnly)
                    {
                        var sql = "(BZd_SplitPay = 1)";

                        if (string.IsNullOrEmpty(_expFilterWithANDs))
                        {
                            _expFilterWithANDs = sql;
                        }
                        else
                        {
                            _expFilterWithANDs = string.Format("{0} AND {1}", _expFilterWithANDs, sql);
                        }
                    }
                }

                // A non-empty selection takes priority: _sqlFilter is then ignored and the IN list
                // is ANDed to the type filter. Only when there is no selection is the caller's
                // filter added, wrapped in parentheses so that any OR inside it stays grouped.
                if (!string.IsNullOrEmpty(_expFilterWithORs))
                {
                    if (string.IsNullOrEmpty(_expFilterWithANDs))
                    {
                        _expFilterWithANDs = _expFilterWithORs;
                    }
                    else
                    {
                        _expFilterWithANDs = _expFilterWithANDs + " AND " + _expFilterWithORs;
                    }
                }
                else if (!string.IsNullOrEmpty(_sqlFilter))
                {
                    if (string.IsNullOrEmpty(_expFilterWithANDs))
                    {
                        _expFilterWithANDs = "(" + _sqlFilter + ")";
                    }
                    else
                    {
                        _expFilterWithANDs = _expFilterWithANDs + " AND " + "(" + _sqlFilter + ")";
                    }
                }

                if (!string.IsNullOrEmpty(_expFilterWithANDs))
                {
                    sqlString = sqlString + " WHERE " + _expFilterWithANDs;
                }

                // Only Send gets an ORDER BY. A caller order is used only outside collective mode.
                // Otherwise rows are grouped by batch, in collective mode also by split payment
                // and signatures, then by subject, currency, account and SEPA flag, and last by
                // the date chosen for the transfer. SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay
                // scans forward while the subject stays the same, so it relies on this grouping.
                if (_akcja == BnkPaymentAction.Send)
                {
                    if (!_expZbiorczy && !string.IsNullOrEmpty(_expSqlOrder))
                    {
                        sqlString = sqlString + " ORDER BY " + _expSqlOrder;
                    }
                    else
                    {
                        sqlString += " ORDER BY PcPN_PcPNID, ";

                        if (_expZbiorczy)
                            sqlString += " A.BZd_SplitPay, Podpisy, ";

                        sqlString += " A.BZd_PodmiotTyp, A.BZd_PodmiotID, A.BZd_Waluta, A.BZd_RachunekNr, A.BZd_PrzelewSEPA";

                        // DueDate sorts by BZd_Termin, RealizationDate by BZd_DataReal, and any
                        // other date type by BZd_DataDok.
                        if (_expRodzajDatyPrzelewu == PaymentsTransferDateType.DueDate)
                        {
                            sqlString += ", A.BZd_Termin";
                        }
                        else if (_expRodzajDatyPrzelewu == PaymentsTransferDateType.RealizationDate)
                        {
                            sqlString += ", A.BZd_DataReal";
                        }
                        else
                        {
                            sqlString += ", A.BZd_DataDok";
                        }
                    }
                }

                dtblZdarzeniaBnk = sqlUtils.GetSqlDataTable(sqlString);

                #endregion Wczytywanie danych ...
            }
            catch (Exception ex)
            {
                // With a log the error is recorded and null is returned below. Without a log the
                // exception reaches the caller.
                if (_log != null)
                {
                    LogHelper.LogError(null, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkWspWystapilBlad, ex.Message), ex);
                }
                else
                {
                    throw ex;
                }

                return null;
            }

            return dtblZdarzeniaBnk;
        }

        private static string GetZUSFilter()
        {
            return string.Format("(BZd_PodmiotTyp = {0})", (int)PodmiotType.Urzad);
        }

        private static string GetUSFilter()
        {
            return string.Format("(BZd_PodmiotTyp = {0} AND (SELECT Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = BZd_PodmiotID) = 0)",
                (int)PodmiotType.Urzad);
        }

        private static string GetNormalFilter()
        {
            return string.Format("(BZd_PodmiotTyp = {0} AND (SELECT Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = BZd_PodmiotID) = 1)",
                (int)PodmiotType.Urzad);
        }

        /// <summary>
        /// Returns the first Elixir description line. With _expZbiorczyWszystkieLinieElixir it
        /// returns all four lines joined by single spaces, skipping empty ones: ElixirO1 "A",
        /// ElixirO2 "", ElixirO3 "B" and ElixirO4 "C" give "A B C".
        /// </summary>
        public static string ElixirOZbiorczy_ObliczBiezacy(IZdarzenieKB _zdarzenieKB, bool _expZbiorczyWszystkieLinieElixir)
        {
            string elixirOBiezacy = _zdarzenieKB.ElixirO1;
            if (!_expZbiorczyWszystkieLinieElixir)
                return elixirOBiezacy;

            string separator = " ";
            elixirOBiezacy = ElixirOZbiorczy_BudujBiezacy_DodajKolejnyCzlonZSeparatorem(elixirOBiezacy, separator, _zdarzenieKB.ElixirO2);
            elixirOBiezacy = ElixirOZbiorczy_BudujBiezacy_DodajKolejnyCzlonZSeparatorem(elixirOBiezacy, separator, _zdarzenieKB.ElixirO3);
            elixirOBiezacy = ElixirOZbiorczy_BudujBiezacy_DodajKolejnyCzlonZSeparatorem(elixirOBiezacy, separator, _zdarzenieKB.ElixirO4);
            return elixirOBiezacy;
        }

        /// <summary>
        /// Joins _val and _add with _sep only when both are non-empty. An empty _add returns _val;
        /// an empty or null _val returns _add as given, which may itself be null.
        /// </summary>
        public static string ElixirOZbiorczy_BudujBiezacy_DodajKolejnyCzlonZSeparatorem(string _val, string _sep, string _add)
        {
            string _result = String.Empty;
            if (!String.IsNullOrEmpty(_val))
                if (!String.IsNullOrEmpty(_add))
                    _result = _val + _sep + _add;
                else
                    _result = _val;
            else
                _result = _add;

            return _result;
        }

        /// <summary>
        /// Doddaje do Elixir Zbiorczego dodatkowy człon, wycinając przed nim - jeśli taki występuje - jeden z popularnych opisów
        /// </summary>
        /// <param name="_find">Fraza, która będzie poszukiwana w Elixir Zbiorczym i w biezacyElixirO</param>
        /// <param name="_elixirOBiezacy">Opis, który ew. będzie dodany do Elixir Zbiorczego</param>
        /// <param name="_zdarzenieZbiorcze_ElixirOZbiorczy">Opis, w którym ew. będzie wycięta fraza i dodany na końcu biezacy Elixir</param>
        public static bool ElixirOZbiorczy_DodajBiezacyWycinajacFraze(string _find, string _elixirOBiezacy, ref string _zdarzenieZbiorcze_ElixirOZbiorczy)
        {
            // Both descriptions must contain the phrase. The first _find.Length characters of the
            // current description are then cut off, which removes the phrase when the description
            // begins with it. For example, _find "Zapłata za " (11 characters), current "Zapłata
            // za FV1" (14) and collective "Zapłata za FV0" give "Zapłata za FV0 FV1".
            int dlfind = _find.Length;
            int dlstring = _elixirOBiezacy.Length;

            if (_elixirOBiezacy.Contains(_find) && _zdarzenieZbiorcze_ElixirOZbiorczy.Contains(_find))
            {
                //Dopisz do zdarzenia zbiorczego drugą część po wybiciu popularnej 
                _zdarzenieZbiorcze_ElixirOZbiorczy = _zdarzenieZbiorcze_ElixirOZbiorczy + " " + _elixirOBiezacy.Sub(dlfind, (dlstring - dlfind));
                // true tells the caller that the current description was merged. false leaves the
                // collective description unchanged.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns how many characters the current description adds to a collective description.
        /// Only for a further event in split mode is a leading phrase subtracted. The phrases are
        /// tried in order: "Zapłata za ", "Zapłata za:", "Wynagrodzenie za ", "Wynagrodzenie za:",
        /// then the configured default beginning, and only the first match counts. "Wynagrodzenie
        /// za 03" has 19 characters and a 17-character prefix, so 2 is returned.
        /// </summary>
        public static int ElixirOZbiorczy_ComputeElixirOBiezacyLengthToAdd(bool _kolejneZdarzenie, string elixirOBiezacy, bool _expZbiorczyDzielPrzelewy, string _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych)
        {
            int dl2 = elixirOBiezacy.Length;

            if (_expZbiorczyDzielPrzelewy && _kolejneZdarzenie)
            {
                string _fraza = "Zapłata za ";
                // The length test before Sub keeps a description shorter than the phrase from
                // being compared with it.
                if (dl2 >= _fraza.Length && elixirOBiezacy.Sub(0, _fraza.Length) == _fraza)
                {
                    dl2 -= _fraza.Length;
                }
                else
                {
                    _fraza = "Zapłata za:";
                    if (dl2 >= _fraza.Length && elixirOBiezacy.Sub(0, _fraza.Length) == _fraza)
                    {
                        dl2 -= _fraza.Length;
                    }
                    else
                    {
                        _fraza = "Wynagrodzenie za ";
                        if (dl2 >= _fraza.Length && elixirOBiezacy.Sub(0, _fraza.Length) == _fraza)
                        {
                            dl2 -= _fraza.Length;
                        }
                        else
                        {
                            _fraza = "Wynagrodzenie za:";
                            if (dl2 >= _fraza.Length && elixirOBiezacy.Sub(0, _fraza.Length) == _fraza)
                            {
                                dl2 -= _fraza.Length;
                            }
                            else
                            {
                                // The IsNullOrEmpty guard keeps a null default from being measured
                                // and an empty one from matching every description.
                                _fraza = _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych;
                                if (!string.IsNullOrEmpty(_fraza) && dl2 >= _fraza.Length && elixirOBiezacy.Sub(0, _fraza.Length) == _fraza)
                                {
                                    dl2 -= _fraza.Length;
                                }
                            }
                        }
                    }
                }
            }

            return dl2;
        }

        /// <summary>
        /// Picks the transfer date: the row's due date, its realisation date, today, or the
        /// caller's date for Other. Any other value falls back to the due date. Every
        /// WczytajPrzelewyZBazy load selects BZd_Termin and BZd_DataReal.
        /// </summary>
        public static DateTime ObliczDateZdarzenia(DataRow _dr, PaymentsTransferDateType _expRodzajDatyPrzelewu, DateTime _expDataPrzelewu)
        {
            switch (_expRodzajDatyPrzelewu)
            {
                case PaymentsTransferDateType.DueDate:
                    return Convert.ToDateTime(_dr["BZd_Termin"]);
                case PaymentsTransferDateType.RealizationDate:
                    return Convert.ToDateTime(_dr["BZd_DataReal"]);
                case PaymentsTransferDateType.Today:
                    return DateTime.Today;
                case PaymentsTransferDateType.Other:
                    return _expDataPrzelewu;
                default:
                    return Convert.ToDateTime(_dr["BZd_Termin"]);
            }
        }

        /// <summary>
        /// Overload for a loaded payment row. It reads the subject type and ID from BZd_PodmiotTyp
        /// and BZd_PodmiotID and delegates to the overload below.
        /// </summary>
        public static int ObliczSzczegolowyTypPodmiotu(
            OptimaContext _context,
            DataRow _dr,
            bool _isING,
            PaymentsTransferDateType _rodzajDatyPrzelewu,
            DateTime _dataPrzelewu,
            out bool _us,
            out bool _zus,
            out bool _typPodmiotuToZUS,
            out bool _ic,
            out bool _uc,
            out int _urzStandardowy
            )
        {
            int typPodmiotuZwykly = Convert.ToInt32(_dr["BZd_PodmiotTyp"]);
            int podmiotIDE = Convert.ToInt32(_dr["BZd_PodmiotID"]);

            return ObliczSzczegolowyTypPodmiotu(
                _context,
                typPodmiotuZwykly,
                podmiotIDE,
                _isING,
                _rodzajDatyPrzelewu,
                _dataPrzelewu,
                out _us,
                out _zus,
                out _typPodmiotuToZUS,
                out _ic,
                out _uc,
                out _urzStandardowy);

        }

        /// <summary>
        /// Returns the subject type unchanged. Only for an office does it read the office kind and
        /// Urz_Standardowy to set the out flags for tax office, customs chamber, customs office and
        /// the Zus kind. The Zus kind sets _typPodmiotuToZUS always, and sets _zus only when the
        /// bank flag parameter is also true. For any other subject every flag is false and
        /// _urzStandardowy is 0.
        /// </summary>
        public static int ObliczSzczegolowyTypPodmiotu(
            OptimaContext _context,
            int _podmiotTyp,
            int _podmiotID,
            bool _isING,
            PaymentsTransferDateType _rodzajDatyPrzelewu,
            DateTime _dataPrzelewu,
            out bool _us,
            out bool _zus,
            out bool _typPodmiotuToZUS,
            out bool _ic,
            out bool _uc,
            out int _urzStandardowy
            )
        {
            int retval = _podmiotTyp;
            int podmiotID = _podmiotID;

            _us = false;
            _zus = false;
            _typPodmiotuToZUS = false;

            //Set up defaults
            _ic = false;
            _uc = false;
            _urzStandardowy = 0;

            if (retval == (int)PodmiotType.Urzad)
            {
                //Wykonaj SQLa, ustal PodmiotSzczegType

                SqlParameter[] parameters = new SqlParameter[1];
                parameters[0] = new SqlParameter("@UrzID", SqlDbType.Int);
                parameters[0].Value = podmiotID;

                // The ID is passed as a SQL parameter. Rows[0] is read directly, so an office with
                // this ID must exist.
                DataRow dr1 = _context.Data.SqlUtils.GetSqlDataTable(@"SELECT Urz_TypUrzeduPodmiotu, Urz_Standardowy FROM CDN.Urzedy WHERE Urz_UrzID = @UrzID", false, parameters).Rows[0];

                var zasilajPodatkowy = Convert.ToInt32(dr1["Urz_TypUrzeduPodmiotu"]);
                _urzStandardowy = Convert.ToInt32(dr1["Urz_Standardowy"]);

                _us = zasilajPodatkowy == (int)TypUrzeduPodmiotu.Skarbowy;
                _zus = zasilajPodatkowy == (int)TypUrzeduPodmiotu.Zus && _isING;
                _typPodmiotuToZUS = zasilajPodatkowy == (int)TypUrzeduPodmiotu.Zus;
                _ic = zasilajPodatkowy == (int)TypUrzeduPodmiotu.IzbaCelna;
                _uc = zasilajPodatkowy == (int)TypUrzeduPodmiotu.UrzadCelny;
            }

            return retval;
        }

        /// <summary>
        /// Decides whether one loaded payment row may be sent and logs the reason for each
        /// rejection, with wording chosen by _akceptacja. Checks run in order and stop at the first
        /// failure: account pair rule, buffer state, already sent, direction, outstanding amount,
        /// empty account, batch status, then, for XML kinds below 101, split-payment mode and
        /// signatures. The row needs PcPN_Status and Podpisy, which the Send and Sign loads
        /// provide.
        /// </summary>
        public static bool SprawdzMozliwoscWyslaniaPrzelewu(
            DataRow _dr,
            PaymentType _expPaymentsType,
            SplitPayMode _expSplitPay,
            bool _isNewBnkWebService,
            BnkFormatWym_XML_Rodzaj _rodzajXML,
            bool _expWyslijJednymKomunikatem,
            string _opisPrzelewuBiezacego,
            bool _akceptacja,
            string _senderIban,
            ILog log)
        {
            // The allowed-account rule runs only when both the row's account and _senderIban are
            // non-empty.
            string zdarzenieKBRcptIban = _dr["BZd_RachunekNr"]?.ToString();

            if (!string.IsNullOrEmpty(zdarzenieKBRcptIban) && !string.IsNullOrEmpty(_senderIban) && !CheckSenderRecipientIBANRule(_senderIban, zdarzenieKBRcptIban))
            {
                LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendKontoNieMozeBycOdbiorcaDlaPodanegoNadawcy, _senderIban, zdarzenieKBRcptIban), null);
                return false;
            }

            int stan = Convert.ToInt32(_dr["BZd_Stan"]);

            if (stan == (int)StanZdarzenia.Bufor)
            {
                if (log != null)
                {
                    LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_Bufor_Akceptacja
                      :
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_Bufor, _opisPrzelewuBiezacego), null);
                }
                return false;
            }
            // This relies on the numeric order of StanZdarzenia: WyslaneDoBanku and every state
            // with a higher value count as already sent.
            if (stan >= (int)StanZdarzenia.WyslaneDoBanku)
            {
                if (log != null)
                {
                    LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_JuzWyslany_Akceptacja
                      :
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_JuzWyslany, _opisPrzelewuBiezacego), null);
                }
                return false;
            }

            // Only outgoing payments can be sent.
            if (Convert.ToInt32(_dr["BZd_Kierunek"]) != (int)KierunekKB.Rozchod)
            {
                if (log != null)
                {
                    LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_NieodpowiedniKierunek_Akceptacja
                      :
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_NieodpowiedniKierunek, _opisPrzelewuBiezacego), null);
                }
                return false;
            }

            decimal kwota = Convert.ToDecimal(_dr["BZd_Kwota"]);
            decimal kwotaRoz = Convert.ToDecimal(_dr["BZd_KwotaRoz"]);

            // The outstanding amount is BZd_Kwota minus BZd_KwotaRoz. For example, 100 with 100
            // settled leaves 0 and is rejected as settled, while 100 with 40 settled leaves 60 and
            // passes.
            if ((kwota - kwotaRoz) <= 0)
            {
                if (log != null)
                {
                    LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_Rozliczony_Akceptacja
                      :
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_Rozliczony, _opisPrzelewuBiezacego), null);
                }
                return false;
            }
            if (string.IsNullOrEmpty(Convert.ToString(_dr["BZd_RachunekNr"])))
            {
                if (log != null)
                {
                    LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_PustyRachunekNr_Akceptacja
                      :
                      Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_PustyRachunekNr, _opisPrzelewuBiezacego), null);
                }
                return false;
            }

            // PcPN_Status is null for a payment in no batch, because of the left join, so only
            // batched payments are checked here. A batch still in the buffer, or one already sent,
            // blocks the payment.
            if (!(_dr["PcPN_Status"]).IsNullOrDBNull())
            {
                int statusPaczki = Convert.ToInt32(_dr["PcPN_Status"]);
                if (statusPaczki == ((int)PaczkaPrzelewow_Status.Bufor))
                {
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_PaczkaBufor, _opisPrzelewuBiezacego), null);
                    return false;
                }
                if (statusPaczki == ((int)PaczkaPrzelewow_Status.Wyslana))
                {
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_PaczkaJuzWyslana, _opisPrzelewuBiezacego), null);
                    return false;
                }
            }

            // These two checks apply only to XML kinds whose numeric value is below 101.
            if ((int)_rodzajXML < 101)
            {
                // On the old web service, a domestic non-SEPA payment whose split flag contradicts
                // the requested mode is rejected without any log entry. An example is a split
                // payment under NotSplitPayOnly, or an ordinary one under SplitPayOnly. The mode
                // counts only for NormalOnly and NormalOrZUS.
                if (!_isNewBnkWebService)
                {
                    bool walutowy = (Convert.ToString(_dr["BZd_Waluta"]) != string.Empty);
                    bool sepa = Convert.ToInt32(_dr["BZd_PrzelewSEPA"]) != 0;

                    if (!walutowy && !sepa)
                    {
                        bool splitPay = Convert.ToInt32(_dr["BZd_SplitPay"]) != 0;
                        if (_expPaymentsType == PaymentType.NormalOnly || _expPaymentsType == PaymentType.NormalOrZUS)
                        {
                            if (splitPay && _expSplitPay == SplitPayMode.NotSplitPayOnly
                              || !splitPay && _expSplitPay == SplitPayMode.SplitPayOnly)
                            {
                                return false;
                            }
                        }
                    }
                }

                // When everything goes in one message, a payment that already has signatures is
                // refused.
                if (_expWyslijJednymKomunikatem && Convert.ToInt32(_dr["Podpisy"]) > 0)
                {
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_Podpisany, _opisPrzelewuBiezacego), null);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A non-split payment passes at once. A split payment needs a non-zero VAT amount, a NIP
        /// and an invoice number, checked in that order, and the first gap is logged. The IsNull
        /// wrappers in WczytajPrzelewyZBazy turn missing values into the 0 and empty strings tested
        /// here.
        /// </summary>
        public static bool SprawdzPrzelewSplitPay(string _opisPrzelewuBiezacego, DataRow _dr, bool _akceptacja, ILog log)
        {
            if (Convert.ToInt32(_dr["BZd_SplitPay"]) == 0)
            {
                return true;
            }

            if (Convert.ToDecimal(_dr["BZd_SplitPayKwotaVAT"]) == 0)
            {
                LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                    Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakKwotyVAT_Akceptacja
                    : Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakKwotyVAT, _opisPrzelewuBiezacego), null);
                return false;
            }

            if (string.IsNullOrEmpty(Convert.ToString(_dr["BZd_SplitPayNipE"])))
            {
                LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                    Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakNIP_Akceptacja
                    : Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakNIP, _opisPrzelewuBiezacego), null);
                return false;
            }

            if (string.IsNullOrEmpty(Convert.ToString(_dr["BZd_SplitPayNrDok"])))
            {
                LogHelper.LogError(log4Net, log, string.Format(_akceptacja ?
                    Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakNrDok_Akceptacja
                    : Optima.Common.Logic.Resources.CashAndBankResources.cdcSplitPayBrakNrDok, _opisPrzelewuBiezacego), null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the split-payment description /VAT/amount/IDC/nip/INV/number/TXT/text. The VAT
        /// amount is formatted by DecimalExtensions.ToString with _decSep and 2 decimals, and
        /// dashes and spaces are removed from the NIP, e.g. "123-456-78-90" becomes "1234567890".
        /// The four parts are cut to 13, 14, 35 and 33 characters and trimmed. _IDC must not be
        /// null.
        /// </summary>
        public static string SplitPayOpis(decimal _VAT, string _IDC, string _INV, string _TXT, string _decSep = ",")
        {
            string kwotaVAT = Optima.Common.Helpers.DecimalExtensions.ToString(_VAT, _decSep, 2, "");
            string nip = _IDC.Replace("-", "").Replace(" ", "");

            string opis =
                string.Format("/VAT/{0}/IDC/{1}/INV/{2}/TXT/{3}",
                kwotaVAT.Sub(0, 13).Trim(),
                nip.Sub(0, 14).Trim(),
                _INV.Sub(0, 35).Trim(),
                _TXT.Sub(0, 33).Trim());

            return opis;
        }

        /// <summary>
        /// Decides whether the collective split-payment transfer starting at row _cnt may be sent.
        /// Later rows are scanned while the subject stays the same and nothing is signed. The group
        /// must share currency, account, SEPA flag and VAT NIP with _zdarzenieKB, and its
        /// BZd_DataWys dates must fall in one calendar month. Two counts then require every
        /// outgoing payment of the subject in that range to be eligible and in the group.
        /// </summary>
        public static bool SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay(
            OptimaContext _Context,
            ILog _log,
            DataTable _dtbl,
            DataRow _dr,
            int _cnt,
            IZdarzenieKB _zdarzenieKB,
            out int _moveToCnt,
            out string _splitPayDateRange)
        {
            // The range text is set only on success. On success _moveToCnt equals _cnt; on a
            // rejection it points at the last row scanned.
            _splitPayDateRange = "";

            int rows_len = _dtbl.Rows.Count;
            // Holds BZd_BZdID, the starting row's payment ID, which becomes the first entry of
            // bzdIDs.
            int podmiotIDE = Convert.ToInt32(_dr["BZd_BZdID"]);
            int podmiotTyp = _zdarzenieKB.Podmiot.PodmiotTyp;
            int podmiotID = _zdarzenieKB.Podmiot.ID;
            string numerOpis = Convert.ToString(_dr["NumerOpis"]);
            string waluta = Convert.ToString(_dr["BZd_Waluta"]);
            bool sameInterval = true;

            // The date range starts at the first row's BZd_DataWys and widens with each matching
            // row.
            DateTime dateMin = Convert.ToDateTime(_dr["BZd_DataWys"]);
            DateTime dateMax = dateMin;

            // sbPomin lists the labels of every row in the group, e.g. "[FV1], [FV2], [FV3]", and
            // appears in each rejection message.
            var sbPomin = new System.Text.StringBuilder();
            sbPomin.AppendFormat("[{0}]", numerOpis);

            _moveToCnt = _cnt;
            // bzdIDs counts the group, starting with the first row, and its size is compared with
            // the second SQL count.
            List<int> bzdIDs = new List<int>();
            bzdIDs.Add(podmiotIDE);

            //Dla przelewów zbiorczych tworzących 1 zdarzenie

            for (int i = _cnt + 1; i < rows_len; i++)
            {
                DataRow dr1 = _dtbl.Rows[i];
                // The scan stops at the first row of another subject or at any row with
                // signatures. Rows of one subject are adjacent because of the Send ordering.
                int podmiotTyp_i = Convert.ToInt32(dr1["BZd_PodmiotTyp"]);
                int podmiotID_i = Convert.ToInt32(dr1["BZd_PodmiotID"]);

                //Jeżeli dotyczy innego podmiotu
                if (podmiotTyp_i != podmiotTyp || podmiotID_i != podmiotID || Convert.ToInt32(dr1["Podpisy"]) != 0)
                    break;

                int prevPodmiotIDE = Convert.ToInt32(dr1["BZd_BZdID"]);
                bzdIDs.Add(prevPodmiotIDE);

                string prevNumerOpis = Convert.ToString(dr1["NumerOpis"]);
                sbPomin.AppendFormat(", [{0}]", prevNumerOpis);

                // _moveToCnt follows the last row taken into the group, so on a rejection it marks
                // where the group ends.
                _moveToCnt = i;

                // Once a row breaks a shared attribute, later rows are still collected for the
                // labels and the end position but are no longer compared.
                if (sameInterval)
                {
                    //Weź pod uwagę walutę i numer rachunku
                    if (Convert.ToString(dr1["BZd_Waluta"]) != waluta)
                    {
                        sameInterval = false;
                    }
                    else if (Convert.ToString(dr1["BZd_RachunekNr"]) != _zdarzenieKB.RachunekNr)
                    {
                        sameInterval = false;
                    }
                    else if (Convert.ToInt32(dr1["BZd_PrzelewSEPA"]) != _zdarzenieKB.PrzelewSEPA)
                    {
                        sameInterval = false;
                    }
                    else if (Convert.ToString(dr1["BZd_SplitPayNipE"]) != _zdarzenieKB.SplitPayNipE)
                    {
                        sameInterval = false;
                    }
                    else
                    {
                        //Jeżeli waluta jest ta sama, to ustawiamy interwał
                        DateTime d1 = Convert.ToDateTime(dr1["BZd_DataWys"]);
                        // Only one bound moves per row. Rows dated day 10, 3 and 20 of one month
                        // give day 3 as the minimum and day 20 as the maximum.
                        if (d1 < dateMin)
                        {
                            dateMin = d1;
                        }
                        else if (d1 > dateMax)
                        {
                            dateMax = d1;
                        }

                        //Jeżeli interwał nie należy do jednego miesiąca
                        if (dateMin.Year != dateMax.Year || dateMin.Month != dateMax.Month)
                        {
                            sameInterval = false;
                        }
                    }
                }
            }

            string sPomin = sbPomin.ToString();

            if (!sameInterval)
            {
                LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyZmianaWalNrRachNipSEPALubZakresDat, sPomin), null);
                return false;
            }

            //W przypadku wysyłki przelewów SplitPay sprawdź czy liczba przelewów w danym interwale i dla danego kontrahenta zgadza się
            //z liczbą przelewów do wysłania. Tj. nie istnieją Przelewy zbiorcze, które nie mogą być wysłane, ale wszelkie istnieją.

            SqlParameter[] parameters = new SqlParameter[7];

            // First count: outgoing payments (BZd_Kierunek = -1) of the same subject in the date
            // range that fail any condition of the second clause. These include a state other than
            // to be realised, a non-zero settled amount, no split flag, another account, a zero
            // VAT amount or no document number. Any one of them blocks the group.
            parameters[0] = new SqlParameter("@PodmiotTyp", SqlDbType.Int);
            parameters[0].Value = podmiotTyp;
            parameters[1] = new SqlParameter("@PodmiotID", SqlDbType.Int);
            parameters[1].Value = podmiotID;
            parameters[2] = new SqlParameter("@SplitPayMinDate", SqlDbType.DateTime);
            parameters[2].Value = dateMin;
            parameters[3] = new SqlParameter("@SplitPayMaxDate", SqlDbType.DateTime);
            parameters[3].Value = dateMax;
            parameters[4] = new SqlParameter("@DoRealizacji", SqlDbType.Int);
            parameters[4].Value = (int)StanZdarzenia.DoRealizacji;
            parameters[5] = new SqlParameter("@NiePodlega", SqlDbType.Int);
            parameters[5].Value = (int)BnkIsSettled.NotSettled;
            parameters[6] = new SqlParameter("@RachunekID", SqlDbType.Int);
            // The account ID comes from _zdarzenieKB, so payments of the subject on other accounts
            // within the range also block the group.
            parameters[6].Value = ((IRachunek)_zdarzenieKB.Rachunek).ID;

            // Both counts are read with GetSqlInt on parameterised queries.
            var sqlUtils = _Context.Data.SqlUtils;

            string sqlString;
            sqlString =
              @"SELECT COUNT(*) FROM cdn.BnkZdarzenia WHERE " +
              "BZd_PodmiotTyp = @PodmiotTyp AND BZd_PodmiotID = @PodmiotID AND BZd_Kierunek = -1 AND BZd_DataWys BETWEEN @SplitPayMinDate AND @SplitPayMaxDate " +
              "AND (BZd_Stan <> @DoRealizacji OR BZd_Rozliczono = @NiePodlega OR BZd_KwotaRoz <> 0 OR BZd_SplitPay <> 1 OR BZd_BRaID <> @RachunekID OR BZd_SplitPayKwotaVAT = 0 OR IsNull(BZd_SplitPayNrDok, '') = '')";

            int wynik = sqlUtils.GetSqlInt(sqlString, false, parameters);

            if (wynik > 0)
            {
                // PodKod is selected only by the Send load, so the table must come from it.
                LogSplitPayBatchBlocked(_log, podmiotTyp, sPomin, Convert.ToString(_dr["PodKod"]));
                return false;
            }

            // Sprawdź ilość elementów

            parameters = new SqlParameter[4];

            // Second count: all outgoing payments of the subject in the range, with no other
            // condition. It must equal the group size: 3 collected rows against 4 in the range
            // means one payment is left out, and the group is refused.
            parameters[0] = new SqlParameter("@PodmiotTyp", SqlDbType.Int);
            parameters[0].Value = podmiotTyp;
            parameters[1] = new SqlParameter("@PodmiotID", SqlDbType.Int);
            parameters[1].Value = podmiotID;
            parameters[2] = new SqlParameter("@SplitPayMinDate", SqlDbType.DateTime);
            parameters[2].Value = dateMin;
            parameters[3] = new SqlParameter("@SplitPayMaxDate", SqlDbType.DateTime);
            parameters[3].Value = dateMax;

            sqlString =
              @"SELECT COUNT(*) FROM cdn.BnkZdarzenia WHERE " +
              "BZd_PodmiotTyp = @PodmiotTyp AND BZd_PodmiotID = @PodmiotID AND BZd_Kierunek = -1 AND BZd_DataWys BETWEEN @SplitPayMinDate AND @SplitPayMaxDate";

            wynik = sqlUtils.GetSqlInt(sqlString, false, parameters);

            if (wynik != bzdIDs.Count)
            {
                LogSplitPayBatchBlocked(_log, podmiotTyp, sPomin, Convert.ToString(_dr["PodKod"]));
                return false;
            }

            // The range text has the form day.month-day.month.year, with the year taken from
            // dateMax. For example, day 3 and day 28 of month 5 give "03.05-28.05." followed by
            // the four-digit year.
            _splitPayDateRange = string.Format("{0}.{1}-{2}.{3}.{4}",
              dateMin.Day.ToString("00"),
              dateMin.Month.ToString("00"),
              dateMax.Day.ToString("00"),
              dateMax.Month.ToString("00"),
              dateMax.Year.ToString("0000")
            );

            // On success the caller's position goes back to the starting row.
            _moveToCnt = _cnt;

            return true;
        }

        /// <summary>
        /// Writes the group-blocked message in the wording for the subject type. Any type not
        /// listed logs nothing.
        /// </summary>
        static void LogSplitPayBatchBlocked(ILog log, int podmiotTyp, string pominiete, string podmiotKod)
        {
            switch ((PodmiotType)podmiotTyp)
            {
                case PodmiotType.Kontrahent:
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyIstniejaPrzelewyNieDoWyslaniaKnt, pominiete, podmiotKod), null);
                    break;
                case PodmiotType.Urzad:
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyIstniejaPrzelewyNieDoWyslaniaUrz, pominiete, podmiotKod), null);
                    break;
                case PodmiotType.Pracownik:
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyIstniejaPrzelewyNieDoWyslaniaPrc, pominiete, podmiotKod), null);
                    break;
                case PodmiotType.Wspolnik:
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyIstniejaPrzelewyNieDoWyslaniaWsp, pominiete, podmiotKod), null);
                    break;
                case PodmiotType.Bank:
                    LogHelper.LogError(log4Net, log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkSendSplitPayZbiorczyNieZostanieWyslanyIstniejaPrzelewyNieDoWyslaniaBnk, pominiete, podmiotKod), null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the batch header IDs chosen by the selection recordset, whose IDs are read as
        /// PcPN_PcPNID, by _sqlFilter, or by both ANDed together. With neither, every header is
        /// returned. _tylkoDoRealizacji adds the to-be-realised status only when _sqlFilter is
        /// non-empty. When nothing matches, it returns null rather than an empty list.
        /// </summary>
        public static List<int> GetBatchIdentifiers(Recordset _rsZaznaczenia, string _sqlFilter, OptimaContext _context, bool _tylkoDoRealizacji = false)
        {
            string _sqlFilter1 = "";
            string _expFilterWithORs = string.Empty;

            #region Przygotowanie SqlFilter

            DataTable dtbl;

            if (_rsZaznaczenia != null)
            {
                _rsZaznaczenia.MoveFirst();
                int i = 1;
                while (!_rsZaznaczenia.EOF)
                {
                    int identifier = Convert.ToInt32(_rsZaznaczenia.Fields["ID"].Value);
                    if (i == 1)
                    {
                        _expFilterWithORs = "PcPN_PcPNID IN (" + identifier.ToString();
                    }
                    else
                    {
                        _expFilterWithORs = _expFilterWithORs + "," + identifier.ToString();
                    }
                    _rsZaznaczenia.MoveNext();
                    i++;
                }
                if (_expFilterWithORs != string.Empty)
                {
                    _expFilterWithORs += ")";
                }
            }

            if (!string.IsNullOrEmpty(_expFilterWithORs))
            {
                _sqlFilter1 = _expFilterWithORs;
            }

            if (!string.IsNullOrEmpty(_sqlFilter))
            {
                if (!string.IsNullOrEmpty(_expFilterWithORs))
                {
                    // For example, IDs 4 and 7 with filter X give PcPN_PcPNID IN (4,7) AND (X).
                    _sqlFilter1 = _expFilterWithORs + " AND (" + _sqlFilter + ")";
                }
                else
                {
                    _sqlFilter1 = _sqlFilter;
                }

                if (_tylkoDoRealizacji)
                    _sqlFilter1 += string.Format(" AND PcPN_Status = {0}", (int)PaczkaPrzelewow_Status.DoRealizacji);
            }

            #endregion Przygotowanie SqlFilter

            #region Pobranie numerów paczek

            // The filter is appended as it is, e.g. filter X alone gives SELECT PcPN_PcPNID FROM
            // cdn.PaczkiPrzelewowNag WHERE X.
            string sqlString = "SELECT PcPN_PcPNID FROM cdn.PaczkiPrzelewowNag";

            if (!string.IsNullOrEmpty(_sqlFilter1))
            {
                sqlString = sqlString + " WHERE " + _sqlFilter1;
            }

            dtbl = _context.Data.SqlUtils.GetSqlDataTable(sqlString);

            if (dtbl.Rows.Count == 0)
            {
                return null;
            }

            #endregion

            List<int> lstID = new List<int>();
            DataRowCollection drc = dtbl.Rows;

            foreach (DataRow dr in drc)
            {
                lstID.Add(Convert.ToInt32(dr["PcPN_PcPNID"]));
            }

            return lstID;
        }

        /// <summary>
        /// Builds a disconnected ADODB recordset with one integer field ID and one record per batch
        /// element, holding that element's payment ID. WczytajPrzelewyZBazy reads selections in
        /// exactly this shape, so a batch's payments can go through the normal loaders.
        /// </summary>
        public static Recordset PobierzRecordsetPrzelewowPaczki(PaczkaPrzelewow _paczkaPrzelewow, OptimaContext _context)
        {
            var _RSZaznaczenia = new RecordsetClass();

            _RSZaznaczenia.Fields.Append(
              "ID",
              DataTypeEnum.adInteger,
              0,
              FieldAttributeEnum.adFldUnspecified,
              null);

            // Missing.Value fills the optional Source and ActiveConnection arguments of
            // Recordset.Open, which leaves the recordset unconnected.
            object optional = System.Reflection.Missing.Value;

            _RSZaznaczenia.Open(
              optional,
              optional,
              CursorTypeEnum.adOpenUnspecified,
              LockTypeEnum.adLockUnspecified,
              0);

            foreach (IPaczkaPrzelewowElement element in _paczkaPrzelewow.Elementy)
            {
                // Each element's ZdarzenieKB is cast to IZdarzenieKB to read the payment ID.
                _RSZaznaczenia.AddNew("ID", Convert.ToInt32((element.ZdarzenieKB as IZdarzenieKB).ID));
            }

            return _RSZaznaczenia;
        }

        /// <summary>
        /// Returns the SQL condition selecting one batch's payments through its element rows, e.g.
        /// 12 gives BZd_BZdID IN (SELECT E.PcPE_BZdID FROM cdn.PaczkiPrzelewowElem E WHERE
        /// E.PcPE_PcPNID = 12).
        /// </summary>
        public static string PobierzFiltrPrzelewowPaczki(int _idPaczki)
        {
            return string.Format("BZd_BZdID IN (SELECT E.PcPE_BZdID FROM cdn.PaczkiPrzelewowElem E WHERE E.PcPE_PcPNID = {0})", _idPaczki);
        }

        /// <summary>
        /// Turns the batches chosen by GetBatchIdentifiers into a condition on payment IDs through
        /// the element table. When no batch matches it returns "1=1", which filters nothing.
        /// </summary>
        public static string PobierzFiltrPrzelewowPaczek(Recordset _rsZaznaczenia, string _sqlFilter, OptimaContext _context)
        {
            List<int> identifiers = GetBatchIdentifiers(_rsZaznaczenia, _sqlFilter, _context);
            if (identifiers == null || identifiers.Count == 0) { return "1=1"; }

            var idLst = new System.Text.StringBuilder("PcPN_PcPNID IN (");
            for (int p = 0; p < identifiers.Count; p++)
            {
                // IDs are joined with commas, so 4 and 7 give PcPN_PcPNID IN (4,7).
                if (p == 0) { idLst.Append(identifiers[p]); } else { idLst.Append(string.Format(",{0}", identifiers[p])); }
            }
            idLst.Append(")");
            string paczkaIdLst = idLst.ToString();
            return "BZd_BZdID IN (SELECT E.PcPE_BZdID FROM cdn.PaczkiPrzelewowElem E WHERE " + paczkaIdLst + ")";
        }

        /// <summary>
        /// Adds payments to a batch by copying each payment's number, dates, outstanding amount
        /// (BZd_Kwota minus BZd_KwotaRoz), currency, subject code and bank message into
        /// cdn.PaczkiPrzelewowElem. _paymentIds is a comma-separated list.
        /// </summary>
        private static void AddPaymentsToBatch(OptimaContext _context, int _batchId, string _paymentIds)
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@BatchId", SqlDbType.Int);
            parameters[0].Value = _batchId;
            parameters[1] = new SqlParameter("@SystemCurrencySymbol", SqlDbType.VarChar);
            parameters[1].Value = _context.OptimaAccess.SystemCurrencySymbol;

            // Entries that do not parse as integers are dropped, and the rest are written back
            // from the parsed numbers, e.g. " 5, x,7" becomes "5,7".
            var ids = new List<string>();
            foreach (var idText in (_paymentIds ?? string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(idText.Trim(), out id))
                    ids.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            // An empty currency is stored as the system currency symbol passed in
            // @SystemCurrencySymbol.
            string sqlString =
                "INSERT INTO cdn.PaczkiPrzelewowElem (PcPE_PcPNID, PcPE_BZdID, PcPE_NumerOpis, PcPE_DataDok, PcPE_Termin, PcPE_DataReal, PcPE_Kwota, PcPE_SymbolWaluty, PcPE_PodmiotKod, PcPE_CDCKomunikat) " +
                "SELECT @BatchId, BZd_BZdID, BZd_Numer, BZd_DataDok, BZd_Termin, BZd_DataReal, BZd_Kwota - BZd_KwotaRoz, CASE WHEN BZd_Waluta = '' THEN @SystemCurrencySymbol ELSE BZd_Waluta END, [CDN].[PodmiotKod](BZd_PodmiotTyp, BZd_PodmiotID), BZd_CDCKomunikat " +
                "FROM cdn.BnkZdarzenia WHERE BZd_BZdID IN (" + string.Join(",", ids) + ")";
            _context.Data.SqlUtils.ExecuteSqlQuery(sqlString, false, parameters);
        }

        /// <summary>
        /// Marks each sent batch as Wyslana and adds a history entry. The key is the batch ID and
        /// Item1 of the value is its bank identifier. Each batch has its own try block: with a log,
        /// a failing batch is recorded and the others are still processed; without a log, the first
        /// failure is rethrown.
        /// </summary>
        public static void AktualizujStatusWyslanejPaczkiPrzelewow(Dictionary<int, Tuple<string, string>> paczkiDoAktualizacjiStatusu, OptimaContext _context, ILog _log, log4net.ILog _log4Net)
        {
            foreach (var item1 in paczkiDoAktualizacjiStatusu)
            {
                var paczkaID = item1.Key;
                var paczkaIdBnk = item1.Value.Item1;
                try
                {
                    SqlParameter[] parameters = new SqlParameter[2];
                    parameters[0] = new SqlParameter("@Wyslana", SqlDbType.Int);
                    parameters[0].Value = (int)PaczkaPrzelewow_Status.Wyslana;
                    parameters[1] = new SqlParameter("@PaczkaID", SqlDbType.Int);
                    parameters[1].Value = paczkaID;
                    // The PcPN_Status <> @Wyslana condition leaves a batch that is already sent as
                    // it is when this is called again.
                    string _sqlString = "UPDATE cdn.PaczkiPrzelewowNag SET PcPN_Status = @Wyslana WHERE PcPN_PcPNID = @PaczkaID AND PcPN_Status <> @Wyslana";
                    _context.Data.SqlUtils.ExecuteSqlQuery(_sqlString, false, parameters);
                    ZapiszModyfikacjePaczkiWHistoriiOperacji(paczkaID, paczkaIdBnk, "Ustawienie statusu paczki przelewów na Wysłana po jej wysłaniu do webserwisu banku", _context, _log4Net);
                }
                catch (Exception ex)
                {
                    if (_log != null)
                        LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladAktualizacjiStatusuPaczkiPrzelewow, paczkaIdBnk, ex.Message), ex);
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Refreshes the snapshot columns of the payment's batch element (number, dates, currency,
        /// outstanding amount and bank message) from its row in cdn.BnkZdarzenia. A payment in no
        /// batch matches no row, so nothing changes. No history entry is written, and the logged
        /// error does not include the exception object.
        /// </summary>
        public static void ZapiszHistoryczneDaneElementuPaczkiPrzelewow(int _bzdID, OptimaContext _context, ILog _log)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[1];
                parameters[0] = new SqlParameter("@BZdID", SqlDbType.Int);
                parameters[0].Value = _bzdID;
                string sqlString = "UPDATE cdn.PaczkiPrzelewowElem SET PcPE_NumerOpis = Z.BZd_Numer, PcPE_DataDok = Z.BZd_DataDok, PcPE_Termin = Z.BZd_Termin, PcPE_DataReal = Z.BZd_DataReal, PcPE_SymbolWaluty = Z.BZd_Waluta, PcPE_Kwota = Z.BZd_Kwota - Z.BZd_KwotaRoz, PcPE_CDCKomunikat = BZd_CDCKomunikat FROM cdn.PaczkiPrzelewowElem E INNER JOIN cdn.BnkZdarzenia Z ON Z.BZd_BZdID = E.PcPE_BZdID WHERE E.PcPE_BZdID = @BZdID";
                _context.Data.SqlUtils.ExecuteSqlQuery(sqlString, false, parameters);
            }
            catch (Exception ex)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladAktualizacjiElementuPaczkiPrzelewow, ex.Message), null);
                else
                    throw;
            }
        }

        /// <summary>
        /// Stores the bank's message on the batch element of one payment and records a batch
        /// modification. _bzdOpis is used only in the error text.
        /// </summary>
        public static void AktualizujKomunikatNaElemenciePaczki(int _paczkaIdOpt, string _paczkaIdBnk, int _bzdID, string _bzdOpis, string _cdcKomunikat, OptimaContext _context, ILog _log, log4net.ILog _log4Net)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@BZdID", SqlDbType.Int);
                parameters[0].Value = _bzdID;
                parameters[1] = new SqlParameter("@CdcKomunikat", SqlDbType.NVarChar);
                parameters[1].Value = _cdcKomunikat;
                _context.Data.SqlUtils.ExecuteSqlQuery("UPDATE cdn.PaczkiPrzelewowElem SET PcPE_CDCKomunikat = @CdcKomunikat WHERE PcPE_BZdID = @BZdID", false, parameters);
                ZapiszModyfikacjePaczkiWHistoriiOperacji(_paczkaIdOpt, _paczkaIdBnk, "Aktualizacja statusu elementu paczki przelewów", _context, _log4Net);
            }
            catch (Exception ex)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladAktualizacjiKomunikatuCDCElementuPaczkiPrzelewow, _bzdOpis, _paczkaIdBnk, ex.Message), ex);
                else
                    throw;
            }
        }

        /// <summary>
        /// Removes one payment from a batch and records the change. A batch ID of 0 means the
        /// payment is in no batch, so nothing is done. The delete is guarded by IF EXISTS, and the
        /// warning and the history entry follow it whether or not a row was removed.
        /// </summary>
        public static void RemovePaymentFromBatch(int _paczkaIdOpt, string _paczkaIdBnk, int _bzdID, string _bzdOpis, OptimaContext _context, ILog _log, log4net.ILog _log4Net)
        {
            if (_paczkaIdOpt == 0) { return; }
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@PaczkaIdOpt", SqlDbType.Int);
                parameters[0].Value = _paczkaIdOpt;
                parameters[1] = new SqlParameter("@BZdID", SqlDbType.Int);
                parameters[1].Value = _bzdID;
                var str1 = "IF EXISTS (SELECT 1 FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = @PaczkaIdOpt AND PcPE_BZdID = @BZdID) DELETE FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = @PaczkaIdOpt AND PcPE_BZdID = @BZdID";
                _context.Data.SqlUtils.ExecuteSqlQuery(str1, false, parameters);
                if (_log != null)
                    _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkUsunietoElementPaczkiPrzelewow, _bzdOpis, _paczkaIdBnk));
                ZapiszModyfikacjePaczkiWHistoriiOperacji(_paczkaIdOpt, _paczkaIdBnk, "Usuwanie przelewu z paczki przelewów", _context, _log4Net);
            }
            catch (Exception ex)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladUsuwaniaElementuPaczkiPrzelewowPoAnulowaniuPrzelewuWBanku, _bzdOpis, _paczkaIdBnk, ex.Message), null);
                else
                    throw;
            }
        }

        /// <summary>
        /// For an existing batch, resets every payment in it except
        /// _cofnijDoRealizacjiPrzelewyPaczkiBezBZdID to the to-be-realised state, sets BZd_CDCIdent
        /// to NULL and stores _CDCKomunikat. It then deletes all element rows of the batch,
        /// including the excepted payment's. Both statements run inside one IF EXISTS block, so a
        /// missing header changes nothing. The history entry is recorded as a deletion.
        /// </summary>
        public static void UsunPozostalePrzelewyZPaczkiICofnijDoRealizacji(int _paczkaIdOpt, string _paczkaIdBnk, int _cofnijDoRealizacjiPrzelewyPaczkiBezBZdID, string _CDCKomunikat, OptimaContext _context, ILog _log, log4net.ILog _log4Net)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[4];
                parameters[0] = new SqlParameter("@PaczkaIdOpt", SqlDbType.Int);
                parameters[0].Value = _paczkaIdOpt;
                parameters[1] = new SqlParameter("@CofnijDoRealizacjiPrzelewyPaczkiBezBZdID", SqlDbType.Int);
                parameters[1].Value = _cofnijDoRealizacjiPrzelewyPaczkiBezBZdID;
                parameters[2] = new SqlParameter("@DoRealizacji", SqlDbType.Int);
                parameters[2].Value = (int)StanZdarzenia.DoRealizacji;
                parameters[3] = new SqlParameter("@CdcKomunikat", SqlDbType.NVarChar);
                parameters[3].Value = _CDCKomunikat;
                string sqlString =
                    "IF EXISTS (SELECT * FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = @PaczkaIdOpt) BEGIN UPDATE cdn.BnkZdarzenia SET " +
                    "BZd_Stan = @DoRealizacji, BZd_CDCIdent = NULL, BZd_CDCKomunikat = @CdcKomunikat WHERE " +
                    "BZd_BZdID IN (SELECT PcPE_BZdID FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = @PaczkaIdOpt) " +
                    "AND BZd_BZdID <> @CofnijDoRealizacjiPrzelewyPaczkiBezBZdID; DELETE cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = @PaczkaIdOpt; END";
                _context.Data.SqlUtils.ExecuteSqlQuery(sqlString, false, parameters);
                ZapiszUsunieciePaczkiWHistoriiOperacji(_paczkaIdOpt, _paczkaIdBnk, "Usunięcie przelewów z paczki i cofnięcie do realizacji", _context, _log4Net);
            }
            catch (Exception ex)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladUsuwaniaPrzelewowZPaczki, _paczkaIdBnk, ex.Message), ex);
                else
                    throw;
            }
        }

        public static void UsunPaczkePrzelewow(int _paczkaIdOpt, string _paczkaIdBnk, OptimaContext _context, ILog _log, log4net.ILog _log4Net, bool _niePokazujInfoOUsuwaniu = false)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@PaczkaIdOpt", SqlDbType.Int);
                parameters[0].Value = _paczkaIdOpt;
                parameters[1] = new SqlParameter("@Zatwierdzona", SqlDbType.Int);
                parameters[1].Value = 1;
                string sqlString =
                  "IF EXISTS (SELECT * FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = @PaczkaIdOpt) " +
                  "BEGIN " +
                  "UPDATE cdn.PaczkiPrzelewowNag SET PcPN_Status = @Zatwierdzona WHERE PcPN_PcPNID = @PaczkaIdOpt AND PcPN_Status <> @Zatwierdzona; " +
                  "DELETE FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = @PaczkaIdOpt " +
                  "END";
                _context.Data.SqlUtils.ExecuteSqlQuery(sqlString, false, parameters);
                if (!_niePokazujInfoOUsuwaniu)
                {
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkUsunieciePaczkiPrzelewow, _paczkaIdBnk), null);
                }
                ZapiszUsunieciePaczkiWHistoriiOperacji(_paczkaIdOpt, _paczkaIdBnk, "Usunięcie paczki przelewów", _context, _log4Net);
            }
            catch (Exception ex)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladUsuwaniaPaczkiPrzelewow, ex.Message), ex);
                else
                    throw;
            }
        }

        /// <summary>
        /// Creates a batch (to be sent) on the register for payments that are in no batch, for a bank that takes payments
        /// only in batches: its header, its elements and the bank identifier the batch library gives it
        /// (GenerujNowyBnkIdentyfikator), which is also its name. Returns the batch id; 0 when it could not be created
        /// (the error is logged, saying whether the payments go without a batch or, for Santander, are not sent, and
        /// nothing is left behind).
        /// </summary>
        public static int UtworzAutomatycznaPaczkePrzelewow(List<int> _bzdIDs, IRachunek _rachunek, bool _santander, OptimaContext _context, ILog _log, log4net.ILog _log4Net,
            out string _paczkaIdBnk, out string _paczkaNazwa)
        {
            _paczkaIdBnk = string.Empty;
            _paczkaNazwa = string.Empty;
            int paczkaID = 0;
            // Opens a log level that the finally block closes on every path.
            _log?.OpenLevel(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkUtworzenieAutomatycznejPaczkiPrzelewow);
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@RachunekID", SqlDbType.Int);
                parameters[0].Value = _rachunek.ID;
                parameters[1] = new SqlParameter("@DoRealizacji", SqlDbType.Int);
                parameters[1].Value = (int)PaczkaPrzelewow_Status.DoRealizacji;
                // The header insert and SCOPE_IDENTITY run in one command, so the ID returned is
                // the one of the row just inserted.
                paczkaID = _context.Data.SqlUtils.GetSqlInt("INSERT INTO cdn.PaczkiPrzelewowNag (PcPN_BRaID, PcPN_Status) VALUES (@RachunekID, @DoRealizacji); " +
                    "SELECT CAST(SCOPE_IDENTITY() as int)", false, parameters);
                // One element insert is made per ID in _bzdIDs, in list order.
                foreach (int bzdID in _bzdIDs)
                {
                    SqlParameter[] element = new SqlParameter[2];
                    element[0] = new SqlParameter("@PaczkaID", SqlDbType.Int);
                    element[0].Value = paczkaID;
                    element[1] = new SqlParameter("@BZdID", SqlDbType.Int);
                    element[1].Value = bzdID;
                    _context.Data.SqlUtils.ExecuteSqlQuery("INSERT INTO cdn.PaczkiPrzelewowElem (PcPE_PcPNID, PcPE_BZdID) VALUES (@PaczkaID, @BZdID)", false, element);
                }
                // The bank identifier is generated by the batch business object, so the new header
                // is loaded in a separate session, given the identifier and saved. The identifier
                // also becomes the returned name.
                IAdoSession session = _context.OptimaAccess.CreateSession();
                IPaczkaPrzelewow paczka = (IPaczkaPrzelewow)session.CreateObject("CDN.PaczkiPrzelewow", "PcPN_PcPNID = " + paczkaID);
                paczka.BnkIdentyfikator = paczka.GenerujNowyBnkIdentyfikator();
                session.Save();
                _paczkaIdBnk = paczka.BnkIdentyfikator;
                _paczkaNazwa = _paczkaIdBnk;
                _log?.Append(EventType.Info, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkUtworzonoAutomatycznaPaczkePrzelewow, _paczkaIdBnk));
                return paczkaID;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(log4Net, _log, string.Format(_santander ? Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladDodawaniaPaczkiPrzelewowBezWyslania
                    : Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladDodawaniaPaczkiPrzelewowWyslanieBezPaczki, ex.Message), ex);
                // If the header was already inserted, the batch is deleted again with no ILog and
                // with the message suppressed, so the only entry shown is the error logged above.
                if (paczkaID != 0)
                    UsunPaczkePrzelewow(paczkaID, _paczkaIdBnk, _context, null, _log4Net, true);
                // _paczkaIdBnk may already hold the generated identifier if the failure came after
                // saving, so it is cleared.
                _paczkaIdBnk = string.Empty;
                return 0;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Finds the batch by its current bank identifier, generates a new identifier for it,
        /// clears its acceptances and the Podpisy text, and saves. Errors are logged or rethrown as
        /// in the other batch methods, and the session created here is disposed in finally on every
        /// path.
        /// </summary>
        public static void PoCzesciowymWyslaniuPaczkiSantander(string _paczkaIdBnk, OptimaContext _context, ILog _log, log4net.ILog _log4Net)
        {
            var _session = _context.OptimaAccess.CreateSession();
            try
            {
                int bnkPaczkaId = 0;

                try
                {
                    SqlParameter[] parameters = new SqlParameter[1];
                    parameters[0] = new SqlParameter("@PaczkaIdBnk", SqlDbType.NVarChar);
                    parameters[0].Value = _paczkaIdBnk;
                    string _sqlString = "SELECT PcPN_PcPNID FROM CDN.PaczkiPrzelewowNag WHERE PcPN_BnkIdentyfikator = @PaczkaIdBnk";
                    bnkPaczkaId = _context.Data.SqlUtils.GetSqlInt(_sqlString, false, parameters);
                }
                catch (Exception) { }

                // A failed lookup above is ignored and leaves bnkPaczkaId at 0.
                var paczka = _session.CreateObject("CDN.PaczkiPrzelewow", string.Format("PcPN_PcPNID = '{0}'", bnkPaczkaId)) as PaczkaPrzelewow;
                paczka.BnkIdentyfikator = paczka.GenerujNowyBnkIdentyfikator();
                // The acceptances and signatures are cleared together with the identifier change,
                // so the batch keeps none of its earlier signing.
                paczka.Akceptacje.Clear();
                paczka.Podpisy = "";
                _session.Save();
            }
            catch (Exception e)
            {
                if (_log != null)
                    LogHelper.LogError(log4Net, _log, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkBladUsuwaniaPrzelewowZPaczki, _paczkaIdBnk, e.Message), e);
                else
                    throw;
            }
            finally
            {
                if (_session != null)
                {
                    (_session as IDisposable).DisposeIfNotNull();
                    _session = null;
                }
            }
        }

        /// <summary>
        /// Adds a modification entry for a batch to the operation register. This happens only when
        /// the ZapisujHistorieOperacji setting is on and the batch ID is not 0. Errors go to the
        /// passed log4net logger and never propagate, so a history failure does not interrupt the
        /// batch operation that called this.
        /// </summary>
        public static void ZapiszModyfikacjePaczkiWHistoriiOperacji(int _paczkaID, string _paczkaIdBnk, string _tekst, OptimaContext _context, log4net.ILog _log4Net)
        {
            if (_paczkaID == 0) { return; }

            try
            {
                var zapisujRejOperacji = _context.ConfigAccess.GetBoolValue("ZapisujHistorieOperacji");
                if (zapisujRejOperacji)
                {
                    var _bnkPaczkaId = _paczkaIdBnk;

                    // The bank identifier is read from the header by batch ID only when the caller
                    // passed none.
                    if (string.IsNullOrEmpty(_bnkPaczkaId))
                    {
                        SqlParameter[] parameters = new SqlParameter[1];
                        parameters[0] = new SqlParameter("@PaczkaID", SqlDbType.Int);
                        parameters[0].Value = _paczkaID;

                        var _sqlString = "SELECT PcPN_BnkIdentyfikator FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = @PaczkaID";
                        _bnkPaczkaId = _context.Data.SqlUtils.GetSqlString(_sqlString, false, parameters);
                    }

                    OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodaj(false, OptimaOperationType.Modyfikacja, _tekst, 1174, _paczkaID, _bnkPaczkaId);
                }
            }
            catch (Exception ex)
            {
                _log4Net.Error(@"Błąd zapisu do Rejestru Operacji dla: " + _tekst + ". Bład " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Same steps as ZapiszModyfikacjePaczkiWHistoriiOperacji, but the entry is registered as
        /// OptimaOperationType.Usuniecie.
        /// </summary>
        public static void ZapiszUsunieciePaczkiWHistoriiOperacji(int _paczkaID, string _paczkaIdBnk, string _tekst, OptimaContext _context, log4net.ILog _log4Net)
        {
            if (_paczkaID == 0) { return; }

            try
            {
                var zapisujRejOperacji = _context.ConfigAccess.GetBoolValue("ZapisujHistorieOperacji");
                var _bnkPaczkaId = _paczkaIdBnk;
                if (zapisujRejOperacji)
                {
                    if (string.IsNullOrEmpty(_bnkPaczkaId))
                    {
                        SqlParameter[] parameters = new SqlParameter[1];
                        parameters[0] = new SqlParameter("@PaczkaID", SqlDbType.Int);
                        parameters[0].Value = _paczkaID;

                        var _sqlString = "SELECT PcPN_BnkIdentyfikator FROM cdn.PaczkiPrzelewowNag WHERE PcPN_PcPNID = @PaczkaID";
                        _bnkPaczkaId = _context.Data.SqlUtils.GetSqlString(_sqlString, false, parameters);
                    }

                    OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodaj(false, OptimaOperationType.Usuniecie, _tekst, 1174, _paczkaID, _bnkPaczkaId);
                }
            }
            catch (Exception ex)
            {
                _log4Net.Error(@"Błąd zapisu do Rejestru Operacji dla: " + _tekst + ". Bład " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Walidacja konta nadawcy - sprawdza czy konto nadawcy możliwe jest do wysłania
        /// </summary>
        /// <param name="sender">Konto nadawcy</param>
        /// <param name="recipient">Konto odbiorcy</param>
        /// <returns>
        /// true - w przypadku gdy konto nie podlega weryfikacji lub jest zgodne
        /// false - w przypadku gdy konto jest niepoprawne
        /// </returns>
        static bool CheckSenderRecipientIBANRule(string sender, string recipient)
        {
            // Rules come from the allowedBankAccounts section of the application configuration,
            // where each sender entry lists the recipients it may pay. Both the configured names
            // and the payment numbers pass through DigitsOnly before comparison.
            var matcher = new AccountNumberMatcher();
            var sendersSection = ConfigurationManager.GetSection("allowedBankAccounts") as AllowedBankAccountsConfigurationSection;

            // When no section is configured, nothing is restricted.
            if (sendersSection == null) return true;

            matcher.SenderAccount = DigitsOnly(sender);
            var senderElement = CollectionExtensions.Find<SenderElement>(
                CollectionExtensions.ToArray<SenderElement>(sendersSection.Senders),
                new Predicate<SenderElement>(matcher.MatchesSender));

            // A sender that is not listed is not restricted either. Only a listed sender is
            // limited to its recipients.
            if (senderElement == null) return true;

            matcher.RecipientAccount = DigitsOnly(recipient);
            var rcpt = CollectionExtensions.Find<RecipientElement>(
                CollectionExtensions.ToArray<RecipientElement>(senderElement.Recipients),
                new Predicate<RecipientElement>(matcher.MatchesRecipient));

            // A listed sender with an unlisted recipient means the pair is refused.
            if (rcpt == null) return false;

            return true;
        }

        /// <summary>
        /// Holds the normalised sender and recipient numbers so its two methods can serve as
        /// Predicate delegates for CollectionExtensions.Find.
        /// </summary>
        sealed class AccountNumberMatcher
        {
            /// <summary>
            /// Set before the sender search.
            /// </summary>
            public string SenderAccount;
            /// <summary>
            /// Set only after a sender entry has been found.
            /// </summary>
            public string RecipientAccount;

            internal bool MatchesSender(SenderElement s)
            {
                return DigitsOnly(s.Name) == SenderAccount;
            }

            internal bool MatchesRecipient(RecipientElement r)
            {
                return DigitsOnly(r.Name) == RecipientAccount;
            }
        }

        /// <summary>
        /// The one normalisation, StringExtensions.RemoveNotDigit, applied to both configured and
        /// payment account numbers.
        /// </summary>
        static string DigitsOnly(string text)
        {
            return Optima.Common.Helpers.StringExtensions.RemoveNotDigit(text);
        }

        /// <summary>
        /// For an online import the target report needs a closing date whose year is 1900 or later.
        /// An earlier year, such as DateTime's default, counts as no date. Offline imports skip
        /// this check.
        /// </summary>
        public static bool CheckReportForImport(IRaportKB report, bool isOfflineImport, ILog log)
        {
            if (!isOfflineImport)
            {
                if (report.DataZam.Year < 1900)
                {
                    if (log != null)
                    {
                        LogHelper.LogError(log4Net, log, Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkWspRaportKBMaNieokreslonaDateZamkniecia, null);
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the disconnected recordset that statement entries are written into. It has fixed
        /// columns for subject names, date, account, amounts, descriptions and bank identifiers,
        /// then three SEPA party sections from ImpPrzel_NowyRS_DodajSekcjeCDCInfo. Dates are
        /// strings and the IBAN flag is an integer. AddRecordsetRow writes by these field names.
        /// </summary>
        static ADODB.Recordset CreateImportRecordset()
        {
            object optional = System.Reflection.Missing.Value;
            var rRS = new ADODB.RecordsetClass();
            rRS.Fields.Append("PodmiotKod", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("PodmiotNazwa1", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("PodmiotNazwa2", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("PodmiotNazwa3", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("DataDok", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("NumerDok", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("IBAN", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("RachunekNr", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("RachunekIBAN", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("Waluta", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("Przychod", DataTypeEnum.adCurrency, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("Rozchod", DataTypeEnum.adCurrency, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("Opis", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("CDC", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("CDCOpis", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("CDCIdentPrzelewuBank", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("CDCBnkAddInfo", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("ExpImpID", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("SplitPay", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            rRS.Fields.Append("SplitPayZapisVAT", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);

            ImpPrzel_NowyRS_DodajSekcjeCDCInfo(rRS, "Zlec");
            ImpPrzel_NowyRS_DodajSekcjeCDCInfo(rRS, "PierwZlec");
            ImpPrzel_NowyRS_DodajSekcjeCDCInfo(rRS, "FinalOdb");

            rRS.Fields.Append("I", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);

            rRS.Open(
              optional,
              optional,
              CursorTypeEnum.adOpenUnspecified,
              LockTypeEnum.adLockUnspecified,
              0);
            return rRS;
        }

        /// <summary>
        /// Adds one SEPA party section: a flag field CDCSEPAInfo plus the suffix, and fields named
        /// after it with _OsobaTyp, _BICBEI, _Ident, _IdentTyp, _IdentWyst, _DataUr, _Kraj, _Wojew
        /// and _Miasto. Only the PierwZlec and FinalOdb sections get _Nazwa, which matches what
        /// AddRecordsetRow writes.
        /// </summary>
        public static void ImpPrzel_NowyRS_DodajSekcjeCDCInfo(ADODB.Recordset _rRS, string _suffix)
        {
            var sekcja = "CDCSEPAInfo" + _suffix;
            _rRS.Fields.Append(sekcja, DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            if (_suffix == ("PierwZlec") || _suffix == ("FinalOdb"))
            {
                _rRS.Fields.Append(sekcja + "_Nazwa", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            }
            _rRS.Fields.Append(sekcja + "_OsobaTyp", DataTypeEnum.adInteger, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_BICBEI", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_Ident", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_IdentTyp", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_IdentWyst", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_DataUr", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_Kraj", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_Wojew", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
            _rRS.Fields.Append(sekcja + "_Miasto", DataTypeEnum.adBSTR, 0, FieldAttributeEnum.adFldUnspecified, null);
        }

        /// <summary>
        /// Bezwzględnie do _daneImpRSLista w sposób listowy dodaje dane do _rRS. Nie sprawdza duplikatów!
        /// </summary>
        public static void DodajBezSprawdzaniaDuplikatow(List<StatementDataForRecordset> _daneImpRSLista, ref ADODB.Recordset _rRS)
        {
            // The recordset is created on first use and handed back through ref, so one recordset
            // can collect entries from several calls.
            if (_rRS == null)
                _rRS = CreateImportRecordset();

            if (_daneImpRSLista.Count == 0)
                return;

            // Entries are added in list order with no comparison against stored rows.
            for (int i = 0; i < _daneImpRSLista.Count; i++)
            {
                var j = _daneImpRSLista[i];
                ImpPrzel_OpisPrzelewu(j);
                AddRecordsetRow(j, _rRS);
            }
        }

        /// <summary>
        /// Ze sprawdzeniem duplikatów dodaje listowo dane na RecordSet
        /// </summary>
        /// <param name="_rRS">`Może być null, wtedy tworzony jest nowy recordset</param>
        public static void DodajZeSprawdzeniemDuplikatow(List<StatementDataForRecordset> _daneImpRSLista, int _impRachunekID, int _impRaportKBID, CDCWariant _cdcWariant, OptimaContext _context, ILog _log, ref ADODB.Recordset _rRS)
        {
            // Adds statement entries to the recordset, leaving out as many copies of each entry as
            // the report already holds. When the report has no CDC rows, all entries are added.
            // Otherwise entries are grouped by date, amounts, currency, normalised account,
            // description without spaces, bank transfer identifier and ExpImpID. Only the copies
            // beyond CountExistingEntries' count are added, and stored rows matching no group are
            // reported.
            if (_rRS == null)
                _rRS = CreateImportRecordset();

            if (_daneImpRSLista.Count == 0)
                return;


            Optima.Common.DataAccess.Querying.SqlUtils sqlUtils;
            SqlParameter param;
            String sqlString;
            DataTable dtbl;

            sqlUtils = _context.Data.SqlUtils;

            // Sprawdzenie, czy dla zapisów z CDC zostały już wcześniej zaimportowane

            param = new SqlParameter("@ImpRaportKBID", SqlDbType.Int);
            param.Value = _impRaportKBID;

            sqlString =
              "SELECT BZp_DataDok, BZp_Kierunek, BZp_Kwota, BZp_Waluta, BZp_RachunekNr, BZp_IBAN, BZp_CDCOpis, BZp_ExpImpID, BZp_CDCIdentPrzelewuBank FROM cdn.BnkZapisy WHERE BZp_BRpID = @ImpRaportKBID AND BZp_CDC = 1";

            // The report's stored CDC rows decide the shortcut below and are compared again at the
            // end to find rows missing from the import.
            dtbl = sqlUtils.GetSqlDataTable(sqlString, false, new SqlParameter[] { param });

            if (dtbl.Rows.Count == 0)
            {
                if (_log != null) _log.OpenLevel(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkWspSprawdzanieDuplikatow);
                try
                {
                    // Przekazywanie danych do Recordsetu...

                    DodajBezSprawdzaniaDuplikatow(_daneImpRSLista, ref _rRS);
                }
                finally
                {
                    if (_log != null) _log.CloseLevel();
                }

                return;
            }

            if (_log != null) _log.OpenLevel(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkWspSprawdzanieDuplikatow);

            // Sorting a copy keeps the caller's list in its order. orgLp remembers each entry's
            // position there, and the rows added at the end are taken from the caller's list by
            // that position.
            var daneImpRSLoc = CopyWithOrdinal(_daneImpRSLista);
            daneImpRSLoc.Sort(CompareStatementData);

            List<DaneImpRSGrupa> grupy = new List<DaneImpRSGrupa>();
            // The first sorted entry opens the pending group. On the first pass its key equals
            // itself, so it is counted with n = 1.
            var currentDataDok = daneImpRSLoc[0].dataDok;
            var currentDataDokStr = daneImpRSLoc[0].dataDokStr;
            var currentRachunekNr = daneImpRSLoc[0].rachunekNr;
            var currentIBAN = daneImpRSLoc[0].IBAN;
            var currentPrzychod = daneImpRSLoc[0].przychod;
            var currentRozchod = daneImpRSLoc[0].rozchod;
            var currentWaluta = daneImpRSLoc[0].waluta;
            var currentCDCIdentPrzelewuBank = daneImpRSLoc[0].CDCIdentPrzelewuBank;
            var currentCDCOpis = daneImpRSLoc[0].CDCOpis;
            var currentCDCBnkAddInfo = daneImpRSLoc[0].CDCBnkAddInfo;
            var podmiotNazwa1 = daneImpRSLoc[0].podmiotNazwa1;
            var podmiotNazwa2 = daneImpRSLoc[0].podmiotNazwa2;
            var podmiotNazwa3 = daneImpRSLoc[0].podmiotNazwa3;
            var currentExpImpID = daneImpRSLoc[0].ExpImpID;
            int currentN = 0;
            List<int> currentOrgLps = new List<int>();

            DaneImpRSGrupa currentGrupa = new DaneImpRSGrupa();

            for (int i = 0; i < daneImpRSLoc.Count; i++)
            {
                var it = daneImpRSLoc[i];

                // The list is sorted, so equal entries are adjacent. A group is closed when any
                // key field changes, with descriptions compared without spaces and account numbers
                // normalised. When the loop reaches the last element, it joins the pending group if
                // its key matches, otherwise it forms a separate group of one.
                bool keyChanged = it.dataDokStr != currentDataDokStr ||
                  it.przychod != currentPrzychod || it.rozchod != currentRozchod || it.waluta != currentWaluta ||
                  !RachunekNrIsEqual(it.rachunekNr, currentRachunekNr) ||
                  it.CDCOpis.Replace(" ", "") != currentCDCOpis.Replace(" ", "") ||
                  it.CDCIdentPrzelewuBank != currentCDCIdentPrzelewuBank || it.ExpImpID != currentExpImpID;
                // For example, sorted keys A, A, B: A closes when B arrives, and B, being last
                // with a changed key, becomes its own group. This gives A with n = 2 and B with n
                // = 1. Keys A, A, A instead close a single group with n = 3 on the last pass.
                bool isLast = i == daneImpRSLoc.Count - 1;
                if (isLast && !keyChanged)
                {
                    currentOrgLps.Add(it.orgLp);
                    currentN += 1;
                }
                if (isLast || keyChanged)
                {
                    // wczytano kolejną grupę do zweryfikowania
                    currentGrupa = new DaneImpRSGrupa();

                    // The group's representative takes the shared key fields, is marked CDC and
                    // uses the bank description as opis. SEPA sections and split-payment data are
                    // not copied into it. It serves only for counting, matching and messages,
                    // while the recordset receives the original entries.
                    StatementDataForRecordset _daneImpRS;
                    _daneImpRS = new StatementDataForRecordset();
                    _daneImpRS.CDC = true;
                    _daneImpRS.dataDok = currentDataDok;
                    _daneImpRS.dataDokStr = currentDataDokStr;
                    _daneImpRS.rachunekNr = currentRachunekNr;
                    _daneImpRS.IBAN = currentIBAN;
                    _daneImpRS.przychod = currentPrzychod;
                    _daneImpRS.rozchod = currentRozchod;
                    _daneImpRS.waluta = currentWaluta;
                    _daneImpRS.CDCIdentPrzelewuBank = currentCDCIdentPrzelewuBank;
                    _daneImpRS.CDCOpis = currentCDCOpis;
                    _daneImpRS.opis = _daneImpRS.CDCOpis;
                    _daneImpRS.CDCBnkAddInfo = currentCDCBnkAddInfo;
                    _daneImpRS.podmiotNazwa1 = podmiotNazwa1;
                    _daneImpRS.podmiotNazwa2 = podmiotNazwa2;
                    _daneImpRS.podmiotNazwa3 = podmiotNazwa3;
                    _daneImpRS.ExpImpID = currentExpImpID;

                    currentGrupa.daneImpRS = _daneImpRS;
                    currentGrupa.orgLps = currentOrgLps;
                    currentGrupa.n = currentN;

                    grupy.Add(currentGrupa);

                    // When its key differs, the final element is added as its own group with n = 1
                    // and its own original index, and the loop ends here.
                    if (i == daneImpRSLoc.Count - 1)
                    {
                        if (!keyChanged)
                            break;
                        currentGrupa = new DaneImpRSGrupa();
                        currentGrupa.daneImpRS = it;
                        currentGrupa.daneImpRS.opis = currentGrupa.daneImpRS.CDCOpis;
                        currentGrupa.orgLps = new List<int> { it.orgLp };
                        currentGrupa.n = 1;
                        grupy.Add(currentGrupa);
                        break;
                    }

                    // The entry that changed the key starts the next pending group.
                    currentDataDok = it.dataDok;
                    currentDataDokStr = it.dataDokStr;
                    currentRachunekNr = it.rachunekNr;
                    currentIBAN = it.IBAN;
                    currentPrzychod = it.przychod;
                    currentRozchod = it.rozchod;
                    currentWaluta = it.waluta;
                    currentCDCIdentPrzelewuBank = it.CDCIdentPrzelewuBank;
                    currentCDCOpis = it.CDCOpis;
                    currentCDCBnkAddInfo = it.CDCBnkAddInfo;
                    podmiotNazwa1 = it.podmiotNazwa1;
                    podmiotNazwa2 = it.podmiotNazwa2;
                    podmiotNazwa3 = it.podmiotNazwa3;
                    currentExpImpID = it.ExpImpID;
                    currentOrgLps = new List<int> { it.orgLp };
                    currentN = 1;
                }
                else
                {
                    currentOrgLps.Add(it.orgLp);
                    currentN += 1;
                }
            }

            var deleteGlobalIndexes = new List<int>();

            foreach (var grupa in grupy)
            {
                var _daneImpRS = grupa.daneImpRS;

                // count is the number of stored rows that match the group; grupa.n is the number
                // of copies in the import.
                int count = CountExistingEntries(grupa.daneImpRS, _impRachunekID, _impRaportKBID, _cdcWariant, _context);

                var _opisPrzelewu = ImpPrzel_OpisPrzelewu(grupa.daneImpRS);

                // With more imported copies than stored rows, the surplus is added. For n = 3 and
                // count = 1, the log says 1 of 3 already exists and the first 2 positions of the
                // group are added. With count = 0 the entry is logged as new and every copy is
                // added.
                if (grupa.n > count)
                {
                    if (_log != null)
                    {
                        if (count != 0)
                        {
                            if (grupa.n - count >= 0)
                                _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpDuplikaty1, _opisPrzelewu, count, grupa.n, grupa.n - count));
                            else
                                _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpDuplikaty2, _opisPrzelewu, -(grupa.n - count)));
                        }
                        else
                        {
                            _log.Append(EventType.Info, _opisPrzelewu);
                        }
                    }

                    // The first n minus count original positions of the group are the ones chosen.
                    for (int i = 1; i <= grupa.n - count; i++)
                    {
                        deleteGlobalIndexes.Add(grupa.orgLps[i - 1]);
                    }
                }
                else
                {
                    // Every copy is already stored (e.g. n = 2 and count = 2), so nothing from the
                    // group is added and a duplicate warning is logged. A count above n is
                    // reported together with the excess.
                    if (_log != null)
                    {
                        if (grupa.n - count >= 0)
                            _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpDuplikaty3, _opisPrzelewu, count, grupa.n));
                        else
                            _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpDuplikaty2, _opisPrzelewu, -(grupa.n - count)));
                    }
                }
            }

            // Sorting the positions writes the added entries in the caller's original order.
            deleteGlobalIndexes.Sort();

            foreach (var i in deleteGlobalIndexes)
            {
                AddRecordsetRow(_daneImpRSLista[i], _rRS);
            }

            // Each stored CDC row of the report is rebuilt into the same key form and compared
            // with the groups. A row that matches no group is reported as present in the report
            // but missing from the import.
            foreach (DataRow dr in dtbl.Rows)
            {
                DateTime _BZpDataDok;
                string _Waluta;
                int _Kierunek;
                decimal _BZpKwota;
                decimal _Przychod;
                decimal _Rozchod;
                string _RachunekNr;
                bool _IBAN;
                string _CDCIdentPrzelewuBank;
                string _CDCOpis;
                string _ExpImpID;

                _BZpDataDok = Convert.ToDateTime(dr["BZp_DataDok"]);
                // The date key is built as year-MM-dd and must equal the dataDokStr form of the
                // import entries for a row to match.
                var _BZpDataDokStr = _BZpDataDok.Year.ToString() + "-" + _BZpDataDok.Month.ToString("00") + "-" + _BZpDataDok.Day.ToString("00");
                _Kierunek = Convert.ToInt32(dr["BZp_Kierunek"]);
                _BZpKwota = Convert.ToDecimal(dr["BZp_Kwota"]);
                // The direction splits the stored amount into income or expense, with the other
                // side set to 0, the way import entries hold them.
                _Przychod = _Kierunek == (int)KierunekKB.Przychod ? _BZpKwota : decimal.Zero;
                _Rozchod = _Kierunek == (int)KierunekKB.Rozchod ? _BZpKwota : decimal.Zero;
                _Waluta = Convert.ToString(dr["BZp_Waluta"]);
                if (string.IsNullOrEmpty(_Waluta))
                    _Waluta = _context.OptimaAccess.SystemCurrencySymbol;
                _RachunekNr = Convert.ToString(dr["BZp_RachunekNr"]);
                _IBAN = Convert.ToInt32(dr["BZp_IBAN"]) != 0 ? true : false;
                _CDCIdentPrzelewuBank = Convert.ToString(dr["BZp_CDCIdentPrzelewuBank"]);
                _CDCOpis = Convert.ToString(dr["BZp_CDCOpis"]);
                _ExpImpID = Convert.ToString(dr["BZp_ExpImpID"]);

                var whileLoopState = false;

                foreach (var it in grupy)
                {
                    var grupa = it;
                    // Bank identifiers are compared on their first 35 characters and ExpImpID on
                    // its first 18, both trimmed. A null value stays null on either side.
                    if (grupa.daneImpRS.dataDokStr == _BZpDataDokStr && grupa.daneImpRS.przychod == _Przychod
                      && grupa.daneImpRS.rozchod == _Rozchod && grupa.daneImpRS.waluta == _Waluta
                      && RachunekNrIsEqual(grupa.daneImpRS.rachunekNr, _RachunekNr) && grupa.daneImpRS.CDCOpis.Replace(" ", "") == _CDCOpis.Replace(" ", "")
                      && (grupa.daneImpRS.CDCIdentPrzelewuBank == null ? null : grupa.daneImpRS.CDCIdentPrzelewuBank.Sub(0, 35).Trim()) == (_CDCIdentPrzelewuBank == null ? null : _CDCIdentPrzelewuBank.Sub(0, 35).Trim())
                      && (grupa.daneImpRS.ExpImpID == null ? null : grupa.daneImpRS.ExpImpID.Sub(0, 18).Trim()) == (_ExpImpID == null ? null : _ExpImpID.Sub(0, 18).Trim()))
                    {
                        whileLoopState = true;
                        break;
                    }
                }

                if (whileLoopState == false)
                {
                    var _opisPrzelewu = ImpPrzel_OpisPrzelewu(new StatementDataForRecordset
                    {
                        dataDok = _BZpDataDok,
                        dataDokStr = _BZpDataDokStr,
                        przychod = _Przychod,
                        rozchod = _Rozchod,
                        waluta = _Waluta,
                        rachunekNr = _RachunekNr,
                        IBAN = _IBAN,
                        CDCIdentPrzelewuBank = _CDCIdentPrzelewuBank,
                        CDCOpis = _CDCOpis,
                        ExpImpID = _ExpImpID
                    });
                    if (_log != null)
                        _log.Append(EventType.Warning, string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpDuplikaty4, _opisPrzelewu));
                }
            }

            if (_log != null) _log.CloseLevel();
        }

        /// <summary>
        /// Copies each entry field by field into a new object and sets orgLp to its index in the
        /// source, so the groups can point back to the caller's entries.
        /// </summary>
        static List<StatementDataForRecordset> CopyWithOrdinal(List<StatementDataForRecordset> source)
        {
            List<StatementDataForRecordset> daneImpRSLoc = new List<StatementDataForRecordset>();

            for (int i = 0; i < source.Count; i++)
            {
                var j = source[i];
                StatementDataForRecordset k;
                k = new StatementDataForRecordset();

                k.podmiotNazwa1 = j.podmiotNazwa1;
                k.podmiotNazwa2 = j.podmiotNazwa2;
                k.podmiotNazwa3 = j.podmiotNazwa3;

                k.dataDok = j.dataDok;
                k.dataDokStr = j.dataDokStr;
                k.rachunekNr = j.rachunekNr;
                k.IBAN = j.IBAN;
                k.przychod = j.przychod;
                k.rozchod = j.rozchod;
                k.waluta = j.waluta;
                k.opis = j.opis;
                k.CDC = j.CDC;
                k.CDCIdentPrzelewuBank = j.CDCIdentPrzelewuBank;
                k.CDCOpis = j.CDCOpis;
                k.CDCBnkAddInfo = j.CDCBnkAddInfo;
                k.CDCSEPAInfoZlec = j.CDCSEPAInfoZlec;
                k.CDCSEPAInfoPierwZlec = j.CDCSEPAInfoPierwZlec;
                k.CDCSEPAInfoFinalOdb = j.CDCSEPAInfoFinalOdb;
                k.ExpImpID = j.ExpImpID;
                k.splitPay = j.splitPay;
                k.splitPayZapisVAT = j.splitPayZapisVAT;

                k.orgLp = i;

                daneImpRSLoc.Add(k);
            }

            return daneImpRSLoc;
        }

        /// <summary>
        /// Compares account numbers after removing dashes, spaces and every "PL", e.g. "PL61
        /// 1090-1014" equals "6110901014". r2 may be null; r1 must not be.
        /// </summary>
        public static bool RachunekNrIsEqual(string r1, string r2)
        {
            return NormalizeAccountNumber(r1) == NormalizeAccountNumber(r2 ?? string.Empty);
        }

        /// <summary>
        /// Removes "PL" wherever it occurs, not only as a prefix, the same way as the REPLACE chain
        /// in the SQL of CountExistingEntries, so both sides of that comparison are normalised
        /// alike.
        /// </summary>
        static string NormalizeAccountNumber(string accountNumber)
        {
            return accountNumber.Replace("-", "").Replace("PL", "").Replace(" ", "");
        }

        /// <summary>
        /// Appends one record to the import recordset and commits it with Update. Subject code and
        /// document number are always written as empty strings. A SEPA section gets flag 1 and its
        /// fields when its jest flag is set, otherwise only flag 0. A birth date is written as
        /// yyyy-MM-dd only when its year is above 1, so an unset DateTime leaves that field unset.
        /// </summary>
        static void AddRecordsetRow(StatementDataForRecordset a, ADODB.Recordset b)
        {
            object missing = System.Reflection.Missing.Value;
            b.AddNew(missing, missing);
            b.Fields["PodmiotKod"].Value = string.Empty;
            b.Fields["PodmiotNazwa1"].Value = a.podmiotNazwa1;
            b.Fields["PodmiotNazwa2"].Value = a.podmiotNazwa2;
            b.Fields["PodmiotNazwa3"].Value = a.podmiotNazwa3;
            b.Fields["DataDok"].Value = a.dataDokStr;
            b.Fields["NumerDok"].Value = string.Empty;
            b.Fields["RachunekNr"].Value = a.rachunekNr;
            b.Fields["IBAN"].Value = a.IBAN ? 1 : 0;
            b.Fields["Waluta"].Value = a.waluta;
            b.Fields["Przychod"].Value = a.przychod;
            b.Fields["Rozchod"].Value = a.rozchod;
            b.Fields["Opis"].Value = a.opis;
            b.Fields["CDC"].Value = a.CDC ? 1 : 0;
            b.Fields["CDCIdentPrzelewuBank"].Value = a.CDCIdentPrzelewuBank;
            b.Fields["CDCOpis"].Value = a.CDCOpis;
            b.Fields["CDCBnkAddInfo"].Value = a.CDCBnkAddInfo;
            b.Fields["ExpImpID"].Value = a.ExpImpID;

            if (a.CDCSEPAInfoZlec.jest)
            {
                b.Fields["CDCSEPAInfoZlec"].Value = 1;
                b.Fields["CDCSEPAInfoZlec_OsobaTyp"].Value = a.CDCSEPAInfoZlec.OsobaTyp;
                b.Fields["CDCSEPAInfoZlec_BICBEI"].Value = a.CDCSEPAInfoZlec.BICBEI;
                b.Fields["CDCSEPAInfoZlec_IdentTyp"].Value = a.CDCSEPAInfoZlec.IdentTyp;
                b.Fields["CDCSEPAInfoZlec_Ident"].Value = a.CDCSEPAInfoZlec.Ident;
                b.Fields["CDCSEPAInfoZlec_IdentWyst"].Value = a.CDCSEPAInfoZlec.IdentWyst;
                if (a.CDCSEPAInfoZlec.DataUr.Year > 1)
                {
                    b.Fields["CDCSEPAInfoZlec_DataUr"].Value = FormatIsoDate(a.CDCSEPAInfoZlec.DataUr);
                }
                b.Fields["CDCSEPAInfoZlec_Kraj"].Value = a.CDCSEPAInfoZlec.Kraj;
                b.Fields["CDCSEPAInfoZlec_Wojew"].Value = a.CDCSEPAInfoZlec.Wojew;
                b.Fields["CDCSEPAInfoZlec_Miasto"].Value = a.CDCSEPAInfoZlec.Miasto;
            }
            else
            {
                b.Fields["CDCSEPAInfoZlec"].Value = 0;
            }

            if (a.CDCSEPAInfoPierwZlec.jest)
            {
                b.Fields["CDCSEPAInfoPierwZlec"].Value = 1;
                b.Fields["CDCSEPAInfoPierwZlec_Nazwa"].Value = a.CDCSEPAInfoPierwZlec.Nazwa;
                b.Fields["CDCSEPAInfoPierwZlec_OsobaTyp"].Value = a.CDCSEPAInfoPierwZlec.OsobaTyp;
                b.Fields["CDCSEPAInfoPierwZlec_BICBEI"].Value = a.CDCSEPAInfoPierwZlec.BICBEI;
                b.Fields["CDCSEPAInfoPierwZlec_IdentTyp"].Value = a.CDCSEPAInfoPierwZlec.IdentTyp;
                b.Fields["CDCSEPAInfoPierwZlec_Ident"].Value = a.CDCSEPAInfoPierwZlec.Ident;
                b.Fields["CDCSEPAInfoPierwZlec_IdentWyst"].Value = a.CDCSEPAInfoPierwZlec.IdentWyst;
                if (a.CDCSEPAInfoPierwZlec.DataUr.Year > 1)
                {
                    b.Fields["CDCSEPAInfoPierwZlec_DataUr"].Value = FormatIsoDate(a.CDCSEPAInfoPierwZlec.DataUr);
                }
                b.Fields["CDCSEPAInfoPierwZlec_Kraj"].Value = a.CDCSEPAInfoPierwZlec.Kraj;
                b.Fields["CDCSEPAInfoPierwZlec_Wojew"].Value = a.CDCSEPAInfoPierwZlec.Wojew;
                b.Fields["CDCSEPAInfoPierwZlec_Miasto"].Value = a.CDCSEPAInfoPierwZlec.Miasto;
            }
            else
            {
                b.Fields["CDCSEPAInfoPierwZlec"].Value = 0;
            }

            if (a.CDCSEPAInfoFinalOdb.jest)
            {
                b.Fields["CDCSEPAInfoFinalOdb"].Value = 1;
                b.Fields["CDCSEPAInfoFinalOdb_Nazwa"].Value = a.CDCSEPAInfoFinalOdb.Nazwa;
                b.Fields["CDCSEPAInfoFinalOdb_OsobaTyp"].Value = a.CDCSEPAInfoFinalOdb.OsobaTyp;
                b.Fields["CDCSEPAInfoFinalOdb_BICBEI"].Value = a.CDCSEPAInfoFinalOdb.BICBEI;
                b.Fields["CDCSEPAInfoFinalOdb_IdentTyp"].Value = a.CDCSEPAInfoFinalOdb.IdentTyp;
                b.Fields["CDCSEPAInfoFinalOdb_Ident"].Value = a.CDCSEPAInfoFinalOdb.Ident;
                b.Fields["CDCSEPAInfoFinalOdb_IdentWyst"].Value = a.CDCSEPAInfoFinalOdb.IdentWyst;
                if (a.CDCSEPAInfoFinalOdb.DataUr.Year > 1)
                {
                    b.Fields["CDCSEPAInfoFinalOdb_DataUr"].Value = FormatIsoDate(a.CDCSEPAInfoFinalOdb.DataUr);
                }
                b.Fields["CDCSEPAInfoFinalOdb_Kraj"].Value = a.CDCSEPAInfoFinalOdb.Kraj;
                b.Fields["CDCSEPAInfoFinalOdb_Wojew"].Value = a.CDCSEPAInfoFinalOdb.Wojew;
                b.Fields["CDCSEPAInfoFinalOdb_Miasto"].Value = a.CDCSEPAInfoFinalOdb.Miasto;
            }
            else
            {
                b.Fields["CDCSEPAInfoFinalOdb"].Value = 0;
            }

            b.Update(missing, missing);
        }

        /// <summary>
        /// Sort order used for grouping: date text, then account (compared normalised when the raw
        /// values differ), description without spaces, currency, income, expense, ExpImpID and bank
        /// identifier.
        /// </summary>
        static int CompareStatementData(StatementDataForRecordset a, StatementDataForRecordset b)
        {
            if (a.dataDokStr != b.dataDokStr)
                return string.Compare(a.dataDokStr, b.dataDokStr);
            if (a.rachunekNr != b.rachunekNr)
                return string.Compare(NormalizeAccountNumber(a.rachunekNr), NormalizeAccountNumber(b.rachunekNr));
            if (a.CDCOpis.Replace(" ", "") != b.CDCOpis.Replace(" ", ""))
                return string.Compare(a.CDCOpis.Replace(" ", ""), b.CDCOpis.Replace(" ", ""));
            if (a.waluta != b.waluta)
                return string.Compare(a.waluta, b.waluta);
            if (a.przychod != b.przychod)
                return decimal.Compare(a.przychod, b.przychod);
            if (a.rozchod != b.rozchod)
                return decimal.Compare(a.rozchod, b.rozchod);
            if (a.ExpImpID != b.ExpImpID)
                return string.Compare(a.ExpImpID, b.ExpImpID);
            if (a.CDCIdentPrzelewuBank != b.CDCIdentPrzelewuBank)
                return string.Compare(a.CDCIdentPrzelewuBank, b.CDCIdentPrzelewuBank);
            return 0;
        }

        /// <summary>
        /// Counts stored CDC rows of the account and report that match one imported entry. Except
        /// for Wariant4_NetCash, Wariant4SplitPayment, a Wariant53_ZPTPremium entry with "NONREF",
        /// variant -1 or an empty identifier, the bank transfer identifier is tried alone first,
        /// and a non-zero count is returned at once. Otherwise rows are matched by date, normalised
        /// account, signed amount, description and CDC flag.
        /// </summary>
        static int CountExistingEntries(StatementDataForRecordset entry, int accountId, int reportId, CDCWariant variant, OptimaContext context)
        {
            int count;

            count = 0;

            // Zaczytanie danych z bazy

            Optima.Common.DataAccess.Querying.SqlUtils sqlUtils;
            decimal _kwotaKierunkowa;

            sqlUtils = context.Data.SqlUtils;
            // Income stays positive and expense becomes negative, e.g. an expense of 50 gives -50,
            // compared in SQL with BZp_Kierunek * BZp_Kwota.
            _kwotaKierunkowa = entry.przychod != decimal.Zero ? entry.przychod : -entry.rozchod;

            string sqlString;
            SqlParameter[] parameters;

            if (variant != CDCWariant.Wariant4_NetCash && variant != CDCWariant.Wariant4SplitPayment)
            {
                // For that variant, "NONREF" is treated as no usable identifier, so matching falls
                // through to the field comparison.
                if (!(variant == CDCWariant.Wariant53_ZPTPremium && entry.CDCIdentPrzelewuBank == "NONREF"))
                {
                    if ((int)variant != -1 && !string.IsNullOrEmpty(entry.CDCIdentPrzelewuBank))
                    {
                        parameters = new SqlParameter[3];
                        parameters[0] = new SqlParameter("@ImpRachunekID", SqlDbType.Int);
                        parameters[0].Value = accountId;
                        parameters[1] = new SqlParameter("@ImpRaportKBID", SqlDbType.Int);
                        parameters[1].Value = reportId;
                        parameters[2] = new SqlParameter("@CDCIdentPrzelewuBank", SqlDbType.NVarChar);
                        parameters[2].Value = entry.CDCIdentPrzelewuBank;

                        sqlString =
                          "select IsNull(count(BZp_BZpID), 0) from cdn.BnkZapisy where BZp_BRaID = @ImpRachunekID and BZp_BRpID = @ImpRaportKBID and BZp_CDCIdentPrzelewuBank = @CDCIdentPrzelewuBank";

                        count = Convert.ToInt32(sqlUtils.GetSqlScalar(sqlString, false, parameters));

                        if (count != 0)
                            return count;
                    }
                }
            }

            parameters = new SqlParameter[8];
            parameters[0] = new SqlParameter("@ImpRachunekID", SqlDbType.Int);
            parameters[0].Value = accountId;
            parameters[1] = new SqlParameter("@ImpRaportKBID", SqlDbType.Int);
            parameters[1].Value = reportId;
            parameters[2] = new SqlParameter("@CDCIdentPrzelewuBank", SqlDbType.NVarChar);
            parameters[2].Value = entry.CDCIdentPrzelewuBank;
            parameters[3] = new SqlParameter("@SystemCurrencySymbol", SqlDbType.VarChar);
            // The system currency is passed as an empty string, matching the empty BZp_Waluta that
            // the read-back in DodajZeSprawdzeniemDuplikatow also maps to the system symbol.
            parameters[3].Value = entry.waluta == context.OptimaAccess.SystemCurrencySymbol ? string.Empty : entry.waluta;
            parameters[4] = new SqlParameter("@DataDokStr", SqlDbType.VarChar);
            parameters[4].Value = entry.dataDokStr;
            parameters[5] = new SqlParameter("@RachunekNr", SqlDbType.VarChar);
            parameters[5].Value = NormalizeAccountNumber(entry.rachunekNr);
            parameters[6] = new SqlParameter("@KwotaKierunkowa", SqlDbType.Decimal);
            parameters[6].Value = _kwotaKierunkowa;
            parameters[7] = new SqlParameter("@CDCOpis", SqlDbType.VarChar);
            parameters[7].Value = entry.CDCOpis.Replace(" ", "");

            sqlString =
              "select IsNull(count(BZp_BZpID), 0) from cdn.BnkZapisy where BZp_BRaID = @ImpRachunekID and BZp_BRpID = @ImpRaportKBID";

            // Wariant4SplitPayment needs the identifier as well as the field match.
            if (variant == CDCWariant.Wariant4SplitPayment)
                sqlString += " and BZp_CDCIdentPrzelewuBank = @CDCIdentPrzelewuBank";

            var waluta = "";
            // The currency condition is added only for variant -1.
            if ((int)variant == -1)
                waluta = " and BZp_Waluta = @SystemCurrencySymbol ";

            // The date is converted from the yyyy-mm-dd text with style 120. The description test
            // takes the stored description without spaces, up to 255 characters, and requires the
            // imported one to start with it. For example, stored "AB C" becomes "ABC", and an
            // imported "ABCDEF" matches on its first 3 characters.
            sqlString += " and BZp_DataDok = CONVERT(DATETIME, @DataDokStr, 120) and " +
              "REPLACE(REPLACE(REPLACE(BZp_RachunekNr, '-', ''), 'PL', ''), ' ', '') = @RachunekNr and " +
              "BZp_Kierunek * BZp_Kwota = @KwotaKierunkowa" + waluta + " and " +
              "BZp_CDC = 1 and " +
              "SUBSTRING(REPLACE(BZp_CDCOpis, ' ', ''), 1, 255) = SUBSTRING(@CDCOpis, 1, LEN(SUBSTRING(REPLACE(BZp_CDCOpis, ' ', ''), 1, 255)))";

            count = Convert.ToInt32(sqlUtils.GetSqlScalar(sqlString, false, parameters));

            return count;
        }

        /// <summary>
        /// Message text for an entry. When przychod is non-zero it uses the incoming wording and
        /// the income amount; otherwise the outgoing wording and the expense amount. Both show
        /// description, date, currency and account.
        /// </summary>
        public static string ImpPrzel_OpisPrzelewu(StatementDataForRecordset _daneImpRS)
        {
            string _result;

            if (_daneImpRS.przychod != decimal.Zero) _result = string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpImpOpisPrzelewuZRach, _daneImpRS.CDCOpis, _daneImpRS.dataDokStr, _daneImpRS.przychod, _daneImpRS.waluta, _daneImpRS.rachunekNr);
            else _result = string.Format(Optima.Common.Logic.Resources.CashAndBankResources.cdcBnkImpImpOpisPrzelewuNaRach, _daneImpRS.CDCOpis, _daneImpRS.dataDokStr, _daneImpRS.rozchod, _daneImpRS.waluta, _daneImpRS.rachunekNr);

            return _result;
        }

        /// <summary>
        /// Formats a date as yyyy-MM-dd with zero padding and no culture-dependent separators.
        /// </summary>
        static string FormatIsoDate(DateTime date)
        {
            return date.Year.ToString("0000") + "-" + date.Month.ToString("00") + "-" + date.Day.ToString("00");
        }

        /// <summary>
        /// Splits a bank's subject name into three name lines, treating a null name as empty. Text
        /// containing "|" is split at the first two pipes: "A|B|C" gives A, B and C, and "A|B"
        /// gives A, B and an empty third line. Other text is cut into 50-character slices starting
        /// at positions 0, 50 and 100.
        /// </summary>
        public static void ImpPrzel_PodstawPodmiot(string _Nm, out string _podmiotNazwa1, out string _podmiotNazwa2, out string _podmiotNazwa3)
        {
            if (_Nm == null)
                _Nm = string.Empty;

            _podmiotNazwa1 = string.Empty;
            _podmiotNazwa2 = string.Empty;
            _podmiotNazwa3 = string.Empty;

            if (_Nm.Contains("|"))   // dla Santandre'a
            {
                var i = _Nm.IndexOf("|");
                _podmiotNazwa1 = _Nm.Sub(0, i);
                var j = _Nm.IndexOf("|", i + 1);
                if (j >= 0)
                {
                    _podmiotNazwa2 = _Nm.Sub(i + 1, j - i - 1);
                    _podmiotNazwa3 = _Nm.Sub(j + 1);
                }
                else _podmiotNazwa2 = _Nm.Sub(i + 1);
            }
            else        // dla innych banków
            {
                _podmiotNazwa1 = _Nm.Sub(0, 50);
                _podmiotNazwa2 = _Nm.Sub(50, 50);
                _podmiotNazwa3 = _Nm.Sub(100, 50);
            }

            // Any further pipes become spaces, e.g. "A|B|C|D" gives the third line "C D".
            _podmiotNazwa1 = _podmiotNazwa1.Replace("|", " ");
            _podmiotNazwa2 = _podmiotNazwa2.Replace("|", " ");
            _podmiotNazwa3 = _podmiotNazwa3.Replace("|", " ");
        }

        /// <summary>
        /// Builds the company address from configuration: street, house number, flat number, postal
        /// code and city, separated by single spaces, with empty house and flat numbers left out.
        /// For example, street S, number 5, no flat, code P and city M give "S 5 P M". The text
        /// then goes through RemoveDiacritics with the negated _removeDiacritics flag and is cut to
        /// _maxLength unless that is 0.
        /// </summary>
        public static string AdresFirmy(OptimaContext _context, int _maxLength, bool _removeDiacritics)
        {
            string _adresFirmy = string.Empty;

            string ulica = _context.ConfigAccess.GetValue("Ulica_PF");
            string numerDomu = _context.ConfigAccess.GetValue("Numer domu_PF");
            string numerLokalu = _context.ConfigAccess.GetValue("Numer lokalu_PF");
            string kodPocztowy = _context.ConfigAccess.GetValue("Kod pocztowy_PF");
            string miasto = _context.ConfigAccess.GetValue("Miasto_PF");

            _adresFirmy = ulica;

            if (!string.IsNullOrEmpty(numerDomu))
            {
                if (string.IsNullOrEmpty(_adresFirmy))
                {
                    _adresFirmy = numerDomu;
                }
                else
                {
                    _adresFirmy = _adresFirmy + " " + numerDomu;
                }
            }

            if (!string.IsNullOrEmpty(numerLokalu))
            {
                _adresFirmy = _adresFirmy + " " + numerLokalu;
            }

            _adresFirmy = _adresFirmy + " " + kodPocztowy + " " + miasto;

            _adresFirmy = _adresFirmy.RemoveDiacritics(!_removeDiacritics);

            if (_maxLength != 0) _adresFirmy = TruncStr(_adresFirmy, _maxLength);

            return _adresFirmy;
        }

        public static string KrajFirmy(OptimaContext _context)
        {
            string _krajFirmy = _context.ConfigAccess.GetValue("Kraj_PF");

            return _krajFirmy;
        }

        /// <summary>
        /// Removes dashes and spaces and adjusts the country prefix. DopiszKK prepends the code
        /// that KodKraju gives for _krajBanku, and DopiszPL prepends "PL", both only when the
        /// number starts with a digit. UsunPL drops a leading "PL" only when more characters
        /// follow. For example, "12 3456-78" with DopiszPL gives "PL12345678", and "PL12" with
        /// UsunPL gives "12". _rachunekNr must not be null.
        /// </summary>
        public static string BnkRachunekNr(string _rachunekNr, RachunekNrKodKrajuAkcja _rachunekNrKodKrajuAkcja, string _krajBanku, OptimaContext _context)
        {
            string _result = _rachunekNr.Replace("-", string.Empty).Replace(" ", string.Empty);

            if (_rachunekNrKodKrajuAkcja == RachunekNrKodKrajuAkcja.DopiszKK)
            {
                // A number that already starts with a letter, such as one carrying a country code,
                // is left as it is.
                if (_result.Length > 0 && _result[0] >= '0' && _result[0] <= '9')
                    _result = KodKraju(_krajBanku, _context) + _result;
            }
            else if (_rachunekNrKodKrajuAkcja == RachunekNrKodKrajuAkcja.DopiszPL)
            {
                if (_result.Length > 0 && _result[0] >= '0' && _result[0] <= '9')
                    _result = "PL" + _result;
            }
            else if (_rachunekNrKodKrajuAkcja == RachunekNrKodKrajuAkcja.UsunPL)
            {
                if (_result.Length > 2 && _result.Sub(0, 2) == "PL")
                    _result = _result.Sub(2);
            }

            return _result;
        }

        static IAdoCollection CreateCollection(string collectionName, OptimaContext context)
        {
            return context.OptimaAccess.CreateSession().CreateObject(collectionName, null) as IAdoCollection;
        }

        /// <summary>
        /// Cuts _s to at most _maxLength characters; _s must not be null.
        /// </summary>
        public static string TruncStr(string _s, int _maxLength)
        {
            if (_s.Length > _maxLength) return _s.Substring(0, _maxLength);
            return _s;
        }

        /// <summary>
        /// Joins two strings with one space, omitting the space when either is empty, then cuts the
        /// result to _maxLength when that is positive. For example, "ab", "cd" and 4 give "ab c",
        /// and "" with "cd" gives "cd".
        /// </summary>
        public static string ConcatStr(string _s1, string _s2, int _maxLength)
        {
            string result = string.Empty;

            result = _s1;

            if (!string.IsNullOrEmpty(_s2))
            {
                if (string.IsNullOrEmpty(result))
                {
                    result = _s2;
                }
                else
                {
                    result = result + " " + _s2;
                }
            }

            if (_maxLength > 0 && result.Length > _maxLength) result = result.Substring(0, _maxLength);

            return result;
        }
    }
}
