/*
 * Turns selected bank payment records into an XML payment file and then records in the database
 * which ones were exported. The caller sets the public fields (format, register, filters, grouping
 * flags, target folder and file name) and calls SavePaymentsToXmlFile. That method runs four steps
 * in order: Initialize loads the exchange format and register, ReadExtendedPaymentsToSend
 * validates rows and builds single or grouped payments, WritePaymentsToFile sends one save
 * request, and SetPaymentStates updates each payment from the response. The steps share the chosen
 * payment type, the split-pay mode, the loaded format and register objects and the log, all held
 * in fields.
 */
using BnkService;
using BnkService.Xml;
using BnkService.Xml.Citi;
using CDNBase;
using OP_KASBOLib;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Logic.Resources;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public class SavePaymentsToXml : BnkServicesBase
    {
        /// <summary>
        /// Compared with the detailed counterparty type returned by ObliczSzczegolowyTypPodmiotu in
        /// VerifyPayment to decide whether a payment goes to a tax office.
        /// </summary>
        private const int TaxOfficePaymentType = 5;

        /// <summary>
        /// Holds the CitiPaymentType picked in SetGeneralPaymentsTypeBasedOnBnkFormatWym. It is
        /// copied as is into the request's PaymentsType in WritePaymentsToFile.
        /// </summary>
        private object _requestPaymentsTypeClass = null;
        /// <summary>
        /// Chosen together with _requestPaymentsTypeClass. It picks the log label, the validation
        /// rules in VerifyPayment and the kind of rows loaded from the database.
        /// </summary>
        private XmlGeneralPaymentsType _generalPaymentsType;
        /// <summary>
        /// Set by SavePaymentsToXmlFile before Initialize runs, because the payment type choice for
        /// the domestic format depends on it.
        /// </summary>
        private SplitPayMode _splitPayMode;

        /// <summary>
        /// Key of the exchange format record that Initialize loads into _bnkFormatWym. The format's
        /// XML_Rodzaj sets the payment type and its file extension sets the output file name.
        /// </summary>
        public int ExchangeFormatId;

        private IBnkFormatWym _bnkFormatWym;

        /// <summary>
        /// Key of the bank register loaded into _registerHeader. The register's bank must have a
        /// Swift code, or no payments are read.
        /// </summary>
        public int RegisterId;
        private IRachunek _registerHeader;
        /// <summary>
        /// Passed unchanged, together with SqlOrder, to WczytajPrzelewyDoZapisuDoXml when payment
        /// rows are loaded.
        /// </summary>
        public string SqlFilter;
        public string SqlOrder;

        /// <summary>
        /// Passed to WczytajPrzelewyDoZapisuDoXml along with the SQL filter and order.
        /// </summary>
        public ADODB.Recordset SelectedPaymentsRecordset;

        /// <summary>
        /// Decides how each payment date is computed. Grouping by date stays on only for
        /// PaymentsTransferDate and PaymentsTransferDateWithBlockDays.
        /// </summary>
        public PaymentsTransferDateType PaymentsTransferDateType;
        public DateTime PaymentsTransferDate;

        public bool UpdateElixirODesctiptions;
        /// <summary>
        /// Asks for payments to be merged into collective payments. Grouping is still skipped when
        /// only one row is loaded.
        /// </summary>
        public bool GroupPayments;
        /// <summary>
        /// ReadExtendedPaymentsToSend may set this public field to false, and it stays false on
        /// this instance after the call returns.
        /// </summary>
        public bool GroupPaymentsByDate;
        public bool GroupPaymentsAllElixirLines;
        public bool GroupPaymentsSplitPayments;

        /// <summary>
        /// Passed to SprawdzMozliwoscWyslaniaPrzelewu for each row in VerifyPayment.
        /// </summary>
        public bool SendPaymentsInOneMessage;

        /// <summary>
        /// Combined with XmlFileName and the format's file extension in
        /// PrepareDestinationSpecFilePath.
        /// </summary>
        public string XmlFolderPath;
        public string XmlFileName;
        private string _destinationSpecFilePath;

        /// <summary>
        /// Copied into the request's AppendIfOutputFileExists.
        /// </summary>
        public bool AppendToFile;

        /// <summary>
        /// Filled by the constructor from BnkNazwaFirmy. Initialize stops with an exception when it
        /// is empty.
        /// </summary>
        private string _principalName;

        /// <summary>
        /// Read from configuration once and passed to the ElixirO length and append helpers used
        /// while building groups.
        /// </summary>
        private string _domyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych = "";

        private static readonly log4net.ILog _log4net = log4net.LogManager.GetLogger(typeof(SavePaymentsToXml));

        /// <summary>
        /// Reads the principal name and the default description start once, so changes to either
        /// after construction are not seen by this instance.
        /// </summary>
        public SavePaymentsToXml(OptimaContext _context) : base(_context)
        {
            XmlFolderPath = string.Empty;
            XmlFileName = string.Empty;
            _destinationSpecFilePath = string.Empty;

            _principalName = string.Empty;
            _principalName = _bnkServicesCommonTools.BnkNazwaFirmy();

            _domyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych = Context.ConfigAccess.GetValue("DomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych");
        }

        /// <summary>
        /// Public entry point. Each step runs only if the step before it produced something: no
        /// payments means no file is written, and a failed or empty save means no states change.
        /// </summary>
        public void SavePaymentsToXmlFile(SplitPayMode splitPayMode, bool verifyAccountNumbers, ILog log)
        {
            _log = log;
            // Must be set before Initialize, because SetGeneralPaymentsTypeBasedOnBnkFormatWym
            // reads this field when the format is domestic.
            _splitPayMode = splitPayMode;
            
            Initialize();

            // Null means nothing to send or a logged error. An empty list comes back when account
            // verification reports errors; both cases end the run here.
            List<ExtendedPaymentToSend> extPaymentsToSend = ReadExtendedPaymentsToSend(verifyAccountNumbers);

            if (extPaymentsToSend == null || extPaymentsToSend.Count == 0)
            {
                return;
            }

            bool writeAtLeastOnePaymentToFile;
            SavePaymentsToXmlResponse resp = WritePaymentsToFile(extPaymentsToSend, out writeAtLeastOnePaymentToFile);

            // Payment states are written only if the whole request was saved and at least one
            // payment in the response was reported as sent.
            if (resp == null || !resp.RequestSavedOK || !writeAtLeastOnePaymentToFile)
            {
                return;
            }

            SetPaymentStates(extPaymentsToSend, resp);
        }

        /// <summary>
        /// Checks the principal name before anything else, then loads the format and register
        /// objects through the session that base.Initialize prepares. Any failure is logged with
        /// the init error text and rethrown to the caller.
        /// </summary>
        protected override void Initialize()
        {
            if (string.IsNullOrEmpty(_principalName))
            {
                throw new OptimaMessageException(OptimaMessageId.BnkService_NiemaNazwyFirmyWOpcjach);
            }

            try
            {
                base.Initialize();

                // The format record is loaded by a filter string built from ExchangeFormatId. Its
                // XML_Rodzaj and RozszerzeniePliku are used by the next steps.
                _bnkFormatWym = (IBnkFormatWym)_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ExchangeFormatId.ToString());
                SetGeneralPaymentsTypeBasedOnBnkFormatWym((BnkFormatWym_XML_Rodzaj)_bnkFormatWym.XML_Rodzaj);

                _registerHeader = (IRachunek)_session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + RegisterId.ToString());

                // Has to run after the format is loaded, because the file extension comes from
                // _bnkFormatWym.
                PrepareDestinationSpecFilePath();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkXmlSendBladInicjalizacji, ex.Message), ex);
                throw;
            }
        }

        private void PrepareDestinationSpecFilePath()
        {
            // Adds a backslash only when the folder does not already end with one. For example,
            // folder "C:\Out", file "pay" and extension "xml" give "C:\Out\pay.xml"; folder
            // "C:\Out\" gives the same path.
            string separator = XmlFolderPath.Sub(XmlFolderPath.Length - 1, 1).Equals("\\") ? "" : "\\";
            _destinationSpecFilePath = string.Format("{0}{1}{2}.{3}", XmlFolderPath, separator, XmlFileName, _bnkFormatWym.RozszerzeniePliku);
        }

        /// <summary>
        /// Maps the format's XML kind to the request payment class and the general payment type.
        /// Kinds without a case leave both fields as they were.
        /// </summary>
        private void SetGeneralPaymentsTypeBasedOnBnkFormatWym(BnkFormatWym_XML_Rodzaj xmlFormatType)
        {
            switch (xmlFormatType)
            {
                case BnkFormatWym_XML_Rodzaj.bxmlrKrajowe:
                    // For the domestic kind, only NoSplitPay and SplitPayOnly set the fields. Any
                    // other split-pay mode leaves them unchanged.
                    if (_splitPayMode == SplitPayMode.NoSplitPay)
                    {
                        _requestPaymentsTypeClass = CitiPaymentType.SEPA;
                        _generalPaymentsType = XmlGeneralPaymentsType.Domestic;
                    }
                    else if (_splitPayMode == SplitPayMode.SplitPayOnly)
                    {
                        _requestPaymentsTypeClass = CitiPaymentType.SplitPayment;
                        _generalPaymentsType = XmlGeneralPaymentsType.SplitPayment;
                    }

                    break;
                case BnkFormatWym_XML_Rodzaj.bxmlrURZĄD_SKARBOWY:
                    _requestPaymentsTypeClass = CitiPaymentType.Tax;
                    _generalPaymentsType = XmlGeneralPaymentsType.Tax;
                    break;
                case BnkFormatWym_XML_Rodzaj.bxmlrMIĘDZYNARODOWE:
                    _requestPaymentsTypeClass = CitiPaymentType.International;
                    _generalPaymentsType = XmlGeneralPaymentsType.International;
                    break;
                case BnkFormatWym_XML_Rodzaj.bxmlrEUR:
                    _requestPaymentsTypeClass = CitiPaymentType.EUR;
                    _generalPaymentsType = XmlGeneralPaymentsType.EUR;
                    break;
            }
        }

        /// <summary>
        /// Loads candidate rows, validates each one, and either adds it as a single payment or
        /// merges it into collective groups. It returns the built list, null when nothing is left
        /// or an error stops the run, or an empty list when account verification fails. The log
        /// level opened here is closed in the finally block.
        /// </summary>
        private List<ExtendedPaymentToSend> ReadExtendedPaymentsToSend(bool verifyAccountNumbers)
        {
            List<ExtendedPaymentToSend> extPaymentsToSend = new List<ExtendedPaymentToSend>();

            string operationName = string.Empty;
            // Only picks the label of the log level; validation itself is done in VerifyPayment.
            switch (_generalPaymentsType)
            {
                case XmlGeneralPaymentsType.Domestic:
                    operationName = CashAndBankResources.cdcPrzelewyKrajowe;
                    break;
                case XmlGeneralPaymentsType.Tax:
                    operationName = CashAndBankResources.cdcPrzelewyUS;
                    break;
                case XmlGeneralPaymentsType.SplitPayment:
                    operationName = CashAndBankResources.cdcPrzelewySplitPay;
                    break;
                case XmlGeneralPaymentsType.International:
                    operationName = CashAndBankResources.cdcPrzelewyZagraniczne;
                    break;
                case XmlGeneralPaymentsType.EUR:
                    operationName = CashAndBankResources.cdcPrzelewySEPA;
                    break;
            }

            _log?.OpenLevel(operationName);

            // Without the register bank's Swift code no payment is read. This path closes its log
            // level itself because it returns before the try block.
            if (_registerHeader.Bank == null || string.IsNullOrEmpty(_registerHeader.Bank.Swift))
            {
                LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkXmlSend_PustySwiftBankuRachunku), null);
                _log?.CloseLevel();
                return null;
            }

            DataTable pcPaymentsTable = null;

            try
            {
                // Loads the rows through WczytajPrzelewyDoZapisuDoXml using the current grouping
                // flag, selection, filter, order, payment type, date type and split-pay mode.
                pcPaymentsTable = BnkServicesCommonTools.WczytajPrzelewyDoZapisuDoXml(GroupPayments, SelectedPaymentsRecordset, SqlFilter, SqlOrder, _generalPaymentsType,
                    PaymentsTransferDateType, _splitPayMode, Context, _log);

                if (pcPaymentsTable == null || pcPaymentsTable.Rows.Count == 0)
                {
                    _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkSendBrakPrzelewowDoWyslania);
                    _log?.CloseLevel();
                    return null;
                }

                int rowsCount = pcPaymentsTable.Rows.Count;

                // If verification reports any row with an error, the whole run returns the still
                // empty list and nothing is written.
                if (verifyAccountNumbers && rowsCount > 0)
                {
                    List<AccountNumberVerificationError> rowsWithError = BnkServicesCommonTools.WeryfikujNumeryRachunkow(pcPaymentsTable, Context, _session, WorkMode.Normal, _log);
                    if (rowsWithError.Count > 0)
                    {
                        return extPaymentsToSend;
                    }
                }

                // addPaymentsToGroups stays fixed for the rest of the loop, so a single row is
                // never grouped even when GroupPayments is set.
                bool addPaymentsToGroups = GroupPayments;

                if (rowsCount == 1)
                {
                    addPaymentsToGroups = false;
                }

                // Grouping by date is switched off when grouping is off or the date type is
                // neither of the two transfer-date types.
                if (!addPaymentsToGroups || PaymentsTransferDateType != PaymentsTransferDateType.PaymentsTransferDate 
                    && PaymentsTransferDateType != PaymentsTransferDateType.PaymentsTransferDateWithBlockDays)
                {
                    GroupPaymentsByDate = false;
                }

                string opisPrzelewuBiezacego = string.Empty;

                WrappedPaymentsGroup paymentsGroup = CreateWrappedPaymentsGroup();

                // Per-phase copy of the grouping decision. The signature and split-pay phases
                // below can turn it off or back on while addPaymentsToGroups keeps the caller's
                // choice.
                bool localAddPaymentsToGroups = addPaymentsToGroups;

                // Tracks whether the current run of rows is split pay and whether it is signed.
                // Moving to another phase writes out the open group so that groups never mix
                // kinds.
                SplitPaySendPhase splitPaySendPhase = SplitPaySendPhase.NotSplitPayNoSignatures;
                bool podpisyLubZmianaTypuPrzelewu = false;

                // rowIndex starts at -1 and is incremented in the condition, so the first row is
                // 0. Setting rowIndex inside the body to nextRowIndex makes the loop go on at
                // nextRowIndex + 1.
                for (int rowIndex = -1; ++rowIndex < rowsCount;)
                {
                    // A new session is opened for each row that passes the checks and is disposed
                    // in the finally block, even when the row fails.
                    IAdoSession session = null;
                    try
                    {
                        DataRow row = pcPaymentsTable.Rows[rowIndex];

                        int bzdId = Convert.ToInt32(row["BZd_BZdID"]);
                        string numerOpisu = Convert.ToString(row["NumerOpis"]);
                        int pcPN_PcPNID = Convert.ToInt32(row["PcPN_PcPNID"]);
                        string pcPN_bnkIdentyfikator = Convert.ToString(row["PcPN_BnkIdentyfikator"]);
                        string pcPN_nazwaPodmiotu = Convert.ToString(row["PcPN_Nazwa"]);
                        string signatures = Convert.ToString(row["PcPN_Podpisy"]);

                        // The current payment description is used in every log message about this
                        // row and is stored with the payment or group.
                        if (!string.IsNullOrEmpty(numerOpisu))
                        {
                            opisPrzelewuBiezacego = string.Format(CashAndBankResources.cdcPrzelewNrBra, numerOpisu);
                        }
                        else
                        {
                            opisPrzelewuBiezacego = CashAndBankResources.cdcPrzelew;
                        }

                        if (addPaymentsToGroups)
                        {
                            if (paymentsGroup == null)
                            {
                                paymentsGroup = CreateWrappedPaymentsGroup();
                            }

                            // Split-pay and signature flags for this row decide the phase. The
                            // row's Podpisy count is used here, not the PcPN_Podpisy string read
                            // above.
                            bool paymentHasSplitPay = Convert.ToInt32(row["BZd_SplitPay"]) != 0;
                            bool hasSignatures__ = Convert.ToInt32(row["Podpisy"]) > 0;

                            podpisyLubZmianaTypuPrzelewu = false;

                            // Unsigned ordinary rows return to the first phase. The grouping
                            // setting chosen by an earlier phase is kept as it is.
                            if ((!paymentHasSplitPay && !hasSignatures__))
                            {
                                splitPaySendPhase = SplitPaySendPhase.NotSplitPayNoSignatures;
                            }
                            else if ((splitPaySendPhase != SplitPaySendPhase.NotSplitPayWithSignatures) && !paymentHasSplitPay && hasSignatures__)
                            {
                                if (addPaymentsToGroups && paymentsGroup.BZdIDs.Count > 0)
                                {
                                    WriteGroupPaymentToXml(paymentsGroup, extPaymentsToSend);
                                    paymentsGroup = CreateWrappedPaymentsGroup();
                                }

                                splitPaySendPhase = SplitPaySendPhase.NotSplitPayWithSignatures;
                                localAddPaymentsToGroups = false;
                                podpisyLubZmianaTypuPrzelewu = true;
                            }
                            else if ((splitPaySendPhase != SplitPaySendPhase.SplitPayNoSignatures) && paymentHasSplitPay && !hasSignatures__)
                            {
                                if (addPaymentsToGroups && paymentsGroup.BZdIDs.Count > 0)
                                {
                                    WriteGroupPaymentToXml(paymentsGroup, extPaymentsToSend);
                                    paymentsGroup = CreateWrappedPaymentsGroup();
                                }

                                splitPaySendPhase = SplitPaySendPhase.SplitPayNoSignatures;
                                localAddPaymentsToGroups = addPaymentsToGroups;
                                GroupPaymentsByDate = false;
                                GroupPaymentsSplitPayments = false;
                                podpisyLubZmianaTypuPrzelewu = true;
                            }
                            else if ((splitPaySendPhase != SplitPaySendPhase.SplitPayWithSignatures) && paymentHasSplitPay && hasSignatures__)
                            {
                                if (addPaymentsToGroups && paymentsGroup.BZdIDs.Count > 0)
                                {
                                    WriteGroupPaymentToXml(paymentsGroup, extPaymentsToSend);
                                    paymentsGroup = CreateWrappedPaymentsGroup();
                                }

                                splitPaySendPhase = SplitPaySendPhase.SplitPayWithSignatures;
                                localAddPaymentsToGroups = false;
                                podpisyLubZmianaTypuPrzelewu = true;
                            }
                        }

                        bool podmiotToUS = false;
                        bool podmiotToZUS = false;
                        bool typPodmiotuToZUS = false;
                        bool podmiotToIC = false;
                        bool podmiotToUC = false;

                        // A row that fails validation has already been logged inside VerifyPayment
                        // and is simply skipped. The out flags describe the counterparty and are
                        // stored with the payment.
                        if (!VerifyPayment(row, opisPrzelewuBiezacego, out podmiotToUS, out podmiotToZUS, out typPodmiotuToZUS, out podmiotToIC, out podmiotToUC))
                        {
                            continue;
                        }

                        // Further split-pay check for the row. The false argument is the same
                        // value the other shared checks get.
                        if (!BnkServicesCommonTools.SprawdzPrzelewSplitPay(opisPrzelewuBiezacego, row, false, _log))
                        {
                            continue;
                        }

                        session = Context.OptimaAccess.CreateSession();

                        // Loads the cash event record by its id into this row's session.
                        // Everything written to the XML comes from this object.
                        IZdarzenieKB pcZdarzenieGotowkowe = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdId.ToString());

                        if (localAddPaymentsToGroups)
                        {
                            // Computes this row's ElixirO text and the length it would add to the
                            // group. Both are needed for the 140-character limit test below.
                            string elixirOBiezacy = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(pcZdarzenieGotowkowe, GroupPaymentsAllElixirLines);

                            int dlugoscElixirODoDodania = 
                                BnkServicesCommonTools.ElixirOZbiorczy_ComputeElixirOBiezacyLengthToAdd(paymentsGroup.BZdIDs.Count > 0, elixirOBiezacy, GroupPaymentsSplitPayments, _domyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych);

                            DateTime paymentDate = _bnkServicesCommonTools.ObliczDateZdarzenia(pcZdarzenieGotowkowe, PaymentsTransferDateType, PaymentsTransferDate);

                            // Starts a new group when the phase changed or when counterparty type
                            // or id, currency symbol, account number or SEPA flag differ. It also
                            // does so when date grouping is on and dates differ, or when the
                            // split-payment limit would go over 140. For example, a group text of
                            // 120 characters plus 1 separator plus 25 new characters gives 146,
                            // which opens a new group.
                            if (podpisyLubZmianaTypuPrzelewu
                                || pcZdarzenieGotowkowe.Podmiot.PodmiotTyp != paymentsGroup.PodmiotTyp
                                || pcZdarzenieGotowkowe.Podmiot.ID != paymentsGroup.PodmiotID
                                || ((CDNHeal.IWaluta)pcZdarzenieGotowkowe.Waluta).Symbol != paymentsGroup.zdarzenieOpakowane.Waluta
                                || pcZdarzenieGotowkowe.RachunekNr != paymentsGroup.zdarzenieOpakowane.RachunekNr
                                || ((pcZdarzenieGotowkowe.PrzelewSEPA != 0) != paymentsGroup.zdarzenieOpakowane.PrzelewSEPA)
                                || (GroupPaymentsByDate && paymentDate != paymentsGroup.zdarzenieOpakowane.Data)
                                || (GroupPaymentsSplitPayments && paymentsGroup.ElixirOZbiorczy.Length + 1 + dlugoscElixirODoDodania > 140))
                            {
                                string podpisySplitPayNrDok = string.Empty;
                                int nextRowIndex;

                                // In the unsigned split-pay phase,
                                // SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay may reject the
                                // collective payment. Rows up to nextRowIndex are then skipped,
                                // because the loop's increment resumes after that index.
                                if (splitPaySendPhase == SplitPaySendPhase.SplitPayNoSignatures &&
                                    !BnkServicesCommonTools.SprawdzCzyMoznaWyslacPrzelewZbiorczySplitPay(Context, _log, pcPaymentsTable, row, rowIndex, pcZdarzenieGotowkowe, out nextRowIndex, out podpisySplitPayNrDok))
                                {
                                    rowIndex = nextRowIndex;
                                    continue;
                                }
                                
                                // The open group is written before a new one starts, and the event
                                // is then loaded again in a fresh session before the new group is
                                // built from it.
                                if (paymentsGroup.BZdIDs.Count > 0)
                                {
                                    WriteGroupPaymentToXml(paymentsGroup, extPaymentsToSend);
                                    paymentsGroup = CreateWrappedPaymentsGroup();

                                    session.Dispose();
                                    session = Context.OptimaAccess.CreateSession();

                                    pcZdarzenieGotowkowe = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdId.ToString());
                                }
                                
                                // Builds a new group from this row and replaces paymentsGroup
                                // through the out argument, so the object created above is thrown
                                // away.
                                _bnkServicesCommonTools.NoweZdarzenieZbiorcze(pcPN_PcPNID, pcPN_bnkIdentyfikator, pcPN_nazwaPodmiotu, signatures, pcZdarzenieGotowkowe,
                                    elixirOBiezacy, podmiotToUS, podmiotToZUS, typPodmiotuToZUS, podmiotToIC, podmiotToUC, opisPrzelewuBiezacego, PaymentsTransferDateType, PaymentsTransferDate, GroupPaymentsByDate, out paymentsGroup);

                                if (splitPaySendPhase == SplitPaySendPhase.SplitPayNoSignatures)
                                {
                                    // Only unsigned split-pay groups carry the document number
                                    // text returned by the split-pay group check.
                                    paymentsGroup.SplitPayNrDok = podpisySplitPayNrDok;
                                }
                            }
                            else
                            {
                                // The row fits the open group, so it is appended and the group's
                                // collective ElixirO text grows.
                                elixirOBiezacy = _bnkServicesCommonTools.DodajZdarzenieKBDoZdarzeniaZbiorczego(paymentsGroup, pcPN_PcPNID, pcPN_bnkIdentyfikator, pcPN_nazwaPodmiotu, signatures, 
                                    pcZdarzenieGotowkowe, opisPrzelewuBiezacego, PaymentsTransferDateType, PaymentsTransferDate, GroupPaymentsByDate, GroupPaymentsAllElixirLines, _domyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych);
                            }
                        }
                        else
                        {
                            // An ExpImpID is generated only for unsigned payments.
                            // SetAndSavePaymentState later matches response entries by this id.
                            if (pcZdarzenieGotowkowe.PodpisyPrzelewu.Count == 0)
                            {
                                pcZdarzenieGotowkowe.ExpImpID = pcZdarzenieGotowkowe.GenerujExpImpID();
                            }

                            AddPaymentToXml(pcPN_PcPNID, pcPN_bnkIdentyfikator, pcPN_nazwaPodmiotu, signatures, pcZdarzenieGotowkowe, 
                                podmiotToUS, podmiotToZUS, typPodmiotuToZUS, podmiotToUC, podmiotToIC, opisPrzelewuBiezacego, extPaymentsToSend);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error in one row is logged with its description, and the loop goes on
                        // with the next row.
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkXmlSendPrzelewNieZostanieZapisanyBlad, opisPrzelewuBiezacego, ex.Message), ex);
                    }
                    finally
                    {
                        (session as IDisposable).DisposeIfNotNull();
                    }

                    // Checked after each row, so a stop request keeps the payments already
                    // prepared and ends the loop.
                    if (_log != null && _log.StopRequested)
                    {
                        break;
                    }
                }

                // Writes the last open group, which no later row has closed. The check uses the
                // current phase's grouping setting.
                if (localAddPaymentsToGroups && paymentsGroup.BZdIDs.Count > 0)
                {
                    WriteGroupPaymentToXml(paymentsGroup, extPaymentsToSend);
                    paymentsGroup = CreateWrappedPaymentsGroup();
                }

                if (extPaymentsToSend.Count == 0)
                {
                    _log?.Append(EventType.Warning, CashAndBankResources.cdcBnkSendBrakPrzelewowDoWyslania);
                    _log?.CloseLevel();
                    return null;
                }
                else
                {
                    return extPaymentsToSend;
                }
            }
            catch (Exception ex)
            {
                // Any error outside the row loop ends reading and returns null. The finally block
                // still closes the log level.
                LogOperationInterruptionDueToError(ex);
                return null;
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Every new group starts with an empty wrapped payment and empty id and description lists.
        /// BZdIDs.Count &gt; 0 is the test for an open group used throughout.
        /// </summary>
        private static WrappedPaymentsGroup CreateWrappedPaymentsGroup()
        {
            return new WrappedPaymentsGroup() { zdarzenieOpakowane = new WrappedPayment(), BZdIDs = new List<int>(), OpisyPrzelewow = new List<string>() };
        }

        /// <summary>
        /// Checks one row against the selected general payment type and logs the reason for each
        /// rejection. The counterparty flags come from ObliczSzczegolowyTypPodmiotu and are
        /// returned to the caller even when the row fails.
        /// </summary>
        private bool VerifyPayment(DataRow pcPaymentRow, string paymentTitle, out bool podmiotToUS, out bool podmiotToZUS, out bool typPodmiotuToZUS, out bool podmiotToIC, out bool podmiotToUC)
        {
            int paymentUcSwiatowyID;
            int paymentType = BnkServicesCommonTools.ObliczSzczegolowyTypPodmiotu(Context, pcPaymentRow, false, PaymentsTransferDateType, PaymentsTransferDate, out podmiotToUS, out podmiotToZUS, out typPodmiotuToZUS, out podmiotToIC, out podmiotToUC, out paymentUcSwiatowyID);

            // An empty BZd_Waluta is treated as the register's own currency. Any value there
            // counts as a foreign currency.
            bool foreignCurrency = Convert.ToString(pcPaymentRow["BZd_Waluta"]) != "";

            bool paymentToTaxOffice = (paymentType == TaxOfficePaymentType);
            // A tax-office payment counts as "own" only when paymentUcSwiatowyID is 0. Only such
            // payments in the own currency may use the tax format.
            bool paymentToTaxOfficeOwn = paymentToTaxOffice && paymentUcSwiatowyID == 0;

            // The tax format accepts only own tax-office payments without a foreign currency, and
            // every other format rejects exactly those payments. Each payment therefore fits only
            // one of these two sides.
            if (_generalPaymentsType == XmlGeneralPaymentsType.Tax)
            {
                if (!paymentToTaxOfficeOwn || foreignCurrency)
                {
                    LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_TaxNieUS, paymentTitle), null);
                    return false;
                }
            }
            else
            {
                if (paymentToTaxOfficeOwn && !foreignCurrency)
                {
                    LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_NieTaxUS, paymentTitle), null);
                    return false;
                }
                
                // International payments may not go to a counterparty whose type is flagged as
                // ZUS.
                if (_generalPaymentsType == XmlGeneralPaymentsType.International && typPodmiotuToZUS)
                {
                    LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_InternationalZUS, paymentTitle), null);
                    return false;
                }
            }

            string currencyCode = Convert.ToString(pcPaymentRow["BZd_Waluta"]);
            bool paymentHasForeignCurrencyDefined = Convert.ToString(pcPaymentRow["BZd_Waluta"]) != "";
            bool sepaPayment = Convert.ToInt32(pcPaymentRow["BZd_PrzelewSEPA"]) != 0;
            bool splitPayPayment = Convert.ToInt32(pcPaymentRow["BZd_SplitPay"]) != 0;

            // Format-specific rules. The domestic format checks currency, split pay and SEPA only
            // in NoSplitPay mode. The tax and split-payment formats forbid foreign currency and
            // SEPA, the international format needs a foreign currency, and the EUR format needs
            // exactly the code "EUR".
            switch (_generalPaymentsType)
            {
                case XmlGeneralPaymentsType.Domestic:
                    if (_splitPayMode == SplitPayMode.NoSplitPay)
                    {
                        if (paymentHasForeignCurrencyDefined)
                        {
                            LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_DomesticWalutaObca, paymentTitle), null);
                            return false;
                        }

                        if (splitPayPayment)
                        {
                            LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_DomesticSplitPay, paymentTitle), null);
                            return false;
                        }

                        if (sepaPayment)
                        {
                            LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_DomesticSepa, paymentTitle), null);
                            return false;
                        }
                    }
                    break;
                case XmlGeneralPaymentsType.Tax:
                    if (paymentHasForeignCurrencyDefined)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_TaxWalutaObca, paymentTitle), null);
                        return false;
                    }

                    if (sepaPayment)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_TaxSepa, paymentTitle), null);
                        return false;
                    }
                    break;
                case XmlGeneralPaymentsType.SplitPayment:
                    if (paymentHasForeignCurrencyDefined)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_SplitPaymentWalutaObca, paymentTitle), null);
                        return false;
                    }

                    if (!splitPayPayment)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_SplitPaymentNotSplitPay, paymentTitle), null);
                        return false;
                    }

                    if (sepaPayment)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_SplitPaymentSepa, paymentTitle), null);
                        return false;
                    }
                    break;
                case XmlGeneralPaymentsType.International:
                    if (!paymentHasForeignCurrencyDefined)
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_InternationalNieWalutaObca, paymentTitle), null);
                        return false;
                    }
                    break;
                case XmlGeneralPaymentsType.EUR:
                    if (currencyCode != "EUR")
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSaveXmlNiepoprawnyPrzelew_SEPAWalutaNieEUR, paymentTitle), null);
                        return false;
                    }
                    break;
            }

            // Last shared check, run with all payment types and split-pay modes. It also gets the
            // format's XML kind, the one-message flag and the register account number.
            if (!BnkServicesCommonTools.SprawdzMozliwoscWyslaniaPrzelewu(pcPaymentRow, PaymentType.All, SplitPayMode.All, false, (BnkFormatWym_XML_Rodzaj)_bnkFormatWym.XML_Rodzaj, 
                SendPaymentsInOneMessage, paymentTitle, false, _registerHeader?.RachunekNr, _log))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps one event as a single payment, copies the counterparty flags and description into
        /// it, and turns it into request data with a null group argument. The result is added to
        /// the output list.
        /// </summary>
        private void AddPaymentToXml(int pcPN_PcPNID, string pcPN_BnkIdentyfikator, string pcPN_nazwaPodmiotu, string signatures, IZdarzenieKB zdarzenieKB,
            bool podmiotToUS, bool podmiotToZUS, bool typPodmiotuToZUS, bool podmiotToUC, bool podmiotToIC, string opisPrzelewuBiezacego, List<ExtendedPaymentToSend> extPaymentsToSend)
        {
            WrappedPayment zdarzenieOpakowane = new WrappedPayment();

            // The false argument and the date settings are passed through to
            // UstawZdarzenieOpakowane, which fills the wrapper from the event.
            _bnkServicesCommonTools.UstawZdarzenieOpakowane(ref zdarzenieOpakowane, pcPN_PcPNID, pcPN_BnkIdentyfikator, pcPN_nazwaPodmiotu, signatures, zdarzenieKB, false, PaymentsTransferDateType, PaymentsTransferDate, GroupPaymentsByDate);

            zdarzenieOpakowane.podmiotToUS = podmiotToUS;
            zdarzenieOpakowane.podmiotToZUS = podmiotToZUS;
            zdarzenieOpakowane.typPodmiotuToZUS = typPodmiotuToZUS;
            zdarzenieOpakowane.podmiotToIC = podmiotToIC;
            zdarzenieOpakowane.podmiotToUC = podmiotToUC;
            zdarzenieOpakowane.opisPrzelewuBiezacego = opisPrzelewuBiezacego;

            // An empty description is logged as an error, but the payment is still added to the
            // list.
            if (string.IsNullOrEmpty(zdarzenieOpakowane.ElixirO1 + zdarzenieOpakowane.ElixirO2 + zdarzenieOpakowane.ElixirO3 + zdarzenieOpakowane.ElixirO4))
            {
                LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkXmlSendPrzelewNieZostanieZapisanyPustyOpisDoBanku, opisPrzelewuBiezacego), null);
            }

            // The request description joins the event's four ElixirO lines, read from zdarzenieKB
            // and not from the wrapper, and passes them through TruncStr with a limit of 140.
            ExtendedPaymentToSend extPaymentToSend = new ExtendedPaymentToSend(
                SetBnkRequestPaymentData(null, ref zdarzenieOpakowane, BnkServicesCommonTools.TruncStr(zdarzenieKB.ElixirO1 + zdarzenieKB.ElixirO2 + zdarzenieKB.ElixirO3 + zdarzenieKB.ElixirO4, 140))
                , zdarzenieOpakowane);

            extPaymentsToSend.Add(extPaymentToSend);

            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcBnkSendPrzygotowanoPrzelew, opisPrzelewuBiezacego));
        }

        /// <summary>
        /// Turns a finished group into one request entry. A group with an empty collective ElixirO
        /// text is logged and left out of the list.
        /// </summary>
        private void WriteGroupPaymentToXml(WrappedPaymentsGroup paymentsGroup, List<ExtendedPaymentToSend> extPaymentsToSend)
        {
            try
            {
                // The exception is thrown and caught right here only to route the empty-text case
                // into the shared error log message.
                if (string.IsNullOrEmpty(paymentsGroup.ElixirOZbiorczy))
                {
                    throw new OptimaMessageException(OptimaMessageId.BnkElixirOZbiorczyEmpty);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewNieZostanieWyslanyBlad, paymentsGroup.opisPrzelewuZbiorczego, ex.Message), ex);
                return;
            }

            // The group's wrapped payment is passed by ref, so SetBnkRequestPaymentData can change
            // it inside the group.
            ExtendedPaymentToSend extPaymentToSend = new ExtendedPaymentToSend(SetBnkRequestPaymentData(paymentsGroup, ref paymentsGroup.zdarzenieOpakowane, paymentsGroup.ElixirOZbiorczy), paymentsGroup);

            extPaymentsToSend.Add(extPaymentToSend);

            _log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzygotowanoPrzelewZbiorczy, paymentsGroup.numerPrzelewuZbiorczego));
        }

        /// <summary>
        /// Public, and it initializes itself when neither the format nor the register is loaded
        /// yet. It then passes both objects to the common tools with the XmlGeneric format type.
        /// </summary>
        public SendPaymentsRequestPaymentData SetBnkRequestPaymentData(WrappedPaymentsGroup wrappedPaymentsGroup, ref WrappedPayment wrappedPayment, string description)
        {
            if (_bnkFormatWym == null && _registerHeader == null)
            {
                Initialize();
            }

            return _bnkServicesCommonTools.SetBnkRequestPaymentData(wrappedPaymentsGroup, ref wrappedPayment, description, _bnkFormatWym, _registerHeader, BnkExchangeFormatType.XmlGeneric, false);
        }

        /// <summary>
        /// Sends all prepared entries in one save request and logs the result for each payment. It
        /// returns null when the save failed with an error code other than NO_PAYMENTS. After an
        /// exception it returns whatever response was received, which may be null.
        /// </summary>
        private SavePaymentsToXmlResponse WritePaymentsToFile(List<ExtendedPaymentToSend> extPaymentsToSend, out bool writeAtLeastOnePaymentToFile)
        {
            _log?.OpenLevel(CashAndBankResources.bnkXmlZapisPrzygotowanychPrzelewowDoPlikuXml);
            string bnkXmlSapisPrzelewowError = CashAndBankResources.bnkXmlBladZapisuPrzelewow;
            string bnkXmlSapisPrzelewuError = CashAndBankResources.bnkXmlBladZapisuPrzelewu;
            writeAtLeastOnePaymentToFile = false;

            SavePaymentsToXmlResponse savePaymentsResponse = null;

            try
            {
                SavePaymentsToXmlRequest savePaymentsToXmlRequest = new SavePaymentsToXmlRequest();
                savePaymentsToXmlRequest.PaymentsType = _requestPaymentsTypeClass;
                // Sets OperationDate to the local time when the request is built.
                savePaymentsToXmlRequest.OperationDate = DateTime.Now;
                savePaymentsToXmlRequest.PrincipalName = _principalName;
                savePaymentsToXmlRequest.OutputXmlRequestFile = _destinationSpecFilePath;
                savePaymentsToXmlRequest.AppendIfOutputFileExists = AppendToFile;
                savePaymentsToXmlRequest.Payments = new List<SendPaymentsRequestPaymentData>();

                foreach (ExtendedPaymentToSend extPayment in extPaymentsToSend)
                {
                    savePaymentsToXmlRequest.Payments.Add(extPayment.PaymentRequestData);
                }

                // Goes through the remote client or straight to the XML manager, depending on the
                // session; see SendSavePaymentsToXmlRequest.
                savePaymentsResponse = SendSavePaymentsToXmlRequest(savePaymentsToXmlRequest);

                // NO_PAYMENTS does not stop processing here, so the per-payment results below are
                // still logged before that error is reported at the end.
                if (!savePaymentsResponse.RequestSavedOK && savePaymentsResponse.ErrorCode != "NO_PAYMENTS")
                {
                    LogHelper.LogError(_log4net, _log, string.Format(bnkXmlSapisPrzelewowError, savePaymentsResponse.ErrorMessageDescription), null);
                    return null;
                }

                // Each response entry is matched to a prepared entry by PaymentAppID so that the
                // log can show its description.
                foreach (SendPaymentsResponsePaymentData paymentResponse in savePaymentsResponse.Payments)
                {
                    bool paymentSentOK = paymentResponse.PaymentSentOK;

                    bool extPaymentsToSend_containsAppID = false;

                    string opisPrzelewuBiezacego = string.Empty;

                    // Stops at the first match; the description comes from a single payment or
                    // from a group.
                    foreach (ExtendedPaymentToSend extPayment in extPaymentsToSend)
                    {
                        if (extPayment.PaymentRequestData.PaymentAppID == paymentResponse.PaymentAppID)
                        {
                            extPaymentsToSend_containsAppID = true;

                            if (extPayment.PaymentOrPaymentGroupWrapper is WrappedPayment)
                            {
                                opisPrzelewuBiezacego = (extPayment.PaymentOrPaymentGroupWrapper as WrappedPayment).opisPrzelewuBiezacego;
                                break;
                            }
                            else if (extPayment.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                            {
                                opisPrzelewuBiezacego = (extPayment.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup).opisPrzelewuZbiorczego;
                                break;
                            }

                            break;
                        }
                    }

                    // Any payment reported as sent sets the out flag that lets
                    // SavePaymentsToXmlFile go on to update states.
                    if (extPaymentsToSend_containsAppID)
                    {
                        if (paymentSentOK)
                        {
                            _log?.Append(EventType.Info, opisPrzelewuBiezacego);
                            writeAtLeastOnePaymentToFile = true;
                        }
                        else
                        {
                            LogHelper.LogError(_log4net, _log, 
                                string.Format(bnkXmlSapisPrzelewuError, opisPrzelewuBiezacego, _bnkServicesCommonTools.GetTotalErrorMessage(paymentResponse.ErrorsMessageDescriptions)), null);
                        }
                    }
                    else
                    {
                        LogHelper.LogError(_log4net, _log, string.Format(bnkXmlSapisPrzelewuError, opisPrzelewuBiezacego, CashAndBankResources.cdcBnkSendNieZnalezionoDanychPrzelewuWOdpowiedzi), null);
                    }
                }

                // Reported after the per-payment results so the log shows them first.
                if (!savePaymentsResponse.RequestSavedOK && savePaymentsResponse.ErrorCode == "NO_PAYMENTS")
                {
                    LogHelper.LogError(_log4net, _log, string.Format(bnkXmlSapisPrzelewowError, savePaymentsResponse.ErrorMessageDescription), null);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not rethrown. The caller then gets null or a partial
                // response and checks RequestSavedOK itself.
                LogHelper.LogError(_log4net, _log, string.Format(bnkXmlSapisPrzelewowError, ex.Message), ex);
            }
            finally
            {
                _log?.CloseLevel();
            }

            return savePaymentsResponse;
        }

        /// <summary>
        /// With a terminal client the request travels as XML files through RDPFile and the save
        /// runs on the client. Otherwise BnkServiceXmlCitiManager saves it in process.
        /// </summary>
        private SavePaymentsToXmlResponse SendSavePaymentsToXmlRequest(SavePaymentsToXmlRequest request)
        {
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                // Both the request and response files get names made by XmlFileSpecInServerTempDir
                // in the server exchange folder, with the same prefix and different suffixes.
                string tempSourceFilePath = _bnkServicesCommonTools.XmlFileSpecInServerTempDir(_exchangeAndLogFilesFolderServer, "SVP-ASP", "_request");
                BnkServiceBase.SerializeObjectToXMLFile(request, typeof(SavePaymentsToXmlRequest), tempSourceFilePath);

                RDPFile rdpFile = new RDPFile();

                string tempSourceFilePathClient;
                // Copies the serialized request to the client. The client-side path comes back
                // through the out argument and is used for the save call.
                rdpFile.SaveTempFileToRemoteClient(out tempSourceFilePathClient, tempSourceFilePath);

                string outFileName = string.Empty;
                // Runs the save on the client. outFileName is the client path of the response
                // file, which is then uploaded to the server.
                rdpFile.bnkServiceSavePaymentsToXml(out outFileName, tempSourceFilePathClient);

                string tempOutFilePathServer = _bnkServicesCommonTools.XmlFileSpecInServerTempDir(_exchangeAndLogFilesFolderServer, "SVP-ASP", "_response");
                rdpFile.UploadFileFromRemoteClient(outFileName, tempOutFilePathServer);

                try
                {
                    object responseObj;
                    // The response is read from the uploaded file. A file of another type gives
                    // null through the as cast.
                    BnkServiceBase.DeserializeXMLFileToObject(tempOutFilePathServer, out responseObj, typeof(SavePaymentsToXmlResponse));
                    return responseObj as SavePaymentsToXmlResponse;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // The temporary files on the client and on the server are removed whether or
                    // not reading the response worked.
                    rdpFile.DeleteFile(tempSourceFilePathClient);
                    rdpFile.DeleteFile(outFileName);

                    FileHelper.DeleteFile(tempSourceFilePath, false);
                    FileHelper.DeleteFile(tempOutFilePathServer, false);
                }
            }
            else
            {
                BnkServiceXmlCitiManager bnkManager = new BnkServiceXmlCitiManager();

                return bnkManager.SavePaymentsToXml(request);
            }
        }

        /// <summary>
        /// Walks the prepared entries and updates each underlying event. For a group, every member
        /// is updated in a nested log level named after the group.
        /// </summary>
        private void SetPaymentStates(List<ExtendedPaymentToSend> extPaymentsToSend, SavePaymentsToXmlResponse resp)
        {
            _log?.OpenLevel(CashAndBankResources.cdcBnkSendOznaczanieStatusuPrzelewow);

            try
            {
                foreach (ExtendedPaymentToSend extPaymentToSend in extPaymentsToSend)
                {
                    if (extPaymentToSend.PaymentOrPaymentGroupWrapper is WrappedPayment)
                    {
                        WrappedPayment pw = (extPaymentToSend.PaymentOrPaymentGroupWrapper as WrappedPayment);

                        SetAndSavePaymentState(resp, pw.BZdID, pw.ExpImpID, pw.opisPrzelewuBiezacego);
                    }
                    else if (extPaymentToSend.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                    {
                        WrappedPaymentsGroup pwg = (extPaymentToSend.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup);

                        _log?.OpenLevel(string.Format(pwg.opisPrzelewuZbiorczego));

                        try
                        {
                            // OpisyPrzelewow is read by the same position as BZdIDs, so both lists
                            // must have the same order and length for every group.
                            int i = 0;
                            foreach (int bzdId in pwg.BZdIDs)
                            {
                                string opisPrzelewu = pwg.OpisyPrzelewow[i];
                                // Every member of a group is matched by the group's ExpImpID,
                                // because the response has one entry for the whole group.
                                SetAndSavePaymentState(resp, bzdId, pwg.zdarzenieOpakowane.ExpImpID, opisPrzelewu);
                                i++;
                            }
                        }
                        finally
                        {
                            _log?.CloseLevel();
                        }
                    }
                }
            }
            finally
            {
                _log?.CloseLevel();
            }
        }

        /// <summary>
        /// Finds the response entry whose PaymentAppID equals the given ExpImpID, loads the event
        /// in a new session, writes the id and, when sent, the new state, then saves. Errors are
        /// logged, not thrown.
        /// </summary>
        private void SetAndSavePaymentState(SavePaymentsToXmlResponse xmlResponse, int bzdID, string paymentExpImpID, string paymentLogName)
        {
            bool paymentsContainsExpImpID = false;

            try
            {
                // State changes are written only when the whole request was saved. Even then, a
                // payment whose entry failed keeps its state.
                bool writeStateToPayments = xmlResponse.RequestSavedOK;

                foreach (SendPaymentsResponsePaymentData paymentResponseData in xmlResponse.Payments)
                {
                    if (paymentResponseData.PaymentAppID == paymentExpImpID)
                    {
                        paymentsContainsExpImpID = true;

                        // True only when both the request and this payment succeeded. It decides
                        // whether save success or failure is logged for this payment.
                        bool writePaymentStateToDb = writeStateToPayments && paymentResponseData.PaymentSentOK;

                        IAdoSession session = Context.OptimaAccess.CreateSession();
                        
                        IZdarzenieKB zdarzenieKB = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdID.ToString());
                        // The ExpImpID is written to the event in every case, including when the
                        // payment failed.
                        zdarzenieKB.ExpImpID = paymentExpImpID;

                        if (writeStateToPayments)
                        {
                            if (paymentResponseData.PaymentSentOK)
                            {
                                // The state is changed only when it is not already 2.
                                // WeryfRach_UstawIdOdpytania runs only together with that change.
                                if (zdarzenieKB.Stan != 2)
                                {
                                    zdarzenieKB.Stan = 2;
                                    zdarzenieKB.WeryfRach_UstawIdOdpytania();
                                }

                                // When the base class asks for operation history, a custom
                                // operation entry is recorded and standard operation recording is
                                // turned off for this save.
                                if (_SaveOperationsHistory)
                                {
                                    ((IStempel)zdarzenieKB.Stempel).RejestrOperacjiDodaj(128, "Eksport przelewu SerwisBnkXml");
                                    ((IStempel)zdarzenieKB.Stempel).NieRejestrujOperacjiStandardowych = 1;
                                }
                            }
                        }

                        try
                        {
                            // Saved even when no state was written, so the ExpImpID assigned above
                            // is still stored.
                            session.Save();

                            if (writePaymentStateToDb)
                            {
                                _log?.Append(EventType.Info, paymentLogName);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed save is reported only for payments that were meant to be
                            // marked as sent. Other failures pass without a message.
                            if (writePaymentStateToDb)
                            {
                                LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSendPrzelewWyeksportowanyDoBankuAleNieOznaczonyWOptimie, paymentLogName, ex.Message), ex);
                            }
                        }

                        (session as IDisposable).Dispose();
                        // Only the first response entry with this id is used.
                        break;
                    }
                }

                // Logged when no response entry carries this ExpImpID, so the event is left
                // unchanged.
                if (!paymentsContainsExpImpID)
                {
                    LogHelper.LogError(_log4net, _log, string.Format(CashAndBankResources.cdcBnkSendWOdpowiedziNieZnalezionoPrzelewuOTakimID, paymentExpImpID), null);
                }
            }
            catch (Exception ex)
            {
                // Any other error, such as a failed load of the event, is logged with its bare
                // message and the method returns normally.
                LogHelper.LogError(_log4net, _log, ex.Message, ex);
            }
        }
    }
}
