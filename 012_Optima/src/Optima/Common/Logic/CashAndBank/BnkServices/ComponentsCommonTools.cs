/*
 * Resolves which bank-service driver handles a bank export format or an account, and prepares the
 * data those drivers need to send payments. A format's CDCWariant, or failing that its XML flags,
 * gives a BnkServiceID. That ID picks, by reflection, a new IBnkService driver or
 * IBnkServicesTools helper. Payments are built in stages: UstawZdarzenieOpakowane copies a
 * cash-and-bank event into a WrappedPayment, NoweZdarzenieZbiorcze starts a grouped payment from a
 * first event, DodajZdarzenieKBDoZdarzeniaZbiorczego folds later events into it, and
 * SetBnkRequestPaymentData turns a wrapped payment into a SendPaymentsRequestPaymentData. Static
 * helpers fill LoginData for the logged-in operator, taking a transport certificate thumbprint
 * from the bank's stored certificates or from a caller-supplied selector delegate, and read PEM
 * certificates from files. Instance members share the OptimaContext passed to the constructor.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using BnkService;
    using BnkService.MilleNet;
    using BnkService.mBank;
    using BnkService.Citi;
    using BnkService.Santander;
    using BnkService.PKOBP;
    using BnkService.Offline;

    using CDNBase;
    using CDNHeal;
    using Optima.Common;
    using Optima.Common.Enums;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.CashAndBank.BnkServices.Enums;
    using Optima.Common.Logic.Resources;
    using OP_KASBOLib;
    using RDPFileLib;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Klasa zawiera wspólne procedury lub metody wykorzystywane do komunikacji z serwisami bankowymi.
    /// </summary>
    public partial class ComponentsCommonTools
    {
        #region Contracts definitions

        /// <summary>
        /// Nazwa aplikacji używana podczas komunikacji z bankowymi serwisami sieciowymi.
        /// </summary>
        public static string PRG_NAME = "Dalnerix ERP Optima";

        #endregion Contracts definitions

        #region Optima context definitions

        /// <summary>
        /// Optima context.
        /// </summary>
        public OptimaContext Context;

        #endregion Optima context defintions

        #region Methodologic tools keys and statuses definitions

        /// <summary>
        /// Tablica przechowuje przypisanie sterownika formatu bankowego do serwisu bankowego.
        /// </summary>
        private static readonly Dictionary<int, BnkServiceID> BnkServiceIdVariantMap = new Dictionary<int, BnkServiceID>()
        { 
            { 51, BnkServiceID.MilleNet },
            { 52, BnkServiceID.mBank },
            { 53, BnkServiceID.CitiConnect },
            { 55, BnkServiceID.Santander },
            { 56, BnkServiceID.PKOBP }
        };

        /// <summary>
        /// Tablica przechowuje przypisanie serwisu bankowego do klasy wykonującej obsługę serwisu bankowego ICDNBnkService.IBnkService.
        /// </summary>
        private static readonly Dictionary<BnkServiceID, Type> BnkServicesMap = new Dictionary<BnkServiceID, Type>()
        {
            { BnkServiceID.MilleNet, typeof(BnkServiceMilleNet) },
            { BnkServiceID.mBank, typeof(BnkServicemBank) },
            { BnkServiceID.CitiConnect, typeof(BnkServiceCiti) },
            { BnkServiceID.Santander, typeof(BnkServiceSantander) },
            { BnkServiceID.PKOBP, typeof(BnkServicePKOBP) },
            { BnkServiceID.Offline, typeof(BnkServiceOffline) }
        };

        /// <summary>
        ///  Tablica przechowuje przypisanie serwisu bankowego do klasy realizującej pomocnicze działania dla serwisu bankowego.
        /// </summary>
        private static readonly Dictionary<BnkServiceID, Type> BnkServicesToolsMap = new Dictionary<BnkServiceID, Type>()
        { 
            { BnkServiceID.MilleNet, typeof(MilleNetTools) },
            { BnkServiceID.mBank, typeof(mBankTools) },
            { BnkServiceID.CitiConnect, typeof(CitiConnectTools) },
            { BnkServiceID.Santander, typeof(SantanderTools) },
            { BnkServiceID.PKOBP, typeof(PkoBpTools) },
            { BnkServiceID.Offline, typeof(OfflineTools) }
        };

        #endregion Methodologic tools keys and statuses definitions

        #region Methodologic tools

        /// <summary>
        /// Tablica przechowuje kod kraju dla nazwy ze słownika krajów.
        /// </summary>
        private Dictionary<string, string> KodyKrajow = new Dictionary<string, string>();

        #endregion Methodologic tools

        /// <summary>
        /// Inicjalizacja obiektu ComponentsCommonTools.
        /// </summary>
        public ComponentsCommonTools(OptimaContext _context)
        {
            // The stored context is what the configuration reads, session creation and the account
            // checks below all go through, so an instance built with a different context reads a
            // different configuration.
            Context = _context;
        }

        #region Common tools (Optima 2011)

        /// <summary>
        /// Zwraca wersję aplikacji wykorzystywaną w połączeniu znazwą aplikacji PRG_NAME.
        /// </summary>
        public static Version GetApplicationVersion(OptimaContext _context)
        {
            // Nothing is cached: each call reads the version straight from the context that is
            // passed in.
            return _context.Version;
        }

        #endregion Common tools (Optima 2011)

        #region ICDNBnkService.IBnkService var services

        /// <summary>
        /// Zwraca identyifkator serwisu bankowego do którego należy format bankowy.
        /// </summary>
        public BnkServiceID GetBnkServiceID(IBnkFormatWym _format)
        {
            // The variant number takes precedence. A format whose CDCWariant is a key of
            // BnkServiceIdVariantMap (for example 53 gives CitiConnect) maps there whatever its
            // XML settings say.
            if (BnkServiceIdVariantMap.TryGetValue(_format.CDCWariant, out var result))
            {
                return result;
            }

            // Only when the variant is unmapped and the XML flag is nonzero does XML_Rodzaj
            // decide. Only the CitiConnect and the CAMT V08 offline import values are recognized,
            // and any other value falls through to UNKNOWN.
            if (_format.XML != 0) // czy ustawiona jest flaga wskazująca że format musi być uruchamiany z wykorzystaniem XML //
            {
                switch ((BnkFormatXmlVariant)_format.XML_Rodzaj)
                {
                    case BnkFormatXmlVariant.CitiConnect:
                        return BnkServiceID.CitiConnect;
                    case BnkFormatXmlVariant.OfflineImportXml_ISO_20022_CAMT_V08:
                        // This is the only route to BnkServiceID.Offline, because that ID has no
                        // entry in the variant map.
                        return BnkServiceID.Offline;
                }
            }

            // UNKNOWN is not a key of BnkServicesMap or BnkServicesToolsMap, so GetBnkService and
            // GetSerwisBnkNarzedzia return null for it.
            return BnkServiceID.UNKNOWN;
        }

        /// <summary>
        /// Zwraca właściwy dla formatu sterownik do serwisu bankowego.
        /// </summary>
        public IBnkService GetBnkService(IBnkFormatWym _format)
        {
            // A new driver is created on every call through the parameterless constructor of the
            // mapped type. Callers must handle null for formats that resolve to UNKNOWN.
            var id = GetBnkServiceID(_format);
            if (BnkServicesMap.TryGetValue(id, out var type))
            {
                return (IBnkService)Activator.CreateInstance(type);
            }

            return null;
        }

        /// <summary>
        /// Zwraca ścieżkę dostępu do serwisu bankowego.
        /// </summary>
        public string GetBnkServiceEndpointAddres(IBnkFormatWym _format)
        {
            // The address is returned as stored on the format, with no check and no default.
            return _format.CDCAdres;
        }

        /// <summary>
        /// Zwraca true jeżeli format bankowy należy do serwisu bankowego obsługującego mBank.
        /// </summary>
        public bool IsmBank(IBnkFormatWym _bnkFormatWym)
        {
            // This and the other format checks below differ only in the target ID they pass to
            // DoesBankFormatBelongToBnkService.
            return DoesBankFormatBelongToBnkService(_bnkFormatWym, BnkServiceID.mBank);
        }

        /// <summary>
        /// Zwraca true jeżeli format bankowy należy do serwisu bankowego obsługującego Citi Connect.
        /// </summary>
        public bool IsCitiConnect(IBnkFormatWym _bnkFormatWym)
        {
            return DoesBankFormatBelongToBnkService(_bnkFormatWym, BnkServiceID.CitiConnect);
        }

        /// <summary>
        /// Zwraca true jeżeli format bankowy należy do serwisu bankowego obsługującego Santandera.
        /// </summary>
        public bool IsSantander(IBnkFormatWym _bnkFormatWym)
        {
            return DoesBankFormatBelongToBnkService(_bnkFormatWym, BnkServiceID.Santander);
        }

        /// <summary>
        /// Zwraca TRUE, jeżeli format _bnkFormatWym należy do banku mBank lub Santandera
        /// </summary>
        public bool IsmBankOrSantander(IBnkFormatWym _bnkFormatWym)
        {
            // Each operand does its own lookup on the format. The second runs only when the first
            // is false.
            return IsmBank(_bnkFormatWym) || IsSantander(_bnkFormatWym);
        }

        /// <summary>
        /// Zwraca true jeżeli format bankowy należy do serwisu bankowego obsługującego PKO BP.
        /// </summary>
        public bool IsPKOBP(IBnkFormatWym _bnkFormatWym)
        {
            return DoesBankFormatBelongToBnkService(_bnkFormatWym, BnkServiceID.PKOBP);
        }

        /// <summary>
        /// Sprawdza, czy format jest standardowym formatem PKO BP.
        /// </summary>
        public bool IsStandardPKOBP(IBnkFormatWym _bnkFormatWym)
        {
            // With a null format, ?. gives a null int, and null != 0 is true. The second operand
            // then returns false for null, so a null format yields false. A nonzero Standardowy
            // alone is not enough: the format must also resolve to PKOBP.
            return _bnkFormatWym?.Standardowy != 0 && DoesBankFormatBelongToBnkService(_bnkFormatWym, BnkServiceID.PKOBP);
        }

        /// <summary>
        /// Sprawdza czy przekazany format bankowy _bnkFormatWym należy do serwisu bankowego podanego w parametrze _targetBnkService.
        /// </summary>
        private bool DoesBankFormatBelongToBnkService(IBnkFormatWym _bnkFormatWym, BnkServiceID _targetBnkService)
        {
            // A null format belongs to no service, so the check never has to dereference it.
            if (_bnkFormatWym == null)
            {
                return false;
            }

            // The lookup runs on a new instance built with the same Context. GetBnkServiceID reads
            // only the static map and the format, so the result is the same as calling it on this
            // instance.
            BnkServiceID bnkServiceId = new ComponentsCommonTools(Context).GetBnkServiceID(_bnkFormatWym);
            return bnkServiceId == _targetBnkService;
        }

        /// <summary>
        /// Czy rachunek należy do mBanku
        /// (nanizej to samo dla innych serwisów)
        /// </summary>
        public bool IsmBank(IRachunek _rachunek)
        {
            // The account overloads judge the account by its bank's regular export format, loaded
            // from the database, and not by the account itself.
            return DoesAccountBelongToBnkService(_rachunek, BnkServiceID.mBank);
        }

        /// <summary>
        /// Czy rachunek należy do BZ WBK
        /// </summary>
        public bool IsSantander(IRachunek _rachunek)
        {
            return DoesAccountBelongToBnkService(_rachunek, BnkServiceID.Santander);
        }

        /// <summary>
        /// Czy rachunek należy do PKO BP
        /// </summary>
        public bool IsPKOBP(IRachunek _rachunek)
        {
            return DoesAccountBelongToBnkService(_rachunek, BnkServiceID.PKOBP);
        }

        /// <summary>
        /// Czy rachunek należy do banku z serwisem
        /// </summary>
        private bool DoesAccountBelongToBnkService(IRachunek _rachunek, BnkServiceID _serviceId)
        {
            // An account without a bank, or whose bank has Format 0, has no export format and so
            // counts as belonging to no service. This check runs before any database object is
            // created.
            if ((_rachunek == null) || (_rachunek.Bank == null) || (_rachunek.Bank.Format == 0))
            {
                return false;
            }

            IBnkFormatWym expFormat, splitPayFormat;
            // Only the regular export format decides membership. The split-pay format comes back
            // from the same call but plays no part here.
            GetBnkPaymentExportFormatFromAccount(_rachunek, out expFormat, out splitPayFormat);

            // A format that could not be loaded leaves the account unassigned instead of passing
            // null into GetBnkServiceID.
            if (expFormat == null)
            {
                return false;
            }

            BnkServiceID bnkServiceId = new ComponentsCommonTools(Context).GetBnkServiceID(expFormat);
            return bnkServiceId == _serviceId;
        }

        /// <summary>
        /// Pobiera z podanego rachunku formaty eksportu przelewów zwykłego i ze splitpay.
        /// </summary>
        /// <param name="_rachunek">Rachunek do pobrania formatów</param>
        /// <param name="_expFormat">Format przelewów eksportowych</param>
        /// <param name="_splitPayFormat">Format przelewów eksportowych splitpay</param>
        private void GetBnkPaymentExportFormatFromAccount(IRachunek _rachunek, out IBnkFormatWym _expFormat, out IBnkFormatWym _splitPayFormat)
        {
            // Both outputs start as null, so a missing bank or a zero format ID leaves the
            // matching output null rather than unassigned.
            _expFormat = null;
            _splitPayFormat = null;
            if ((_rachunek != null) && (_rachunek.Bank != null))
            {
                if (_rachunek.Bank.Format != 0)
                {
                    // The format is loaded through the account's own session as a
                    // CDN.BnkFormatyWym object filtered on its ID. For example, Format 7 gives the
                    // filter "BFN_BFNID = 7".
                    _expFormat = (IBnkFormatWym)_rachunek.Session.CreateObject(
                        "CDN.BnkFormatyWym", "BFN_BFNID = " + _rachunek.Bank.Format.ToString());
                }
                // The split-pay format is loaded on its own, so an account may yield both formats,
                // either one, or neither.
                if (_rachunek.Bank.FormatSplitPay != 0) // eksport przelewów splitpay //
                {
                    _splitPayFormat = (IBnkFormatWym)_rachunek.Session.CreateObject(
                        "CDN.BnkFormatyWym", "BFN_BFNID = " + _rachunek.Bank.FormatSplitPay.ToString());
                }
            }
        }


        #endregion ICDNBnkService.IBnkService var services

        /// <summary>
        /// Zwraca lokalne narzędzia do pracy klasy ComponentsCommon w ramach serwisu bankowego.
        /// </summary>
        public IBnkServicesTools GetSerwisBnkNarzedzia(IBnkFormatWym _format)
        {
            // Works like GetBnkService but with BnkServicesToolsMap. It creates a new helper on
            // every call and returns null when the format resolves to an ID that is not mapped.
            var id = GetBnkServiceID(_format);
            if (BnkServicesToolsMap.TryGetValue(id, out var type))
            {
                return (IBnkServicesTools)Activator.CreateInstance(type);
            }

            return null;
        }

        /// <summary>
        /// Zwraca opis wszystkich znalezionych wcześniej błędów zapisany w formie jednego tekstu.
        /// </summary>
        public string GetTotalErrorMessage(List<string> _errorDescriptions)
        {
            // Joins with a comma and a space: ["a", "b"] gives "a, b", and an empty list gives an
            // empty string. A null list makes String.Join throw ArgumentNullException.
            return String.Join(", ", _errorDescriptions);
        }

        /// <summary>
        /// Sprawdza czy w konfiguracji jest wymagane zapisywanie historii operacji wywoływanych podczas komunikacji z bankami.
        /// </summary>
        public bool ZapisujHistorieOperacji()
        {
            // The configuration flag is read again on every call, so a change to it takes effect
            // without a new instance.
            return Context.ConfigAccess.GetBoolValue("ZapisujHistorieOperacji");
        }

        #region Methodologic tools (Rejestry bankowe - w ramach optima 2011, common)

        /// <summary>
        /// Oblicza datę zdarzenia bankowego z uwzględnieniem daty przelewu.
        /// </summary>
        public DateTime ObliczDateZdarzenia(IZdarzenieKB _zdarzenieKB, PaymentsTransferDateType _expRodzajDatyPrzelewu, DateTime _expDataPrzelewu)
        {
            // Chooses which date the outgoing transfer carries. Any PaymentsTransferDateType value
            // not listed falls back to the event's due date, the same as DueDate.
            switch (_expRodzajDatyPrzelewu)
            {
                case PaymentsTransferDateType.DueDate:
                    return _zdarzenieKB.Termin;
                case PaymentsTransferDateType.RealizationDate:
                    return _zdarzenieKB.DataReal;
                case PaymentsTransferDateType.Today:
                    // Uses the local date at the moment of the call, so events wrapped on either
                    // side of midnight get different dates.
                    return DateTime.Today;
                case PaymentsTransferDateType.Other:
                    // Only the Other case uses the date the caller supplied. It is returned
                    // unchanged.
                    return _expDataPrzelewu;
                default:
                    return _zdarzenieKB.Termin;
            }
        }

        /// <summary>
        /// Ustawia informacje nad zdarzenia banku.
        /// </summary>
        public void UstawZdarzenieOpakowane(
            ref WrappedPayment _zdarzenieOpakowane,
            Int32 _paczkaIdOpt, String _paczkaIdBnk, String _paczkaNazwa, String _paczkaPodpisy,
            IZdarzenieKB _zdarzenieKB,
            Boolean _zbiorcze,
            PaymentsTransferDateType _expRodzajDatyPrzelewu, DateTime _expDataPrzelewu, Boolean _expZbiorczyGrupujWgDat)
        {
            // The caller's WrappedPayment is filled in place. For a grouped payment the same
            // wrapper is filled again for each added event, so the per-event fields end up holding
            // the values of the last event added.
            _zdarzenieOpakowane.PaczkaIdOpt = _paczkaIdOpt;
            _zdarzenieOpakowane.PaczkaIdBnk = _paczkaIdBnk;
            _zdarzenieOpakowane.PaczkaNazwa = _paczkaNazwa;
            _zdarzenieOpakowane.PaczkaPodpisy = _paczkaPodpisy;
            // A grouped wrapper stores BZdID 0 because it stands for several events. Their IDs are
            // kept in WrappedPaymentsGroup.BZdIDs instead.
            _zdarzenieOpakowane.BZdID = _zbiorcze ? 0 : _zdarzenieKB.ID;
            _zdarzenieOpakowane.ImportWierszID = _zdarzenieKB.ImportWierszID;
            _zdarzenieOpakowane.ExpImpID = _zdarzenieKB.ExpImpID;
            // The current and last message IDs both start from the event's CDCIdent. The bank
            // payment IDs below are paired the same way.
            _zdarzenieOpakowane.MsgID = _zdarzenieKB.CDCIdent;
            _zdarzenieOpakowane.LastMsgID = _zdarzenieKB.CDCIdent;
            _zdarzenieOpakowane.PaymentBnkID = _zdarzenieKB.CDCIdentPrzelewuBank;
            _zdarzenieOpakowane.LastPaymentBnkID = _zdarzenieKB.CDCIdentPrzelewuBank;
            _zdarzenieOpakowane.SendPaymentsTaskID = _zdarzenieKB.CDCSendPaymentsTaskID;
            _zdarzenieOpakowane.LastBnkOperationStatusCode = _zdarzenieKB.CDCKodKomunikatu;
            // The party name is Nazwa1, followed by Nazwa2 and then Nazwa3, each joined with a
            // space only when it is not empty. For example "A", "" and "C" give "A C".
            _zdarzenieOpakowane.PodmiotNazwa = _zdarzenieKB.Podmiot.Nazwa1;
            if (!string.IsNullOrEmpty(_zdarzenieKB.Podmiot.Nazwa2))
            {
                _zdarzenieOpakowane.PodmiotNazwa += " " + _zdarzenieKB.Podmiot.Nazwa2;
            }

            if (!string.IsNullOrEmpty(_zdarzenieKB.Podmiot.Nazwa3))
            {
                _zdarzenieOpakowane.PodmiotNazwa += " " + _zdarzenieKB.Podmiot.Nazwa3;
            }

            // The one-line address uses the postal code with its dash. The separate address fields
            // below copy KodPocztowy as stored.
            _zdarzenieOpakowane.PodmiotAdres = BnkAdresSkladowe(
                _zdarzenieKB.Podmiot.Adres.Miasto, _zdarzenieKB.Podmiot.Adres.Ulica, _zdarzenieKB.Podmiot.Adres.NrDomu,
                _zdarzenieKB.Podmiot.Adres.NrLokalu, _zdarzenieKB.Podmiot.Adres.KodPocztowyZKreska, _zdarzenieKB.Podmiot.Adres.Poczta);

            _zdarzenieOpakowane.PodmiotAdres_Ulica = _zdarzenieKB.Podmiot.Adres.Ulica;
            _zdarzenieOpakowane.PodmiotAdres_NrDomu = _zdarzenieKB.Podmiot.Adres.NrDomu;
            _zdarzenieOpakowane.PodmiotAdres_NrLokalu = _zdarzenieKB.Podmiot.Adres.NrLokalu;
            _zdarzenieOpakowane.PodmiotAdres_KodPocztowy = _zdarzenieKB.Podmiot.Adres.KodPocztowy;
            _zdarzenieOpakowane.PodmiotAdres_Miasto = _zdarzenieKB.Podmiot.Adres.Miasto;
            _zdarzenieOpakowane.PodmiotAdres_Wojewodztwo = _zdarzenieKB.Podmiot.Adres.Wojewodztwo;

            _zdarzenieOpakowane.PodmiotKraj = _zdarzenieKB.Podmiot.Adres.Kraj;
            _zdarzenieOpakowane.podmiotTyp = (Optima.Common.PodmiotType)_zdarzenieKB.Podmiot.PodmiotTyp;
            // Natural-person rule: a Kontrahent counts as a person when its Finalny flag is
            // nonzero. Przedstawiciel and Pracownik always count as persons, and every other party
            // type never does. The result later sets BeneficiaryType.Person in
            // SetBnkRequestPaymentData.
            Boolean isOsFiz = false;
            if (_zdarzenieKB.Podmiot.PodmiotTyp == (Int32)Optima.Common.PodmiotType.Kontrahent)
            {
                // The cast relies on PodmiotTyp: only a party typed Kontrahent is treated as
                // IKontrahent.
                isOsFiz = ((IKontrahent)_zdarzenieKB.Podmiot).Finalny != 0;
            }
            else if (_zdarzenieKB.Podmiot.PodmiotTyp == (Int32)Optima.Common.PodmiotType.Przedstawiciel
                || _zdarzenieKB.Podmiot.PodmiotTyp == (Int32)Optima.Common.PodmiotType.Pracownik)
            {
                isOsFiz = true;
            }
            else
            {
                isOsFiz = false;
            }

            _zdarzenieOpakowane.podmiotOsFiz = isOsFiz;
            _zdarzenieOpakowane.Waluta = _zdarzenieKB.Waluta.Symbol;
            // A single payment carries the unsettled part of the event, Kwota minus KwotaRoz. For
            // example 1000 with 250 settled gives 750. Grouped wrappers keep the amount their
            // group sets from its running sum.
            if (!_zbiorcze)
            {
                _zdarzenieOpakowane.Kwota = _zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz;
            }

            _zdarzenieOpakowane.RachunekNr = _zdarzenieKB.RachunekNr;
            // The IBAN flag is stored on the event as a number; any nonzero value means the
            // account number is in IBAN form.
            _zdarzenieOpakowane.IBAN = _zdarzenieKB.IBAN != 0;
            DateTime wDacie = ObliczDateZdarzenia(_zdarzenieKB, _expRodzajDatyPrzelewu, _expDataPrzelewu);

            // For grouped payments not split by date, the earliest date wins. DateTime.MinValue
            // marks a date not yet set, so the first event sets it and later events can only lower
            // it. For example, events due on the 10th, 5th and 8th leave the 5th. In every other
            // case the current event's date replaces the stored one.
            if ((_zbiorcze) && (!_expZbiorczyGrupujWgDat))
            {
                if ((wDacie < _zdarzenieOpakowane.Data) || (_zdarzenieOpakowane.Data == DateTime.MinValue))
                {
                    _zdarzenieOpakowane.Data = wDacie;
                }
            }
            else
            {
                _zdarzenieOpakowane.Data = wDacie;
            }

            _zdarzenieOpakowane.ElixirO1 = _zdarzenieKB.ElixirO1;
            _zdarzenieOpakowane.ElixirO2 = _zdarzenieKB.ElixirO2;
            _zdarzenieOpakowane.ElixirO3 = _zdarzenieKB.ElixirO3;
            _zdarzenieOpakowane.ElixirO4 = _zdarzenieKB.ElixirO4;
            _zdarzenieOpakowane.priorytet = (Optima.Common.Enums.PriorytetPlatnosci)_zdarzenieKB.Priorytet;
            _zdarzenieOpakowane.PrzelewSEPA = _zdarzenieKB.PrzelewSEPA != 0;
            // Bank details are copied only when the event has a bank. Otherwise the wrapper keeps
            // whatever bank values it already held, which for a new wrapper are its defaults.
            if (_zdarzenieKB.Bank != null)
            {
                _zdarzenieOpakowane.BankNRB = _zdarzenieKB.Bank.Numer;
                // The bank name is assembled the same way as the party name: empty second and
                // third parts are skipped together with their separating space.
                String nazwa = _zdarzenieKB.Bank.Nazwa1;
                if (!String.IsNullOrEmpty(_zdarzenieKB.Bank.Nazwa2))
                {
                    nazwa += " " + _zdarzenieKB.Bank.Nazwa2;
                }

                if (!String.IsNullOrEmpty(_zdarzenieKB.Bank.Nazwa3))
                {
                    nazwa += " " + _zdarzenieKB.Bank.Nazwa3;
                }

                _zdarzenieOpakowane.BankNazwa = nazwa;
                _zdarzenieOpakowane.BankAdres = BnkAdresSkladowe(
                _zdarzenieKB.Bank.Adres.Miasto,
                _zdarzenieKB.Bank.Adres.Ulica,
                _zdarzenieKB.Bank.Adres.NrDomu,
                _zdarzenieKB.Bank.Adres.NrLokalu,
                _zdarzenieKB.Bank.Adres.KodPocztowyZKreska,
                _zdarzenieKB.Bank.Adres.Poczta);
                _zdarzenieOpakowane.BankKraj = _zdarzenieKB.Bank.Adres.Kraj;
                _zdarzenieOpakowane.BankSwift = _zdarzenieKB.Bank.Swift;
                _zdarzenieOpakowane.BankOsobaKontaktowa = _zdarzenieKB.Bank.CDCKontaktOsoba;
                _zdarzenieOpakowane.BankKontakt = _zdarzenieKB.Bank.CDCKontakt;
            }

            _zdarzenieOpakowane.CDCSEPAInfoZlec = _zdarzenieKB.CDCSEPAInfoZlec;
            _zdarzenieOpakowane.CDCSEPAInfoPierwZlec = _zdarzenieKB.CDCSEPAInfoPierwZlec;
            _zdarzenieOpakowane.CDCSEPAInfoKontr = _zdarzenieKB.CDCSEPAInfoKontr;
            _zdarzenieOpakowane.CDCSEPAInfoFinalOdb = _zdarzenieKB.CDCSEPAInfoFinalOdb;
            _zdarzenieOpakowane.SplitPay = _zdarzenieKB.SplitPay != 0;
            _zdarzenieOpakowane.SplitPayKwotaVAT = _zdarzenieKB.SplitPayKwotaVAT;
            _zdarzenieOpakowane.SplitPayNipE = _zdarzenieKB.SplitPayNipE;
            _zdarzenieOpakowane.SplitPayNrDok = _zdarzenieKB.SplitPayNrDok;

            // The signature list is replaced, not appended to. A grouped wrapper therefore ends up
            // with the signatures of the last event added only.
            _zdarzenieOpakowane.PodpisyPrzelewu = new List<String>();
            _zdarzenieOpakowane.sendPaymentsXMLRequest = _zdarzenieKB.CDCSendPaymentsXMLRequest;
            foreach (IPodpisPrzelewu podpis in _zdarzenieKB.PodpisyPrzelewu)
            {
                _zdarzenieOpakowane.PodpisyPrzelewu.Add(podpis.Podpis);
            }
        }

        /// <summary>
        /// Kreuje wszystkie elementy adresu w jednym ciągu znakowym (w specjalnym formacie).
        /// </summary>
        /// <param name="_miasto">Miasto.</param>
        /// <param name="_ulica">Ulica.</param>
        /// <param name="_nrDomu">Numer domu (budynku).</param>
        /// <param name="_nrLokalu">Numer lokalu (mieszkania).</param>
        /// <param name="_kodPox">Informacja o kodzie poczty.</param>
        /// <param name="_poczta">Poczta.</param>
        /// <returns>Ciąg znakowy z zawartością informacji o adresie.</returns>
        private String BnkAdresSkladowe(string _miasto, string _ulica, string _nrDomu, string _nrLokalu, string _kodPox, string _poczta)
        {
            // Builds "street house[/flat][, city][, postcode][ post office]". The street must not
            // be null, because Trim is called on it.
            String adres = String.Empty;
            // Only the street is trimmed. The house number is used as given.
            adres = _ulica.Trim() + " " + _nrDomu;
            if (!String.IsNullOrEmpty(_nrLokalu))
            {
                adres = adres + "/" + _nrLokalu;
            }

            // The city is left out when it equals the post office, so the name does not appear
            // twice. For example street "Long ", house "5", flat "2", city "Town", code "00-001"
            // and post office "Town" give "Long 5/2, 00-001 Town".
            if ((_poczta != _miasto) && (!_miasto.IsNullOrBlank()))
            {
                adres = adres + ", " + _miasto;
            }

            if (!_kodPox.IsNullOrBlank())
            {
                adres = adres + ", " + _kodPox;
            }

            if (!_poczta.IsNullOrBlank())
            {
                adres = adres + " " + _poczta;
            }

            return adres;
        }

        /// <summary>
        /// Zwraca ścieżkę do pliku.
        /// </summary>
        /// <param name="_katalogZapisuPlikowBnk_Server">Katalog przechowywania plików.</param>
        /// <param name="_prf">Prefiks nazwy pliku.</param>
        /// <param name="_suf">Sufiks nazwy pliku.</param>
        /// <returns>String, z informacją o 'ścieżce do pliku'.</returns>
        public string XmlFileSpecInServerTempDir(string _katalogZapisuPlikowBnk_Server, string _prf, string _suf)
        {
            // An empty directory argument yields an empty string and no search. Otherwise the
            // directory argument only decides whether a name is produced; the file name is built
            // under Path.GetTempPath().
            String plik = String.Empty;
            if (String.IsNullOrEmpty(_katalogZapisuPlikowBnk_Server))
            {
                return plik;
            }

            Int32 licznik = 0;
            // The time is taken once, before the loop, so every candidate name shares the same
            // timestamp and only the counter suffix differs.
            DateTime teraz = DateTime.Now;

            String katalogDst = System.IO.Path.GetTempPath();
            // Adds a trailing backslash separator when the temp path does not already end with
            // one.
            if ((katalogDst.Length > 0) && (katalogDst.Sub(katalogDst.Length - 1) != @"\"))
            {
                katalogDst = katalogDst + @"\";
            }

            // The first candidate is prefix_YYYYMMDDhhmmss followed by the suffix and ".xml".
            // Later tries insert _1, _2 and so on before ".xml". If all 1000 names exist, the loop
            // ends with the counter at 1000 and returns the _999 candidate.
            while (licznik < 1000)
            {
                plik =
                        katalogDst +
                        _prf +
                        "_" +
                        teraz.Year.ToString() + teraz.Month.ToString("00") + teraz.Day.ToString("00") +
                        teraz.Hour.ToString("00") + teraz.Minute.ToString("00") + teraz.Second.ToString("00") +
                        _suf +
                        ((licznik > 0) ? ("_" + licznik.ToString()) : String.Empty) +
                        ".xml";

                // Existence is only tested here. No file is created, so the name is not reserved
                // by this call.
                if (!File.Exists(plik))
                {
                    break;
                }

                licznik++;
            }

            return plik;
        }

        /// <summary>
        /// Pobiera ADO collection na podstawie jej ID.
        /// </summary>
        /// <param name="collectionId">ADO collection ID</param>
        protected CDNBase.IAdoCollection GetCollection(string collectionId)
        {
            //++ Castowanie obiektu ICollection na obiekt IAdoCollection jest możliwe pod warunkiem
            //++ że obiekt utworzony z użyciem @collectionId jest kolekcją ADO, w przeciwnym wypadku 
            //++ otrzymamy null.
            return Context.OptimaAccess.CreateSession().CreateObject(collectionId, null) as IAdoCollection;
        }

        /// <summary>
        /// Tworzy ciąg znakowy z nazwą firmy lub wartością pustą.
        /// </summary>
        /// <returns>Ciąg znakowy z nazwą firmy.</returns>
        public String BnkNazwaFirmy()
        {
            // Both configuration values are read on each call. Combining them is left to
            // BnkServicesCommonTools.ConcatStr, together with the value 70.
            return BnkServicesCommonTools.ConcatStr(
                Context.ConfigAccess.GetValue("Nazwa1_PF"),
                Context.ConfigAccess.GetValue("Nazwa2_PF"),
                70);
        }
        #endregion Methodologic tools (Rejestry bankowe - w ramach optima 2011, common)

        #region Metody wykorzystywane przez serwisy bankowe

        /// <summary>
        /// Fills LoginData for the logged-in operator. The first login method of the account's bank
        /// whose operator matches decides the login type. For certificate login a thumbprint is
        /// required, and its absence returns false. When no login method matches, certificate login
        /// is assumed and a thumbprint must still be found. It returns true once the data is set.
        /// </summary>
        public static bool SetCmnBnkLoginData(OptimaContext _context, IRachunek _rachunek, SelectCertificateThumbprintFromCertStoreDelegate certificateSelectorHandler,
            ref BnkService.LoginData _loginData)
        {
            Boolean interakcjaZOp = false;

            // The loop stops at the first matching login method, so any later methods for the same
            // operator are ignored.
            foreach (IBankSposobLogowania sposobLogowania in _rachunek.Bank.SposobyLogowania)
            {
                if (sposobLogowania.Operator.ID == _context.LoginData.OperatorId)
                {
                    _loginData.LoginType = (BnkService.LoginType)sposobLogowania.TypLogowania;
                    String thumbprintCertyfikatu = String.Empty;
                    if (_loginData.LoginType == BnkService.LoginType.Certificate)
                    {
                        // The thumbprint comes from the bank's stored certificates first and from
                        // the selector delegate second. An empty result, for example from a
                        // cancelled selection, makes the whole method return false.
                        thumbprintCertyfikatu = ComponentsCommonTools.PobierzThumbprintCertyfikatuTransportowego(_context, _rachunek, certificateSelectorHandler, out String certName);
                        if (String.IsNullOrEmpty(thumbprintCertyfikatu))
                        {
                            return false;
                        }
                    }

                    // Login types other than Certificate still get their application, client and
                    // user fields here, without a thumbprint.
                    UstawDaneLogowania(_rachunek, _loginData, sposobLogowania, thumbprintCertyfikatu);

                    interakcjaZOp = true;
                    break;
                }
            }

            if (!interakcjaZOp)
            {
                // With null as the description, the selector is shown the default text that names
                // the account's acronym.
                string thumbprintCertyfikatu = PobierzThumbprintCertyfikatuTransportowego(_context, _rachunek, certificateSelectorHandler, out string certName, null);
                if (String.IsNullOrEmpty(thumbprintCertyfikatu))
                {
                    return false;
                }

                // The fallback sets only the login type and thumbprint. ApplicationName, ClientID
                // and UserLogin are not filled on this path.
                _loginData.LoginType = BnkService.LoginType.Certificate;
                _loginData.SSLCertificateThumbprint = thumbprintCertyfikatu;
            }

            return true;
        }

        // ustawia dane logowania na potrzeby pobierania listy rachunków
        public static bool SetCmnBnkLoginDataForGetAccounts(OptimaContext _context,
            IRachunek _rachunek, IBnkFormatWym _format,
            SelectCertificateThumbprintFromCertStoreDelegate certificateSelectorHandler, 
            ref Dictionary<int, String> _transportCertificateThumbprints,
            ref BnkService.LoginData _loginData)
        {
            ComponentsCommonTools componentsCommonTools = new ComponentsCommonTools(_context);

            // Follows the same shape as SetCmnBnkLoginData. The difference is that thumbprints are
            // shared across calls through the per-variant dictionary the caller passes in.
            Boolean interakcjaZOp = false;

            foreach (IBankSposobLogowania sposobLogowania in _rachunek.Bank.SposobyLogowania)
            {
                if (sposobLogowania.Operator.ID == _context.LoginData.OperatorId)
                {
                    _loginData.LoginType = (BnkService.LoginType)sposobLogowania.TypLogowania;

                    // The thumbprint is fetched only for certificate login and otherwise left
                    // empty. In this branch the method goes on and returns true whatever
                    // thumbprint was found.
                    String thumbprintCertyfikatu =
                        _loginData.LoginType == BnkService.LoginType.Certificate ?
                        PobierzThumborintCertyfikatuTransportowegoNaPodstawieGrupyFormatWariantu(_context, _rachunek, _format, certificateSelectorHandler, ref _transportCertificateThumbprints)
                        : String.Empty;

                    UstawDaneLogowania(_rachunek, _loginData, sposobLogowania, thumbprintCertyfikatu);

                    interakcjaZOp = true;
                    break;
                }
            }

            // With no login method for the operator, a thumbprint is required. An empty one
            // returns false before the login data is changed.
            if (!interakcjaZOp)
            {
                string thumbprintCertyfikatu = PobierzThumborintCertyfikatuTransportowegoNaPodstawieGrupyFormatWariantu(
                    _context, _rachunek, _format, certificateSelectorHandler, ref _transportCertificateThumbprints);
                if (String.IsNullOrEmpty(thumbprintCertyfikatu))
                {
                    return false;
                }

                _loginData.LoginType = BnkService.LoginType.Certificate;
                _loginData.SSLCertificateThumbprint = thumbprintCertyfikatu;
            }

            return true;
        }

        /// <summary>
        /// Caches thumbprints by the format's CDCWariant in the caller's dictionary, which must not
        /// be null. Formats of the same variant then ask the user for a certificate only once.
        /// </summary>
        private static string PobierzThumborintCertyfikatuTransportowegoNaPodstawieGrupyFormatWariantu(OptimaContext _context,
            IRachunek _rachunek, IBnkFormatWym _format, SelectCertificateThumbprintFromCertStoreDelegate certificateSelectorHandler,
            ref Dictionary<int, String> _transportCertificateThumbprints)
        {
            String thumbprintCertyfikatu = null;
            // A variant not yet cached triggers a lookup. An empty result is not stored, so the
            // next call for that variant asks again.
            if (!_transportCertificateThumbprints.ContainsKey(_format.CDCWariant))
            {
                thumbprintCertyfikatu = PobierzThumbprintCertyfikatuTransportowego(_context, _rachunek, certificateSelectorHandler, out String nazwaCertyfikatu);

                if (!String.IsNullOrEmpty(thumbprintCertyfikatu))
                {
                    _transportCertificateThumbprints.Add(_format.CDCWariant, thumbprintCertyfikatu);
                }
            }
            else
            {
                // A cached variant returns its stored thumbprint without asking the user or
                // searching the bank's certificates.
                _transportCertificateThumbprints.TryGetValue(_format.CDCWariant, out thumbprintCertyfikatu);
            }

            return thumbprintCertyfikatu;
        }

        /// <summary>
        /// The three handled login types all get ApplicationName from PRG_NAME, the trimmed company
        /// identifier of the account as ClientID, and the login method's Login. Certificate also
        /// sets the thumbprint and PKOBP2FA also sets Password. Any other login type gets nothing
        /// from this method.
        /// </summary>
        private static void UstawDaneLogowania(IRachunek _rachunek, BnkService.LoginData _loginData, IBankSposobLogowania sposobLogowania, string thumbprintCertyfikatu)
        {
            if (_loginData.LoginType == BnkService.LoginType.Certificate)
            {
                _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
                // Trim is called on the account's company identifier, so it must be present for
                // these login types.
                _loginData.ClientID = _rachunek.CDCIdentyfikatorFirmy.Trim();
                _loginData.UserLogin = sposobLogowania.Login;
                _loginData.SSLCertificateThumbprint = thumbprintCertyfikatu;
                return;
            }

            if (_loginData.LoginType == BnkService.LoginType.mBankAcceptance)
            {
                _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
                _loginData.ClientID = _rachunek.CDCIdentyfikatorFirmy.Trim();
                _loginData.UserLogin = sposobLogowania.Login;
                return;
            }

            if (_loginData.LoginType == BnkService.LoginType.PKOBP2FA)
            {
                _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
                _loginData.ClientID = _rachunek.CDCIdentyfikatorFirmy.Trim();
                _loginData.UserLogin = sposobLogowania.Login;
                _loginData.Password = "12345678";
            }
        }

        /// <summary>
        /// Pobiera thumbprint certyfikatu transportowego. Najpierw próbuje pobrać z konfiguracji rejestru bankowego,
        /// później z podanego magazynu dla operatora (Windows).
        /// </summary>
        /// <param name="_context">Obiekt z kontekstem accessów do bazy Optimy</param>
        /// <param name="certificateSelectorHandler">Metoda za pomocą której użytkownik z listy certyfikatów użytkownika systemowego (Windows) wybiera certyfikat transportowy.</param>
        /// <param name="certName">Nazwa certyfikatu.</param>
        /// <returns>Thumbprint certyfikatu.</returns>
        public static String PobierzThumbprintCertyfikatuTransportowego(OptimaContext _context, IRachunek _rachunek, 
            SelectCertificateThumbprintFromCertStoreDelegate certificateSelectorHandler, out String certName, string _description = null)
        {
            // certName is reported only when the certificate comes from the selector. A thumbprint
            // found among the bank's stored certificates leaves it empty.
            certName = String.Empty; 

            var thumbprint = String.Empty;
            var akronimRejestru = String.Empty;
            // The acronym is used only to build the default selector description, and it stays
            // empty without an account.
            if (_rachunek != null)
            {
                akronimRejestru = _rachunek.Akronim;
            }

            // Looks for the first stored certificate of the bank that belongs to the logged-in
            // operator and has TypOperacji 0. The first such entry wins.
            if (_rachunek != null && _rachunek.Bank != null && _rachunek.Bank.Certyfikaty != null)
            {
                foreach (IBankCertyfikat certyfikat in _rachunek.Bank.Certyfikaty)
                {
                    var operatorId = 0;

                    // Reading the certificate's operator is guarded. Any exception leaves
                    // operatorId at 0, so that certificate matches only an operator whose ID is 0.
                    try
                    {
                        operatorId = certyfikat.Operator.ID;
                    }
                    catch
                    {
                    }

                    if (operatorId == _context.LoginData.OperatorId && certyfikat.TypOperacji == 0)
                    {
                        thumbprint = certyfikat.Thumbprint;
                        break;
                    }
                }
            }

            // A thumbprint stored for the bank always takes precedence over asking the user.
            if (!String.IsNullOrEmpty(thumbprint))
            {
                return thumbprint;
            }

            // The caller's description is used when given. Otherwise a resource text is formatted
            // with the account's acronym.
            thumbprint = WybierzCertyfikatZMagazynu(
                _context, 
                _description ?? String.Format(CashAndBankResources.cdcBnkCmnWybierzCertKomunikacyjnyDlaRejestru, akronimRejestru), 
                certificateSelectorHandler, out certName);

            return thumbprint;
        }

        public static string WybierzCertyfikatZMagazynu(OptimaContext context, string description, SelectCertificateThumbprintFromCertStoreDelegate certificateSelectorHandler, out string certName)
        {
            // certName starts as null here, not empty, and keeps that value only if the exception
            // below is thrown.
            certName = null;
            // A missing selector throws OptimaMessageException with
            // CertificateSelectorNotSpecifiedDelegate instead of returning an empty thumbprint.
            if (certificateSelectorHandler == null)
            {
                throw new OptimaMessageException(OptimaMessageId.CertificateSelectorNotSpecifiedDelegate);
            }
            // The delegate's return value is the thumbprint, and certName is whatever name the
            // delegate reports.
            return certificateSelectorHandler(context, CashAndBankResources.cdcBnkCmnWybierzCertyfikatZListy, description, out certName);
        }

        public static bool WybierzCertyfikatZPliku(OptimaContext context, string windowTitle, SelectCertificateFilePathDelegate certificateFilePathSelectorHandler, 
            out string certContent, out string certName)
        {
            // Both outputs start empty, so a cancelled file choice returns false with empty
            // content and name.
            certContent = certName = String.Empty;

            // A missing path selector throws OptimaMessageException with
            // CertificateFilePathNotSpecifiedDelegate.
            if (certificateFilePathSelectorHandler == null)
            {
                throw new OptimaMessageException(OptimaMessageId.CertificateFilePathNotSpecifiedDelegate);
            }

            // The file dialog filter lists PEM files first and all files second, with
            // resource-based labels.
            String filter = CashAndBankResources.Pliki_PEM + " (*.pem)|*.pem|" + CashAndBankResources.Wszystkie_pliki + " (*.*)|*.*";
            String certificateFilePath = certificateFilePathSelectorHandler(context, windowTitle, filter);
            // An empty path means no file was chosen. The method returns false and reads nothing.
            if (String.IsNullOrEmpty(certificateFilePath))
            {
                return false;
            }

            String certFilePath;
            // In terminal-client mode the chosen path refers to the remote client, so the file is
            // first copied to a local temporary file. That copy is deleted once it has been read.
            if (context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                RDPFile rdpFile = new RDPFile();
                certFilePath = FileHelper.GetSafeTempFileName();
                rdpFile.UploadFileFromRemoteClient(certificateFilePath, certFilePath);
            }
            else
            {
                certFilePath = certificateFilePath;
            }

            // The whole file is read as text with the StreamReader's default encoding detection,
            // and the reader is disposed before parsing.
            using (StreamReader sr = new StreamReader(certFilePath))
            {
                certContent = sr.ReadToEnd();
            }

            if (context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                File.Delete(certFilePath);
            }

            // Parsing comes after the temporary copy is deleted. Text that is not valid PEM throws
            // from GetCertificateFromPemContent, and certContent then still holds the raw text.
            X509Certificate2 certificate = GetCertificateFromPemContent(certContent);
            // The friendly name is shown when present, otherwise the issuer's distinguished name.
            certName = !String.IsNullOrEmpty(certificate.FriendlyName) ? certificate.FriendlyName : certificate.Issuer;
            return true;
        }

        public static X509Certificate2 GetCertificateFromPemContent(string _pemContent)
        {
            // Pobranie zawartości certyfikatu
            string certData = _pemContent;

            // Sprawdzenie poprawności formatu oraz pozbycie się wszystkiego, co jest
            // poza certyfikatem
            if (certData.IndexOf("-----BEGIN CERTIFICATE-----\r\n") == 0)
            {
                // The text must start exactly with the BEGIN line and its CRLF. Leading whitespace
                // or LF-only line endings fall through to CertificateNotPem.
                int posEnd = certData.IndexOf("\r\n-----END CERTIFICATE-----");
                // The 29-character header must be followed by some body. An empty body gives
                // posEnd 29, which is not greater than 29, so it ends in CertificateNotPem.
                if (posEnd > "-----BEGIN CERTIFICATE-----\r\n".Length)
                {
                    try
                    {
                        // Only the text between the header and the CRLF before END is kept. Any
                        // CRLFs inside it are ignored by Convert.FromBase64String, which skips
                        // whitespace.
                        certData = certData.Substring("-----BEGIN CERTIFICATE-----\r\n".Length,
                                                    posEnd - "-----BEGIN CERTIFICATE-----\r\n".Length);
                        return new X509Certificate2(Convert.FromBase64String(certData));
                    }
                    catch (Exception ex)
                    {
                        // Both a bad base64 body and bytes that are not a certificate are reported
                        // as CertificateConversionError, carrying the original exception message.
                        throw new OptimaMessageException(OptimaMessageId.CertificateConversionError, new MessageParameter("errMsg", ex.Message));
                    }
                }
            }

            // Reached for any text that does not pass both the start-marker and the end-marker
            // checks.
            throw new OptimaMessageException(OptimaMessageId.CertificateNotPem);
        }
        #endregion Metody wykorzystywane przez serwisy bankowe

        #region Przelewy

        /// <summary>
        /// Tworzy nowe zdarzenie zbiorcze
        /// </summary>
        public void NoweZdarzenieZbiorcze(
            Int32 _paczkaIdOpt, String _paczkaIdBnk,
            String _paczkaNazwa, String _paczkaPodpisy,
            IZdarzenieKB _zdarzenieKB,
            String _elixirOBiezacy, 
            Boolean _us, Boolean _zus, Boolean _typPodmiotuToZUS, Boolean _uc, Boolean _ic, // UC - urząd celny, IC - izba celna
            String _opisPrzelewuBiezacego,
            PaymentsTransferDateType expRodzajDatyPrzelewu,
            DateTime expDataPrzelewu,
            Boolean _expZbiorczyGrupujWgDat,
            out WrappedPaymentsGroup _zdarzenieZbiorcze)
        {
            // Starts a group from its first event. It creates new lists and a new wrapper, copies
            // the batch and party keys, and then fills the wrapper in grouped mode.
            _zdarzenieZbiorcze = new WrappedPaymentsGroup();
            _zdarzenieZbiorcze.zdarzenieOpakowane = new WrappedPayment();
            _zdarzenieZbiorcze.BZdIDs = new List<Int32>();
            _zdarzenieZbiorcze.OpisyPrzelewow = new List<String>();

            _zdarzenieZbiorcze.PaczkaIdOpt = _paczkaIdOpt;
            _zdarzenieZbiorcze.PaczkaIdBnk = _paczkaIdBnk;
            _zdarzenieZbiorcze.PaczkaPodpisy = _paczkaPodpisy;
            _zdarzenieZbiorcze.PodmiotTyp = (Int32)_zdarzenieKB.Podmiot.PodmiotTyp;
            _zdarzenieZbiorcze.PodmiotID = _zdarzenieKB.Podmiot.ID;
            _zdarzenieZbiorcze.PodmiotAkronim = _zdarzenieKB.Podmiot.Akronim;

            // An event with no transfer signatures counts as a new transfer and gets an ExpImpID
            // before wrapping. UstawZdarzenieOpakowane copies that ID into the wrapper, and every
            // event added later inherits it from there.
            if (_zdarzenieKB.PodpisyPrzelewu.Count == 0) // jeżeli nie ma podpisu to mamy nowy przelew //
            {
                // Accounts that IsSantander recognizes get an empty ExpImpID instead of a
                // generated one.
                if (IsSantander(_zdarzenieKB.Rachunek)) // Santander nie ustawia identyfikatora //
                {
                    _zdarzenieKB.ExpImpID = "";
                }
                else
                {
                    _zdarzenieKB.ExpImpID = _zdarzenieKB.GenerujExpImpID(); // wymuszenie pobrania wartości // 
                }
            }

            // Grouped mode leaves BZdID at 0 and does not set Kwota. Both are handled by the group
            // fields below.
            UstawZdarzenieOpakowane(
                ref _zdarzenieZbiorcze.zdarzenieOpakowane,
                _paczkaIdOpt, _paczkaIdBnk, _paczkaNazwa, _paczkaPodpisy,
                _zdarzenieKB,
                true, // czy zbiorcze
                expRodzajDatyPrzelewu,
                expDataPrzelewu,
                _expZbiorczyGrupujWgDat
                );

            // The tax-office flags and the description are set only here, after wrapping, so for
            // the whole group they come from the first event. Adding events does not change them.
            _zdarzenieZbiorcze.zdarzenieOpakowane.opisPrzelewuBiezacego = _opisPrzelewuBiezacego;
            _zdarzenieZbiorcze.zdarzenieOpakowane.podmiotToUS = _us;
            _zdarzenieZbiorcze.zdarzenieOpakowane.podmiotToZUS = _zus;
            _zdarzenieZbiorcze.zdarzenieOpakowane.typPodmiotuToZUS = _typPodmiotuToZUS;
            _zdarzenieZbiorcze.zdarzenieOpakowane.podmiotToIC = _ic;
            _zdarzenieZbiorcze.zdarzenieOpakowane.podmiotToUC = _uc;

            // The running sum starts with the first event's unsettled amount and is mirrored into
            // the wrapper's Kwota, which is what SetBnkRequestPaymentData sends.
            _zdarzenieZbiorcze.Suma = _zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz;
            _zdarzenieZbiorcze.zdarzenieOpakowane.Kwota = _zdarzenieZbiorcze.Suma;

            _zdarzenieZbiorcze.ElixirOZbiorczy = _elixirOBiezacy;
            _zdarzenieZbiorcze.BZdIDs.Clear();
            // The first event's ID opens the list that replaces the wrapper's BZdID for grouped
            // payments.
            _zdarzenieZbiorcze.BZdIDs.Add(_zdarzenieKB.ID);
            _zdarzenieZbiorcze.OpisyPrzelewow.Clear();
            _zdarzenieZbiorcze.OpisyPrzelewow.Add(_opisPrzelewuBiezacego);

            // The group number is acronym/currency/account number, then "/SEPA" for SEPA
            // transfers, then the date when grouping by date. For example "ABC", "PLN" and "123"
            // with SEPA give "ABC/PLN/123/SEPA". The date is formatted with the current culture's
            // short date pattern.
            _zdarzenieZbiorcze.numerPrzelewuZbiorczego =
                _zdarzenieZbiorcze.PodmiotAkronim
                + "/" + _zdarzenieZbiorcze.zdarzenieOpakowane.Waluta
                + "/" + _zdarzenieZbiorcze.zdarzenieOpakowane.RachunekNr
                + (_zdarzenieKB.PrzelewSEPA != 0 ? "/SEPA" : "")
                + (_expZbiorczyGrupujWgDat ? "/" + _zdarzenieZbiorcze.zdarzenieOpakowane.Data.ToShortDateString() : ""
                );

            // The group description is a resource text formatted with the group number.
            _zdarzenieZbiorcze.opisPrzelewuZbiorczego = String.Format(CashAndBankResources.cdcPrzelewZbiorczyNr, _zdarzenieZbiorcze.numerPrzelewuZbiorczego);

            // Split payment is taken from the first event. Only the VAT sum grows when events are
            // added; SplitPayNipE keeps the first event's value.
            _zdarzenieZbiorcze.SplitPay = _zdarzenieKB.SplitPay != 0;
            _zdarzenieZbiorcze.SplitPaySumaKwotVAT = _zdarzenieKB.SplitPayKwotaVAT;
            _zdarzenieZbiorcze.SplitPayNipE = _zdarzenieKB.SplitPayNipE;
        }

        /// <summary>
        /// Dodaje zdarzenie _zdarzenieKB do zdarzenia zbiorczego
        /// </summary>
        public string DodajZdarzenieKBDoZdarzeniaZbiorczego(
            WrappedPaymentsGroup _zdarzenieZbiorcze,
            Int32 _paczkaIdOpt, String _paczkaIdBnk,
            String _paczkaNazwa, String _paczkaPodpisy,
            IZdarzenieKB _zdarzenieKB,
            String _opisPrzelewuBiezacego,
            PaymentsTransferDateType _expRodzajDatyPrzelewu,
            DateTime _expDataPrzelewu,
            Boolean _expZbiorczyGrupujWgDat,
            Boolean _expZbiorczyWszystkieLinieElixir,
            String _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych
            )
        {
            // Adds the event's unsettled amount to the running total. For example Suma 750 plus
            // Kwota 500 with KwotaRoz 100 gives 1150, which is mirrored into the wrapper.
            _zdarzenieZbiorcze.Suma += _zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz;
            _zdarzenieZbiorcze.zdarzenieOpakowane.Kwota = _zdarzenieZbiorcze.Suma;
            _zdarzenieZbiorcze.SplitPaySumaKwotVAT += _zdarzenieKB.SplitPayKwotaVAT;

            // wyliczenie sklejonego elixira //
            string elixirOBiezacy = BnkServicesCommonTools.ElixirOZbiorczy_ObliczBiezacy(_zdarzenieKB, _expZbiorczyWszystkieLinieElixir);

            // While the group's combined text is empty, the current event's text simply becomes
            // the combined text.
            if (String.IsNullOrEmpty(_zdarzenieZbiorcze.ElixirOZbiorczy))
            {
                _zdarzenieZbiorcze.ElixirOZbiorczy = elixirOBiezacy;
            }
            else
            {
                // Otherwise it tries to merge the current text by cutting a known leading phrase,
                // trying the four fixed phrases in order, each with a trailing space and then with
                // a colon. The first phrase that succeeds stops the rest.
                bool doPoprzedniejLiniiDodany = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(
                        "Zapłata za ", elixirOBiezacy, ref _zdarzenieZbiorcze.ElixirOZbiorczy);
                if (!doPoprzedniejLiniiDodany)
                {
                    doPoprzedniejLiniiDodany = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(
                        "Zapłata za:", elixirOBiezacy, ref _zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                if (!doPoprzedniejLiniiDodany)
                {
                    doPoprzedniejLiniiDodany = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(
                        "Wynagrodzenie za ", elixirOBiezacy, ref _zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                if (!doPoprzedniejLiniiDodany)
                {
                    doPoprzedniejLiniiDodany = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(
                            "Wynagrodzenie za:", elixirOBiezacy, ref _zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                // The configured default opening is tried only when it differs from the four fixed
                // phrases, since those have already been tried.
                if (!doPoprzedniejLiniiDodany
                    && _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych != "Zapłata za "
                    && _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych != "Zapłata za:"
                    && _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych != "Wynagrodzenie za "
                    && _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych != "Wynagrodzenie za:"
                    )
                {
                    doPoprzedniejLiniiDodany = BnkServicesCommonTools.ElixirOZbiorczy_DodajBiezacyWycinajacFraze(
                            _sDomyslnyPoczatekOpisuDoBankuDlaPrzelewowZwyklych, elixirOBiezacy, ref _zdarzenieZbiorcze.ElixirOZbiorczy);
                }

                // When no phrase applies, the texts are joined with a space, so "A" and "B" give
                // "A B".
                if (!doPoprzedniejLiniiDodany)
                {
                    _zdarzenieZbiorcze.ElixirOZbiorczy = _zdarzenieZbiorcze.ElixirOZbiorczy + " " + elixirOBiezacy;
                }
            }

            // Each added event takes the group's ExpImpID before being wrapped. All events in the
            // group thus share the first event's identifier, and rewrapping leaves the wrapper's
            // ExpImpID unchanged.
            _zdarzenieKB.ExpImpID = _zdarzenieZbiorcze.zdarzenieOpakowane.ExpImpID;

            // Rewrapping refreshes the per-event fields, such as party, account, bank and
            // signatures, from this event. Kwota stays at the group sum, and the date follows the
            // earliest-date rule.
            UstawZdarzenieOpakowane(
                ref _zdarzenieZbiorcze.zdarzenieOpakowane,
                _paczkaIdOpt, _paczkaIdBnk, _paczkaNazwa, _paczkaPodpisy,
                _zdarzenieKB,
                true, // zbiorcze
                _expRodzajDatyPrzelewu,
                _expDataPrzelewu,
                _expZbiorczyGrupujWgDat
                );

            _zdarzenieZbiorcze.BZdIDs.Add(_zdarzenieKB.ID);
            _zdarzenieZbiorcze.OpisyPrzelewow.Add(_opisPrzelewuBiezacego);

            // Returns this event's own text, not the combined one, so the caller can use the
            // per-event line.
            return elixirOBiezacy;
        }

        /// <summary>
        /// Wypelnia informacjami zdarzenie bankowe
        /// </summary>
        public BnkService.SendPaymentsRequestPaymentData SetBnkRequestPaymentData(
            WrappedPaymentsGroup _zdarzenieZbiorcze,
            ref WrappedPayment _zdarzenieOpakowane,
            String _opis,
            IBnkFormatWym _expFormat,
            IRachunek _expRachunek,
            BnkExchangeFormatType _typSerwisuBankowego,
            Boolean _isSantander)
        {
            SendPaymentsRequestPaymentData pmtInf = new SendPaymentsRequestPaymentData();

            Boolean jestSepa = _zdarzenieOpakowane.PrzelewSEPA;
            // Compares the payment currency with the system currency symbol. Both branches below
            // yield the wrapper's currency, since the two values are equal whenever
            // isSystemCurrency holds.
            Boolean isSystemCurrency = (_zdarzenieOpakowane.Waluta == this.Context.OptimaAccess.SystemCurrencySymbol);
            string currencySymbol = isSystemCurrency ? this.Context.OptimaAccess.SystemCurrencySymbol : _zdarzenieOpakowane.Waluta;
            // A payment counts as tax when any of the four office flags is set.
            Boolean isTax = _zdarzenieOpakowane.podmiotToUS || _zdarzenieOpakowane.podmiotToZUS || _zdarzenieOpakowane.podmiotToIC || _zdarzenieOpakowane.podmiotToUC;

            Boolean jestSplitPay;
            // Split payment needs the split-pay flag, taken from the group when one is given, plus
            // system currency, a non-SEPA transfer and a non-tax recipient.
            if (_zdarzenieZbiorcze != null)
            {
                jestSplitPay = _zdarzenieZbiorcze.SplitPay && isSystemCurrency && !jestSepa && !isTax;
            }
            else
            {
                jestSplitPay = _zdarzenieOpakowane.SplitPay && isSystemCurrency && !jestSepa && !isTax;
            }

            // For IsSantander accounts, a recipient marked with typPodmiotuToZUS also turns split
            // payment off.
            if (jestSplitPay && _isSantander && _zdarzenieOpakowane.typPodmiotuToZUS)
            {
                jestSplitPay = false;
            }

            pmtInf.PaymentAppID = _zdarzenieOpakowane.ExpImpID;
            pmtInf.LastMsgID = _zdarzenieOpakowane.LastMsgID;
            pmtInf.LastPaymentBnkID = _zdarzenieOpakowane.LastPaymentBnkID;
            pmtInf.Date = _zdarzenieOpakowane.Data;
            pmtInf.PrincipalName = this.BnkNazwaFirmy();
            // The company address in full (no length limit), with its Polish letters.
            pmtInf.PrincipalAddress = BnkServicesCommonTools.AdresFirmy(this.Context, 0, false);
            // The principal country code is fixed to "PL", whatever the company's configured
            // address says.
            pmtInf.PrincipalCountryCode = "PL";
            pmtInf.IsSepaPayment = jestSepa;
            pmtInf.IsSystemCurrency = isSystemCurrency;
            pmtInf.CurrencySymbol = currencySymbol;
            pmtInf.IsSplitPayment = jestSplitPay;

            // Beneficiary type priority: tax or customs office gives Us, then ZUS gives Zus (or
            // typPodmiotuToZUS for IsSantander accounts), then a natural person gives Person, and
            // anything else gives Entity.
            if (_zdarzenieOpakowane.podmiotToUS || _zdarzenieOpakowane.podmiotToIC || _zdarzenieOpakowane.podmiotToUC)
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Us;
            }
            else if (_zdarzenieOpakowane.podmiotToZUS || (_isSantander && _zdarzenieOpakowane.typPodmiotuToZUS))
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Zus;
            }
            else if (_zdarzenieOpakowane.podmiotOsFiz)
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Person;
            }
            else
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Entity;
            }

            // Fills the four SEPA sections, 1 to 4, into slots 0 to 3 of the request arrays. A
            // section the wrapper lacks is marked as not filled.
            this.BZdCDCSEPAInfo2XmlTag(_zdarzenieOpakowane, 1, jestSepa, false, ref pmtInf);
            this.BZdCDCSEPAInfo2XmlTag(_zdarzenieOpakowane, 2, jestSepa, false, ref pmtInf);
            this.BZdCDCSEPAInfo2XmlTag(_zdarzenieOpakowane, 3, jestSepa, false, ref pmtInf);
            this.BZdCDCSEPAInfo2XmlTag(_zdarzenieOpakowane, 4, jestSepa, false, ref pmtInf);

            // Tax fields are filled only for non-SEPA tax payments. Office payments are parsed
            // from the first two text lines, while ZUS payments copy three lines unchanged.
            if (!jestSepa && isTax)
            {
                if (_zdarzenieOpakowane.podmiotToUS || _zdarzenieOpakowane.podmiotToIC || _zdarzenieOpakowane.podmiotToUC)
                {
                    String identyfikacjaZobowiazania = String.Empty;
                    String okres = String.Empty;
                    String formularz = String.Empty;
                    int pierwszy = -1;
                    int drugi = -1;

                    // identyfikacja zobowiązania i okres z pierwszej linii Elixir-0 //
                    if (_zdarzenieOpakowane.ElixirO1.Length > 4)
                    {
                        pierwszy = _zdarzenieOpakowane.ElixirO1.IndexOf("/", 4);
                    }

                    if (pierwszy >= 0)
                    {
                        identyfikacjaZobowiazania = _zdarzenieOpakowane.ElixirO1.Substring(4, pierwszy - 4);
                        drugi = _zdarzenieOpakowane.ElixirO1.IndexOf("/", pierwszy + 1);
                        if (drugi >= 0)
                        {
                            okres = "20" + _zdarzenieOpakowane.ElixirO1.Substring(drugi + 1);
                        }
                    }

                    // symbol formularza i informacja dodatkowa z drugiej linii Elixir-0 //
                    pierwszy = -1;
                    drugi = -1;
                    int trzeci = -1;
                    String informacjaDodatkowa = String.Empty;
                    Boolean znalezionoTXT = false;
                    for (int i = 0; i < _zdarzenieOpakowane.ElixirO2.Length; i++)
                    {
                        if (_zdarzenieOpakowane.ElixirO2.Sub(i, 1) == "/")
                        {
                            if (pierwszy == -1)
                            {
                                pierwszy = i;
                            }
                            else if (drugi == -1)
                            {
                                drugi = i;
                            }
                            else if (trzeci == -1)
                            {
                                trzeci = i;
                            }

                            // For customs payments the additional info is the text after a slash.
                            // Text after a slash directly preceded by "TXT" wins; until one is
                            // found, each later slash overwrites the candidate.
                            if (_zdarzenieOpakowane.podmiotToIC || _zdarzenieOpakowane.podmiotToUC)
                            {
                                if (_zdarzenieOpakowane.ElixirO2.Length > i + "TXT".Length && _zdarzenieOpakowane.ElixirO2.Sub(i - 3, 3) == "TXT")
                                {
                                    informacjaDodatkowa = _zdarzenieOpakowane.ElixirO2.Sub(i + 1);
                                    znalezionoTXT = true;
                                }
                                else if (!znalezionoTXT)
                                {
                                    informacjaDodatkowa = _zdarzenieOpakowane.ElixirO2.Sub(i + 1);
                                }
                            }
                        }
                    }

                    if (drugi >= 0)
                    {
                        if (trzeci >= 0)
                        {
                            formularz = _zdarzenieOpakowane.ElixirO2.Sub(drugi + 1, trzeci - drugi - 1);
                        }
                        else
                        {
                            formularz = _zdarzenieOpakowane.ElixirO2.Sub(drugi + 1);
                        }
                    }

                    pmtInf.TaxItemId = identyfikacjaZobowiazania;
                    pmtInf.TaxPeriodId = okres;
                    pmtInf.TaxFormId = formularz;

                    // The additional info is sent only for customs payments, and only when the
                    // scan found some text.
                    if ((_zdarzenieOpakowane.podmiotToIC || _zdarzenieOpakowane.podmiotToUC) && !String.IsNullOrEmpty(informacjaDodatkowa))
                    {
                        pmtInf.Tax_IC_UC_AddtlInf = informacjaDodatkowa;
                    }
                }
                else if (_zdarzenieOpakowane.podmiotToZUS)
                {
                    // ZUS payments copy the first three text lines, unparsed, into TaxNIP,
                    // TaxRegon and TaxPeriodNum.
                    String NIP_Platnika = _zdarzenieOpakowane.ElixirO1;
                    String IdentyfikatorPlatnika = _zdarzenieOpakowane.ElixirO2;
                    String OkresRozliczeniowy = _zdarzenieOpakowane.ElixirO3;

                    pmtInf.TaxNIP = NIP_Platnika;
                    pmtInf.TaxRegon = IdentyfikatorPlatnika;
                    pmtInf.TaxPeriodNum = OkresRozliczeniowy;
                }
            }

            pmtInf.PaymentPriority = _zdarzenieOpakowane.priorytet;
            // Accounts that IsPKOBP recognizes build their number through
            // PkoBpTools.CreateAccountNumber, which gets no IBAN flag. Other accounts pass their
            // IBAN flag to CreateAccountNumber.
            if (this.IsPKOBP(_expRachunek))
            {
                pmtInf.PrincipalAccountNumber = PkoBpTools.CreateAccountNumber(_expRachunek.RachunekNr, _expRachunek.Bank.Adres.Kraj, this.Context);
            }
            else
            {
                pmtInf.PrincipalAccountNumber =
                    CreateAccountNumber(_expRachunek.RachunekNr, _expRachunek.IBAN != 0, _expRachunek.Bank.Adres.Kraj, this.Context);
            }

            pmtInf.PrincipalBankIdentificationNumber = _expRachunek.Bank.Numer;
            pmtInf.PrincipalBankBIC = _expRachunek.Bank.Swift;
            pmtInf.PrincipalBankCountryCode = this.KodKraju(_expRachunek.Bank.Adres.Kraj);

            pmtInf.PrincipalBankContact = _expRachunek.Bank.CDCKontakt;
            pmtInf.PrincipalBankContactPerson = _expRachunek.Bank.CDCKontaktOsoba;
            pmtInf.Amount = _zdarzenieOpakowane.Kwota;

            var payNarBeneficiaryName = _zdarzenieOpakowane.PodmiotNazwa;
            pmtInf.BeneficiaryName = payNarBeneficiaryName;
            // The one-line beneficiary address is trimmed and must therefore not be null. The
            // separate address fields are sent as stored.
            String payNarBeneficiaryAddress = _zdarzenieOpakowane.PodmiotAdres.Trim();
            pmtInf.BeneficiaryAddress = payNarBeneficiaryAddress;
            pmtInf.BeneficiaryAddress_Street = _zdarzenieOpakowane.PodmiotAdres_Ulica;
            pmtInf.BeneficiaryAddress_BuildingNumber = _zdarzenieOpakowane.PodmiotAdres_NrDomu;
            pmtInf.BeneficiaryAddress_FlatNumber = _zdarzenieOpakowane.PodmiotAdres_NrLokalu;
            pmtInf.BeneficiaryAddress_PostalCode = _zdarzenieOpakowane.PodmiotAdres_KodPocztowy;
            pmtInf.BeneficiaryAddress_City = _zdarzenieOpakowane.PodmiotAdres_Miasto;
            pmtInf.BeneficiaryAddress_CtrySubDvsn = _zdarzenieOpakowane.PodmiotAdres_Wojewodztwo;

            var tBeneficiaryCountryCode = this.KodKraju(_zdarzenieOpakowane.PodmiotKraj);
            pmtInf.BeneficiaryCountryCode = tBeneficiaryCountryCode;

            // Repeats the beneficiary type decision with the same inputs, so the value set earlier
            // is kept.
            if (_zdarzenieOpakowane.podmiotToUS || _zdarzenieOpakowane.podmiotToUC || _zdarzenieOpakowane.podmiotToIC)
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Us; // tax//
            }
            else if (_zdarzenieOpakowane.podmiotToZUS || (_isSantander && _zdarzenieOpakowane.typPodmiotuToZUS))
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Zus; // tax//
            }
            else if (_zdarzenieOpakowane.podmiotOsFiz)
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Person;
            }
            else
            {
                pmtInf.BeneficiaryType = BeneficiaryType.Entity;
            }

            // The beneficiary's number uses the country of the beneficiary's bank. The choice of
            // builder still follows the ordering account.
            if (this.IsPKOBP(_expRachunek))
            {
                pmtInf.BeneficiaryAccountNumber = PkoBpTools.CreateAccountNumber(_zdarzenieOpakowane.RachunekNr, _zdarzenieOpakowane.BankKraj, this.Context);
            }
            else
            {
                pmtInf.BeneficiaryAccountNumber = CreateAccountNumber(_zdarzenieOpakowane.RachunekNr, _zdarzenieOpakowane.IBAN, _zdarzenieOpakowane.BankKraj, this.Context);
            }

            pmtInf.BeneficiaryBankIdentificationNumber = _zdarzenieOpakowane.BankNRB;
            pmtInf.BeneficiaryBankName = _zdarzenieOpakowane.BankNazwa;
            pmtInf.BeneficiaryBankAddress = _zdarzenieOpakowane.BankAdres;

            pmtInf.BeneficiaryBankBIC = _zdarzenieOpakowane.BankSwift;
            pmtInf.BeneficiaryBankCountryCode = this.KodKraju(_zdarzenieOpakowane.BankKraj);
            // The charges setting is cast directly from the ordering bank's numeric setting.
            pmtInf.ChargesPayedBy = (ChargesPayedBy)_expRachunek.Bank.CDCOplatyPonosi;

            // Split-pay fields depend only on the split-pay flag and currency, plus
            // typPodmiotuToZUS for single payments. They can therefore be filled even when
            // IsSplitPayment was turned off above for SEPA or tax payments.
            if (_zdarzenieZbiorcze != null)
            {
                if (_zdarzenieZbiorcze.SplitPay && isSystemCurrency)
                {
                    pmtInf.SplitPaymentVAT = _zdarzenieZbiorcze.SplitPaySumaKwotVAT;
                    pmtInf.SplitPaymentIDC = _zdarzenieZbiorcze.SplitPayNipE;
                    pmtInf.SplitPaymentINV = _zdarzenieZbiorcze.SplitPayNrDok;
                    // A group sends the summed VAT and the combined text. A single payment sends
                    // its own VAT and its first text line.
                    pmtInf.SplitPaymentTXT = _zdarzenieZbiorcze.ElixirOZbiorczy;
                    pmtInf.SplitPaymentDescription = BnkServicesCommonTools.SplitPayOpis(_zdarzenieZbiorcze.SplitPaySumaKwotVAT, _zdarzenieZbiorcze.SplitPayNipE, _zdarzenieZbiorcze.SplitPayNrDok, _zdarzenieZbiorcze.ElixirOZbiorczy);
                }
            }
            else
            {
                if (_zdarzenieOpakowane.SplitPay && isSystemCurrency && !_zdarzenieOpakowane.typPodmiotuToZUS)
                {
                    pmtInf.SplitPaymentVAT = _zdarzenieOpakowane.SplitPayKwotaVAT;
                    pmtInf.SplitPaymentIDC = _zdarzenieOpakowane.SplitPayNipE;
                    pmtInf.SplitPaymentINV = _zdarzenieOpakowane.SplitPayNrDok;
                    pmtInf.SplitPaymentTXT = _zdarzenieOpakowane.ElixirO1;
                    pmtInf.SplitPaymentDescription = BnkServicesCommonTools.SplitPayOpis(_zdarzenieOpakowane.SplitPayKwotaVAT, _zdarzenieOpakowane.SplitPayNipE, _zdarzenieOpakowane.SplitPayNrDok, _zdarzenieOpakowane.ElixirO1);
                }
            }

            // The description comes from the caller. The stored raw XML request and the bank batch
            // ID are passed through unchanged.
            pmtInf.Description = _opis;
            pmtInf.BnkXmlRequest = _zdarzenieOpakowane.sendPaymentsXMLRequest;
            pmtInf.BatchIdentifier = _zdarzenieOpakowane.PaczkaIdBnk;
            return pmtInf;
        }

        /// <summary>
        /// Metoda tworzy nowy obiekt AccountNumber wyliczony na podstawie numeru rachunku.
        /// </summary>
        /// <param name="_rachunekNr">Numer rachunku, który ma być przetworzony.</param>
        /// <param name="_IBAN">Czy numer rachunku jest wyrażony jako IBAN.</param>
        /// <param name="_bankKraj">Nazwa kraju lub kod kraju.</param>
        /// <param name="_context">Kontekst Optimy.</param>
        /// <returns>Nowy obiekt AccountNumber.</returns>
        public static AccountNumber CreateAccountNumber(string _rachunekNr, bool _IBAN, string _bankKraj, OptimaContext _context)
        {
            // The account number is normalized by BnkRachunekNr with the NicNieRob country action.
            // The IBAN flag selects the Iban or BBAN format.
            return new AccountNumber(
                BnkServicesCommonTools.BnkRachunekNr(_rachunekNr, BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob, _bankKraj, _context),
                _IBAN ? AccountNumberFormat.Iban : AccountNumberFormat.BBAN);
        }

        /// <summary>
        /// Ustawianie tag sekcji sepy
        /// </summary>
        /// <param name="_ZdarzenieBnk_">Zdarzenie bankowe.</param>
        /// <param name="_nrSekcji">Numer sekcji</param>
        /// <param name="_sepa">informacja czy sepa (true/false)</param>
        public void BZdCDCSEPAInfo2XmlTag(WrappedPayment _ZdarzenieBnk_, Int32 _nrSekcji, Boolean _sepa, Boolean _XMLMode, ref SendPaymentsRequestPaymentData _pmtInf)
        {
            // Sections 1 to 4 take CDCSEPAInfoZlec, CDCSEPAInfoPierwZlec, CDCSEPAInfoKontr and
            // CDCSEPAInfoFinalOdb. Each writes slot _nrSekcji - 1 of the request arrays, so
            // callers pass 1 to 4.
            IBZdCDCSEPAInfo dane = null;

            if (_nrSekcji == 1)
            {
                dane = _ZdarzenieBnk_.CDCSEPAInfoZlec;
            }
            else if (_nrSekcji == 2)
            {
                dane = _ZdarzenieBnk_.CDCSEPAInfoPierwZlec;
            }
            else if (_nrSekcji == 3)
            {
                dane = _ZdarzenieBnk_.CDCSEPAInfoKontr;
            }
            else if (_nrSekcji == 4)
            {
                dane = _ZdarzenieBnk_.CDCSEPAInfoFinalOdb;
            }

            // A missing section is marked as not filled, and none of its other slots are written.
            if (dane == null)
            {
                _pmtInf.IsSepaFilled[_nrSekcji - 1] = false;
                return;
            }
                       
            _pmtInf.IsSepaFilled[_nrSekcji - 1] = true;

            // OsobaTyp 2 takes the person branch. Every other value takes the firm branch.
            if (dane.OsobaTyp == 2) // gdy podmiot jest osobą //
            {
                _pmtInf.SepaIsPerson[_nrSekcji - 1] = true;
                // Birth data is sent when any of year, country, province or city is present. A
                // year of 1900 or later is then mandatory: a filled city with year 1899 or earlier
                // throws with a resource message.
                if ((dane.DataUr.Year > 1899) || (!String.IsNullOrEmpty(dane.Kraj)) || (!String.IsNullOrEmpty(dane.Wojew)) || (!String.IsNullOrEmpty(dane.Miasto)))
                { // Miejsce urodzenia wysylane jesli chociaz jedna pozycja niepusta //
                    if (dane.DataUr.Year > 1899) // mozliwosc podania nieokreslonej daty urodzenia //
                    {
                        _pmtInf.SepaPersonBirthDate[_nrSekcji - 1] = dane.DataUr;
                    }
                    else
                    {
                        throw new System.Exception(CashAndBankResources.cdcBladWysylaniaPrzelewuBrakDatyUrOsFiz);
                    }

                    _pmtInf.SepaPersonCountryOfBirth[_nrSekcji - 1] = dane.Kraj;
                    _pmtInf.SepaPersonPrvcOfBirth[_nrSekcji - 1] = dane.Wojew;
                    _pmtInf.SepaPersonCityOfBirth[_nrSekcji - 1] = dane.Miasto;
                }

                // For persons, each identity field is copied only when it is not empty, so empty
                // values leave the slots as they were.
                if (!String.IsNullOrEmpty(dane.Ident) || (!String.IsNullOrEmpty(dane.IdentTyp)) || (!String.IsNullOrEmpty(dane.IdentWyst)))
                { // Nr dokumentu wysylany gdy coś wypełnione //
                    if (!String.IsNullOrEmpty(dane.Ident))
                    {
                        _pmtInf.SepaIdent[_nrSekcji - 1] = dane.Ident;
                    }

                    if ((!String.IsNullOrEmpty(dane.IdentTyp)) || (!String.IsNullOrEmpty(dane.IdentWyst)))
                    {
                        if (!String.IsNullOrEmpty(dane.IdentTyp))
                        {
                            _pmtInf.SepaIdentTyp[_nrSekcji - 1] = dane.IdentTyp;
                        }

                        if (!String.IsNullOrEmpty(dane.IdentWyst))
                        {
                            _pmtInf.SepaIdentWyst[_nrSekcji - 1] = dane.IdentWyst;
                        }
                    }
                }
            }
            else // Podmiot jest firmą //
            {
                _pmtInf.SepaIsPerson[_nrSekcji - 1] = false;
                if (!String.IsNullOrEmpty(dane.BICBEI))
                {
                    _pmtInf.SepaIdentBICBEI[_nrSekcji - 1] = dane.BICBEI;
                }

                // For firms, all three identity fields are copied as they are, even when empty.
                // Only BICBEI is copied just when it is not empty.
                _pmtInf.SepaIdent[_nrSekcji - 1] = dane.Ident;
                _pmtInf.SepaIdentTyp[_nrSekcji - 1] = dane.IdentTyp;
                _pmtInf.SepaIdentWyst[_nrSekcji - 1] = dane.IdentWyst;
            }

            // Only sections 2 and 4 send a name, read directly from the wrapper's matching SEPA
            // info.
            if (_nrSekcji == 2) // w sekcji 2 nazwa idzie również //
            {
                _pmtInf.SepaName[_nrSekcji - 1] = _ZdarzenieBnk_.CDCSEPAInfoPierwZlec.Nazwa;
            }
            else if (_nrSekcji == 4)
            {
                _pmtInf.SepaName[_nrSekcji - 1] = _ZdarzenieBnk_.CDCSEPAInfoFinalOdb.Nazwa;
            }
        }
        #endregion Przelewy
    }
}
