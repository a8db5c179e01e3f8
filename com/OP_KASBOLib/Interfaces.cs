// The program's own COM library OP_KASBOLib written from its .NET callers.
using System;
using CDNBase;
using CDNHeal;

namespace OP_KASBOLib
{
    /// <summary>Whether a register sends domestic SEPA transfers (Rachunek.PrzelewySEPA).</summary>
    public enum KBO_PRZELEWY_SEPA_DOM
    {
        /// <summary>
        /// Only 0 is named here. Rachunek.PrzelewySEPA is typed as this enum, so any other number
        /// it holds still converts but matches no member, and a switch over it needs a default
        /// branch.
        /// </summary>
        prsdWylaczone = 0,
    }

    /// <summary>State of a transfer batch (PcPN_Status).</summary>
    public enum PaczkaPrzelewow_Status
    {
        /// <summary>
        /// PaczkaPrzelewow.Status is a plain int, so it is compared with these members through a
        /// cast. For example, a batch whose Status is 2 satisfies
        /// (PaczkaPrzelewow_Status)paczka.Status == PaczkaPrzelewow_Status.Wyslana.
        /// </summary>
        Bufor = 0,
        DoRealizacji = 1,
        Wyslana = 2,
    }

    /// <summary>Cash or bank register (CDN.Rachunki).</summary>
    public interface IRachunek
    {
        int ID { get; }
        string Symbol { get; set; }
        string Akronim { get; set; }
        string Nazwa { get; set; }
        int Typ { get; set; }
        IBank Bank { get; set; }
        string RachunekNr { get; set; }
        int IBAN { get; set; }
        IWaluta Waluta { get; set; }
        KBO_PRZELEWY_SEPA_DOM PrzelewySEPA { get; set; }
        string CDCIdentyfikatorFirmy { get; set; }
        ISession Session { get; }
    }

    /// <summary>
    /// Adds no members. A Rachunek converts to IRachunek implicitly, while the other direction
    /// needs a cast, so parameters typed IRachunek accept both.
    /// </summary>
    public interface Rachunek : IRachunek
    {
    }

    /// <summary>Bank (CDN.Banki); its properties are those of CDNHeal.IBank.</summary>
    public interface Bank : IBank
    {
    }

    /// <summary>A way an operator logs in to a bank's web service.</summary>
    public interface IBankSposobLogowania
    {
        /// <summary>
        /// Every member is read-only here, so a login method can be inspected but not changed
        /// through this interface.
        /// </summary>
        IOperator Operator { get; }
        int TypLogowania { get; }
        int TypCertyfikatu { get; }
        string Login { get; }
    }

    public interface BankSposobLogowania : IBankSposobLogowania
    {
    }

    /// <summary>A certificate kept with a bank.</summary>
    public interface IBankCertyfikat
    {
        IOperator Operator { get; }
        int TypOperacji { get; }
        string Thumbprint { get; }
        string Content { get; }
    }

    public interface BankCertyfikat : IBankCertyfikat
    {
    }

    /// <summary>Bank exchange format (CDN.BnkFormatyWym).</summary>
    public interface IBnkFormatWym
    {
        int ID { get; }
        string Nazwa { get; }
        int Nieaktywny { get; }
        int Standardowy { get; }
        int ObslugaEksportu { get; }
        int ObslugaImportu { get; }
        string RozszerzeniePliku { get; }
        int XML { get; }
        int XML_Rodzaj { get; }
        int CDC { get; }
        int CDCWariant { get; }
        string CDCAdres { get; }
    }

    public interface BnkFormatWym : IBnkFormatWym
    {
    }

    /// <summary>Payment form (CDN.FormyPlatnosci).</summary>
    public interface IFormaPlatnosci
    {
        int ID { get; }
        string Nazwa { get; }
        int Typ { get; }
        int Termin { get; }
        int Nieaktywny { get; }
    }

    public interface FormaPlatnosci : IFormaPlatnosci
    {
    }

    /// <summary>Credit card type (CDN.KartyKr).</summary>
    public interface IKartaKr
    {
        int ID { get; }
        string Nazwa { get; }
    }

    /// <summary>A cash/bank document that takes part in a settlement.</summary>
    public interface IDokumentKB
    {
    }

