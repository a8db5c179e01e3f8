/*
 * Exports bank payment events from the cdn.BnkZdarzenia table to a CDC bank channel. Callers set
 * the public exp* properties first, because the constructor only reads configuration switches and
 * the company name. WyslijPrzelewy then opens an export session, loads the selected rows and
 * validates each one. Each row is either sent on its own or added to a batch (ZdarzenieZbiorcze)
 * of consecutive compatible rows, and the batch is flushed when a key changes or a
 * SplitPay/signature phase begins. DispatchPayment and FlushBatch decide whether an item is
 * exported at once or collected into the domestic, foreign or SEPA list, which SendPayments sends
 * as one message after the loop.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using ADODB;
    using Optima.Common.Enums;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.Log;
    using Optima.Common.Logic.Resources;
    using CDNHeal;
    using CDNBase;
    using OP_KASBOLib;

    public partial class CDCService
    {
        /// <summary>
        /// Set once by the constructor. It supplies the configuration reads, every session and the
        /// SQL helper used by the by-ID validation overload.
        /// </summary>
        public OptimaContext Context { get; }
        #region ustawienia - elementy tu niezbędne

        /// <summary>
        /// Typ akcji na co zezwalamy, jest wykorzystywany do tego aby inaczej weryfikować ustawienia punktu dostępu przy imporcie wyciągu a inaczej przy eksporcie.
        /// </summary>
        public CDCTypAkcji cdcTypAkcji;

        private string ClientIdentifier;

        #region WŁAŚCIWOŚCI DLA IMPORTU

        /// <summary>
        /// Identyfikator formatu XML, wykorzystywany tylko jeżeli ustalony wcześniej Wariant to CDC II.3
        /// </summary>
        public int impFormatID { get; set; } = 0;
        /// <summary>
        /// Stays null in the shown code; the export path loads its format into expFormat instead.
        /// </summary>
        private IBnkFormatWym bankFormat = null;

        /// <summary>
        /// Identyfikator Rachunku Bankowego
        /// </summary>
        public int impRachunekID { get; set; } = 0;
        private IRachunek bankAccount = null;

        /// <summary>
        /// Identyfikator Wyciągu bankowego na podstawie którego wystąpi ustalenie zakresu dat oraz ew. Sald końcowych.
        /// </summary>
        public int impRaportKBID { get; set; } = 0;
        private IRaportKB bankReport = null;

        /// <summary>
        /// Data od
        /// </summary>
        public DateTime impDataOd { private get; set; }

        /// <summary>
        /// Data Do
        /// </summary>
        public DateTime impDataDo { private get; set; }

        /// <summary>
        /// Saldo Pocz.
        /// </summary>
        public decimal impSaldoBO { get; set; }
        /// <summary>
        /// Saldo Końcowe
        /// </summary>
        public decimal impSaldoBZ { get; set; }

        public bool impPobranoWyciag { get; set; } = false;

        public string thumbprintCertyfikatuTransportowego { get; set; } = string.Empty;
        public string thumbprintCertyfikatuDlaPodpisu { get; set; } = string.Empty;

        #endregion

        #region WŁAŚCIWOŚCI DLA EKSPORTU

        /// <summary>
        /// Description length limit used by batching. When expZbiorczyDzielPrzelewy is set, a batch
        /// is closed if its joined description plus one separator plus the next row's text would
        /// exceed this value. For example, 120 + 1 + 25 = 146 &gt; 140 starts a new batch.
        /// </summary>
        public const int MAX_DESCRIPTION_LENGTH = 140;

        /// <summary>
        /// Created by CreateExportSession at the start of each WyslijPrzelewy call. It is handed to
        /// the account-number check and disposed in that method's outermost finally.
        /// </summary>
        private IAdoSession _session;

        /// <summary>
        /// Metoda wysyłki weryfikacyjnych przelewów SplitPay. Wykorzystuje Akceptację i zaznaczanie przelewów wg kryteriów.
        /// 
        /// W pierwszej kolejności  system ma wysłać wszystkie przelewy NIE SplitPay bez podpisu (+akceptacja),
        /// następnie przelewy bez SplitPay pierwszego podpisu (+ akceptacja),
        /// potem przelewy SplitPay bez podpisów (+akceptacja)
        /// na końcu przelewy SplitPay z pierwszym podpisem (+akceptacja).
        /// </summary>
        public SplitPayMode expSplitPay { get; set; }

        /// <summary>
        /// Identyfikator formatu XML, wykorzystywany tylko jeżeli ustalony wcześniej Wariant to CDC II.3
        /// </summary>
        public int expFormatID { get; set; }
        /// <summary>
        /// Loaded by CreateExportSession from expFormatID. Its CDCWariant value becomes cdcVariant
        /// for the run.
        /// </summary>
        private IBnkFormatWym expFormat = null;

        /// <summary>
        /// Identyfikator Rachunku Bankowego
        /// </summary>
        public int expRachunekID { get; set; }
        /// <summary>
        /// Loaded by CreateExportSession from expRachunekID. Its account number reaches the
        /// validation through ?., so a null object passes null rather than throwing here.
        /// </summary>
        private IRachunek BankAccount = null;

        /// <summary>
        /// Both values go straight to WczytajPrzelewyDoWyslania. In package mode WyslijPrzelewy
        /// overwrites expSqlFilter with a filter built from the selected packages.
        /// </summary>
        public string expSqlFilter { get; set; }
        public string expSqlOrder { get; set; }

        /// <summary>
        /// The user's selection of rows to send. In package mode it is turned into a filter and
        /// then set to null, so the loader relies on the filter alone.
        /// </summary>
        public Recordset expRSZaznaczenia { get; set; }

        /// <summary>
        /// Typ przelewów do wysyłki, normalne, US, ZUS, wszystkie
        /// </summary>
        public PaymentType expPaymentsType { get; set; }

        /// <summary>
        /// Rodzaj daty do wysyłki przelewu, dostępne PD_DataPodatkowa, PD_DataWymagalnosci, oraz Inna
        /// </summary>
        public PaymentsTransferDateType expRodzajDatyPrzelewu { get; set; }

        /// <summary>
        /// Podana data z opcji akceptacji przelewów
        /// </summary>
        public DateTime expDataPrzelewu { get; set; }

        /// <summary>
        /// Opcja 'Aktualizuj po wysłaniu' przelewów - czy dodawać stempelek na opisie przelewu oraz aktualizować w bazie danych opis przelewu np. po eksporcie do CDN XL
        /// </summary>
        public bool expAktualizujOpisyElixirO { get; set; }

        /// <summary>
        /// Czy przelewy wysyłane mają być zbiorczo
        /// </summary>
        public bool expZbiorczy { get; set; } = false;

        /// <summary>
        /// Czy przelewy wysyłane zbiorczo mają być grupowane w odrębne paczki dla różnych terminów realizacji
        /// </summary>
        public bool expZbiorczyGrupujWgDat { get; set; } = false;

        /// <summary>
        /// Czy w przelewach wysyłanych zbiorczo mają być użyte wszystkie linie ElixirO pochodzące ze zdarzenia, czy tylko linia pierwsza (wstawka opisu do banku)
        /// </summary>
        public bool expZbiorczyWszystkieLinieElixir { get; set; } = false;

        /// <summary>
        /// Czy w przelewach wysyłanych zbiorczo mają być dzielone zdarzenia, czy całe zdarzenia
        /// </summary>
        public bool expZbiorczyDzielPrzelewy { get; set; } = false;

        /// <summary>
        /// Czy wysyłaj jednym komunikatem / dekretem niezależnie od ilości przelewów na jednego odbiorcę
        /// </summary>
        public bool expWyslijJednymKomunikatem { get; set; } = false;

        /// <summary>
        /// Kiedy system ma akceptować przelewy.
        /// </summary>
        public WhenToAcceptPayments expKiedyAkceptacjaPrzelewow { get; set; } = WhenToAcceptPayments.AfterSending;

        private bool sendAllowed = true;

        /// <summary>
        /// Co zrobić z przelewami,które już były wysłane. Zapisywane w konfiguracji Optima
        /// </summary>
        private PaymentResendOptions ResendOption = PaymentResendOptions.DoNotSend;

        /// <summary>
        /// The constructor overwrites this default with the ZapisujHistorieOperacji configuration
        /// value.
        /// </summary>
        public bool ZapisujHistorieOperacji { get; set; } = false;

        /// <summary>
        /// Tryb podpisów,
        /// MultiSignature - podpisy wielokrotne wykorzystywane w standardzie CDC II.3,
        /// NewSignature - podpisy wykorzystywane w standardzie CDC XXI
        /// </summary>
        public global::CDCService.SignatureMode SignatureMode { get; set; } = global::CDCService.SignatureMode.MultiSignature;

        /// <summary>
        /// Read from configuration before every export loop. It feeds the batch-description length
        /// calculation and is the last prefix AppendToBatch tries when merging descriptions.
        /// </summary>
        private string defaultDescriptionPrefix;

        #endregion

        #region WŁAŚCIWOŚCI AKCEPTACJA

        /// <summary>
        /// Technical log4net logger named after the declaring type. It records exceptions alongside
        /// the user-facing log field, which receives the localized messages.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(
            MethodInfo.GetCurrentMethod().DeclaringType
        );

        /// <summary>
        /// Sql Filter do zdarzeń/akceptacji
        /// </summary>
        public string actSqlFilter { get; set; }

        /// <summary>
        /// Lista Przelewów do akceptacji / podpisu
        /// </summary>
        public Recordset actRSZaznaczenia { private get; set; }

        /// <summary>
        /// Wybrany rachunek
        /// </summary>
        public IRachunek actRachunek { get; set; }

        /// <summary>
        /// Odstęp czasu w sekundach co jaki ma być odpytywany CDN XL w poszukiwaniu zakończonego podpisu w wariantach CDC II.3, CDC RM, CDC XXI.
        /// </summary>
        private int requestDelaySeconds { get; set; } = 5;

        private DateTime lastRequestTime = DateTime.Now;

        private bool hasSentRequest { get; set; }

        private IRachunek currentAccount { get; set; }

        public DataTable sldPobraneRejestry { private get; set; }

        public List<int> sldZaznaczoneRejestry { private get; set; }

        /// <summary>
        /// Filled in the constructor. WyslijPrzelewy throws an OptimaMessageException when it is
        /// empty, before any log level is opened.
        /// </summary>
        public string nazwaFirmy { get; set; } = string.Empty;

        /// <summary>
        /// Holds CDCII3 until CreateExportSession replaces it with the variant of the loaded
        /// format. SprawdzMozliwoscWyslaniaPrzelewu compares it with CDCXII.
        /// </summary>
        private CDCWariant cdcVariant = CDCWariant.CDCII3;

        #endregion

        /// <summary>
        /// Both saving modes are fixed by the constructor from configuration. When either is
        /// enabled, the constructor also resolves the diagnostic folder.
        /// </summary>
        protected global::CDCService.ExchangeFilesSavingMode SaveExchangeFiles;
        protected global::CDCService.LogFilesSavingMode SaveLogFiles;
        protected string ExchangeAndLogFilesFolder_Server;
        protected string ExchangeAndLogFilesFolder;
        /// <summary>
        /// Replaced with a new list on each WyslijPrzelewy call, after the export session opens.
        /// Per-row failures are reported through LogCDCError.
        /// </summary>
        private IList<global::CDCService.CDCError> cdcErrors;

        /// <summary>
        /// User-facing log for the run. Every use in this file is null-conditional or null-checked,
        /// so a run with no log still works.
        /// </summary>
        public ILog log;

        /// <summary>
        /// The three lists are recreated before each export loop and read after it. When
        /// expWyslijJednymKomunikatem is set, each non-empty list is sent with its own SendPayments
        /// call.
        /// </summary>
        private List<RichPayment> domesticPayments;
        private List<RichPayment> foreignPayments;
        private List<RichPayment> sepaPayments;
        private List<int> selectedPaymentIds;

        /// <summary>
        /// Both handlers are stored from the WyslijPrzelewy arguments at the start of every call.
        /// </summary>
        private CheckOrSelectCertificateThumbprintDelegate certificateWithBodyAndThumbprintHandler;
        private SelectCertificateThumbprintDelegate selectCertificateHandler;

        private Dictionary<string, CDCStatusPrzelewu> paymentStatuses;
        #endregion


        #region Konstruktor, Właściwości

        /// <summary>
        /// Context must be assigned first, because the configuration reads and CDCNazwaFirmy below
        /// use it.
        /// </summary>
        public CDCService(OptimaContext _context)
        {
            this.Context = _context;

            // The server-side folder is always the system temp path. The local folder stays empty
            // unless one of the saving modes below is turned on.
            ExchangeAndLogFilesFolder_Server = Path.GetTempPath();
            ExchangeAndLogFilesFolder = string.Empty;

            // A single boolean setting chooses between saving exchange XML on the local drive and
            // not saving it.
            this.SaveExchangeFiles = Context.ConfigAccess.GetBoolValue("WebserwisyBankoweZapisPlikowXml")
                                                                ? global::CDCService.ExchangeFilesSavingMode.SaveOnLocalDrive
                                                                : global::CDCService.ExchangeFilesSavingMode.NotSave;

            this.SaveLogFiles = Context.ConfigAccess.GetBoolValue("WebserwisyBankoweZapisPlikowLog")
                                                                ? global::CDCService.LogFilesSavingMode.SaveToServerAndClient
                                                                : global::CDCService.LogFilesSavingMode.NotSave;

            // The diagnostic folder is looked up only when exchange files or log files will be
            // written, so it is skipped when both modes are NotSave.
            if (this.SaveExchangeFiles != global::CDCService.ExchangeFilesSavingMode.NotSave ||
                this.SaveLogFiles != global::CDCService.LogFilesSavingMode.NotSave)
                ExchangeAndLogFilesFolder = BnkServicesCommonTools.GetDiagnosticXmlAndLogFilesFolder(true);

            // The company name is computed once here and checked again at the start of every
            // export.
            this.nazwaFirmy = this.CDCNazwaFirmy();

            ZapisujHistorieOperacji = Context.ConfigAccess.GetBoolValue("ZapisujHistorieOperacji");
        }

        #endregion

        #region Wysyłanie Przelewów, RozpoczniePracy

        /// <summary>
        /// Sends the selected payments. Package mode rewrites the selection into a filter, and
        /// account-number verification can stop the run before the loop. The certificate delegates
        /// and log are kept in fields for the helpers the loop calls. Per-row errors are logged and
        /// do not stop the loop. In single-message mode the collected lists are sent at the end,
        /// and the first send error is rethrown.
        /// </summary>
        public void WyslijPrzelewy(bool _wysylaniePaczekPrzelewow, bool _weryfikujNumeryRachunkow, CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler, SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler, ILog _log)
        {
            this.certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            this.selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;
            this.cdcTypAkcji = CDCTypAkcji.Eksport;
            this.log = _log;
            selectedPaymentIds = new List<int>();

            // This check runs before the log level is opened, so throwing here leaves nothing to
            // close.
            if (string.IsNullOrEmpty(this.nazwaFirmy))
            {
                throw new OptimaMessageException(OptimaMessageId.cdcBrakOkresuNaKtorymMaWykonacWeryfikacje);
            }

            string komunikat_OperacjaKomunikatu = string.Empty;
            #region Komunikat Operacji 
            // Picks the title of the log level from the payment type, the SplitPay mode and the
            // single-message option. Payment types other than NormalOnly, None, US and ZUS leave
            // the title empty.
            if (expWyslijJednymKomunikatem)
            {
                if ((this.expPaymentsType == PaymentType.NormalOnly) || (this.expPaymentsType == PaymentType.None))
                {
                    if (this.expSplitPay == SplitPayMode.None)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcPrzygotowanieDoWyslaniaPrzelewowZwyklych; 

                    // A separate if rather than else-if. With SplitPayMode.None neither branch
                    // below matches, so the plain-transfer title set just above stays.
                    if (this.expSplitPay == SplitPayMode.SplitPayOnly)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcPrzygotowanieDoWyslaniaPrzelewowSplitPay;                    
                    else if (this.expSplitPay == SplitPayMode.All)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcPrzygotowanieDoWyslaniaPrzelewowZwyklychISplitPay;
                }
                else if (this.expPaymentsType == PaymentType.US)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcPrzygotowanieDoWyslaniaPrzelewowUS;
                else if (this.expPaymentsType == PaymentType.ZUS)
                    komunikat_OperacjaKomunikatu = CashAndBankResources.cdcPrzygotowanieDoWyslaniaPrzelewowZUS;               
            }
            else
            {
                if ((this.expPaymentsType == PaymentType.NormalOnly) || (this.expPaymentsType == PaymentType.None))
                {
                    if (this.expSplitPay == SplitPayMode.None)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcWyslaniePrzelewowZwyklych;

                    if (this.expSplitPay == SplitPayMode.SplitPayOnly)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcWyslaniePrzelewowSplitPay;                   
                    else if (this.expSplitPay == SplitPayMode.All)
                        komunikat_OperacjaKomunikatu = CashAndBankResources.cdcWyslaniePrzelewowZwyklychISplitPay;
                }
                else if (this.expPaymentsType == PaymentType.US)
                    komunikat_OperacjaKomunikatu = CashAndBankResources.cdcWyslaniePrzelewowUS;
                else if (this.expPaymentsType == PaymentType.ZUS)
                    komunikat_OperacjaKomunikatu = CashAndBankResources.cdcWyslaniePrzelewowZUS;
            }

            // Opens the level that the early exits below close with CloseLevel before returning.
            log?.OpenLevel(komunikat_OperacjaKomunikatu);
            #endregion

            // The outer try exists so the export session is disposed by its finally, whichever
            // path the method leaves by.
            try
            {
            try
            {
                // A failure to open the session or load the format or account is logged in both
                // logs. The method then returns without throwing.
                _session = CreateExportSession();
                GC.KeepAlive(_session);
            }
            catch (Exception initException)
            {
                logger.Error("Błąd inicjalizacji wysyłania przelewów", initException);
                log?.Append(EventType.Error, string.Format(CashAndBankResources.cdcBladInicjalizacjiMechanizmuEksportu, initException.Message));
                log?.CloseLevel();
                return;
            }

            // Errors are collected only for this run.
            cdcErrors = new List<global::CDCService.CDCError>();

            // In package mode the selection holds packages. PobierzFiltrPrzelewowPaczek combines
            // the selection with the existing filter, and clearing the recordset makes the loader
            // use only the new filter.
            if (_wysylaniePaczekPrzelewow)
            {
                //jeżeli jest wysyłanie paczek to zaznaczone są pojedyncze przelewy
                string filtrIDPaczek = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczek(expRSZaznaczenia, expSqlFilter, Context);
                expRSZaznaczenia = null;
                expSqlFilter = filtrIDPaczek;
            }

            // Loads one row per payment with the columns the loop reads: BZd_BZdID, NumerOpis,
            // BZd_SplitPay, Podpisy and the rest used by validation.
            DataTable dtBrutto = BnkServicesCommonTools.WczytajPrzelewyDoWyslania(expZbiorczy,
                                                                                    expRSZaznaczenia,
                                                                                    expSqlFilter,
                                                                                    expSqlOrder,
                                                                                    expPaymentsType,
                                                                                    expRodzajDatyPrzelewu,
                                                                                    expSplitPay,
                                                                                    Context,
                                                                                    log);

            // A null table ends the run quietly, because the loader receives the log and reports
            // the reason there.
            if (dtBrutto == null)
            {
                log?.CloseLevel();
                return;
            }

            // An empty result is reported as an info entry instead of an error.
            int ilePrzelewowWybrano = dtBrutto.Rows.Count;
            if (ilePrzelewowWybrano == 0)
            {
                log?.Append(EventType.Info, CashAndBankResources.cdcBrakPrzelewowDoWyslania);
                log?.CloseLevel();
                return;
            }

            // Any entry returned by the account-number verification stops the whole run before a
            // single payment is sent.
            if (_weryfikujNumeryRachunkow)
            {
                if (BnkServicesCommonTools.WeryfikujNumeryRachunkow(dtBrutto, Context, _session, WorkMode.Normal, log).Count > 0)
                    return;
            }
            
            // na pewno nie wysyłamy zbiorczo pojedyńczego przelewu
            bool ekspZbiorczyBrutto = this.expZbiorczy;
            // One selected row is never wrapped in a batch, even when batching is requested.
            if (ilePrzelewowWybrano == 1)
                ekspZbiorczyBrutto = false;

            // Reads as !batching || (date type is neither DataPodatkowa nor DataWymagalnosci). For
            // example, date type Inna with batching on still turns date grouping off, because
            // grouping by date only applies to those two date types.
            if (!ekspZbiorczyBrutto || this.expRodzajDatyPrzelewu != PaymentsTransferDateType.DataPodatkowa && this.expRodzajDatyPrzelewu != PaymentsTransferDateType.DataWymagalnosci)
                this.expZbiorczyGrupujWgDat = false;

            string numerOpisu = string.Empty;

            // Empty placeholder batch. Its empty BZdIDs list keeps the Count > 0 checks from
            // flushing it. The first batched row is compared against its default keys and normally
            // opens a real batch.
            var NewZbiorczeZdarzenie_NA = new ZdarzenieZbiorcze();
            {
                NewZbiorczeZdarzenie_NA.zdarzenieCDC = new ZdarzenieCDC();
                NewZbiorczeZdarzenie_NA.BZdIDs = new List<int>();
            }
            defaultDescriptionPrefix = Context.ConfigAccess.GetValue("DomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych");
            domesticPayments = new List<RichPayment>();
            foreignPayments = new List<RichPayment>();
            sepaPayments = new List<RichPayment>();

            // Keeps the caller's batching choice. ekspZbiorczyBrutto itself is switched off and
            // back on as SplitPay/signature phases change, and it is restored from this value.
            bool ekspZbiorczyBrutto_AKTUALNY = ekspZbiorczyBrutto;
            SplitPaySendPhase zharmonogramowanyEtap_SplitPay = SplitPaySendPhase.NotSplitPayNoSignatures;
            bool zmiana_ekspZbiorczyBrutto_AKTUALNY = false;
            // Becomes true as soon as one row passes validation. The finally below reports that
            // nothing was sent when it stays false.
            bool zMechanizmu_WyslalPrzelewyNormalne = false;

            try
            {
                // Starts at -1 and pre-increments. The SplitPay batch check can set i1 to a later
                // index, and the next increment then resumes just after it.
                for (int i1 = -1; ++i1 < ilePrzelewowWybrano;)
                {

                    // Each row gets its own session, which the finally of this iteration disposes,
                    // including when validation skips the row.
                    IAdoSession __sesja_iteracji = null;
                    try
                    {
                        #region Przygotowanie 

                        var dr = dtBrutto.Rows[i1];
                        int przelewID = Convert.ToInt32(dr["BZd_BZdID"]);

                        // Builds the label used in every message about this row: the NumerOpis
                        // value wrapped in cdcPrzelewNrBra, or the generic cdcPrzelew text when
                        // NumerOpis is empty.
                        numerOpisu = Convert.ToString(dr["NumerOpis"]);
                        if (!string.IsNullOrEmpty(numerOpisu))
                            numerOpisu = string.Format(CashAndBankResources.cdcPrzelewNrBra, numerOpisu);
                        else
                            numerOpisu = CashAndBankResources.cdcPrzelew;

                        #endregion

                        #region Harmonogramowanie Wysyłania Współliwego z SplitPay / Podpisami

                        // Phase scheduling, used only when batching was requested. Only the first
                        // row of a new phase triggers a switch: the open batch is flushed, and
                        // ekspZbiorczyBrutto is set for the phase. Signed rows are sent one by
                        // one, and unsigned SplitPay rows are batched again. For example, with
                        // rows A, B (plain, unsigned), C (plain, signed) and D, E (SplitPay,
                        // unsigned), batch {A, B} is flushed at C, C goes alone, and D opens a new
                        // batch that E joins.
                        if (ekspZbiorczyBrutto_AKTUALNY)
                        {
                            // A non-zero BZd_SplitPay marks a SplitPay row. A Podpisy count above
                            // zero marks a row that already carries a signature.
                            bool __przelewSplit_WYBIERANY= Convert.ToInt32(dr["BZd_SplitPay"]) != 0;
                            bool __przelew_MaPodpis__WYBIERANY = Convert.ToInt32(dr["Podpisy"]) > 0;
                            zmiana_ekspZbiorczyBrutto_AKTUALNY = false;
                            // An unsigned plain row only records the phase. It leaves
                            // ekspZbiorczyBrutto as it stands.
                            if (!__przelewSplit_WYBIERANY && !__przelew_MaPodpis__WYBIERANY)
                            {
                                //to jest przelew normalny, bez podpisu
                                zharmonogramowanyEtap_SplitPay = SplitPaySendPhase.NotSplitPayNoSignatures;
                            }
                            else if (zharmonogramowanyEtap_SplitPay != SplitPaySendPhase.NotSplitPayWithSignatures && !__przelewSplit_WYBIERANY && __przelew_MaPodpis__WYBIERANY)
                            {
                                if (ekspZbiorczyBrutto_AKTUALNY && NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0)
                                {
                                    FlushBatch(NewZbiorczeZdarzenie_NA);
                                    NewZbiorczeZdarzenie_NA = null;
                                }

                                //to jest przelew normalny, z podpisem
                                zharmonogramowanyEtap_SplitPay = SplitPaySendPhase.NotSplitPayWithSignatures;
                                // Rows of this phase go through DispatchPayment individually. The
                                // zmiana flag forces a fresh batch decision if batching is on
                                // again later.
                                ekspZbiorczyBrutto = false;
                                zmiana_ekspZbiorczyBrutto_AKTUALNY = true;
                            }
                            else if (zharmonogramowanyEtap_SplitPay != SplitPaySendPhase.SplitPayNoSignatures && __przelewSplit_WYBIERANY && !__przelew_MaPodpis__WYBIERANY)
                            {
                                if (ekspZbiorczyBrutto_AKTUALNY && NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0)
                                {
                                    FlushBatch(NewZbiorczeZdarzenie_NA);
                                    NewZbiorczeZdarzenie_NA = null;
                                }

                                //to jest przelew SplitPay, bez podpisu
                                zharmonogramowanyEtap_SplitPay = SplitPaySendPhase.SplitPayNoSignatures;
                                // Batching is restored from the caller's choice for unsigned
                                // SplitPay rows, after a signed phase may have turned it off.
                                ekspZbiorczyBrutto = ekspZbiorczyBrutto_AKTUALNY;
                                zmiana_ekspZbiorczyBrutto_AKTUALNY = true;
                                // SplitPay batches are never grouped by date or split by
                                // description length. The setting stays changed for the rest of
                                // this run.
                                this.expZbiorczyGrupujWgDat = false;
                                this.expZbiorczyDzielPrzelewy = false;
                            }
                            else if (zharmonogramowanyEtap_SplitPay != SplitPaySendPhase.SplitPayWithSignatures && __przelewSplit_WYBIERANY && __przelew_MaPodpis__WYBIERANY)
                            {
                                if (ekspZbiorczyBrutto_AKTUALNY && NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0)
                                {
                                    FlushBatch(NewZbiorczeZdarzenie_NA);
                                    NewZbiorczeZdarzenie_NA = null;
                                }

                                //to jest przelew SplitPay, z podpisem
                                zharmonogramowanyEtap_SplitPay = SplitPaySendPhase.SplitPayWithSignatures;
                                ekspZbiorczyBrutto = false;
                                zmiana_ekspZbiorczyBrutto_AKTUALNY = true;
                            }
                        }

                        #endregion


                        #region Walidacja


                        // Validation fills the US, ZUS, formal-ZUS, IC and UC flags that the batch
                        // or single export needs. A row that fails is skipped, and the validator
                        // has already written the reason to the log.
                        bool OP_US = false, OP_ZUS = false, OP_FormalnieZUS = false, OP_IC = false, OP_UC = false;  
                            //walidacja zapytań US/ZUS i innych parametrów wśród wybranych przelewów.. 
                            if (!SprawdzMozliwoscWyslaniaPrzelewu(dr, numerOpisu,
                                                                out OP_US,  out OP_ZUS, 
                                                                out OP_FormalnieZUS,
                                                                out OP_IC,  out OP_UC
                                                                   ))
                        {
                            continue;
                        }

                        // SplitPay-specific checks run only when a SplitPay mode is selected. A
                        // failing row is skipped the same way.
                        if (this.expSplitPay != SplitPayMode.None)
                        {
                            if (!BnkServicesCommonTools.SprawdzPrzelewSplitPay(numerOpisu, dr, false, log))
                            {
                                continue;
                            }
                        }

                        zMechanizmu_WyslalPrzelewyNormalne = true;   
                        #endregion

                        // Each row's event object is loaded by its ID in the fresh per-row
                        // session.
                        __sesja_iteracji = Context.OptimaAccess.CreateSession();

                        IZdarzenieKB zdarzenieKB = (IZdarzenieKB)__sesja_iteracji.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + przelewID.ToString());

                        #region Zbiorczy Eksport Przelewa -  NOWOŚĆ - NA    
                        // Batch path. The row either joins the open batch or closes it and opens a
                        // new one.
                        if (ekspZbiorczyBrutto)
                        {
                            //sprawdzenie czy biezace zdarzenie pasuje rodzajem do zbierania
                            string zdarzenieElixirO_CALOŚĆ_ŁĄCZONE_PODPISANE_SkarbonkowePrzelewyTestowe = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(zdarzenieKB, expZbiorczyWszystkieLinieElixir);

                            // The first argument tells the helper whether a batch is already open,
                            // so the computed length can account for joining onto existing text.
                            // The result is used only in the length-limit test below.
                            int novyDlugoscDoDoklejenia_Comber = BnkServicesCommonTools.ElixirOZbiorczy_ComputeElixirOBiezacyLengthToAdd((NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0),
                                                                                                                                            zdarzenieElixirO_CALOŚĆ_ŁĄCZONE_PODPISANE_SkarbonkowePrzelewyTestowe, expZbiorczyDzielPrzelewy, defaultDescriptionPrefix);

                            DateTime dataPrzelewZdarzOpisuCzysty_NA = ObliczDateZdarzenia(zdarzenieKB);
                            // A new batch starts when the phase just changed, when no batch is
                            // open, or when the row differs from the batch in counterparty type or
                            // ID, currency symbol, account number or SEPA flag. It also starts on
                            // a different date when grouping by date, or on a description that
                            // would exceed MAX_DESCRIPTION_LENGTH when splitting. Otherwise the
                            // row is appended.
                            if (zmiana_ekspZbiorczyBrutto_AKTUALNY
                                || NewZbiorczeZdarzenie_NA == null
                                || zdarzenieKB.Podmiot.PodmiotTyp != NewZbiorczeZdarzenie_NA.PodmiotTyp
                                || zdarzenieKB.Podmiot.ID != NewZbiorczeZdarzenie_NA.PodmiotID
                                || ((IWaluta)zdarzenieKB.Waluta).Symbol != NewZbiorczeZdarzenie_NA.zdarzenieCDC.Waluta
                                || zdarzenieKB.RachunekNr != NewZbiorczeZdarzenie_NA.zdarzenieCDC.RachunekNr
                                || ((zdarzenieKB.PrzelewSEPA != 0) != (NewZbiorczeZdarzenie_NA.zdarzenieCDC.PrzelewSEPA))
                                || ((expZbiorczyGrupujWgDat && dataPrzelewZdarzOpisuCzysty_NA != NewZbiorczeZdarzenie_NA.zdarzenieCDC.Data))
                                || ((expZbiorczyDzielPrzelewy && NewZbiorczeZdarzenie_NA.ElixirOZbiorczy.Length + 1 + novyDlugoscDoDoklejenia_Comber > MAX_DESCRIPTION_LENGTH))
                                )
                            {

                                string numerDokumentuWRaczyieJestWysylany = string.Empty;
                                //Wysyłanie poprzedniego Danego Zbiorczego Zdarzenia
                                if (zharmonogramowanyEtap_SplitPay == SplitPaySendPhase.SplitPayNoSignatures &&
                                     (
                                            zharmonogramowanyEtap_SplitPay == SplitPaySendPhase.SplitPayNoSignatures
                                     ))
                                {
                                    // Only in the unsigned SplitPay phase, a new batch first needs
                                    // the approval of
                                    // SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay, which sees the
                                    // whole table and the current index. On refusal the loop jumps
                                    // to the returned index, and this row is not batched.
                                    if (!BnkServicesCommonTools.SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay(Context, log, dtBrutto, dr, i1, zdarzenieKB, out int nowyIndex, out numerDokumentuWRaczyieJestWysylany))
                                    {
                                        i1 = nowyIndex;
                                        continue;
                                    }
                                }

                                // Sends the finished batch. The row's event is then reloaded in a
                                // new session before it opens the next batch.
                                if (NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0)
                                {
                                    FlushBatch(NewZbiorczeZdarzenie_NA);
                                    NewZbiorczeZdarzenie_NA = null;

                                    Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(__sesja_iteracji as IDisposable);

                                    __sesja_iteracji = Context.OptimaAccess.CreateSession();
                                    zdarzenieKB = (IZdarzenieKB)__sesja_iteracji.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + przelewID.ToString());
                                }

                                // The out parameter replaces the batch reference, so later rows
                                // compare against and append to this new batch.
                                StartNewBatch(
                                        zdarzenieKB, dr,
                                        zdarzenieElixirO_CALOŚĆ_ŁĄCZONE_PODPISANE_SkarbonkowePrzelewyTestowe,
                                        OP_US, OP_ZUS, OP_FormalnieZUS, OP_UC, OP_IC,
                                        out NewZbiorczeZdarzenie_NA
                                        );

                                // The document number returned by the SplitPay check is kept on
                                // the batch. It is assigned only in that phase.
                                if (zharmonogramowanyEtap_SplitPay == SplitPaySendPhase.SplitPayNoSignatures)                                
                                    NewZbiorczeZdarzenie_NA.SplitPayNrDok = numerDokumentuWRaczyieJestWysylany;
                                
                            }
                            else
                            {
                                zdarzenieElixirO_CALOŚĆ_ŁĄCZONE_PODPISANE_SkarbonkowePrzelewyTestowe = AppendToBatch(NewZbiorczeZdarzenie_NA, zdarzenieKB, dr);
                            }
                        }
                        #endregion Zbiorczy Eksport Przelewa -  NOWOŚĆ - NA   
                        else
                        {
                            // A row sent alone gets its own ExpImpID before it is dispatched.
                            zdarzenieKB.ExpImpID = zdarzenieKB.GenerujExpImpID();

                            DispatchPayment(__sesja_iteracji, zdarzenieKB, dr,
                                                      OP_US, OP_ZUS, OP_FormalnieZUS, OP_IC, OP_UC,
                                                      numerOpisu);                            
                        }

                    }
                    catch (Exception eksException)
                    {
                        // Any exception for a row is recorded with the row's label, and the loop
                        // moves on to the next row.
                        LogCDCError(eksException, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, numerOpisu));
                    }
                    finally
                    {
                        Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(__sesja_iteracji as IDisposable);
                    }

                    // A stop request ends the loop after the current row. The open batch is still
                    // flushed just below.
                    if (log != null && log.StopRequested)
                        break;
                }

                // The last open batch has no later row to trigger its flush, so it is sent here.
                if (ekspZbiorczyBrutto && NewZbiorczeZdarzenie_NA != null && NewZbiorczeZdarzenie_NA.BZdIDs.Count > 0)
                {
                    FlushBatch(NewZbiorczeZdarzenie_NA);  //wysłanie ostatniego przelewu
                    NewZbiorczeZdarzenie_NA = null;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on every exit from the loop block, including a rethrown exception, so the
                // level opened for the run is closed.
                if (!zMechanizmu_WyslalPrzelewyNormalne)
                {
                    log?.Append(EventType.Info, CashAndBankResources.cdcBrakPrzelewowDoWyslania);
                }
                log?.CloseLevel();
            }


            #region Nowość-połączenie ze sobą wszystkich wszystkich przedtstawionych zdarzeń --> do jednego komunikatu poniżej


            // Single-message mode. The rows gathered by PreparePayment and PrepareBatchPayment are
            // sent per list, each inside its own log level. A failure in one list is logged and
            // does not stop the others; only the first exception is kept and rethrown at the end.
            if (expWyslijJednymKomunikatem)
            {
                Exception lastsEceptionWithEmptySession = null;

                #region Komunikat operacji
                log?.OpenLevel(CashAndBankResources.cdcPrzesylaniePrzygotowanychPrzelewowDoSystemuBankowego);

                // All three lists empty, for example because every row failed validation, produces
                // a warning and no call to the bank.
                if ((this.domesticPayments.Count == 0) && (this.foreignPayments.Count == 0) && (this.sepaPayments.Count == 0))
                {
                    log?.Append(EventType.Warning, CashAndBankResources.cdcBrakPrzelewowDoWyslania);
                    log?.CloseLevel();
                    return;
                }
                #endregion

                if (this.domesticPayments.Count != 0)
                {
                    log?.OpenLevel(CashAndBankResources.cdcPrzelewyKrajowe);

                    try
                    {
                        // The two boolean arguments differ per list: false/false for domestic,
                        // true/false for foreign and true/true for SEPA.
                        SendPayments(this.domesticPayments, false, false);                        
                    }
                    catch (Exception lastsEceptionWithEmptySession_RED1)
                    {
                        logger.Error("Błąd wysyłki CDC przelewów krajowych.", lastsEceptionWithEmptySession_RED1);
                        // Later failures are only written to the technical log. The exception
                        // rethrown is the first one.
                        if (lastsEceptionWithEmptySession == null) lastsEceptionWithEmptySession = lastsEceptionWithEmptySession_RED1;

                    }
                    finally
                    {
                        log?.CloseLevel();
                    }
                }

                if (this.foreignPayments.Count != 0)
                {
                    log?.OpenLevel(CashAndBankResources.cdcPrzelewyZagraniczne);
                    try
                    {
                        SendPayments(this.foreignPayments, true, false);
                    }
                    catch (Exception lastsEceptionWithEmptySession_RED2)
                    {
                        logger.Error("Błąd wysyłki CDC przelewów zagranicznych.", lastsEceptionWithEmptySession_RED2);
                        if (lastsEceptionWithEmptySession == null) lastsEceptionWithEmptySession = lastsEceptionWithEmptySession_RED2;
                    }
                    finally
                    {
                        log?.CloseLevel();
                    }
                }

                if (this.sepaPayments.Count != 0)
                {
                    log?.OpenLevel(CashAndBankResources.cdcPrzelewySEPA);
                    try
                    {
                        SendPayments(this.sepaPayments, true, true);
                    }
                    catch(Exception lastsEceptionWithEmptySession_RED3)                                    
                    {
                        logger.Error("Błąd wysyłki CDC przelewów SEPA.", lastsEceptionWithEmptySession_RED3);
                        if (lastsEceptionWithEmptySession == null) lastsEceptionWithEmptySession = lastsEceptionWithEmptySession_RED3;
                    }
                    finally
                    {
                        log?.CloseLevel();
                    }
                }
                // Closes the level opened for the transmission before any rethrow, so the log
                // structure stays balanced.
                log?.CloseLevel();
                
                // Rethrown after every list has been attempted. The outer finally still disposes
                // the session.
                if (lastsEceptionWithEmptySession != null)                
                    throw lastsEceptionWithEmptySession;

            }
            #endregion
            }
            finally
            {
                // Disposes the session created for this run whether the method returned, threw or
                // was stopped.
                if (_session != null)
                    _session.Dispose();
            }

        }

        /// <summary>
        /// Opens the export session and loads the bank format and account by their IDs. For
        /// example, expFormatID 7 gives the filter "BFN_BFNID=7". It also fixes cdcVariant from the
        /// format. Any exception reaches WyslijPrzelewy, which logs it and ends the run.
        /// </summary>
        private IAdoSession CreateExportSession()
        {
            var __sesja = Context.OptimaAccess.CreateSession();

            //odczyt danych do obsługi wysyłki przelewu
            expFormat = (IBnkFormatWym)__sesja.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + expFormatID);
            BankAccount = (IRachunek)__sesja.CreateObject("CDN.Rachunki", "BRa_BRaID=" + expRachunekID);

            // The numeric CDCWariant of the format is cast to the enum. It is used to detect the
            // CDCXII variant during validation.
            cdcVariant = (CDCWariant)expFormat.CDCWariant;

            return __sesja;
        }

        /// <summary>
        /// Weryfikacja czy przy wyborze przelewów do wysyłki wszystko jest ok.
        /// </summary>
        public bool SprawdzMozliwoscWyslaniaPrzelewu(DataRow _dr, string _opisPrzelewuBiezacego, out bool _us, out bool _zus, out bool _typPodmiotuToZUS, out bool _ic, out bool _uc)
        {
            // The entity flags are computed first, so every out parameter is already set even when
            // the method returns false below.
            int _typPodmZUS;
            BnkServicesCommonTools.ObliczSzczegolowyTypPodmiotu(Context, _dr,
                                                                                  cdcVariant == CDCWariant.CDCXII, expRodzajDatyPrzelewu, this.expDataPrzelewu,
                                                                                  out _us, out _zus, out _typPodmiotuToZUS,
                                                                                  out _ic, out _uc, out _typPodmZUS);

            // General rules come from the shared helper. It receives the payment type, SplitPay
            // mode, single-message option and the account number of the loaded account, and it
            // logs the reason for a refusal.
            if (!BnkServicesCommonTools.SprawdzMozliwoscWyslaniaPrzelewu(_dr, this.expPaymentsType, this.expSplitPay,
                false, BnkFormatWym_XML_Rodzaj.Nieokreslony, expWyslijJednymKomunikatem, _opisPrzelewuBiezacego, false,
                this.BankAccount?.RachunekNr, this.log))
            {
                return false;
            }


            // With the DoNotSend option, a row that already has a send date and a CDC identifier
            // is refused while its last status code counts as pending. For example, a row whose
            // status is RJCT may be sent again.
            if (ResendOption == PaymentResendOptions.DoNotSend && !Optima.Common.Helpers.CommonExtensions.IsNullOrDBNull(_dr["BZd_CDCDataWyslania"]))
            {
                var ident = Convert.ToString(_dr["BZd_CDCIdent"]);
                var kodiSendowanegoDrugiRaz = Convert.ToString(_dr["BZd_CDCKodKomunikatu"]);

                if (!string.IsNullOrEmpty(ident))
                {
                    if (this.IsPendingStatus(kodiSendowanegoDrugiRaz))
                    {
                        Optima.Common.Logic.Log.LogHelper.LogError(logger, this.log, string.Format(CashAndBankResources.cdcBnkSendNiepoprawnyPrzelew_ZarejestrowanyWBnk, _opisPrzelewuBiezacego), null);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Validates one payment by its ID. It reads the same columns the export loader supplies
        /// and runs the row-based checks, discarding the flags. The NumerOpis column falls back
        /// from the full number to the foreign number to the description.
        /// </summary>
        public bool SprawdzMozliwoscWyslaniaPrzelewu(int _bzdID, string _opisPrzelewuBiezacego)
        {
            string sqlSelect = string.Format("SELECT BZd_BZdID, BZd_PodmiotTyp, BZd_PodmiotID, BZd_Termin, BZd_DataReal, BZd_RachunekNr, " +
                                             "NumerOpis = CASE WHEN IsNull(BZd_NumerPelny, '') <> '' THEN BZd_NumerPelny ELSE (CASE WHEN IsNull(BZd_NumerObcy, '') <> '' THEN BZd_NumerObcy ELSE IsNull(BZd_Opis, '') END) END, BZd_Stan, BZd_Kwota, BZd_KwotaRoz, BZd_Kierunek, BZd_CDCIdent, BZd_CDCKodKomunikatu, BZd_CDCDataWyslania, BZd_SplitPay, BZd_SplitPayKwotaVAT = IsNull(BZd_SplitPayKwotaVAT, 0), BZd_SplitPayNipE = IsNull(BZd_SplitPayNipE, ''), BZd_SplitPayNrDok = IsNull(BZd_SplitPayNrDok, ''), BZd_Waluta, BZd_PrzelewSEPA, PcPN_Status " +
                                             "FROM cdn.BnkZdarzenia LEFT OUTER JOIN cdn.PaczkiPrzelewowElem ON PcPE_BZdID = BZd_BZdID LEFT OUTER JOIN cdn.PaczkiPrzelewowNag ON PcPN_PcPNID = PcPE_PcPNID " +
                                             "WHERE BZd_BZdID = {0}", _bzdID);

            DataTable data = this.Context.Data.SqlUtils.GetSqlDataTable(sqlSelect, false);
            // No row for the ID means the payment no longer exists. This is logged with the
            // cdcPrzelewNieZostanieWyeksportowany_Usuniety message.
            if (data.Rows.Count == 0)
            {
                Optima.Common.Logic.Log.LogHelper.LogError(logger, this.log, string.Format(CashAndBankResources.cdcPrzelewNieZostanieWyeksportowany_Usuniety, _opisPrzelewuBiezacego), null);
                return false;
            }

            DataRow dr = data.Rows[0];
            var numerOpis = Convert.ToString(dr["NumerOpis"]);
            // The label built here uses a fixed format around NumerOpis and replaces the label
            // passed in for the row-based check.
            var opisPrzelewuBiezacego = string.Format("Przelew [{0}]", numerOpis);

            bool dummyOUT1 = false, dummyOUT2 = false, dummyOUT4 = false, dummyOUT6 = false, dummyOUT7 = false;
            return this.SprawdzMozliwoscWyslaniaPrzelewu(dr, opisPrzelewuBiezacego, out dummyOUT1, out dummyOUT2, out dummyOUT4, out dummyOUT6, out dummyOUT7);
        } 
        /// <summary>
        /// Returns true for every status code except RJCT and ACWC, the ISO 20022 codes for a
        /// rejected transaction and one accepted with change. Those two are the only codes that let
        /// an already-sent payment go out again.
        /// </summary>
        private bool IsPendingStatus(string statusCode)
        {
            return statusCode != Convert.ToString(global::CDCService.CDC.TransactionIndividualStatus3Code.RJCT) && statusCode != Convert.ToString(global::CDCService.CDC.TransactionIndividualStatus3Code.ACWC);
        }

        /// <summary>
        /// The last two parameters are in the order _uc, _ic, and callers pass OP_UC, OP_IC in
        /// that order.
        /// </summary>
        private void StartNewBatch(IZdarzenieKB _zdarzenieKB, DataRow _drPrzelew, string _zdarzenieElixirO_CALOŚĆ_PODPISANE_SKARBONKOWE, 
            bool _us, bool _zus, bool _typPodmiotuToZUS, bool _uc, bool _ic,
            out ZdarzenieZbiorcze __zdarzenieZbiorczeELixirO)
        {
            //zdarzenie bieżące jest nowe -> rozpoczęcie wysyłki nowego zbiorczego przelewu,
            __zdarzenieZbiorczeELixirO = new ZdarzenieZbiorcze();
            // Each batch gets its own CDC object and ID list, so nothing carries over from the
            // previously flushed batch.
            __zdarzenieZbiorczeELixirO.zdarzenieCDC = new ZdarzenieCDC();
            __zdarzenieZbiorczeELixirO.BZdIDs = new List<int>();

            // These counterparty keys are the ones the loop compares to decide whether a later row
            // may join this batch.
            __zdarzenieZbiorczeELixirO.PodmiotTyp = _zdarzenieKB.Podmiot.PodmiotTyp;
            __zdarzenieZbiorczeELixirO.PodmiotID = _zdarzenieKB.Podmiot.ID;
            __zdarzenieZbiorczeELixirO.PodmiotAkronim = _zdarzenieKB.Podmiot.Akronim;

            // The ExpImpID generated for the first event becomes the batch's identifier.
            // AppendToBatch copies it onto every later member.
            _zdarzenieKB.ExpImpID = _zdarzenieKB.GenerujExpImpID();

            // Passes the batch's CDC object by reference with the first event and its row. The
            // same call is repeated for each appended event.
            this.UstawZdarzenieCDC(ref __zdarzenieZbiorczeELixirO.zdarzenieCDC, _zdarzenieKB, _drPrzelew, true, false);
            #region Podpisy, rozgraniczenie US/ZUS i IC/UC
            // The validation flags of the first row are kept for the whole batch. Rows that join
            // later do not change them.
            __zdarzenieZbiorczeELixirO.zdarzenieCDC.podmiotToUS = _us;
            __zdarzenieZbiorczeELixirO.zdarzenieCDC.podmiotToZUS = _zus;

            __zdarzenieZbiorczeELixirO.zdarzenieCDC.typPodmiotuToZUS = _typPodmiotuToZUS;
            __zdarzenieZbiorczeELixirO.zdarzenieCDC.podmiotToIC = _ic;
            __zdarzenieZbiorczeELixirO.zdarzenieCDC.podmiotToUC = _uc;
            #endregion

            // The batch total starts at the first event's amount minus its settled amount. For
            // example, Kwota 1000 and KwotaRoz 300 give 700.
            __zdarzenieZbiorczeELixirO.Suma = _zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz;
            __zdarzenieZbiorczeELixirO.zdarzenieCDC.Kwota = __zdarzenieZbiorczeELixirO.Suma;
            // The first row's computed description starts the joined description that
            // AppendToBatch extends and the length limit measures.
            __zdarzenieZbiorczeELixirO.ElixirOZbiorczy = _zdarzenieElixirO_CALOŚĆ_PODPISANE_SKARBONKOWE;
            __zdarzenieZbiorczeELixirO.BZdIDs.Clear();
            __zdarzenieZbiorczeELixirO.BZdIDs.Add(_zdarzenieKB.ID);

            // Builds the batch number as counterparty acronym / currency / account number, with
            // "/SEPA" for SEPA events and "/date" when grouping by date. For example:
            // "ABC/EUR/123/SEPA".
            __zdarzenieZbiorczeELixirO.numerPrzelewuZbiorczego = __zdarzenieZbiorczeELixirO.PodmiotAkronim + "/"
                                                               + __zdarzenieZbiorczeELixirO.zdarzenieCDC.Waluta + "/"
                                                               + __zdarzenieZbiorczeELixirO.zdarzenieCDC.RachunekNr
                                                               + (_zdarzenieKB.PrzelewSEPA != 0 ? "/SEPA" : "")
                                                               + (this.expZbiorczyGrupujWgDat ? ("/" + __zdarzenieZbiorczeELixirO.zdarzenieCDC.Data.ToShortDateString()) : "");
            __zdarzenieZbiorczeELixirO.opisPrzelewuZbiorczego = String.Format(CashAndBankResources.cdcPrzelewZbiorczyNr,
                                                                              __zdarzenieZbiorczeELixirO.numerPrzelewuZbiorczego);
            // The SplitPay flag and NIP come from the first event. The VAT total starts at its VAT
            // amount, and AppendToBatch adds the VAT of each later event.
            __zdarzenieZbiorczeELixirO.SplitPay = (_zdarzenieKB.SplitPay != 0);
            __zdarzenieZbiorczeELixirO.SplitPaySumaKwotVAT = _zdarzenieKB.SplitPayKwotaVAT;
            __zdarzenieZbiorczeELixirO.SplitPayNipE = _zdarzenieKB.SplitPayNipE;
        }


        /// <summary>
        /// Adds an event to the open batch: it adds to the total and the SplitPay VAT, merges the
        /// description, shares the batch ExpImpID and records the event ID. For example, a total of
        /// 700 plus an event with Kwota 500 and KwotaRoz 0 gives 1200. It returns the event's own
        /// description.
        /// </summary>
        private string AppendToBatch(ZdarzenieZbiorcze _zdarzenieZbiorczeElixirO, IZdarzenieKB _zdarzenieKB, DataRow _drPrzelew)
        {
            _zdarzenieZbiorczeElixirO.Suma += (_zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz);
            _zdarzenieZbiorczeElixirO.zdarzenieCDC.Kwota = _zdarzenieZbiorczeElixirO.Suma;
            _zdarzenieZbiorczeElixirO.SplitPaySumaKwotVAT += _zdarzenieKB.SplitPayKwotaVAT;
            string zdarzenieElixirO_BIEŻĄCE = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(_zdarzenieKB, expZbiorczyWszystkieLinieElixir);
            // An empty joined description is simply replaced by the current event's text.
            if (string.IsNullOrEmpty(_zdarzenieZbiorczeElixirO.ElixirOZbiorczy))
            {
                _zdarzenieZbiorczeElixirO.ElixirOZbiorczy = zdarzenieElixirO_BIEŻĄCE;
            }
            else
            {
                // skoro opis jest niepusty, to wybieram po sobie
                bool __bylaFraza =
                    BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Zapłata za ", zdarzenieElixirO_BIEŻĄCE, ref _zdarzenieZbiorczeElixirO.ElixirOZbiorczy);
                // The known prefixes are tried in this order, and each is tried only while the
                // previous ones reported false. The helper alone decides how the two texts are
                // merged when it finds its phrase.
                if (!__bylaFraza)
                    __bylaFraza =
                        BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Zapłata za:", zdarzenieElixirO_BIEŻĄCE, ref _zdarzenieZbiorczeElixirO.ElixirOZbiorczy);
                if (!__bylaFraza)
                    __bylaFraza =
                        BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Wynagrodzenie za ", zdarzenieElixirO_BIEŻĄCE, ref _zdarzenieZbiorczeElixirO.ElixirOZbiorczy);
                if (!__bylaFraza)
                    __bylaFraza =
                        BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Wynagrodzenie za:", zdarzenieElixirO_BIEŻĄCE, ref _zdarzenieZbiorczeElixirO.ElixirOZbiorczy);
                // The configured default prefix is tried last, and only when it differs from the
                // four fixed phrases, so no phrase is attempted twice.
                if (!__bylaFraza && defaultDescriptionPrefix != "Zapłata za " && defaultDescriptionPrefix != "Zapłata za:" && defaultDescriptionPrefix != "Wynagrodzenie za " && defaultDescriptionPrefix != "Wynagrodzenie za:")
                    __bylaFraza =
                        BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(defaultDescriptionPrefix, zdarzenieElixirO_BIEŻĄCE, ref _zdarzenieZbiorczeElixirO.ElixirOZbiorczy);
                // With no prefix recognised, the texts are joined with a single space. For
                // example, "A" and "B" become "A B".
                if (!__bylaFraza)
                    _zdarzenieZbiorczeElixirO.ElixirOZbiorczy = _zdarzenieZbiorczeElixirO.ElixirOZbiorczy + " " + zdarzenieElixirO_BIEŻĄCE;
            }

            // Every member event carries the batch's ExpImpID, which ties all of them to the one
            // message sent for the batch.
            _zdarzenieKB.ExpImpID = _zdarzenieZbiorczeElixirO.zdarzenieCDC.ExpImpID;
            this.UstawZdarzenieCDC(ref _zdarzenieZbiorczeElixirO.zdarzenieCDC, _zdarzenieKB, _drPrzelew, true, false);
            // The member list drives the Count > 0 checks that decide when the batch is flushed.
            _zdarzenieZbiorczeElixirO.BZdIDs.Add(_zdarzenieKB.ID);

            return zdarzenieElixirO_BIEŻĄCE;
        }

        /// <summary>
        /// Routes a payment sent on its own. In single-message mode it is prepared and collected
        /// for the end-of-run send; otherwise ExportEvent exports it at once using the row's
        /// session.
        /// </summary>
        private void DispatchPayment(IAdoSession _zdarzenieSesja, IZdarzenieKB _zdarzenieKB, DataRow _drPrzelew,
                     bool _us, bool _zus, bool _typPodmiotuToZUS, bool _ic, bool _uc, string _opisPrzelewuBiezacego)
        {
            if (expWyslijJednymKomunikatem)
            {
                PreparePayment(_zdarzenieKB, _drPrzelew, _us, _zus, _typPodmiotuToZUS, _uc, _ic, _opisPrzelewuBiezacego);
                return;
            }

            ExportEvent(_zdarzenieKB, _drPrzelew, _us, _zus, _typPodmiotuToZUS, _uc, _ic, _opisPrzelewuBiezacego, _zdarzenieSesja);
        }

        /// <summary>
        /// Routes a finished batch the same way DispatchPayment routes single payments: it is
        /// collected in single-message mode and otherwise exported immediately through ExportBatch.
        /// </summary>
        private void FlushBatch(ZdarzenieZbiorcze _zdarzenieZbiorczeElixirO)
        {
            if (expWyslijJednymKomunikatem)
            {
                PrepareBatchPayment(_zdarzenieZbiorczeElixirO);
                return;
            }

            ExportBatch(_zdarzenieZbiorczeElixirO);
        }
        #endregion
    }
}
