/*
 * Builds an XML credit transfer file for the bank from outgoing payments selected in Optima, and
 * marks each exported payment as sent. WyslijPrzelewy drives the run. It copies the export
 * settings onto the shared CDCService and opens a session that loads the bank format and the
 * company account. It can load an existing file to append to, then reads the selected payments and
 * turns each row that passes the checks into a single or a collective
 * PaymentInstructionInformation3 kept in the przelewy list. ZapiszPrzelewyDoPliku then writes that
 * list one entry at a time, rewriting the file after each entry and updating the payment's state
 * in the database. When data come from a terminal client, the work is done on a server temp file
 * that is copied from and back to the client.
 */
using ADODB;
using CDCService.CDC;
using CDNBase;
using CDNHeal;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// klasa udostępniająca funkcjonalność wysyłania przelewów z Optimy do banku
    /// </summary>
    public class XMLService
    {
        /// <summary>
        /// Kontekst Optimy
        /// </summary>
        public OptimaContext Context;

        /// <summary>
        /// Serwis transferu danych do i z banku
        /// </summary>
        private CDCService cdcService;

        /// <summary>
        /// Sesja, na której wykonywane są dalsze czynności w Optimie
        /// </summary>
        private IAdoSession sesjaFormatow;

        /// <summary>
        /// ID Formatu do eksportu
        /// </summary>
        public int expFormatID;

        /// <summary>
        /// Format do eksportu
        /// </summary>
        private IBnkFormatWym formatWym;

        /// <summary>
        /// ID Rachunku bankowego firmy, z którego będą wysyłane przelewy
        /// </summary>
        public int expRachunekID;

        /// <summary>
        /// Rachunek bankowy firmy, z którego będą wysyłane przelewy
        /// </summary>
        private IRachunek rachunek;

        /// <summary>
        /// Część zapytania SQL odpowiedzialna za filtr
        /// </summary>
        public string expSqlFilter;

        /// <summary>
        /// Część zapytania SQL odpowiedzialna za sortowanie
        /// </summary>
        public string expSqlOrder;

        /// <summary>
        /// Zaznaczone wiersze - żeby dostać się do pól wykorzystywane są Bookmarki
        /// </summary>
        public Recordset expRSZaznaczenia;

        /// <summary>
        /// Typ przelewów, które chcemy wygenerować
        /// </summary>
        public PaymentType expPaymentsType;

        /// <summary>
        /// Do sprawdzania czy wysyłamy przelwy splitpay
        /// </summary>
        public SplitPayMode expSplitPay;

        /// <summary>
        /// Rodzaj daty przelewu (jaka data będzie ustawiona dla wygenerowanych przelewów bankowych)
        /// </summary>
        public PaymentsTransferDateType expRodzajDatyPrzelewu;

        /// <summary>
        /// Data przelewów
        /// </summary>
        public DateTime expDataPrzelewu;

        /// <summary>
        /// Czy przelewy mają być połączone w zbiorcze
        /// </summary>
        public bool expZbiorczy;

        /// <summary>
        /// Czy w tytule przelewu zbiorczego wykorzystać wszystkie linie tytułu (dwie, trzy lub cztery), a nie tylko pierwszą
        /// </summary>
        public bool expZbiorczyWszystkieLinieElixir;

        /// <summary>
        /// Czy podzielić tytuł zbiorczy na dwa przelewy, gdy nie mieści się w jednym
        /// </summary>
        public bool expZbiorczyDzielPrzelewy;

        /// <summary>
        /// Czy przelewy zbiorcze mają grupować wg dat przelewu bankowego
        /// </summary>
        public bool expZbiorczyGrupujWgDat;

        /// <summary>
        /// Przelewy do zapisania w pliku XML
        /// </summary>
        private List<RichPayment> przelewy;

        /// <summary>
        /// Zawartość pliku XML z przelewami
        /// </summary>
        private global::CDCService.CDC.TransferRequestType transferRequest;

        /// <summary>
        /// Pole okreslajace specyfikację xmla
        /// </summary>
        public string xmlDSpec;

        /// <summary>
        /// Pole okreslajace FName xmla
        /// </summary>
        public string xmlFName;

        /// <summary>
        /// Pełna nazwa pliku XML, do którego wygenerować przelewy
        /// </summary>
        private string xmlFileSpec;

        /// <summary>
        /// Plik tymczasowy na serwerze, wykorzystywany gdy plik XML znajduje się po stronie klienta terminalowego
        /// </summary>
        private string xmlFileSpecTemp;

        /// <summary>
        /// Czy dopisać przelewy do istniejącego pliku
        /// </summary>
        public bool DopiszDoPliku;

        /// <summary>
        /// Pole wyliczające ilość utworzonych przelewow
        /// </summary>
        private int iloscPrzelewow;

        /// <summary>
        /// Format wyliczający rodzaj xmla
        /// </summary>
        private BnkFormatWym_XML_Rodzaj xmlRodzaj;

        /// <summary>
        /// Czy format AGB
        /// </summary>
        private bool czyFormatAGB;

        /// <summary>
        /// Format xml w wersji pl
        /// </summary>
        private bool czyFormatPL;

        /// <summary>
        /// CDC wariant
        /// </summary>
        private CDCWariant cdcWariant;

        /// <summary>
        /// Log operacji
        /// </summary>
        private ILog log;

        /// <summary>
        /// Logger klasy
        /// </summary>
        private static readonly log4net.ILog logger;

        /// <summary>
        /// Konstruktor klasy XMLService
        /// </summary>
        /// <param name="_context">Kontekst Optimy</param>
        public XMLService(OptimaContext _context)
        {
            // The CDCService is created here but gets its export settings only when WyslijPrzelewy
            // copies them in. xmlFileSpec starts empty so that UstawNazwePliku builds the path
            // from xmlDSpec and xmlFName on the first run. On later runs of the same instance it
            // keeps that first path.
            Context = _context;
            cdcService = new CDCService(_context);

            xmlDSpec = string.Empty;
            xmlFName = string.Empty;
            xmlFileSpec = string.Empty;
            xmlFileSpecTemp = string.Empty;
            // These are defaults only: WyslijPrzelewy overwrites the XML kind from the loaded
            // format, and InicjalizujSesje overwrites the bank variant.
            xmlRodzaj = BnkFormatWym_XML_Rodzaj.BFW_Brak;
            cdcWariant = CDCWariant.CDC_Polska;
        }

        /// <summary>
        /// Procedura wysyłająca wybrane przelewy
        /// </summary>
        /// <param name="_weryfikujNumeryRachunkow">Czy przed wygenerowaniem przelewów weryfikować rachunki odbiorców?</param>
        /// <param name="_log">Obiekt drzewa, w którym będą logowane informacje z procesu obsługi żądania</param>
        public void WyslijPrzelewy(bool _weryfikujNumeryRachunkow, ILog _log)
        {
            // Kept in a field because the helpers below (file loading, serialization, state
            // updates) write to the same log tree that the caller passed in.
            log = _log;

            #region Sprawdzamy czy przelewy grupujemy wg dat
            // Because && binds tighter than ||, the test reads: not collective, or a date type
            // other than Completion and Employees. For example, a collective export with any other
            // date type clears date grouping before it reaches the CDCService.
            if (!this.expZbiorczy || this.expRodzajDatyPrzelewu != PaymentsTransferDateType.Completion && this.expRodzajDatyPrzelewu != PaymentsTransferDateType.Employees)
            {
                this.expZbiorczyGrupujWgDat = false;
            }
            #endregion

            #region Inicjalizacja CDCService
            // Every export option is copied onto the CDCService, whose checks, date calculation
            // and ZdarzenieCDC mapping read them. expAktualizujOpisyElixirO is forced to false for
            // this XML export whatever the caller set.
            this.cdcService.log = log;
            this.cdcService.cdcTypAkcji = CDCTypAkcji.Eksport;
            this.cdcService.expFormatID = this.expFormatID;
            this.cdcService.expRachunekID = this.expRachunekID;
            this.cdcService.expSqlFilter = this.expSqlFilter;
            this.cdcService.expSqlOrder = this.expSqlOrder;
            this.cdcService.expRSZaznaczenia = this.expRSZaznaczenia;
            this.cdcService.expPaymentsType = this.expPaymentsType;
            this.cdcService.expSplitPay = this.expSplitPay;
            this.cdcService.expRodzajDatyPrzelewu = this.expRodzajDatyPrzelewu;
            this.cdcService.expDataPrzelewu = this.expDataPrzelewu;
            this.cdcService.expAktualizujOpisyElixirO = false;
            this.cdcService.expZbiorczy = this.expZbiorczy;
            this.cdcService.expZbiorczyWszystkieLinieElixir = this.expZbiorczyWszystkieLinieElixir;
            this.cdcService.expZbiorczyDzielPrzelewy = this.expZbiorczyDzielPrzelewy;
            this.cdcService.expZbiorczyGrupujWgDat = this.expZbiorczyGrupujWgDat;
            // This local copy of the collective flag is what the loop consults. It is cleared for
            // a single selected row and for payment groups with signatures, while expZbiorczy
            // keeps the caller's original choice.
            bool zbiorczy = this.expZbiorczy;

            // A missing company name stops the export before any log level is opened. Both the
            // file header's initiating party and every debtor name are built from this value.
            if (string.IsNullOrEmpty(this.cdcService.nazwaFirmy))
            {
                throw new OptimaMessageException(Common.OptimaMessageId.OM33981);
            }
            #endregion

            #region log - typ wysyłanych przelewów (zwykłe / do US / ...)
            // Picks the caption for the outer log level from the payment type; a payment type
            // outside the listed ones leaves the caption empty.
            string logTypPrzelewow = string.Empty;
            if (this.expPaymentsType == PaymentType.NormalOnly || this.expPaymentsType == PaymentType.FromSelection)
            {
                if (this.expSplitPay == SplitPayMode.All)
                {
                    logTypPrzelewow = CashAndBankResources.cdcPrzelewyZwykleISplitPay;
                }
                if (this.expSplitPay == SplitPayMode.SplitPayOnly)
                {
                    logTypPrzelewow = CashAndBankResources.cdcPrzelewySplitPay;
                }
                else
                {
                    logTypPrzelewow = CashAndBankResources.cdcPrzelewyZwykle;
                }
            }
            else if (this.expPaymentsType == PaymentType.US)
            {
                logTypPrzelewow = CashAndBankResources.cdcPrzelewyUS;
            }
            else if (this.expPaymentsType == PaymentType.ZUS)
            {
                logTypPrzelewow = CashAndBankResources.cdcPrzelewyZUS;
            }

            // Opens the outer level for the whole export. Later code closes it, together with any
            // inner level still open, with CloseLevel calls.
            log?.OpenLevel(logTypPrzelewow);
            #endregion

            #region Inicjalizacja dostępu do bazy danych dla formatów bankowych
            try
            {
                // InicjalizujSesje also fills formatWym, rachunek and cdcWariant. If it fails, the
                // error is logged and the method returns, so no later step runs with those fields
                // unset.
                this.sesjaFormatow = this.InicjalizujSesje();
            }
            catch (Exception ex)
            {
                log?.Append(EventType.Error, string.Format(CashAndBankResources.cdcBladInicjalizacjiMechanizmuEksportu, ex.Message));
                log?.CloseLevel();
                return;
            }
            #endregion            

            #region Wczytanie definicji formatu
            // The numeric XML kind stored in the format definition is cast to the enum that the
            // builder methods compare against.
            this.xmlRodzaj = (BnkFormatWym_XML_Rodzaj)this.formatWym.XML_Rodzaj;
            this.czyFormatAGB = formatWym.XML_Rodzaj == (byte)BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN
                || formatWym.XML_Rodzaj == (byte)BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL;
            // czyFormatPL covers both AGB kinds and PL_Euro. It decides whether the company name
            // in a newly built file header keeps its Polish letters.
            this.czyFormatPL = this.xmlRodzaj == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN
                               || this.xmlRodzaj == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL
                               || this.xmlRodzaj == BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro;
            #endregion

            // A fresh list for this run. WczytajIstniejacyPlik adds the entries already in the
            // file before any new payment is mapped, so old entries stay ahead of new ones in the
            // output.
            this.przelewy = new List<RichPayment>();

            // The target path has to exist before CzyDopisacDoPliku checks whether there is a file
            // to append to.
            this.UstawNazwePliku();

            #region Ilość wyeksportowanych przelewów
            // Zero means no existing file was loaded. ZapiszPrzelewyDoPliku reads that as the cue
            // to build a new header instead of keeping the loaded one.
            this.iloscPrzelewow = 0;
            #endregion

            #region Wczytanie istniejącego pliku z przelewami
            if (this.CzyDopisacDoPliku())
            {
                try
                {
                    // A false result means the file belongs to a different company; the reason has
                    // already been logged, so only the level is closed here.
                    if (!this.WczytajIstniejacyPlik())
                    {
                        log?.CloseLevel();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A file that cannot be read or deserialized ends the export, and none of the
                    // payments is touched.
                    Optima.Common.Logic.Log.LogHelper.LogError(null, _log, string.Format(CashAndBankResources.cdcNieUdaloSieWczytacLubZdeserializowacPlikuXML, ex.Message), ex);
                    log?.CloseLevel();
                    // In terminal mode the client file was copied into the server temp file, which
                    // is deleted on this exit.
                    if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                    {
                        this.UsunPlikTymczasowy();
                    }
                    return;
                }
            }
            #endregion

            #region Wczytanie przelewów z bazy danych
            // Reads the rows to send from the marked rows or from the SQL filter and order,
            // limited by payment type, date type and split-pay mode. The collective flag is passed
            // so the reader can take it into account.
            DataTable dataTableZPrzelewami = BnkServicesCommonTools.WczytajPrzelewyDoWyslania(this.expZbiorczy, this.expRSZaznaczenia, this.expSqlFilter, this.expSqlOrder, this.expPaymentsType, this.expRodzajDatyPrzelewu, this.expSplitPay, this.Context, this.log);

            // anulowanie
            if (dataTableZPrzelewami == null)
            {
                log?.CloseLevel();
                return;
            }                        

            // The row count is cached because the loop below compares its own index against it on
            // every pass.
            int dataTableZPrzelewamiRowCount = dataTableZPrzelewami.Rows.Count;
            if (dataTableZPrzelewamiRowCount == 0)
            {
                // Nothing matched the selection, so the message is logged and the temp copy of any
                // appended file is removed.
                log?.Append(EventType.Info, CashAndBankResources.cdcBrakPrzelewowDoWyslania);
                log?.CloseLevel();
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                {
                    this.UsunPlikTymczasowy();
                }
                return;
            }           
            #endregion

            #region Weryfikujemy rachunki dla nowych przelewów
            // When verification is requested, a single recipient account that fails verification
            // stops the whole export before any payment is mapped.
            if (_weryfikujNumeryRachunkow && BnkServicesCommonTools.WeryfikujNumeryRachunkow(dataTableZPrzelewami, this.Context, this.sesjaFormatow, WorkMode.Normal, this.log).Count > 0)
            {
                return;
            }
            #endregion

            #region Wykluczamy z tworzenia przelewu zbiorczego pojedynczy przelew (np przy uruchomieniu eksportu dla zaznaczonego pojedynczego przelewu)
            // One selected payment is never wrapped into a collective. Collective mode and date
            // grouping are switched off here, both in this class and on the CDCService.
            if (dataTableZPrzelewamiRowCount == 1)
            {
                zbiorczy = false;
                this.expZbiorczyGrupujWgDat = false;
                this.cdcService.expZbiorczyGrupujWgDat = false;
            }
            #endregion

            #region Właściwe przetwarzanie wskazanych przelewów

            #region Zmienne wykorzystywane do obsługi komunikatów dla użytkownika
            // The per-row session is created inside the loop and disposed in the loop's finally.
            // After the loop it is null again, and that null is what the final
            // DodajPrzelewZbiorczy call receives.
            IAdoSession sesja = null;

            // opis przelewu używany w komunikatach, które mogą pojawić się w trakcie eksportu
            string opisPrzelewu = string.Empty;
            #endregion

            #region Zmienne do przetwarzania płatności zbiorczych
            // Accumulator for the collective transfer being built: the shared ZdarzenieCDC, the
            // IDs of the payments folded into it, their total and the combined title. It is
            // replaced whenever a collective is emitted.
            ZdarzenieZbiorcze zdarzenieZbiorcze = new ZdarzenieZbiorcze();
            zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
            zdarzenieZbiorcze.BZdIDs = new List<int>();
            // Remembers the collective choice after the single-row check. The split-pay phase
            // logic switches zbiorczy off for signed groups and restores it from this value for
            // split-pay groups without signatures.
            bool zbiorczyPoczatkowo = zbiorczy;
            // Phase of the current group, compared with each row's split-pay flag and signature
            // count. nowaGrupa then forces the next collective row to start a new transfer even if
            // its data match the open one.
            SplitPaySendPhase fazaSplitPay = SplitPaySendPhase.NotSplitPayNoSignatures;
            bool nowaGrupa = false;
            #endregion

            // Inner log level for analysing the rows. The catch below closes both this level and
            // the outer one before rethrowing.
            log?.OpenLevel(CashAndBankResources.cdcAnalizaPrzelewowDoWyslania);
            try
            {
                // domyślny początek opisu przelewu
                string domyslnyPoczatekOpisu = Context.ConfigAccess.GetValue("DomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych");

                #region Pętla po wskazanych przelwach

                // The index is advanced at the top of each pass, so a continue inside the try
                // still moves on. The split-pay check can also move the loop forward: it sets
                // indeks to nastepnyIndeks, and the next pass starts at nastepnyIndeks + 1.
                int indeks = -1;
                while (true)
                {
                    try
                    {
                        indeks++;
                        if (indeks >= dataTableZPrzelewamiRowCount)
                        {
                            break;
                        }

                        // podstawowe informacje o przelewie
                        DataRow bZdRow = dataTableZPrzelewami.Rows[indeks];
                        // BZd_BZdID identifies the payment for the business object and the later
                        // state update. NumerOpis only feeds the description used in log messages.
                        int bZdID = Convert.ToInt32(bZdRow["BZd_BZdID"]);
                        string numerPrzelewuOpisowo = Convert.ToString(bZdRow["NumerOpis"]);

                        opisPrzelewu = string.Format(CashAndBankResources.cdcPrzelewNrBra, numerPrzelewuOpisowo);

                        #region  SplitPay - kontrola odpowiedniego stanu płatności przed wysłaniem zbiorczej płatności do banku
                        // The phase logic runs only when the export started as collective. For an
                        // initially single export every row goes through DodajPrzelewPojedynczy.
                        if (zbiorczyPoczatkowo)
                        {
                            // Example: rows A and B have neither split pay nor signatures, and row
                            // C is split pay without signatures. A and B keep the phase
                            // NotSplitPayNoSignatures and can share one collective. At C the phase
                            // changes, so the A+B collective is emitted, the phase becomes
                            // SplitPayNoSignatures and C starts a new group.
                            bool isSplitPay = Convert.ToInt32(bZdRow["BZd_SplitPay"]) != 0;
                            bool maPodpisy = Convert.ToInt32(bZdRow["Podpisy"]) > 0;
                            nowaGrupa = false;

                            if (!isSplitPay && !maPodpisy)
                            {
                                // This case neither closes the open collective nor changes
                                // zbiorczy, so the row joins the current collective when its
                                // recipient, currency, account and other keys match.
                                fazaSplitPay = SplitPaySendPhase.NotSplitPayNoSignatures;
                            }
                            else if (fazaSplitPay != SplitPaySendPhase.NotSplitPayWithSignatures && !isSplitPay && maPodpisy)
                            {
                                // dokończ budowanie bieżącej płatności zbiorczej i rozpocznij nową grupę
                                if (zbiorczyPoczatkowo && zdarzenieZbiorcze.BZdIDs.Count > 0)
                                {
                                    // The collective built so far is emitted before the phase
                                    // switch, and the accumulator is replaced so the next group
                                    // starts empty.
                                    this.DodajPrzelewZbiorczy(zdarzenieZbiorcze, sesja, zdarzenieZbiorcze.ElixirOZbiorczy);
                                    zdarzenieZbiorcze = new ZdarzenieZbiorcze();
                                    zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
                                    zdarzenieZbiorcze.BZdIDs = new List<int>();
                                }

                                fazaSplitPay = SplitPaySendPhase.NotSplitPayWithSignatures;

                                // Signed payments that are not split pay are sent one by one;
                                // zbiorczy stays off until a later split-pay group without
                                // signatures restores it.
                                zbiorczy = false;
                                nowaGrupa = true;
                            }
                            else if (fazaSplitPay != SplitPaySendPhase.SplitPayNoSignatures && isSplitPay && !maPodpisy)
                            {
                                if (zbiorczyPoczatkowo && zdarzenieZbiorcze.BZdIDs.Count > 0)
                                {
                                    this.DodajPrzelewZbiorczy(zdarzenieZbiorcze, sesja, zdarzenieZbiorcze.ElixirOZbiorczy);
                                    zdarzenieZbiorcze = new ZdarzenieZbiorcze();
                                    zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
                                    zdarzenieZbiorcze.BZdIDs = new List<int>();
                                }

                                fazaSplitPay = SplitPaySendPhase.SplitPayNoSignatures;
                                // Split-pay payments without signatures are collected again. Date
                                // grouping and splitting stay off for the rest of the run and
                                // reach the CDCService through the assignments after this block.
                                zbiorczy = zbiorczyPoczatkowo;
                                this.expZbiorczyGrupujWgDat = false;
                                this.expZbiorczyDzielPrzelewy = false;
                                nowaGrupa = true;
                            }
                            else if (fazaSplitPay != SplitPaySendPhase.SplitPayWithSignatures && isSplitPay && maPodpisy)
                            {
                                if (zbiorczyPoczatkowo && zdarzenieZbiorcze.BZdIDs.Count > 0)
                                {
                                    this.DodajPrzelewZbiorczy(zdarzenieZbiorcze, sesja, zdarzenieZbiorcze.ElixirOZbiorczy);
                                    zdarzenieZbiorcze = new ZdarzenieZbiorcze();
                                    zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
                                    zdarzenieZbiorcze.BZdIDs = new List<int>();
                                }

                                fazaSplitPay = SplitPaySendPhase.SplitPayWithSignatures;

                                // Signed split-pay payments are also sent one by one.
                                zbiorczy = false;
                                nowaGrupa = true;
                            }
                        }
                        #endregion

                        // These flags are copied again on every row because the phase logic above
                        // may have cleared them part way through the run.
                        this.cdcService.expZbiorczyGrupujWgDat = this.expZbiorczyGrupujWgDat;
                        this.cdcService.expZbiorczyDzielPrzelewy = this.expZbiorczyDzielPrzelewy;

                        // Each row gets its own session. The business objects loaded through it
                        // live only until the finally block disposes it.
                        sesja = Context.OptimaAccess.CreateSession();

                        bool czyPrzelewDoUS = false;
                        bool czyPrzelewDoZUS = false;
                        bool czyPodmiotJestZUS = false;
                        bool czyPrzelewDoUC = false;
                        bool czyPrzelewDoIC = false;

                        // The CDCService decides whether this row may be sent and sets the US,
                        // ZUS, UC and IC flags through the out parameters. A refusal skips the row
                        // without mapping anything; any message about it is left to that service.
                        if (!cdcService.SprawdzMozliwoscWyslaniaPrzelewu(
                                bZdRow, opisPrzelewu, 
                                out czyPrzelewDoUS, out czyPrzelewDoZUS, out czyPodmiotJestZUS, out czyPrzelewDoUC, out czyPrzelewDoIC
                            ))
                        {
                            continue;
                        }
                        // With split pay in play, the row also has to pass the split-pay check, or
                        // it is skipped.
                        if (this.expSplitPay != SplitPayMode.No && !BnkServicesCommonTools.SprawdzPrzelewSplitPay(opisPrzelewu, bZdRow, false, this.log))
                        {
                            continue;
                        }

                        // Loads the payment as a business object through the row's session,
                        // filtered by its ID.
                        IZdarzenieKB iZdarzenieKB = (IZdarzenieKB)sesja.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bZdID);

                        if (zbiorczy)
                        {
                            // oblicz elixirO dla aktualnego przelewu
                            string elixirOBiezacy = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(iZdarzenieKB, this.expZbiorczyWszystkieLinieElixir);

                            // The length of text this row would add to the combined title is
                            // computed up front, taking the default title start into account. The
                            // grouping test below needs it.
                            int dlugoscDoDodania = BnkServicesCommonTools.ElixirOZbiorczy_ComputeElixirOBiezacyLengthToAdd
                            (
                                zdarzenieZbiorcze.BZdIDs.Count > 0, 
                                elixirOBiezacy, 
                                this.expZbiorczyDzielPrzelewy, 
                                domyslnyPoczatekOpisu
                            );

                            // The execution date the CDCService computes for this row; it matters
                            // only when date grouping is on.
                            DateTime calculatedDate = (cdcService.ObliczDateZdarzenia(bZdRow));

                            // A new collective starts when the phase asked for one, or when this
                            // row differs from the open collective in recipient type or ID,
                            // currency symbol, account number or SEPA flag. It also starts on a
                            // different computed date when date grouping is on, and when appending
                            // would pass 140 characters with splitting on. Example: a
                            // 120-character title plus one separator plus 25 new characters gives
                            // 146 > 140.
                            if (nowaGrupa || (iZdarzenieKB.Podmiot.PodmiotTyp != zdarzenieZbiorcze.PodmiotTyp || iZdarzenieKB.Podmiot.ID != zdarzenieZbiorcze.PodmiotID || ((IWaluta)iZdarzenieKB.Waluta).Symbol != zdarzenieZbiorcze.zdarzenieCDC.Waluta || iZdarzenieKB.RachunekNr != zdarzenieZbiorcze.zdarzenieCDC.RachunekNr || (iZdarzenieKB.PrzelewSEPA != 0) != zdarzenieZbiorcze.zdarzenieCDC.PrzelewSEPA) || (this.expZbiorczyGrupujWgDat && calculatedDate != zdarzenieZbiorcze.zdarzenieCDC.Data || this.expZbiorczyDzielPrzelewy && zdarzenieZbiorcze.ElixirOZbiorczy.Length + 1 + dlugoscDoDodania > 140))
                            {
                                string splitPayNrDok = string.Empty;
                                // For a split-pay group without signatures, a helper decides from
                                // the following rows whether the collective may go out. If it may
                                // not, the loop resumes after nastepnyIndeks, so the rows up to
                                // there are not exported in this run. The helper also returns the
                                // document number stored on the new collective.
                                if (fazaSplitPay == SplitPaySendPhase.SplitPayNoSignatures && fazaSplitPay == SplitPaySendPhase.SplitPayNoSignatures && !BnkServicesCommonTools.SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay(this.Context, log, dataTableZPrzelewami, bZdRow, indeks, iZdarzenieKB, out int nastepnyIndeks, out splitPayNrDok))
                                {
                                    indeks = nastepnyIndeks;
                                    continue;
                                }
                                
                                // Only a collective that already holds payments is emitted; the
                                // very first group has nothing to close.
                                if (zdarzenieZbiorcze.BZdIDs.Count > 0)
                                {
                                    try
                                    {
                                        this.DodajPrzelewZbiorczy(zdarzenieZbiorcze, sesja, zdarzenieZbiorcze.ElixirOZbiorczy);
                                        // The emitted collective is logged with its total,
                                        // formatted to two decimals, and its currency, followed by
                                        // the description of the row that starts the next
                                        // collective.
                                        log?.OpenLevel(string.Format(CashAndBankResources.cdcPrzelewZbiorczyLacznaWartosc, zdarzenieZbiorcze.opisPrzelewuZbiorczego, zdarzenieZbiorcze.Suma.ToString("0.00"), zdarzenieZbiorcze.zdarzenieCDC.Waluta));
                                        zdarzenieZbiorcze = new ZdarzenieZbiorcze();
                                        zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
                                        zdarzenieZbiorcze.BZdIDs = new List<int>();
                                        log?.Append(EventType.Info, opisPrzelewu);

                                    }
                                    catch (Exception ex)
                                    {
                                        // If emitting the old collective fails, the failure is
                                        // logged against the current row's description. The
                                        // accumulator is still reset, so this row can start a new
                                        // collective.
                                        cdcService.LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, opisPrzelewu));

                                        zdarzenieZbiorcze = new ZdarzenieZbiorcze();
                                        zdarzenieZbiorcze.zdarzenieCDC = new ZdarzenieCDC();
                                        zdarzenieZbiorcze.BZdIDs = new List<int>();
                                        log?.Append(EventType.Info, opisPrzelewu);
                                    }
                                    // The payment is loaded again through the same session, by its
                                    // ID, before it seeds the new collective.
                                    iZdarzenieKB = (IZdarzenieKB)sesja.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bZdID.ToString());
                                }
                                else
                                {
                                    log?.Append(EventType.Info, opisPrzelewu);
                                }

                                // Seeds the new collective from this row: recipient, mapped
                                // transfer data, IDs, total, title and split-pay values.
                                this.UstawZdarzenieZbiorcze(
                                    iZdarzenieKB,
                                    bZdRow,
                                    elixirOBiezacy,
                                    czyPrzelewDoUS,
                                    czyPrzelewDoZUS,
                                    czyPodmiotJestZUS,
                                    czyPrzelewDoUC,
                                    czyPrzelewDoIC,
                                    ref zdarzenieZbiorcze
                                );

                                // The split-pay document number is kept only for groups in the
                                // split-pay-without-signatures phase. Other collectives leave it
                                // as set by UstawZdarzenieZbiorcze.
                                if (fazaSplitPay == SplitPaySendPhase.SplitPayNoSignatures)
                                {
                                    zdarzenieZbiorcze.SplitPayNrDok = splitPayNrDok;
                                }
                            }
                            else
                            {
                                // The row matches the open collective, so its amount and title are
                                // merged into it instead of starting a new transfer.
                                log?.Append(EventType.Info, opisPrzelewu);

                                // dopisz do elixirO kolejnego przelewu
                                elixirOBiezacy = this.DodajDoZdarzeniaZbiorczego(zdarzenieZbiorcze, bZdRow, domyslnyPoczatekOpisu, iZdarzenieKB);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Maps the row straight into one payment entry. A failure is
                                // logged for this row only, and the loop goes on.
                                this.DodajPrzelewPojedynczy(
                                    iZdarzenieKB, 
                                    bZdRow, 
                                    czyPrzelewDoUS, 
                                    czyPrzelewDoZUS, 
                                    czyPodmiotJestZUS, 
                                    czyPrzelewDoIC, 
                                    czyPrzelewDoUC, 
                                    sesja,
                                    opisPrzelewu
                                );
                                log?.Append(EventType.Info, opisPrzelewu);
                            }
                            catch (Exception ex)
                            {
                                cdcService.LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, opisPrzelewu));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure on a row is logged with that row's description, and
                        // the next row is processed.
                        cdcService.LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, opisPrzelewu));
                    }
                    finally
                    {
                        (sesja as IDisposable).DisposeIfNotNull();
                        // Cleared so that the finally on the next pass, and the code after the
                        // loop, never see a disposed session.
                        sesja = null;
                    }

                    // A stop request ends the loop after the current row. Payments already mapped
                    // into przelewy are still written to the file below.
                    if (this.log != null && this.log.StopRequested)
                    {
                        break;
                    }
                }
                #endregion

                #region Ostatni przelew zbiorczy
                // The loop emits a collective only when the next row starts another one, so the
                // last open collective has to be emitted here.
                if (zbiorczy && zdarzenieZbiorcze != null && zdarzenieZbiorcze.BZdIDs.Count > 0)
                {
                    try
                    {
                        this.DodajPrzelewZbiorczy(zdarzenieZbiorcze, sesja, zdarzenieZbiorcze.ElixirOZbiorczy);
                        log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzelewZbiorczyLacznaWartosc, zdarzenieZbiorcze.opisPrzelewuZbiorczego, zdarzenieZbiorcze.Suma.ToString("0.00"), zdarzenieZbiorcze.zdarzenieCDC.Waluta));
                        // Cleared after a successful emit. On failure the object is kept so the
                        // catch can still name its title.
                        zdarzenieZbiorcze = null;
                    }
                    catch (Exception ex)
                    {
                        cdcService.LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, zdarzenieZbiorcze.opisPrzelewuZbiorczego));
                    }
                }
                #endregion

                log?.CloseLevel();
            }
            catch
            {
                // Closes the analysis level and the outer level before rethrowing, which keeps the
                // log tree balanced for the caller.
                log?.CloseLevel();
                log?.CloseLevel();
                throw;
            }
            finally
            {
                // The server copy of an appended file is no longer needed here, because its
                // entries already sit in przelewy. ZapiszPrzelewyDoPliku serializes to the temp
                // path anew.
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                {
                    this.UsunPlikTymczasowy();
                }
            }
            #endregion

            #region Serializacja do pliku XML formatu TransferRequestType
            // Nothing was mapped, or the only entries came from the loaded file and none of them
            // was added. Nothing is written and the outer level is closed.
            if (this.przelewy.Count == 0)
            {
                log?.Append(EventType.Info, CashAndBankResources.cdcBrakPrzelewowDoWyslania);
                log?.CloseLevel();
            }
            else
            {
                // Inner level for writing. The first CloseLevel closes it, and the one after the
                // try closes the outer payment-type level.
                log?.OpenLevel(CashAndBankResources.cdcWysylaniePrzelewowXML);

                try
                {
                    this.ZapiszPrzelewyDoPliku();
                    log?.CloseLevel();
                }
                catch
                {
                    log?.CloseLevel();
                    log?.CloseLevel();
                    throw;
                }
                finally
                {
                    if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                    {
                        this.UsunPlikTymczasowy();
                    }
                }

                log?.CloseLevel();
            }
            #endregion
        }

        /// <summary>
        /// Inicjalizacja dostępu do bazy danych dla formatów bankowych
        /// </summary>
        /// <returns></returns>
        private IAdoSession InicjalizujSesje()
        {
            // The session is kept in sesjaFormatow for the rest of the run. formatWym and rachunek
            // are loaded through it, and the builder methods use them later.
            IAdoSession sesja = Context.OptimaAccess.CreateSession();

            formatWym = (IBnkFormatWym)sesja.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + this.expFormatID);
            rachunek = (IRachunek)sesja.CreateObject("CDN.Rachunki", "BRa_BRaID=" + this.expRachunekID);

            // The bank variant read from the format selects the variant-specific branches when the
            // XML is built (service level placement, SDVA detection, SEPA party data, address
            // splitting).
            cdcWariant = (CDCWariant)formatWym.CDCWariant;

            return sesja;
        }

        /// <summary>
        /// Wczytanie istniejącego pliku z przelewami
        /// </summary>
        /// <returns></returns>
        private bool WczytajIstniejacyPlik()
        {
            // In terminal mode the client file is first copied to the server temp path, and the
            // rest of the method reads that copy.
            string sciezkaPliku;
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                this.PobierzPlikZKlienta(); sciezkaPliku = xmlFileSpecTemp;
            }
            else
            {
                sciezkaPliku = xmlFileSpec;
            }

            // plik zawiera kilka elementów Document bez wspólnego elementu głównego, dlatego przed deserializacją opakowujemy je w TransferRequestType
            string zawartoscPliku = File.ReadAllText(sciezkaPliku);

            // A file written by SerializujDoPliku has Document elements with xsi and xsd
            // attributes and no TransferRequestType root. The first two replacements wrap each
            // Document that follows a '>' (for example the XML declaration) in a root element. The
            // third strips the xsi and xsd attributes again, so the serializer sees Document with
            // only its default namespace.
            zawartoscPliku = zawartoscPliku
                .Replace("><Document", "><TransferRequestType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><Document")
                .Replace("</Document>", "</Document></TransferRequestType>")
                .Replace("<Document xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=", "<Document xmlns=");

            // przygotuj deserializację
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(TransferRequestType));            
            
            using (TextReader textReader = new StringReader(zawartoscPliku))
            {
                // deserializacja zawartości pliku
                this.transferRequest = (TransferRequestType)xmlSerializer.Deserialize(textReader);

                #region Weryfikacja - czy plik XML zawiera przelewy tej samej firmy co aktualnie zalogowana?
                // The group header carries the initiating party name, which is compared with this
                // company's name.
                GroupHeader32 naglowek = transferRequest.Document.CstmrCdtTrfInitn.GrpHdr;

                // Both names are compared after RemoveDiacritics(false), so a file whose header
                // name differs from the current company only in Polish letters still counts as the
                // same company.
                string nazwaFirmyWPlikuXML = this.cdcService.NormString(cdcService.nazwaFirmy);

                if (naglowek.InitgPty.Nm.RemoveDiacritics(false) != nazwaFirmyWPlikuXML.RemoveDiacritics(false))
                {
                    Optima.Common.Logic.Log.LogHelper.LogError(logger, log, CashAndBankResources.cdcWysylaniePrzelewowXMLNazwaFirmyRozniSie, null);
                    if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                    {
                        this.UsunPlikTymczasowy();
                    }
                    return false;
                }
                #endregion

                // The number of loaded entries becomes the starting count. Being nonzero, it tells
                // ZapiszPrzelewyDoPliku to keep this header and continue numbering after these
                // entries.
                this.iloscPrzelewow = transferRequest.Document.CstmrCdtTrfInitn.PmtInf.Length;

                // dodaj wszystkie przelewy, które już są w pliku
                for (int i = 0; i < transferRequest.Document.CstmrCdtTrfInitn.PmtInf.Length; i++)
                {
                    // A null source object marks the entry as loaded from the file.
                    // ZapiszPrzelewyDoPliku copies such entries straight into the output without
                    // any check or database update.
                    przelewy.Add(new RichPayment(transferRequest.Document.CstmrCdtTrfInitn.PmtInf[i], null, String.Empty));
                }
            }

            return true;
        }

        /// <summary>
        /// Rozpoczęcie nowego przelewu zbiorczego na podstawie bieżącego przelewu
        /// </summary>
        /// <param name="iZdarzenieKB"></param>
        /// <param name="bZdRow"></param>
        /// <param name="elixirOBiezacy"></param>
        /// <param name="czyPrzelewDoUS"></param>
        /// <param name="czyPrzelewDoZUS"></param>
        /// <param name="czyPodmiotJestZUS"></param>
        /// <param name="czyPrzelewDoUC"></param>
        /// <param name="czyPrzelewDoIC"></param>
        /// <param name="zdarzenieZbiorcze"></param>
        private void UstawZdarzenieZbiorcze(IZdarzenieKB iZdarzenieKB, DataRow bZdRow, string elixirOBiezacy, bool czyPrzelewDoUS, bool czyPrzelewDoZUS, bool czyPodmiotJestZUS, bool czyPrzelewDoUC, bool czyPrzelewDoIC, ref ZdarzenieZbiorcze zdarzenieZbiorcze)
        {
            // The recipient type and ID stored here are the keys that the loop's grouping test
            // compares against later rows; the short name becomes part of the collective's number.
            zdarzenieZbiorcze.PodmiotTyp = iZdarzenieKB.Podmiot.PodmiotTyp;
            zdarzenieZbiorcze.PodmiotID = iZdarzenieKB.Podmiot.ID;
            zdarzenieZbiorcze.PodmiotAkronim = iZdarzenieKB.Podmiot.Akronim;

            // Maps the first payment into the shared ZdarzenieCDC that will represent the whole
            // collective.
            this.cdcService.UstawZdarzenieCDC(ref zdarzenieZbiorcze.zdarzenieCDC, iZdarzenieKB, bZdRow, true, true);

            // The ExpImpID generated for the first payment becomes the ID of the whole collective.
            // DodajDoZdarzeniaZbiorczego copies it onto every later member, and
            // AktualizujPrzelewZbiorczy stores it on all of them.
            zdarzenieZbiorcze.zdarzenieCDC.CDCIdentKomunikatu = GenerujIdentKomunikatu();
            zdarzenieZbiorcze.zdarzenieCDC.ExpImpID = iZdarzenieKB.GenerujExpImpID();
            zdarzenieZbiorcze.zdarzenieCDC.podmiotToUS = czyPrzelewDoUS;
            zdarzenieZbiorcze.zdarzenieCDC.podmiotToZUS = czyPrzelewDoZUS;
            zdarzenieZbiorcze.zdarzenieCDC.typPodmiotuToZUS = czyPodmiotJestZUS;
            zdarzenieZbiorcze.zdarzenieCDC.podmiotToIC = czyPrzelewDoIC;
            zdarzenieZbiorcze.zdarzenieCDC.podmiotToUC = czyPrzelewDoUC;

            // The collective total starts at the amount minus KwotaRoz; for example 1000 minus 250
            // gives 750.
            zdarzenieZbiorcze.Suma = iZdarzenieKB.Kwota - iZdarzenieKB.KwotaRoz;
            zdarzenieZbiorcze.ElixirOZbiorczy = elixirOBiezacy;

            // The list is cleared before the ID is added, so a reused accumulator cannot carry IDs
            // from an earlier group.
            zdarzenieZbiorcze.BZdIDs.Clear();
            zdarzenieZbiorcze.BZdIDs.Add(iZdarzenieKB.ID);

            // Example: short name ABC, currency PLN, account 111 and date grouping on give
            // "ABC/PLN/111" plus "/SEPA" when the payment is SEPA and "/" plus the short date. The
            // opis built from it names the collective in log messages.
            zdarzenieZbiorcze.numerPrzelewuZbiorczego = zdarzenieZbiorcze.PodmiotAkronim + "/" + zdarzenieZbiorcze.zdarzenieCDC.Waluta + "/" + zdarzenieZbiorcze.zdarzenieCDC.RachunekNr + (iZdarzenieKB.PrzelewSEPA != 0 ? "/SEPA" : "") + (this.expZbiorczyGrupujWgDat ? ("/" + zdarzenieZbiorcze.zdarzenieCDC.Data.ToShortDateString()) : "");
            zdarzenieZbiorcze.opisPrzelewuZbiorczego = string.Format(CashAndBankResources.cdcPrzelewZbiorczyNr, zdarzenieZbiorcze.numerPrzelewuZbiorczego);

            // Split-pay flag and NIP come from the first payment. DodajDoZdarzeniaZbiorczego adds
            // later VAT amounts to SplitPaySumaKwotVAT.
            zdarzenieZbiorcze.SplitPay = iZdarzenieKB.SplitPay != 0;
            zdarzenieZbiorcze.SplitPaySumaKwotVAT = iZdarzenieKB.SplitPayKwotaVAT;
            zdarzenieZbiorcze.SplitPayNipE = iZdarzenieKB.SplitPayNipE;
        }

        /// <summary>
        /// Dopisanie bieżącego przelewu do przelewu zbiorczego
        /// </summary>
        /// <param name="zdarzenieZbiorcze"></param>
        /// <param name="bZdRow"></param>
        /// <param name="domyslnyPoczatekOpisu"></param>
        /// <param name="iZdarzenieKB"></param>
        /// <returns></returns>
        private string DodajDoZdarzeniaZbiorczego(ZdarzenieZbiorcze zdarzenieZbiorcze, DataRow bZdRow, string domyslnyPoczatekOpisu, IZdarzenieKB iZdarzenieKB)
        {
            #region Zwiększ sumę przelewu zbiorczego o kwotę aktualnej płatności
            // The same amount-minus-KwotaRoz rule as in UstawZdarzenieZbiorcze. Example: a
            // collective at 750 plus a payment of 300 with 0 in KwotaRoz gives 1050.
            zdarzenieZbiorcze.Suma += iZdarzenieKB.Kwota - iZdarzenieKB.KwotaRoz;
            zdarzenieZbiorcze.SplitPaySumaKwotVAT += iZdarzenieKB.SplitPayKwotaVAT;
            #endregion

            #region Oblicz elixirO dla aktualnego przelewu
            string elixirOBiezacy = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(iZdarzenieKB, this.expZbiorczyWszystkieLinieElixir);
            #endregion

            #region Elixir O      

            // An empty combined title simply takes this payment's title, without any phrase
            // handling.
            if (string.IsNullOrEmpty(zdarzenieZbiorcze.ElixirOZbiorczy))
            {
                zdarzenieZbiorcze.ElixirOZbiorczy = elixirOBiezacy;
            }
            else
            {
                // gdy opis kolejnej płatności rozpoczyna się od tej samej frazy (np. Zapłata za), to odrzucamy ten tekst, żeby nie wyświetlać go wiele razy
                bool addSuccess = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Zapłata za ", elixirOBiezacy, ref zdarzenieZbiorcze.ElixirOZbiorczy);

                if (!addSuccess)
                {
                    addSuccess = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Zapłata za:", elixirOBiezacy, ref zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                if (!addSuccess)
                {
                    addSuccess = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Wynagrodzenie za ", elixirOBiezacy, ref zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                if (!addSuccess)
                {
                    addSuccess = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze("Wynagrodzenie za:", elixirOBiezacy, ref zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                // The configured default start is tried only when it is not one of the four fixed
                // phrases, so no phrase is attempted twice.
                if (!addSuccess
                    && domyslnyPoczatekOpisu != "Zapłata za "
                    && domyslnyPoczatekOpisu != "Zapłata za:"
                    && domyslnyPoczatekOpisu != "Wynagrodzenie za "
                    && domyslnyPoczatekOpisu != "Wynagrodzenie za:")
                {
                    addSuccess = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(domyslnyPoczatekOpisu, elixirOBiezacy, ref zdarzenieZbiorcze.ElixirOZbiorczy);
                }
                
                if (!addSuccess) 
                {
                    // When no phrase applies, the titles are joined with a single space; for
                    // example "A" and "B" become "A B". Length is limited only later, when the
                    // title is cut to 140 characters.
                    zdarzenieZbiorcze.ElixirOZbiorczy += " " + elixirOBiezacy;
                }
            }
            #endregion

            // This payment takes the collective's shared ExpImpID before it is mapped again into
            // the shared ZdarzenieCDC.
            iZdarzenieKB.ExpImpID = zdarzenieZbiorcze.zdarzenieCDC.ExpImpID;
            // The shared ZdarzenieCDC is mapped again from the latest member, and a new message
            // ident is generated. The amount written later still comes from Suma, because
            // DodajPrzelewZbiorczy overwrites Kwota.
            cdcService.UstawZdarzenieCDC(ref zdarzenieZbiorcze.zdarzenieCDC, iZdarzenieKB, bZdRow, true, true);
            zdarzenieZbiorcze.zdarzenieCDC.CDCIdentKomunikatu = GenerujIdentKomunikatu();
            zdarzenieZbiorcze.BZdIDs.Add(iZdarzenieKB.ID);

            return elixirOBiezacy;
        }

        /// <summary>
        /// Procedura przygotowuje przelew pojedynczy do zapisu w pliku XML - przemapowanie danych z obiektu IZdarzenieKB
        /// </summary>
        /// <param name="iZdarzenieKB">Przelew, którego dotyczy aktualizacja</param>
        /// <param name="bZdRow">Wiersz przelewu</param>
        /// <param name="czyPrzelewDoUS">Czy przelew do US</param>
        /// <param name="czyPrzelewDoZUS">Czy przelew do ZUS</param>
        /// <param name="czyPodmiotJestZUS">Czy podmiot jest typu ZUS</param>
        /// <param name="czyPrzelewDoIC">Czy przelew do IC</param>
        /// <param name="czyPrzelewDoUC">Czy przelew do UC</param>
        /// <param name="sesja">Sesja</param>
        /// <param name="opisPrzelewu">Opis przelewu używany w komunikatach</param>
        private void DodajPrzelewPojedynczy(IZdarzenieKB iZdarzenieKB, DataRow bZdRow, bool czyPrzelewDoUS, bool czyPrzelewDoZUS, bool czyPodmiotJestZUS, bool czyPrzelewDoIC, bool czyPrzelewDoUC, IAdoSession sesja, string opisPrzelewu)
        {
            // A single transfer gets its own ZdarzenieCDC. It is mapped with false as the first
            // flag, where collectives pass true.
            ZdarzenieCDC zdarzenieCDC = new ZdarzenieCDC();

            this.cdcService.UstawZdarzenieCDC(ref zdarzenieCDC, iZdarzenieKB, bZdRow, false, true);

            zdarzenieCDC.CDCIdentKomunikatu = GenerujIdentKomunikatu();

            // Kept on the event so that ZapiszPrzelewyDoPliku can use this description in its
            // checks and log messages at write time.
            zdarzenieCDC.opisPrzelewuBiezacego = opisPrzelewu;

            zdarzenieCDC.podmiotToUS = czyPrzelewDoUS;
            zdarzenieCDC.podmiotToZUS = czyPrzelewDoZUS;
            zdarzenieCDC.typPodmiotuToZUS = czyPodmiotJestZUS;
            zdarzenieCDC.podmiotToIC = czyPrzelewDoIC;
            zdarzenieCDC.podmiotToUC = czyPrzelewDoUC;

            // The new ExpImpID is set both on the business object and on the event. It becomes the
            // EndToEndId in the XML and is stored on the payment by UstawStanWyslany.
            iZdarzenieKB.ExpImpID = iZdarzenieKB.GenerujExpImpID();
            zdarzenieCDC.ExpImpID = iZdarzenieKB.ExpImpID;

            // The title is the four ElixirO lines joined without separators and cut to 140
            // characters.
            UstawPlatnoscWTablicySerializacjiDlaPrzelewuPojedynczego(zdarzenieCDC, BnkServicesCommonTools.TruncStr(iZdarzenieKB.ElixirO1 + iZdarzenieKB.ElixirO2 + iZdarzenieKB.ElixirO3 + iZdarzenieKB.ElixirO4, 140));
        }

        /// <summary>
        /// Procedura przygotowuje przelew zbiorczy do zapisu w pliku XML - przemapowanie danych z obiektu ZdarzenieZbiorcze
        /// </summary>
        /// <param name="zdarzenieZbiorcze"></param>
        /// <param name="sesja"></param>
        /// <param name="elixirOZbiorczy"></param>
        private void DodajPrzelewZbiorczy(ZdarzenieZbiorcze zdarzenieZbiorcze, IAdoSession sesja, string elixirOZbiorczy)
        {
            // A new message ident is generated for each emitted collective.
            zdarzenieZbiorcze.zdarzenieCDC.CDCIdentKomunikatu = GenerujIdentKomunikatu();

            // The amount written for a collective is the accumulated total, not the amount of the
            // last member mapped into the shared event.
            zdarzenieZbiorcze.zdarzenieCDC.Kwota = zdarzenieZbiorcze.Suma;

            // The accumulator itself is passed so the builder can read the split-pay total, NIP
            // and document number from it. The combined title is cut to 140 characters.
            UstawPlatnoscWTablicySerializacjiDlaPrzelewuPojedynczego(zdarzenieZbiorcze, BnkServicesCommonTools.TruncStr(zdarzenieZbiorcze.ElixirOZbiorczy, 140));
        }

        /// <summary>
        /// Procedura zapisuje jeden przelew - wypełnienie wszystkich pól XML dla przelewu, dodanie przelewu do zbioru do serializacji
        /// </summary>
        /// <param name="propertyZdarzenieCDC">Przelew pojedynczy (ZdarzenieCDC) lub zbiorczy (ZdarzenieZbiorcze)</param>
        /// <param name="opisPrzelewu">Tytuł przelewu</param>
        private void UstawPlatnoscWTablicySerializacjiDlaPrzelewuPojedynczego(object propertyZdarzenieCDC, string opisPrzelewu)
        {
            // The source is a single ZdarzenieCDC or a ZdarzenieZbiorcze whose shared event
            // carries the transfer data. Any other type returns without adding an entry.
            ZdarzenieCDC zdarzenie;
            bool splitPay;
            if (propertyZdarzenieCDC is ZdarzenieCDC)
            {
                zdarzenie = propertyZdarzenieCDC as ZdarzenieCDC;
                splitPay = zdarzenie.SplitPay;
            }
            else if (propertyZdarzenieCDC is ZdarzenieZbiorcze)
            {
                zdarzenie = (propertyZdarzenieCDC as ZdarzenieZbiorcze).zdarzenieCDC;
                splitPay = (propertyZdarzenieCDC as ZdarzenieZbiorcze).SplitPay;
            }
            else { return; }

            // In this method only the two AGB kinds count as SEPA. This flag selects the SEPA
            // party data, the service level, the creditor account shape and the charge bearer.
            bool czyFormatSEPA = formatWym.XML_Rodzaj == (byte)BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN 
                || formatWym.XML_Rodzaj == (byte)BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL;

            BnkFormatWym_XML_Rodzaj rodzajXML = BnkFormatWym_XML_Rodzaj.BFW_Brak;
            rodzajXML = (BnkFormatWym_XML_Rodzaj)formatWym.XML_Rodzaj;

            // True when the transfer's currency equals the system currency. Together with CelBank
            // it selects the domestic branch with clearing member IDs instead of the BIC-based
            // foreign branch.
            bool waluta = zdarzenie.Waluta == Context.OptimaAccess.SystemCurrencySymbol;

            bool zachowajZnakiPL;

            // Passed negated to the RemoveDiacritics calls on the debtor name, ElixirO lines,
            // recipient name and address, and on the title.
            zachowajZnakiPL = rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro
                || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL
                || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN;

            // A transfer whose four title lines are all empty is rejected with an exception. The
            // caller logs the exception as a payment that was not exported.
            if (string.IsNullOrEmpty(zdarzenie.ElixirO1 + zdarzenie.ElixirO2 + zdarzenie.ElixirO3 + zdarzenie.ElixirO4))
            {
                throw new OptimaMessageException(Common.OptimaMessageId.OM33984);
            }

            // przygotowanie zapisu do pliku XML

            // sekcja PmtInf
            PaymentInstructionInformation3 paymentInstructionInformation3 = new PaymentInstructionInformation3();
            // Each payment gets its own PmtInf block holding one transaction, with batch booking
            // disabled and the event date as the requested execution date.
            paymentInstructionInformation3 = new PaymentInstructionInformation3();
            paymentInstructionInformation3.PmtMtd = PaymentMethod3Code.TRF;
            paymentInstructionInformation3.PmtInfId = "20016";
            paymentInstructionInformation3.NbOfTxs = "1";
            paymentInstructionInformation3.BtchBookgSpecified = true;
            paymentInstructionInformation3.BtchBookg = false;
            paymentInstructionInformation3.ReqdExctnDt = zdarzenie.Data;
            paymentInstructionInformation3.Dbtr = new PartyIdentification324();
            paymentInstructionInformation3.Dbtr.Nm = this.cdcService.NormString(this.cdcService.nazwaFirmy);

            // przy przelewach do US w formacie BFW_XML_CelBank nazwa zleceniodawcy może mieć maksymalnie 35 znaków
            if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank && zdarzenie.podmiotToUS)
            {
                paymentInstructionInformation3.Dbtr.Nm = paymentInstructionInformation3.Dbtr.Nm.Sub(0,
                    35);
            }

            paymentInstructionInformation3.Dbtr.Nm = paymentInstructionInformation3.Dbtr.Nm.RemoveDiacritics(!zachowajZnakiPL);
            
            // The company address and the country code of the company bank's address feed the
            // debtor's postal address, which is built only when at least one of them is not empty.
            string string0 = this.cdcService.NormString(BnkServicesCommonTools.AdresFirmy(Context, 35, zachowajZnakiPL));
            string string1 = this.cdcService.NormString(BnkServicesCommonTools.KodKraju(((IAdres)this.rachunek.Bank.Adres).Kraj, Context));

            if (!string.IsNullOrEmpty(string0) || !string.IsNullOrEmpty(string1))
            {
                paymentInstructionInformation3.Dbtr.PstlAdr = new PostalAddress63();
                // A company address under 70 characters goes into one address line. At 70 or more,
                // PodzielStringNaDwa splits it into two lines at 70, with the Singpay variant
                // passed as a flag; for example, a 90-character address gives two lines.
                if (string0.Length < 70)
                {
                    if (!string.IsNullOrEmpty(string0))
                    {
                        paymentInstructionInformation3.Dbtr.PstlAdr.AdrLine = new string[1];
                        paymentInstructionInformation3.Dbtr.PstlAdr.AdrLine[0] = this.cdcService.NormString(string0);
                    }
                }
                else
                {
                    paymentInstructionInformation3.Dbtr.PstlAdr.AdrLine = new string[2];
                    cdcService.PodzielStringNaDwa(string0, ref paymentInstructionInformation3.Dbtr.PstlAdr.AdrLine[0], ref paymentInstructionInformation3.Dbtr.PstlAdr.AdrLine[1], 70, cdcWariant == CDCWariant.CDC_Singpay);
                }
                if (!string.IsNullOrEmpty(string1))
                {
                    paymentInstructionInformation3.Dbtr.PstlAdr.Ctry = string1;
                }
            }
            // The ElixirO lines are rewritten in place on the event, so the tax parsing and the
            // split-pay title below work on the converted text.
            zdarzenie.ElixirO1 = zdarzenie.ElixirO1.RemoveDiacritics(!zachowajZnakiPL);
            zdarzenie.ElixirO2 = zdarzenie.ElixirO2.RemoveDiacritics(!zachowajZnakiPL);
            zdarzenie.ElixirO3 = zdarzenie.ElixirO3.RemoveDiacritics(!zachowajZnakiPL);
            zdarzenie.ElixirO4 = zdarzenie.ElixirO4.RemoveDiacritics(!zachowajZnakiPL);

            paymentInstructionInformation3.CdtTrfTxInf = new CreditTransferTransactionInformation10[1];
            paymentInstructionInformation3.CdtTrfTxInf[0] = new CreditTransferTransactionInformation10();
            paymentInstructionInformation3.CdtTrfTxInf[0].Purp = new Purpose2Choice2();
            paymentInstructionInformation3.CdtTrfTxInf[0].Purp.ItemElementName = ItemChoiceType54.Prtry;

            // PL_Euro gets one purpose code and every other kind gets the other.
            if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].Purp.Item = "FRGN";
            }
            else
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].Purp.Item = "PLKR";
            }

            // SEPA party data for the CDC_Polska variant. Tags 1 to 4 fill the debtor, the
            // ultimate debtor, the creditor and the ultimate creditor, and each part is set only
            // when the helper returns a value.
            if (czyFormatSEPA && cdcWariant == CDCWariant.CDC_Polska)
            {
                var dbtrId = this.cdcService.BZdCDCSEPAInfo2XmlTag(
                    zdarzenie, 
                    1, 
                    czyFormatSEPA,
                    true
                );
                if (dbtrId != null)
                {
                    if (paymentInstructionInformation3.Dbtr == null)
                    {
                        paymentInstructionInformation3.Dbtr = new PartyIdentification324();
                    }
                    paymentInstructionInformation3.Dbtr.Id = dbtrId;                    
                }
                var ultmtDbtrId = this.cdcService.BZdCDCSEPAInfo2XmlTag(
                    zdarzenie, 
                    2, 
                    czyFormatSEPA,
                    true
                );
                if (ultmtDbtrId != null)
                {
                    if (paymentInstructionInformation3.CdtTrfTxInf[0].UltmtDbtr == null)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].UltmtDbtr = new PartyIdentification324();
                    }
                    paymentInstructionInformation3.CdtTrfTxInf[0].UltmtDbtr.Nm = this.cdcService.NormString(zdarzenie.CDCSEPAInfoPierwZlec.Nazwa.RemoveDiacritics(false));
                    paymentInstructionInformation3.CdtTrfTxInf[0].UltmtDbtr.Id = ultmtDbtrId;                    
                }
                var cdtrId = this.cdcService.BZdCDCSEPAInfo2XmlTag(
                    zdarzenie, 
                    3, 
                    czyFormatSEPA,
                    true
                );
                if (cdtrId != null)
                {
                    if (paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr == null)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr = new PartyIdentification324();
                    }
                    paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id = cdtrId;                    
                }
                var ultmtCdtrId = this.cdcService.BZdCDCSEPAInfo2XmlTag(
                    zdarzenie, 
                    4, 
                    czyFormatSEPA,
                    true
                );
                if (ultmtCdtrId != null)
                {
                    if (paymentInstructionInformation3.CdtTrfTxInf[0].UltmtCdtr == null)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].UltmtCdtr = new PartyIdentification324();
                    }
                    paymentInstructionInformation3.CdtTrfTxInf[0].UltmtCdtr.Nm = this.cdcService.NormString(zdarzenie.CDCSEPAInfoFinalOdb.Nazwa.RemoveDiacritics(false));
                    paymentInstructionInformation3.CdtTrfTxInf[0].UltmtCdtr.Id = ultmtCdtrId;                    
                }
            }

            // A payment counts as an office transfer only in the system currency. A
            // foreign-currency payment to an office gets no tax block or tax purpose.
            bool czyPrzelewDoUrzedu = zdarzenie.podmiotToUrzad && waluta;

            // The tax block is built only for office transfers in non-SEPA kinds.
            if (!czyFormatSEPA && czyPrzelewDoUrzedu)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].Tax = new TaxInformation32();
                paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Dbtr = new TaxParty22();
                paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd = new TaxRecord12[1];
                paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0] = new TaxRecord12();

                if (zdarzenie.podmiotToUS || zdarzenie.podmiotToIC || zdarzenie.podmiotToUC)
                {
                    string identyfikator = string.Empty;
                    string okres = string.Empty;
                    string symbolFormularza = string.Empty;
                    int pierwszySeparator = -1;
                    int drugiSeparator = -1;
                    int trzeciSeparator = -1;

                    #region Wyznaczam identyfikator oraz okres podatku
                    // Example: ElixirO1 "ABCD1234/XY/24M05" has its first "/" at index 8, so
                    // identyfikator is "1234". The second "/" is at 11, so okres is "24M05" and
                    // becomes "2024M05" once the "20" prefix is added.
                    if (zdarzenie.ElixirO1.Length > 4)
                    {
                        pierwszySeparator = zdarzenie.ElixirO1.IndexOf("/", 4);
                    }
                    if (pierwszySeparator >= 0)
                    {
                        identyfikator = zdarzenie.ElixirO1.Substring(4, pierwszySeparator - 4);

                        drugiSeparator = zdarzenie.ElixirO1.IndexOf("/", pierwszySeparator + 1);

                        if (drugiSeparator >= 0)
                        {
                            okres = zdarzenie.ElixirO1.Substring(drugiSeparator + 1);
                            okres = "20" + okres;
                        }
                    }
                    #endregion

                    #region Wyznaczam symbol formularza i informacje dodatkowe
                    // Separators are reset because the same variables are reused for scanning
                    // ElixirO2.
                    pierwszySeparator = -1;
                    drugiSeparator = -1;
                    trzeciSeparator = -1;
                    string informacjaDodatkowa = string.Empty;

                    bool znalezionoTXT = false;
                    // The scan records the first three "/" positions. For IC and UC it also takes
                    // the text after the last "/", unless a "/" preceded by "TXT" has been found.
                    // Example: "A/B/TXT/info" yields "info" as the additional information and
                    // "TXT" as the form symbol, taken between the second and third separators.
                    for (int i = 0; i < zdarzenie.ElixirO2.Length; i++)
                    {
                        if (zdarzenie.ElixirO2.Sub(i, 1) == "/")
                        {
                            if (pierwszySeparator == -1)
                            {
                                pierwszySeparator = i;
                            }
                            else if (drugiSeparator == -1)
                            {
                                drugiSeparator = i;
                            }
                            else if (trzeciSeparator == -1)
                            {
                                trzeciSeparator = i;
                            }
                            if (zdarzenie.podmiotToIC || zdarzenie.podmiotToUC)
                            {
                                if (zdarzenie.ElixirO2.Length > i + "TXT".Length
                                    && (zdarzenie.ElixirO2.Sub(i - 3, 3) == "TXT"))
                                {
                                    informacjaDodatkowa = zdarzenie.ElixirO2.Sub(i + 1);
                                    znalezionoTXT = true;
                                }
                                else if (!znalezionoTXT)
                                {
                                    informacjaDodatkowa = zdarzenie.ElixirO2.Sub(i + 1);
                                }
                            }
                        }
                    }
                    // The form symbol is the text between the second and third "/", or everything
                    // after the second "/" when there is no third one.
                    if (drugiSeparator >= 0)
                    {
                        if (trzeciSeparator >= 0)
                        {
                            symbolFormularza = zdarzenie.ElixirO2.Sub(drugiSeparator + 1, trzeciSeparator - drugiSeparator - 1);
                        }
                        else
                        {
                            symbolFormularza = zdarzenie.ElixirO2.Sub(drugiSeparator + 1);
                        }
                    }
                    #endregion

                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Dbtr.RegnId = this.cdcService.NormString(identyfikator);

                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].Tp = this.cdcService.NormString(okres);

                    // CelBank drops the first two characters of a period of four or more
                    // characters; for example "2024M05" becomes "24M05".
                    if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank && paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].Tp.Length >= 4)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].Tp = paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].Tp.Sub(2);
                    }

                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].FrmsCd = this.cdcService.NormString(symbolFormularza);

                    // The additional information goes out only for IC and UC transfers, and only
                    // when the scan found some.
                    if ((zdarzenie.podmiotToIC || zdarzenie.podmiotToUC) && !string.IsNullOrEmpty(informacjaDodatkowa))
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].AddtlInf = this.cdcService.NormString(informacjaDodatkowa);
                    }
                }
                else if (zdarzenie.podmiotToZUS)
                {
                    // For ZUS the first three title lines go unparsed into TaxId, RegnId and Tp.
                    string string2 = zdarzenie.ElixirO1;
                    string string3 = zdarzenie.ElixirO2;
                    string string4 = zdarzenie.ElixirO3;
                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Dbtr.TaxId = this.cdcService.NormString(string2);
                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Dbtr.RegnId = this.cdcService.NormString(string3);
                    paymentInstructionInformation3.CdtTrfTxInf[0].Tax.Rcrd[0].Tp = this.cdcService.NormString(string4);
                }
            }

            // The payment's ExpImpID is used as the end-to-end ID, which ties the bank entry back
            // to the exported payment.
            paymentInstructionInformation3.DbtrAcct = new CashAccount163();
            paymentInstructionInformation3.DbtrAcct.Id = new AccountIdentification4Choice3();
            paymentInstructionInformation3.CdtTrfTxInf[0].PmtId = new PaymentIdentification1();
            paymentInstructionInformation3.CdtTrfTxInf[0].PmtId.EndToEndId = zdarzenie.ExpImpID;

            BnkServicesCommonTools.RachunekNrKodKrajuAkcja akcjaKoduKraju = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob;
            // Domestic branch, taken for the system currency and always for CelBank. CelBank puts
            // the account text directly into the account choice, other kinds wrap it in a generic
            // identification. Both banks are identified by clearing member numbers under a fixed
            // clearing system code.
            if (waluta || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank)
            {
                if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank)
                {
                    paymentInstructionInformation3.DbtrAcct.Id.Item = this.cdcService.NormString(BnkServicesCommonTools.BnkRachunekNr(this.rachunek.RachunekNr, akcjaKoduKraju, ((IAdres)this.rachunek.Bank.Adres).Kraj, Context));
                }
                else
                {
                    GenericAccountIdentification13 genericAccountIdentification13 = new GenericAccountIdentification13();
                    genericAccountIdentification13.Id = this.cdcService.NormString(BnkServicesCommonTools.BnkRachunekNr(this.rachunek.RachunekNr, akcjaKoduKraju, ((IAdres)this.rachunek.Bank.Adres).Kraj, Context));
                    paymentInstructionInformation3.DbtrAcct.Id.Item = genericAccountIdentification13;
                }
                paymentInstructionInformation3.DbtrAgt = new BranchAndFinancialInstitutionIdentification43();
                paymentInstructionInformation3.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                paymentInstructionInformation3.DbtrAgt.FinInstnId.ClrSysMmbId = new ClearingSystemMemberIdentification23();
                paymentInstructionInformation3.DbtrAgt.FinInstnId.ClrSysMmbId.MmbId = this.cdcService.NormString(rachunek.Bank.Numer);
                paymentInstructionInformation3.DbtrAgt.FinInstnId.ClrSysMmbId.ClrSysId = new ClearingSystemIdentification2Choice3();
                paymentInstructionInformation3.DbtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.Item = "PLKNR";
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt = new BranchAndFinancialInstitutionIdentification43();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId = new ClearingSystemMemberIdentification23();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.MmbId = this.cdcService.NormString(zdarzenie.NRBBanku);
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId = new ClearingSystemIdentification2Choice3();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.Item = "PLKNR";
            }
            else
            {
                paymentInstructionInformation3.DbtrAcct.Id.Item = this.cdcService.NormString(BnkServicesCommonTools.BnkRachunekNr(this.rachunek.RachunekNr, akcjaKoduKraju, ((IAdres)this.rachunek.Bank.Adres).Kraj, Context));
                paymentInstructionInformation3.DbtrAgt = new BranchAndFinancialInstitutionIdentification43();
                // Foreign branch: the debtor bank gets a BIC only when its SWIFT code is not empty
                // after normalisation.
                if (!string.IsNullOrEmpty(this.cdcService.NormString(this.rachunek.Bank.Swift)))
                {
                    paymentInstructionInformation3.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                    paymentInstructionInformation3.DbtrAgt.FinInstnId.BIC = this.cdcService.NormString(this.rachunek.Bank.Swift);
                }
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf = new PaymentTypeInformation19();

                bool czySDVA = false;

                // For the Santander variant the recipient account decides SDVA. For a 26-character
                // number the three characters from index 2 are compared with the fixed code, and
                // for 28 characters those from index 4.
                if (cdcWariant == CDCWariant.CDC_Santander)
                {
                    string rachunekNr = CashAndBankHelper.RachunekNrBezKresekSpacjiIKoduKrajuPL(zdarzenie.RachunekNr);
                    if (rachunekNr.Length == 28)
                    {
                        czySDVA = rachunekNr.Sub(4, 3) == "105";
                    }
                    else if (rachunekNr.Length == 26)
                    {
                        czySDVA = rachunekNr.Sub(2, 3) == "105";
                    }
                }

                // SEPA kinds keep NORM with the SEPA service level, and SDVA accounts get HIGH
                // with SDVA. Otherwise Natychmiastowy and Pilny give HIGH. The CDC_One variant
                // maps Natychmiastowy to SDVA and Pilny to PRPT, and every other case outside
                // PL_Euro gets PRPT.
                Priority2Code1 priorytet = Priority2Code1.NORM;
                string poziomUslugi = "";

                if (czyFormatSEPA)
                {
                    poziomUslugi = "SEPA";
                }
                else if (czySDVA)
                {
                    priorytet = Priority2Code1.HIGH;
                    poziomUslugi = "SDVA";
                }
                else
                {
                    priorytet = zdarzenie.priorytet == PriorytetPlatnosci.Natychmiastowy || zdarzenie.priorytet == PriorytetPlatnosci.Pilny
                        ? Priority2Code1.HIGH
                        : Priority2Code1.NORM;

                    if (cdcWariant == CDCWariant.CDC_One)
                    {
                        if (zdarzenie.priorytet == PriorytetPlatnosci.Natychmiastowy)
                        {
                            poziomUslugi = "SDVA";
                        }
                        else if (zdarzenie.priorytet == PriorytetPlatnosci.Pilny)
                        {
                            poziomUslugi = "PRPT";
                        }
                        else if (rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro)
                        {
                            poziomUslugi = "PRPT";
                        }
                    }
                    else if (rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro)
                    {
                        poziomUslugi = "PRPT";
                    }
                }

                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.InstrPrtySpecified = true;
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.InstrPrty = priorytet;
                if (!string.IsNullOrEmpty(poziomUslugi))
                {
                    // CDC_One and Singpay put the service level on the PmtInf block, while the
                    // other variants put it on the transaction.
                    if (cdcWariant == CDCWariant.CDC_One || cdcWariant == CDCWariant.CDC_Singpay)
                    {
                        paymentInstructionInformation3.PmtTpInf = new PaymentTypeInformation19();
                        paymentInstructionInformation3.PmtTpInf.SvcLvl = new ServiceLevel8Choice1();
                        paymentInstructionInformation3.PmtTpInf.SvcLvl.Item = this.cdcService.NormString(poziomUslugi);
                    }
                    else
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.SvcLvl = new ServiceLevel8Choice1();
                        paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.SvcLvl.Item = this.cdcService.NormString(poziomUslugi);
                    }
                }

                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt = new BranchAndFinancialInstitutionIdentification43();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId = new FinancialInstitutionIdentification73();

                // The creditor bank gets a BIC field unless this is a SEPA kind without a SWIFT
                // code, and its bank number always goes into the other identification.
                if (!czyFormatSEPA || !string.IsNullOrEmpty(zdarzenie.swiftBanku))
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.BIC = cdcService.NormString(zdarzenie.swiftBanku);
                }

                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.Othr = new GenericFinancialIdentification13();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAgt.FinInstnId.Othr.Id = cdcService.NormString(zdarzenie.NRBBanku);

                if (paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr == null)
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr = new PartyIdentification324();
                }
            }


            // Office transfers get a tax or social insurance category, and split-pay CelBank
            // transfers get the VAT category. Both cases only arise in the domestic branch, so
            // this never replaces a PmtTpInf built in the foreign branch.
            if (!czyFormatSEPA && czyPrzelewDoUrzedu)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf = new PaymentTypeInformation19();
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.CtgyPurp = new CategoryPurpose1Choice1();

                if (zdarzenie.podmiotToUS || zdarzenie.podmiotToIC || zdarzenie.podmiotToUC)
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "TAXS";
                }
                else
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "SSBE";
                }
            }
            else if ((this.expPaymentsType == PaymentType.NormalOnly || this.expPaymentsType == PaymentType.FromSelection)
                && this.expSplitPay != SplitPayMode.No && splitPay && rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank && !czyPrzelewDoUrzedu)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf = new PaymentTypeInformation19();
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.CtgyPurp = new CategoryPurpose1Choice1();
                paymentInstructionInformation3.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "VATX";
            }

            paymentInstructionInformation3.CdtTrfTxInf[0].Amt = new AmountType3Choice1();
            ActiveOrHistoricCurrencyAndAmount3 activeOrHistoricCurrencyAndAmount3 = new ActiveOrHistoricCurrencyAndAmount3();
            // A fixed en-US culture gives a period as the decimal separator whatever the system
            // locale; for example 1234.5 is written as "1234.50".
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
            activeOrHistoricCurrencyAndAmount3.Value = (Convert.ToDecimal(zdarzenie.Kwota, cultureInfo)).ToString("F2", cultureInfo);
            activeOrHistoricCurrencyAndAmount3.Ccy = this.cdcService.NormString(zdarzenie.Waluta);
            paymentInstructionInformation3.CdtTrfTxInf[0].Amt.Item = activeOrHistoricCurrencyAndAmount3;

            if (paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr == null)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr = new PartyIdentification324();
            }
            // The recipient name is cut to 35 characters for CelBank exports of US payments and to
            // 70 otherwise.
            string nazwaOdbiorcy = BnkServicesCommonTools.TruncStr(zdarzenie.PodmiotNazwa.RemoveDiacritics(!zachowajZnakiPL), rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank && (expPaymentsType == PaymentType.US) ? (35) : 70);
            paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Nm = this.cdcService.NormString(nazwaOdbiorcy);
            string string5 = this.cdcService.NormString(zdarzenie.PodmiotAdres).Trim();
            string5 = string5.RemoveDiacritics(!zachowajZnakiPL);
            string1 = this.cdcService.NormString(BnkServicesCommonTools.KodKraju(zdarzenie.krajBanku, Context));
            // CelBank ZUS transfers carry no recipient address. Other transfers get one when the
            // address or the country code is not empty.
            if (rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank || !zdarzenie.podmiotToZUS)
            {
                if (!string.IsNullOrEmpty(string5) || !string.IsNullOrEmpty(string1))
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr = new PostalAddress63();
                    // Example: a 40-character address in the system currency, in CelBank, for a
                    // payment that is not to an office, has num 35, so it is split into two lines
                    // at 35. The same address in a PL_Euro or AGB kind stays on one line, and in
                    // foreign currency outside CelBank it is cut to num characters.
                    int num = (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank && !czyPrzelewDoUrzedu) ? 35 : 33;
                    if (!string.IsNullOrEmpty(string5))
                    {
                        if (string5.Length > num && waluta && rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro && rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL && rodzajXML != BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN)
                        {
                            paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[2];
                            cdcService.PodzielStringNaDwa(string5, ref paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0], ref paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[1], num, cdcWariant == CDCWariant.CDC_Singpay);
                        }
                        else
                        {
                            if (waluta || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank)
                            {
                                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[1];
                                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0] = string5;
                            }
                            else
                            {
                                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[1];
                                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0] = string5.Sub(0, num);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(string1))
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.PstlAdr.Ctry = string1;
                    }
                }
            }

            #region Dodatkowe dane dla formatu CDC ONE, odbiorca
            // For SEPA kinds in the CDC_One variant, the creditor is tagged as a person or an
            // organisation depending on podmiotOsFiz.
            if (czyFormatSEPA && cdcWariant == CDCWariant.CDC_One)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id = new Party6Choice3();
                if (zdarzenie.podmiotOsFiz)
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item = new PersonIdentification53();
                    ((PersonIdentification53)paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item).Othr = new GenericPersonIdentification13[1];

                    GenericPersonIdentification13[] Othr = ((PersonIdentification53)paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item).Othr;
                    Othr[0] = new GenericPersonIdentification13();
                    Othr[0].Id = "INDIVIDUAL";
                }
                else
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item = new OrganisationIdentification43();
                    ((OrganisationIdentification43)paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item).Othr = new GenericOrganisationIdentification13[1];

                    GenericOrganisationIdentification13[] Othr = ((OrganisationIdentification43)paymentInstructionInformation3.CdtTrfTxInf[0].Cdtr.Id.Item).Othr;
                    Othr[0] = new GenericOrganisationIdentification13();
                    Othr[0].Id = "ORGANIZATION";
                }
            }
            #endregion

            paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct = new CashAccount163();
            BnkServicesCommonTools.RachunekNrKodKrajuAkcja akcjaKoduKrajuOdbiorcy = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob;
            // SEPA kinds put the account text directly into the account choice, while other kinds
            // wrap it in a generic identification.
            if (czyFormatSEPA)
            {
                if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank)
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct.Id.Item = this.cdcService.NormString(BnkServicesCommonTools.BnkRachunekNr(zdarzenie.RachunekNr, akcjaKoduKrajuOdbiorcy, zdarzenie.krajBanku, Context));
                }
                else
                {
                    string rachunekIbanLubSwift = BnkServicesCommonTools.BnkRachunekNr(zdarzenie.RachunekNr, akcjaKoduKrajuOdbiorcy, zdarzenie.krajBanku, Context); 

                    paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct.Id = new AccountIdentification4Choice3();
                    paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct.Id.Item = this.cdcService.NormString(rachunekIbanLubSwift);
                }
            }
            else
            {
                GenericAccountIdentification13 generic = new GenericAccountIdentification13();
                generic = new GenericAccountIdentification13();
                generic.Id = this.cdcService.NormString(BnkServicesCommonTools.BnkRachunekNr(zdarzenie.RachunekNr, akcjaKoduKrajuOdbiorcy, zdarzenie.krajBanku, Context));
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct.Id = new AccountIdentification4Choice3();
                paymentInstructionInformation3.CdtTrfTxInf[0].CdtrAcct.Id.Item = generic;
            }

            // Charge bearer rules apply only to PL_Euro and the AGB kinds. AGB_EN sets SHAR on the
            // transaction, AGB_PL sets it on the PmtInf block, and PL_Euro sets SLEV on the
            // transaction.
            if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_PL || rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN)
            {
                if (czyFormatSEPA)
                {
                    if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_AGB_EN)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].ChrgBrSpecified = true;
                        paymentInstructionInformation3.CdtTrfTxInf[0].ChrgBr = ChargeBearerType1Code2.SHAR;
                    }
                    else
                    {
                        paymentInstructionInformation3.ChrgBrSpecified = true;
                        paymentInstructionInformation3.ChrgBr = ChargeBearerType1Code2.SHAR;
                    }
                }
                else
                {
                    paymentInstructionInformation3.CdtTrfTxInf[0].ChrgBrSpecified = true;
                    if (rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_PL_Euro)
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].ChrgBr = ChargeBearerType1Code2.SLEV;
                    }
                    else
                    {
                        paymentInstructionInformation3.CdtTrfTxInf[0].ChrgBr = this.cdcService.CDCSymbolOplatyPonosi((Optima.Common.Enums.CDCOplatyPonosi)this.rachunek.Bank.CDCOplatyPonosi);
                    }
                }
            }

            // ZUS transfers carry no remittance text, because their title lines already went into
            // the tax block.
            if (!zdarzenie.podmiotToZUS)
            {
                paymentInstructionInformation3.CdtTrfTxInf[0].RmtInf = new RemittanceInformation53();
                paymentInstructionInformation3.CdtTrfTxInf[0].RmtInf.Ustrd = new string[1];
                string elixirO;

                // Split-pay CelBank exports build the title with SplitPayOpis from the VAT amount,
                // NIP, document number and title, joined with commas. A single transfer to a
                // ZUS-type party keeps its plain title instead.
                if ((this.expPaymentsType == PaymentType.NormalOnly || this.expPaymentsType == PaymentType.FromSelection) 
                    && this.expSplitPay != SplitPayMode.No
                    && splitPay
                    && rodzajXML == BnkFormatWym_XML_Rodzaj.BFW_XML_CelBank
                   )
                {
                    if (propertyZdarzenieCDC is ZdarzenieCDC)
                    {
                        ZdarzenieCDC zdarzenieCDC = propertyZdarzenieCDC as ZdarzenieCDC;

                        if (zdarzenieCDC.typPodmiotuToZUS)
                        {
                            elixirO = opisPrzelewu.RemoveDiacritics(!zachowajZnakiPL);
                        }
                        else
                        {
                            elixirO = BnkServicesCommonTools.SplitPayOpis(zdarzenieCDC.SplitPayKwotaVAT, zdarzenieCDC.SplitPayNipE, zdarzenieCDC.SplitPayNrDok, zdarzenieCDC.ElixirO1, ",");
                        }
                    }
                    else if (propertyZdarzenieCDC is ZdarzenieZbiorcze)
                    {
                        ZdarzenieZbiorcze zdarzenieZbiorcze = propertyZdarzenieCDC as ZdarzenieZbiorcze;
                        elixirO = BnkServicesCommonTools.SplitPayOpis(zdarzenieZbiorcze.SplitPaySumaKwotVAT, zdarzenieZbiorcze.SplitPayNipE, zdarzenieZbiorcze.SplitPayNrDok, zdarzenieZbiorcze.ElixirOZbiorczy, ",");
                    }
                    else
                    {
                        elixirO = string.Empty;
                    }
                }
                else
                {
                    elixirO = opisPrzelewu.RemoveDiacritics(!zachowajZnakiPL);
                }
                paymentInstructionInformation3.CdtTrfTxInf[0].RmtInf.Ustrd[0] = this.cdcService.NormString(elixirO);
            }

            // The built block is stored with its source event and description.
            // ZapiszPrzelewyDoPliku uses them to check and update the payments behind each entry.
            RichPayment richPayment = new RichPayment(
                paymentInstructionInformation3, 
                propertyZdarzenieCDC, 
                opisPrzelewu
            );
            przelewy.Add(richPayment);
        }

        /// <summary>
        /// Serializacja wszystkich przelewów do pliku XML 
        /// </summary>
        private void ZapiszPrzelewyDoPliku()
        {
            int numerPrzelewu;
            bool wyeksportowano;

            // nagłówek dodajemy tylko dla nowego pliku XML
            if (this.iloscPrzelewow == 0)
            {
                // A new file needs a header, while an appended file keeps the one deserialized by
                // WczytajIstniejacyPlik.
                log?.Append(EventType.Info, CashAndBankResources.cdcZapisNaglowkaXML);

                this.transferRequest = new TransferRequestType();
                this.transferRequest.Document = new Document16();
                this.transferRequest.Document.CstmrCdtTrfInitn = new CustomerCreditTransferInitiationV03();
                this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr = new GroupHeader32();

                #region Naglówek
                GroupHeader32 naglowek = this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr;
                DateTime dataUtworzenia = DateTime.Now;
                // Rebuilding the time from its parts down to milliseconds drops any finer ticks,
                // so MsgId and CreDtTm are derived from the same value.
                dataUtworzenia = new DateTime(dataUtworzenia.Year, dataUtworzenia.Month, dataUtworzenia.Day, dataUtworzenia.Hour, dataUtworzenia.Minute, dataUtworzenia.Second, dataUtworzenia.Millisecond);
                naglowek.MsgId = GenerujMsgId(dataUtworzenia);
                naglowek.CreDtTm = dataUtworzenia;
                naglowek.NbOfTxs = Convert.ToString(this.przelewy.Count);

                naglowek.InitgPty = new PartyIdentification324();
                // The company name keeps its Polish letters only for the kinds covered by
                // czyFormatPL.
                naglowek.InitgPty.Nm = this.cdcService.NormString(this.cdcService.nazwaFirmy.RemoveDiacritics(!this.czyFormatPL));
                this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = "0";
                #endregion
            }

            // The transaction count starts at the number of loaded entries and is raised to
            // numerPrzelewu each time a new payment is written.
            this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = this.iloscPrzelewow.ToString();
            // The array holds a slot for every entry. Slots for payments that are skipped or
            // rolled back stay null, and the written entries are packed from the front.
            this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf = new PaymentInstructionInformation3[this.przelewy.Count];
            // numerPrzelewu is the 1-based number of the next slot. Example: with 3 loaded entries
            // the first new payment goes to index 3 and sets NbOfTxs to "4".
            numerPrzelewu = 1;
            wyeksportowano = false;

            // zapis wszystkich przelewów
            foreach (var richPayment in this.przelewy)
            {
                // przelew wczytany z istniejącego pliku
                if (richPayment.zdarzenieZbiorczeLubZdarzenieCDC == null)
                {
                    #region przelew wczytany z istniejącego pliku
                    // Entries from the loaded file are copied as they are, with no check and no
                    // database update.
                    this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf[numerPrzelewu - 1] = richPayment.payment;
                    numerPrzelewu++;
                    #endregion
                }
                else if (richPayment.zdarzenieZbiorczeLubZdarzenieCDC is ZdarzenieCDC)
                {
                    #region przelew pojedynczy
                    ZdarzenieCDC zdarzenieCDC = richPayment.zdarzenieZbiorczeLubZdarzenieCDC as ZdarzenieCDC;
                    int bZdID = zdarzenieCDC.BZdID;

                    // Whether the payment may still be sent is checked again by ID at write time,
                    // before it goes into the file.
                    if (bZdID != 0
                        && cdcService.SprawdzMozliwoscWyslaniaPrzelewu(bZdID, zdarzenieCDC.opisPrzelewuBiezacego))
                    {
                        this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = Convert.ToString(numerPrzelewu);
                        this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf[numerPrzelewu - 1] = richPayment.payment;

                        // The file is rewritten after each payment, so payments written earlier
                        // stay in the file and stay marked as sent if a later one fails.
                        if (this.SerializujDoPliku())
                        {
                            if (this.AktualizujPrzelew(bZdID, zdarzenieCDC.ExpImpID, zdarzenieCDC.opisPrzelewuBiezacego))
                            {
                                wyeksportowano = true;
                                numerPrzelewu++;
                                log?.Append(EventType.Info, zdarzenieCDC.opisPrzelewuBiezacego);
                            }
                            else
                            {
                                // If the state update fails, the slot and the count are rolled
                                // back and the file is rewritten. If that rewrite also fails, the
                                // log records that the file holds the payment but its state was
                                // not updated.
                                this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = Convert.ToString(numerPrzelewu - 1);
                                this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf[numerPrzelewu - 1] = null;
                                if (!SerializujDoPliku())
                                {
                                    Optima.Common.Logic.Log.LogHelper.LogError(logger, log, string.Format(CashAndBankResources.cdcPrzelewZapisanyDoPlikuXMLAleStanPlatnosciNieZaktualizowany, zdarzenieCDC.opisPrzelewuBiezacego), null);
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if (richPayment.zdarzenieZbiorczeLubZdarzenieCDC is ZdarzenieZbiorcze)
                {
                    #region przelew zbiorczy
                    ZdarzenieZbiorcze zdarzenieZbiorcze = richPayment.zdarzenieZbiorczeLubZdarzenieCDC as ZdarzenieZbiorcze;

                    bool mozna = true;
                    // A collective goes into the file only if every payment folded into it still
                    // passes the check.
                    foreach (int BZdID in zdarzenieZbiorcze.BZdIDs)
                    {
                        if (!cdcService.SprawdzMozliwoscWyslaniaPrzelewu(BZdID, zdarzenieZbiorcze.opisPrzelewuZbiorczego))
                        {
                            mozna = false;
                            break;
                        }
                    }

                    if (mozna)
                    {
                        this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = Convert.ToString(numerPrzelewu);
                        this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf[numerPrzelewu - 1] = richPayment.payment;
                        if (this.SerializujDoPliku())
                        {
                            mozna = this.AktualizujPrzelewZbiorczy(zdarzenieZbiorcze.BZdIDs, zdarzenieZbiorcze.zdarzenieCDC.ExpImpID, zdarzenieZbiorcze.opisPrzelewuZbiorczego);
                            if (mozna)
                            {
                                wyeksportowano = true;
                                numerPrzelewu++;
                                log?.Append(EventType.Info, zdarzenieZbiorcze.opisPrzelewuZbiorczego);
                            }
                            else
                            {
                                this.transferRequest.Document.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = Convert.ToString(numerPrzelewu - 1);
                                this.transferRequest.Document.CstmrCdtTrfInitn.PmtInf[numerPrzelewu - 1] = null;
                                if (!this.SerializujDoPliku())
                                {
                                    Optima.Common.Logic.Log.LogHelper.LogError(logger, log, string.Format(CashAndBankResources.cdcPrzelewZbiorczyZapisanyDoPlikuXMLAleStanPlatnosciNieZaktualizowany, zdarzenieZbiorcze.opisPrzelewuZbiorczego), null);
                                }
                            }
                        }
                    }

                    if (mozna)
                    {
                        wyeksportowano = true;
                    }
                    #endregion
                }
            }

            // gdy nic nie wyeksportowano, usuwamy plik tymczasowy
            if (!wyeksportowano)
            {
                // Nothing new reached the file, so the server temp file is removed and nothing is
                // copied to the client.
                log?.Append(EventType.Warning, CashAndBankResources.cdcNieWyslanoZadnegoPrzelewu);
                if (FileHelper.FileExists(xmlFileSpecTemp, false))
                {
                    FileHelper.DeleteFile(xmlFileSpecTemp, false);
                }
            }
            else
            {
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                {
                    // In terminal mode the finished temp file is copied to the client's target
                    // path and then deleted from the server.
                    RDPFile rdpFile = new RDPFile();
                    rdpFile.SaveFileToRemoteClient(xmlFileSpec, xmlFileSpecTemp);
                    FileHelper.DeleteFile(xmlFileSpecTemp, false);
                }
            }
        }

        /// <summary>
        /// Uaktualnienie przelewu płatności bieżącej (np. nie zbiorczej)
        /// </summary>
        /// <param name="BZdID">ID przelewu wychodzącego</param>
        /// <param name="ExpImpID">Ident transferu, pod którym przelew będzie wysyłany do banku</param>
        /// <param name="elixirO">elixirO przelewu</param>
        /// <returns></returns>
        private bool AktualizujPrzelew(int BZdID, string ExpImpID, string elixirO)
        {
            try
            {
                // The state is set first and the history written second. An exception from either
                // is logged and returned as false, which makes the caller roll back the entry in
                // the file.
                UstawStanWyslany(BZdID, ExpImpID);
                ZapiszHistorieOperacji(BZdID);
            }
            catch (Exception ex)
            {
                Optima.Common.Logic.Log.LogHelper.LogError(logger, log, string.Format(CashAndBankResources.cdcNieUdaloSieZaktualizowacStanuPlatnosciNieWyeksportowano, elixirO, ex.Message), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Aktualizacja wszystkich zdarzeń, które składaly się na przelew zbiorczy
        /// </summary>
        /// <param name="BZdIDs"></param>
        /// <param name="sqlUpExpImpID"></param>
        /// <param name="elixirOZbiorczy"></param>
        /// <returns></returns>
        private bool AktualizujPrzelewZbiorczy(List<int> BZdIDs, string sqlUpExpImpID, string elixirOZbiorczy)
        {
            try
            {
                // All states are set before any history is written. Each UstawStanWyslany saves in
                // its own session, so a failure part way through leaves the payments handled
                // before it already saved.
                foreach (int bZdID in BZdIDs)
                {
                    UstawStanWyslany(bZdID, sqlUpExpImpID);
                }
                foreach (int bZdID in BZdIDs)
                {
                    ZapiszHistorieOperacji(bZdID);
                }
            }
            catch (Exception ex)
            {
                Optima.Common.Logic.Log.LogHelper.LogError(logger, log, string.Format(CashAndBankResources.cdcNieUdaloSieZaktualizowacStanuPlatnosciNieWyeksportowanoZbiorczy, elixirOZbiorczy, ex.Message), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Aktualizacja wartości ExpImpID i weryfikacji rachunku
        /// </summary>
        /// <param name="BZdID">ID przelewu wychodzącego</param>
        /// <param name="sqlUpExpImpID">Ident transferu, pod którym przelew będzie wysyłany do banku</param>
        private void UstawStanWyslany(int BZdID, string sqlUpExpImpID)
        {
            // Each payment is updated in its own session, which is disposed at the end of the
            // using block. Stan is set to 2 and the ExpImpID is stored, and
            // WeryfRach_UstawIdOdpytania is called before the session is saved.
            using (AdoSessionClass sesja = (Context.OptimaAccess.CreateSession() as AdoSessionClass))
            {
                IZdarzenieKB zdarzenieKB = (IZdarzenieKB)sesja.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + BZdID);

                zdarzenieKB.Stan = 2;
                zdarzenieKB.ExpImpID = sqlUpExpImpID;

                zdarzenieKB.WeryfRach_UstawIdOdpytania();

                sesja.Save();
            }
        }

        /// <summary>
        /// Aktualizajca w Logu Operacji Optimy informacji o wyeksportowanym przelewie
        /// </summary>
        private void ZapiszHistorieOperacji(int BZdID)
        {
            // History is written only when the CDCService asks for it. The number recorded is the
            // foreign number when it is not empty, or the full number otherwise, and the
            // description names the target XML path.
            if (this.cdcService.ZapisujHistorieOperacji)
            {
                string numerPrzelewu = Context.Data.SqlUtils.GetSqlString(string.Format("SELECT CASE WHEN IsNull(BZd_NumerObcy, '') <> '' THEN IsNull(BZd_NumerObcy, '') ELSE IsNull(BZd_NumerPelny, '') END FROM cdn.BnkZdarzenia WHERE BZd_BZdID = {0}", BZdID), false);
                string opisOperacji = string.Format(CashAndBankResources.cdcEksportPrzelewuDoPlikuXML, this.xmlFileSpec);

                Context.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(false, OptimaOperationType.ExpIntBnk, opisOperacji, 1001, -1, BZdID, numerPrzelewu, false);
            }
        }

        /// <summary>
        /// Inicjalizacja ustawień nazwy pliku XML
        /// </summary>
        private void UstawNazwePliku()
        {
            // Example: xmlDSpec "C:\out", xmlFName "przelewy", payment type US and file extension
            // "xml" give "C:\out\przelewy_US.xml". A folder that already ends in a backslash gets
            // no extra separator.
            string string2 = String.Empty;

            if (expPaymentsType == PaymentType.US)
            {
                string2 = "_US";
            }
            else if (expPaymentsType == PaymentType.ZUS)
            {
                string2 = "_ZUS";
            }

            if (String.IsNullOrEmpty(this.xmlFileSpec))
            {
                var separator = this.xmlDSpec.Sub(this.xmlDSpec.Length - 1, 1) == "\\" ? "" : "\\";
                this.xmlFileSpec = string.Format("{0}{1}{2}{3}.{4}", this.xmlDSpec, separator, this.xmlFName, string2, this.formatWym.RozszerzeniePliku);
            }

            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                // In terminal mode all reading and writing goes through a temp file in the
                // server's temp directory, and outside that mode the temp path stays empty.
                xmlFileSpecTemp = cdcService.XmlFileSpecInServerTempDir("EXP-ASP", "_PW-request-temp");
            }
            else { xmlFileSpecTemp = String.Empty; }
        }

        /// <summary>
        /// Czy dopisujemy do istniejącego pliku?
        /// </summary>
        /// <returns></returns>
        private bool CzyDopisacDoPliku()
        {
            // Appending happens only when requested and when the target file exists, checked on
            // the client in terminal mode and locally otherwise.
            if (this.DopiszDoPliku == true)
            {
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                {
                    return new RDPFile().FileExist(xmlFileSpec);
                }
                else
                {
                    return File.Exists(xmlFileSpec);
                }
            }

            return false;
        }

        /// <summary>
        /// Serializacja obiektu CDCService.CDC.TransferRequestType do pliku XML
        /// </summary>
        /// <returns></returns>
        private bool SerializujDoPliku()
        {
            // Writes to the server temp file in terminal mode, because only ZapiszPrzelewyDoPliku
            // copies it to the client, and only after all entries are written.
            string sciezkaPliku = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0 ? xmlFileSpecTemp : this.xmlFileSpec;

            try
            {
                cdcService.SerializeXML(this.transferRequest, typeof(TransferRequestType), sciezkaPliku);

                // usunięcie elementu głównego TransferRequestType
                string string1 = File.ReadAllText(sciezkaPliku);
                // Removes the TransferRequestType root and adds the xsi and xsd attributes to
                // Document, the reverse of the text changes in WczytajIstniejacyPlik. Any error is
                // logged and reported as false.
                string1 = string1.Replace("<TransferRequestType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", string.Empty);
                string1 = string1.Replace("</TransferRequestType>", string.Empty);
                string1 = string1.Replace("<Document xmlns=", "<Document xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=");
                File.WriteAllText(sciezkaPliku, string1);
            }
            catch (Exception ex)
            {
                Optima.Common.Logic.Log.LogHelper.LogError(logger, log, string.Format(CashAndBankResources.cdcBladZapisuPlikuXML, sciezkaPliku, ex.Message), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pobranie pliku z klienta terminalowego do pliku tymczasowego
        /// </summary>
        private void PobierzPlikZKlienta()
        {
            // The temp file is filled only when the file exists on the client; otherwise the later
            // read of the temp path has nothing to read.
            RDPFile rdpFile = new RDPFile();
            if (rdpFile.FileExist(xmlFileSpec))
            {
                rdpFile.UploadFileFromRemoteClient(xmlFileSpec, xmlFileSpecTemp);                
            }
        }

        /// <summary>
        /// Usuwanie lokanego pliku tymczasowego
        /// </summary>
        private void UsunPlikTymczasowy()
        {
            // Errors while deleting are ignored, because this cleanup runs on exit paths that must
            // not throw.
            try
            {
                if (!String.IsNullOrEmpty(this.xmlFileSpecTemp) && File.Exists(xmlFileSpecTemp))
                {
                    File.Delete(xmlFileSpecTemp);
                }
            }
            catch { }
        }

        /// <summary>
        /// Generowanie IdentKomunikatu
        /// </summary>
        /// <returns></returns>
        private string GenerujIdentKomunikatu()
        {
            // Builds the ident from the current time's canonical text with its separators removed,
            // cut to 16 characters.
            string IdentKomunikatu = string.Empty;
            IdentKomunikatu = DateTime.Now.ToCanonicalString(true)
                .Replace("-", "")
                .Replace(":", "")
                .Replace(".", "")
                .Replace(" ", "");

            return SkrocDo16Znakow(IdentKomunikatu);
        }

        /// <summary>
        /// Generowanie MsgId naglowka xml.
        /// </summary>
        /// <returns></returns>
        private string GenerujMsgId(DateTime msgDateTime)
        {
            // Same derivation as GenerujIdentKomunikatu, but from the creation time passed in, so
            // the header's MsgId matches its CreDtTm.
            string msgId = string.Empty;
            msgId = msgDateTime.ToCanonicalString(true)
                .Replace("-", "")
                .Replace(":", "")
                .Replace(".", "")
                .Replace(" ", "");

            return SkrocDo16Znakow(msgId);
        }

        /// <summary>
        /// Skracanie do maximum 16 znaków.
        /// </summary>
        /// <returns></returns>
        private string SkrocDo16Znakow(string input)
        {
            // Any dashes left are removed before the result is cut to its first 16 characters.
            return input.Replace("-", "").Sub(0, 16);
        }

        static XMLService()
        {
            // One logger is shared by all instances; the static methods of LogHelper get it
            // together with the instance's log tree.
            logger = log4net.LogManager.GetLogger(typeof(XMLService));
        }
    }
}