    /// <summary>Payment or receivable (CDN.BnkZdarzenia).</summary>
    public interface IZdarzenieKB : IDokumentKB
    {
        /// <summary>
        /// Most members are read-only. Only Stan, ExpImpID and the CDC fields have setters, so
        /// those are the only values a caller can write back through this interface.
        /// </summary>
        int ID { get; }
        ISession Session { get; }
        IStempel Stempel { get; }
        int SubType { get; }
        string NumerPelny { get; }
        string NumerOpis { get; }
        int Stan { get; set; }
        int Kierunek { get; }
        DateTime Termin { get; }
        DateTime DataReal { get; }
        decimal Kwota { get; }
        decimal KwotaRoz { get; }
        decimal KwotaPoz { get; }
        decimal KwotaPozSys { get; }
        int Rozliczono { get; }
        IWaluta Waluta { get; }
        IPodmiot Podmiot { get; }
        IRachunek Rachunek { get; }
        IBank Bank { get; }
        string RachunekNr { get; }
        int IBAN { get; }
        int DokumentTyp { get; }
        int DokumentID { get; }
        int Priorytet { get; }
        int PrzelewSEPA { get; }
        int SplitPay { get; }
        decimal SplitPayKwotaVAT { get; }
        string SplitPayNipE { get; }
        string SplitPayNrDok { get; }
        string ElixirO1 { get; }
        string ElixirO2 { get; }
        string ElixirO3 { get; }
        string ElixirO4 { get; }
        string ExpImpID { get; set; }
        string ImportWierszID { get; }
        string CDCIdent { get; set; }
        string CDCIdentPrzelewuBank { get; set; }
        string CDCKodKomunikatu { get; set; }
        string CDCKomunikat { get; set; }
        DateTime CDCDataKomunikatu { get; set; }
        DateTime CDCDataWyslania { get; set; }
        int CDCOpeID { get; set; }
        string CDCSendPaymentsTaskID { get; set; }
        string CDCSendPaymentsXMLRequest { get; set; }
        /// <summary>
        /// Each of the four SEPA parties is a separate read-only IBZdCDCSEPAInfo object, and the
        /// payment offers no setter for replacing one.
        /// </summary>
        IBZdCDCSEPAInfo CDCSEPAInfoZlec { get; }
        IBZdCDCSEPAInfo CDCSEPAInfoPierwZlec { get; }
        IBZdCDCSEPAInfo CDCSEPAInfoKontr { get; }
        IBZdCDCSEPAInfo CDCSEPAInfoFinalOdb { get; }
        /// <summary>
        /// This ICollection is not System.Collections.ICollection, because that namespace is not
        /// imported. It resolves to the collection type of the referenced CDNBase or CDNHeal
        /// library, as do the other ICollection members here and RozliczeniaKB.
        /// </summary>
        ICollection RozliczeniaKB { get; }
        ICollection PodpisyPrzelewu { get; }
        ICollection AutoryzacjePrzelewu { get; }
        /// <summary>
        /// Returns the identifier as a string. ExpImpID has a setter, so a caller can store the
        /// result there.
        /// </summary>
        string GenerujExpImpID();
        /// <summary>
        /// Accepts only an IZapisKB, whereas IRozliczenieKB.UstawDokumentyKB takes any IDokumentKB.
        /// tryb is a bare int with no named values in this library.
        /// </summary>
        void RozliczZapisKB(IZapisKB zapis, int tryb);
        void AktualizujInfoZUS(object deklaracja);
        /// <summary>
        /// Takes two int switches, unlike IZapisKB.WeryfRach_SprawdzWarunki, which takes none. Both
        /// return an int.
        /// </summary>
        int WeryfRach_SprawdzWarunki(int sprawdzajKierunek, int sprawdzajStan);
        void WeryfRach_UstawIdOdpytania();
    }

    public interface ZdarzenieKB : IZdarzenieKB, IOptimaObjectTypeInfo
    {
        /// <summary>
        /// These redeclare ID and SubType with new, so a member access through a ZdarzenieKB
        /// reference binds here and cannot be ambiguous between IZdarzenieKB and
        /// IOptimaObjectTypeInfo. An implementing class still has to satisfy the inherited
        /// declarations as well.
        /// </summary>
        new int ID { get; }
        new int SubType { get; }
    }

    /// <summary>SEPA party data of a payment (zleceniodawca, kontrahent...).</summary>
    public interface IBZdCDCSEPAInfo
    {
        int OsobaTyp { get; }
        string Nazwa { get; }
        string Kraj { get; }
        string Wojew { get; }
        string Miasto { get; }
        DateTime DataUr { get; }
        string Ident { get; }
        string IdentTyp { get; }
        string IdentWyst { get; }
        string BICBEI { get; }
    }

    /// <summary>Cash/bank entry (CDN.BnkZapisy).</summary>
    public interface IZapisKB : IDokumentKB
    {
        string NumerOpis { get; }
        IPodmiot Podmiot { get; }
        IRachunek Rachunek { get; }
        IBank Bank { get; }
        string RachunekNr { get; }
        int IBAN { get; }
        /// <summary>
        /// Waluta is the only member of an entry that can be set through this interface.
        /// </summary>
        IWaluta Waluta { get; set; }
        int WeryfRach_SprawdzWarunki();
    }

    public interface ZapisKB : IZapisKB
    {
    }

    /// <summary>One settlement between two cash/bank documents.</summary>
    public interface IRozliczenieKB
    {
        /// <summary>
        /// Both parameters are IDokumentKB, which declares no members, so a payment (IZdarzenieKB)
        /// and an entry (IZapisKB) can each be passed in either position.
        /// </summary>
        void UstawDokumentyKB(IDokumentKB dokument1, IDokumentKB dokument2, int tryb);
    }

    public interface RozliczenieKB : IRozliczenieKB
    {
    }

    /// <summary>Extended settlement interface (imported statically by its callers).</summary>
    public interface IRozrachunekExt2
    {
    }

    /// <summary>The settlements of a document.</summary>
    public interface RozliczeniaKB : ICollection
    {
    }

