using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Selects which payments a query includes; -1 and 3 are special filters, not payment kinds.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Tylko przelewy zwykłe (.BZP_DST=1 or .BZP_DST=2)
        /// </summary>
        NormalOnly = -1,
        /// <summary>
        /// Przelewy zwykłe lub płatności podatków do US (Urząd Skarbowy)
        /// </summary>
        NormalOrZUS = 0,
        /// <summary>
        /// Płatności podatków do US (Urząd Skarbowy)
        /// </summary>
        US = 1,
        /// <summary>
        /// Płatności składek do ZUS (Zakład Ubezpieczeń Społecznych)
        /// </summary>
        ZUS = 2,
        /// <summary>
        /// Pominięcie klauzuli (używane w BnkImportWyciaguMgr do odczytania wszystkich wyciągów, które zostały zaimportowane)
        /// </summary>
        All = 3,
        /// <summary>
        /// Names CDCService and XMLService give the unrestricted choice: they stand beside NormalOnly where CDCService's
        /// split-pay check has All (no type clause; the payments of the selection).
        /// </summary>
        None = All,
        FromSelection = All
    }

    /// <summary>
    /// Wartość tego parametru ma wpływ na SQLWhere w zapytaniach do tabeli BankZleceniePlatnosci (np. w metodzie PobierzOnlinePayments(), 
    /// która zwraca zlecenia płatnicze do wysłania w ramach wykonania dyspozycji bankowej).
    /// 
    /// GetBnkDyspozycjaMgr(orgDyspPrzelew=false)			- splitPayWorkMode=NotSplitPayOnly: pomijane są płatności SplitPay 
    ///                                                       i typ wymaganego podpisu użytkownika nie ma wpływu na wynik
    /// GetBnkDyspozycjaMgr(orgDyspPrzelew=true, false)     - splitPayWorkMode=NotSplitPayOnly: pomijane są płatności SplitPay 
    ///                                                       i fakt podpisywania użytkownika nie ma wpływu na wynik
    /// GetBnkDyspozycjaMgr(orgDyspPrzelew=true, true)      - splitPayWorkMode=SplitPayOnly: pomijane są wszystkie płatności poza płatnościami SplitPay 
    ///                                                       i podpisywanie przez użytkownika jest uwzględnione w zapytaniu
    /// GetBnkDyspozycjaMgr(orgDyspPrzelew=true, true, BnkDyspozycjaMgr.WorkMode.Quiet / BnkDyspozycjaMgr.WorkMode.NoUI)
    ///                                                     - splitPayWorkMode=All: pomijane są wszystkie płatności poza płatnościami 
    ///                                                       SplitPay o statusie=wysłana;SplitPay - wymaga podpisu 2
    ///                                                       i podpisywanie przez użytkownika jest uwzględnione w zapytaniu da statusu <> (wysłana;SplitPay - wymaga podpisu 2)
    /// </summary>
    public enum SplitPayMode
    {
        /// <summary>
        /// Tylko płatności bez opcji SplitPay (BankZleceniePlatnosci.Split_Fl=0) niezależnie:
        /// - od typu podpisu wymaganego dla wysłanej płatności (niezależnie od BankZleceniePlatnosci.Split_PodpisWymagany)
        /// - od stanu wymaganego podpisu na dyspozycji przelewów (BankDyspozycja.Podpisywanie <= BankDyspozycja.WzorzecPodpisu_ZeroDoPodpisu)
        /// - od statusu BankZleceniePlatnosci.Status
        /// </summary>
        NotSplitPayOnly = 0,
        /// <summary>
        /// Tylko płatności z opcją SplitPay (BankZleceniePlatnosci.Split_Fl=1) niezależnie:
        /// - od typu podpisu wymaganego dla wysłanej płatności (niezależnie od BankZleceniePlatnosci.Split_PodpisWymagany)
        /// - od stanu wymaganego podpisu na dyspozycji przelewów (BankDyspozycja.Podpisywanie <= BankDyspozycja.WzorzecPodpisu_ZeroDoPodpisu)
        /// - od statusu BankZleceniePlatnosci.Status
        /// </summary>
        SplitPayOnly = 1,
        /// <summary>
        /// Wszystkie płatności będące w stanie do przetworzenia niezależnie od opcji SplitPay, typu podpisu (BnkServicesTools.SplitPaySendPhase) i stanu dyspozycji przelewów (BankDyspozycja.Podpisywanie <= BankDyspozycja.WzorzecPodpisu_ZeroDoPodpisu):
        ///  - dla wszystkich płatności podpisanych
        ///  - plus tylko dla niepodpisanych płatności SplitPay wysłanych ze statusem związanym z oczekiwaniem na podpisy użytkownika 
        ///    ("wymagany podpis 1" dla aktualnego podpisującego; "wymagany podpis 2" dla innego)
        /// </summary>
        All = 2,
        /// <summary>
        /// Bez ograniczenia na opcję SplitPay i statusu dyspozycji przelewów.
        /// </summary>
        DoesNotMatter = 3,
        /// <summary>
        /// Names the senders give the ordinary payments only, beside SplitPayOnly and All (CDCService: None, Disabled;
        /// XMLService: No; SavePaymentsToXml: NoSplitPay).
        /// </summary>
        None = NotSplitPayOnly,
        Disabled = NotSplitPayOnly,
        No = NotSplitPayOnly,
        NoSplitPay = NotSplitPayOnly
    }

    /// <summary>
    /// The state of a payment batch as SendPayments checks it before sending (PcPN_Status: the batch library's states).
    /// </summary>
    public enum BuforPaczek
    {
        W_BUFORZE = (int)OP_KASBOLib.PaczkaPrzelewow_Status.Bufor,
        WYSLANA = (int)OP_KASBOLib.PaczkaPrzelewow_Status.Wyslana
    }

    /// <summary>
    /// The values of Application.UseDataFromTerminalClient that CDCService compares (nonzero: the program runs for a
    /// terminal client, whose bank calls go through the remote-desktop channel).
    /// </summary>
    public static class UseDataFromTerminalClient
    {
        public const int Yes = 1;
    }

    /// <summary>
	/// określa rodzaj przelewów, które powinny zostać wzięte pod uwagę w zależności od ustawień atrybutów Operatora i Firmy
	/// </summary>
    public enum SplitPaySendPhase
    {
        /// <summary>
        /// Płatności nie-SplitPay, wysyłane bez żadnych podpisów
        /// </summary>
        NotSplitPayNoSignatures = 0,
        /// <summary>
        /// Płatności nie-SplitPay, wysyłane z podpisami
        /// </summary>
        NotSplitPayWithSignatures = 1,
        /// <summary>
        /// Płatności SplitPay, wysyłane bez podpisów
        /// </summary>
        SplitPayNoSignatures = 2,
        /// <summary>
        /// Płatności SplitPay, wysyłane z podpisami
        /// </summary>
        SplitPayWithSignatures = 3
    }

    /// <summary>
    /// Quiet and NoUI suppress user interaction for bank disposition processing, as used with
    /// SplitPayMode.All.
    /// </summary>
    public enum WorkMode
    {
        Normal,
        Quiet,
        NoUI
    }

    /// <summary>
    /// Numbered from 1, so the default value 0 is not a valid action.
    /// </summary>
    public enum BnkPaymentAction
    {
        Send = 1,
        GetStatusReport = 2,
        Sign = 3,
        AuthorizePart = 4,
        AuthorizeFinal = 5,
        GetTransactionsConfirmation = 6
    }

    /// <summary>
    /// Rodzaj danych importu wyciągu.
    /// </summary>
    public enum CDCTypAkcji
    {
        /// <summary>
        /// Absolutnie brak rozróżnienia na Eksport/Import.
        /// </summary>
        Brak = 0,
        /// <summary>
        /// Kept numeric because the value is stored; zero means no import or export distinction.
        /// </summary>
        Eksport = 1,
        Stan = 2,
        Salda = 3,
        Import = 4
    }

    /// <summary>
    /// Value type, so copies are independent; jest marks whether the record carries data.
    /// </summary>
    public struct BZpCDCSEPAInfoStruct
    {
        public bool jest; //caly rekord jest pusty
        /// <summary>
        /// 1 is the ordering party and 2 the final recipient.
        /// </summary>
        public int OsobaTyp;           //Zlecający (SZO=1), Odbiorca Ostateczny (SBO=2)
        public string Nazwa;
        public string BICBEI;
        public string Ident;
        public string IdentTyp;
        public string IdentWyst;
        public DateTime DataUr;
        public string Kraj;
        public string Wojew;
        public string Miasto;
    }

    /// <summary>
    /// Value type holding one statement row; isNull marks an empty row, since a struct cannot be
    /// null.
    /// </summary>
    public struct StatementDataForRecordset
    {
        public bool isNull;
        public string podmiotNazwa1;
        public string podmiotNazwa2;
        public string podmiotNazwa3;
        public DateTime dataDok;
        public string dataDokStr;
        public string rachunekNr;
        /// <summary>
        /// True when rachunekNr holds an IBAN.
        /// </summary>
        public bool IBAN;
        public decimal przychod;
        public decimal rozchod;
        public string waluta;
        public string opis;
        public bool CDC; //=true -> wiersz nie zawiera informacji: opłata za zlecenie/koszt zlecenia z powodu braku wystarczających środków/opłata za realizację polecenia
        public string CDCIdentPrzelewuBank; //identyfikator przelewu
        public string CDCOpis;
        public string CDCBnkAddInfo; //szczegóły błędu / odpowiedź banku
        public BZpCDCSEPAInfoStruct CDCSEPAInfoZlec;
        public BZpCDCSEPAInfoStruct CDCSEPAInfoPierwZlec;
        public BZpCDCSEPAInfoStruct CDCSEPAInfoFinalOdb;
        public string ExpImpID;
        public bool splitPay;
        public bool splitPayZapisVAT;
        /// <summary>
        /// Rows of one operation share this number even when skipped for a duplicate ExpImpID.
        /// </summary>
        public int orgLp; //numer Lp posortowanej grupy (wspólny numer dla wierszy na wyciągu dotyczących jednej operacji, ale pominiętych ponieważ mają identyczny ExpImpID) 
    }

    /// <summary>
    /// Groups rows under one statement entry; orgLps is a reference list shared by copies of the
    /// struct, and n counts the rows.
    /// </summary>
    public struct DaneImpRSGrupa
    {
        public StatementDataForRecordset daneImpRS;
        public List<int> orgLps;
        public int n;
    }

    /// <summary>
    /// Statement header: period dates plus opening (BO) and closing (BZ) balances.
    /// </summary>
    public struct DaneNaglowkaWyciagu
    {
        public DateTime Od;
        public DateTime Do;
        public decimal SaldoBO;
        public decimal SaldoBZ;
    }

    /// <summary>
    /// Cancel is 0, so an uninitialized answer is read as cancellation.
    /// </summary>
    public enum ImportTransactionHistoryInsteadOfBankStatementAnswer
    {
        Cancel = 0,
        ImportTransactionHistory,
        ImportBankStatement
    }

    /// <summary>
    /// Prompts for a PIN; the return value is the entered text.
    /// </summary>
    public delegate string GetPinDelegate(OptimaContext context);
    public delegate string GetUserSignatureDeclarationAcceptancePinDelegate(OptimaContext context, string declarationText);
    public delegate ImportTransactionHistoryInsteadOfBankStatementAnswer ImportTransactionHistoryInsteadOfBankStatementQuestionDelegate(OptimaContext context, DateTime statementDate, DateTime dateFrom, DateTime dateTo);
    /// <summary>
    /// Returns whether the batch is accepted; all out parameters must be assigned even on refusal,
    /// as C# requires.
    /// </summary>
    public delegate bool AcceptPaymentsBatchDelegate(OptimaContext context, bool beforeSend, List<BnkService.SendPaymentsRequestPaymentData> payments, string previousSignData, OP_KASBOLib.IBnkFormatWym formatWymiany, OP_KASBOLib.IRachunek rachunek, out string enteringUserNik, out string signData, out BnkService.PaymentsAuthorizationType paymentsAuthorizationType, out string additionalInfo);
    public delegate void ProgressClosedEvent();
    public delegate void ClearSourceEvent();

    /// <summary>
    /// Maps bank status codes to text for one bank service, identified by BnkServiceID.
    /// </summary>
    public interface IBnkServicesTools
    {
        string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, BnkService.IBnkService _bnkService);
        string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, BnkService.IBnkService _bnkService);
        BnkService.BnkServiceID BnkServiceID { get; }
    }
}