    /// <summary>Cash/bank report (CDN.BnkRaporty).</summary>
    public interface IRaportKB
    {
        int ID { get; }
        /// <summary>
        /// Every field of a report except ID can be set through this interface.
        /// </summary>
        IRachunek Rachunek { get; set; }
        DateTime DataOtw { get; set; }
        DateTime DataZam { get; set; }
        int CDCWB { get; set; }
    }

    /// <summary>Payment reminder or balance confirmation (CDN.DokumentyKK).</summary>
    public interface IDokumentKK
    {
        int Typ { get; set; }
        IPodmiot Podmiot { get; set; }
        IWaluta Waluta { get; set; }
        /// <summary>
        /// Returns the same ADODB.Recordset type that GenerujElementy takes. The prepared rows can
        /// therefore be handed back, after any changes the caller makes, to build the elements.
        /// </summary>
        ADODB.Recordset PrzygotujElementy(int tryb);
        void GenerujElementy(ADODB.Recordset rs);
    }

    public interface DokumentKK : IDokumentKK
    {
    }

    /// <summary>Interest note (CDN.NotyOdsetkowe).</summary>
    public interface INotaOdsetkowa
    {
        IPodmiot Podmiot { get; set; }
        IWaluta Waluta { get; set; }
        /// <summary>
        /// Same prepare-and-generate pair as IDokumentKK, here on an interest note.
        /// </summary>
        ADODB.Recordset PrzygotujElementy(int tryb);
        void GenerujElementy(ADODB.Recordset rs);
    }

    public interface NotaOdsetkowa : INotaOdsetkowa
    {
    }

    /// <summary>Transfer batch (CDN.PaczkiPrzelewow).</summary>
    public interface IPaczkaPrzelewow
    {
        int ID { get; }
        /// <summary>
        /// Read-only here, so a batch's status cannot be changed through this interface.
        /// </summary>
        int Status { get; }
        string BnkIdentyfikator { get; set; }
        string Podpisy { get; set; }
        IRachunek Rachunek { get; }
        ISession Session { get; }
        ICollection Elementy { get; }
        ICollection Akceptacje { get; }
        /// <summary>
        /// Returns a string, which a caller can assign to the settable BnkIdentyfikator.
        /// </summary>
        string GenerujNowyBnkIdentyfikator();
    }

    public interface PaczkaPrzelewow : IPaczkaPrzelewow
    {
    }

    public interface IPaczkaPrzelewowElement
    {
        int BZdID { get; }
        IZdarzenieKB ZdarzenieKB { get; }
    }

    public interface PaczkaPrzelewowElement : IPaczkaPrzelewowElement
    {
    }

    public interface IPaczkaPrzelewowAkceptacja
    {
        IOperator Operator { get; }
    }

    /// <summary>An operator's signature under a transfer.</summary>
    public interface IPodpisPrzelewu
    {
        /// <summary>
        /// All four members have setters, so a signature can be filled in field by field by its
        /// caller.
        /// </summary>
        IOperator Operator { get; set; }
        DateTime Data { get; set; }
        string CertyfikatNazwa { get; set; }
        string Podpis { get; set; }
    }

    /// <summary>An operator's authorisation of a transfer.</summary>
    public interface IAutoryzacjaPrzelewu
    {
        IOperator Operator { get; set; }
        DateTime Data { get; set; }
        int TypAutoryzacji { get; set; }
        string LoginUzytkownika { get; set; }
    }

    /// <summary>Import of bank statements or transfer history into a report (CDN.BnkImpPrzel).</summary>
    public interface IBnkImpPrzel
    {
        ILogin Login { get; set; }
        /// <summary>
        /// Typed as BnkFormatWym, not IBnkFormatWym, so a plain IBnkFormatWym reference needs a
        /// cast before it can be assigned.
        /// </summary>
        BnkFormatWym BnkFormatWym { get; set; }
        ADODB.Recordset RS { get; set; }
        int RejestrID { get; set; }
        int RaportID { get; set; }
        int ZakresDat { get; set; }
        DateTime DataOd { get; set; }
        DateTime DataDo { get; set; }
        int DodawajZapisyInnychRachunkow { get; set; }
        int StronaKodowaMT940 { get; set; }
        IDefinicjaDokumentu DefDokKP { get; set; }
        IDefinicjaDokumentu DefDokKW { get; set; }
        int CDCSprawdzajSalda { get; set; }
        decimal CDCSaldoBO { get; set; }
        decimal CDCSaldoBZ { get; set; }
        int Rozliczaj { get; set; }
        int RozliczajWg { get; set; }
        void AktualizujSplitPay(ADODB.Recordset rs);
        /// <summary>
        /// Takes an untyped object, so the compiler does not check what is passed as the progress
        /// target.
        /// </summary>
        void AdviseProgress(object progress);
        void UnAdviseProgress();
        /// <summary>
        /// Takes no arguments and returns nothing. Everything the import works on must therefore
        /// reach it through the properties set above, such as RejestrID, RaportID, the date range
        /// and the document definitions.
        /// </summary>
        void Start();
    }
}
