using TorvoVel.Attribute;
using TorvoVel.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Customer
{
    /// <summary>
    /// KnownType lets a serializer that reads the interface-typed AttributeList accept the concrete
    /// Attribute class.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Attribute.Implementation.Attribute))]
    public class Customer : ICustomer
    {
        // Pola używane przy przetwarzaniu - nie będące w interfejsie
        [OptionalField()]
        private string _sourceId;

        /// <summary>
        /// OptionalField lets serialized data written without these fields still deserialize; they
        /// are then null.
        /// </summary>
        [OptionalField()]
        private string _sourceName;

        /// <summary>
        /// Id is the key on this side and ForeignId the key in the other system; either can be null
        /// for a customer not yet matched.
        /// </summary>
        public int? Id { get; set; }
        public int? ForeignId { get; set; }

        /// <summary>
        /// Symbol kontrahenta.
        /// </summary>
        public string Code { get; set; }

        // nazwa firmy
        public string Name1 { get; set; }
        /// <summary>
        /// Name2 and Name3 continue Name1; GetFullName joins the non-blank ones with spaces.
        /// </summary>
        public string Name2 { get; set; }
        public string Name3 { get; set; }

        /// <summary>
        /// Podstawowy adres kontrahenta.
        /// </summary>
        public ICustomerAddress AddressMain { get; set; }

        /// <summary>
        /// Domyślny adres do wysyłki.
        /// </summary>
        public ICustomerAddress AddressShipment { get; set; }

        /// <summary>
        /// Lista dodatkowych adresów, nie wliczając AddressMain i AddressShipment.
        /// </summary>
        public List<ICustomerAddress> AddressAdditionaList { get; set; }

        /// <summary>
        /// 10 cyfrowy numer w systemie VAT.
        /// </summary>
        public string VatNumber { get; set; }
        /// <summary>
        /// Holds only the letter prefix. SetVatNumberAuto stores "" when no prefix is found and
        /// null when the number is blank.
        /// </summary>
        public string VatNumberPrefix { get; set; }

        /// <summary>
        /// Czy kontrahent jest czynnym podatnikiem VAT.
        /// - false - zwolniony lub jako osoba fizyczna
        /// - true - czynny podatnik obsługujący fakturę VAT
        /// </summary>
        public bool? VatPayer { get; set; }

        /// <summary>
        /// Określa status klienta: firma, odbiorca prywatny nasz odbiorca finalny, nieokreślony.
        /// Odpowiednik typu z Subiekta
        /// </summary>
        public CustomerStatuses? Status { get; set; }

        /// <summary>
        /// Określa czy prawdopodobny kontrachent jest z Polski, zagranicy ue czy spoza ue.
        /// Odpowiednik typu kontranta w Subiekcie
        /// </summary>
        public CustomerOrigins? CustomerOrigin { get; set; }

        /// <summary>
        /// Free text; ToLongString prints it last, as "Opis".
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Lista dodatkowych adresów kontrahenta.
        /// </summary>
        public List<ICustomerAddress> AddressAdditionalList { get; set; }

        /// <summary>
        /// Lista osób kontaktowych dla kontrahenta.
        /// </summary>
        public List<ICustomerContact> ContactList { get; set; }

        /// <summary>
        /// Lista cech kontrahenta. Custom Properties w terminologii Subiekt.
        /// </summary>
        public List<IAttribute> AttributeList { get; set; }

        /// <summary>
        /// Adres strony WWW klienta.
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// Czy nakładamy na edycję kontrahenta pessimistic lock i ręcznie zabezpieczamy
        /// pola, które chcemy edytować w aplikacjach poniżej. 
        /// </summary>
        public bool? LockTransaction { get; set; }

        /// <summary>
        /// Dostawca - jest rolnikiem - pole typu flaga w swojej karcie.
        /// </summary>
        public bool? IsFarmer { get; set; }

        /// <summary>
        /// Cena kontrahenta - nazwa ceny.
        /// </summary>
        public string PriceDefaultName { get; set; }

        /// <summary>
        /// Id ceny kontrahenta.
        /// </summary>
        public int? PriceDefaultId { get; set; }

        /// <summary>
        /// Nazwa banku.
        /// </summary>
        public string BankCode { get; set; }

        /// <summary>
        /// Maksymalny dopuszczalny termin płatności w dniach.
        /// </summary>
        public int? PaymentMaxTimeoutDays { get; set; }

        /// <summary>
        /// Standardowy termin płatności w dniach.
        /// </summary>
        public int? PaymentDays { get; set; }

        /// <summary>
        /// Nazwa formy płatności.
        /// </summary>
        public string PaymentFormName { get; set; }

        /// <summary>
        /// Id formy płatności w DMS.
        /// </summary>
        public int? PaymentFormId { get; set; }


        /// <summary>
        /// Id statusu kontrachenta w DMS.
        /// </summary>
        public int? StatusId { get; set; }

        /// <summary>
        /// Id pochodzenia kontrahenta.
        /// </summary>
        public int? CustomerOriginId { get; set; }

        /// <summary>
        /// Ścieżka grup do których należy kontrachent.
        /// </summary>
        public string CustomerGroupPath { get; set; }

        /// <summary>
        /// Id grypy, do której należy kontrahnet.
        /// </summary>
        public int? GroupId { get; set; }

        /// <summary>
        /// Numer konta bankowego w sposób jednolity, poprzez serwis Germes poprawiony walidator ten
        /// powinien przyjąć zarówno frormat stary jak i nowy tj. 26 cyfr lub IBAN.
        /// </summary>
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Typ kontrahenta
        /// </summary>
        public CustomerTypes? CustomerType { get; set; }

        /// <summary>
        /// Id typu kontrahenta.
        /// </summary>
        public int? CustomerTypeId { get; set; }

        /// <summary>
        /// Preferowanie przesyłania faktur w formacie elektronicznym. Uwaga: pole opcjonalnr. Jeżeli 
        /// null wtedy własciwość nie została przesłana do systemu obsługującego DMS.
        /// </summary>
        public bool? EInvoice { get; set; }

        /// <summary>
        /// Adres kontrahenta płatnika.
        /// </summary>
        public ICustomerAddress AddressPayer { get; set; }

        /// <summary>
        /// Loign kontrahenta. Jest to pole pomocnicze zapisywayne w dodatkowej bazie.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Czy kontrahent został zarchiwizowany
        /// </summary>
        public bool? IsArchive { get; set; }

        /// <summary>
        /// Listy limitów dłużnika.
        /// </summary>
        public List<ICostLimit> CostLimitList { get; set; }

        /// <summary>
        /// Kod ISO waluty ceny domyslnej.
        /// </summary>
        public string PriceDefaultCurrencyCodeISO { get; set; }

        /// <summary>
        /// Wykorzystywać tylko z Subiektem. Lista grup dla SubiektKontrahent.
        /// </summary>
        public List<int> GroupIds { get; set; }

        /// <summary>
        /// Przeznaczone do wykorzystania przy migracji. Identyfikator h
        /// </summary>
        public string SourceId
        {
            // Plain wrappers over the OptionalField backing fields, so the serialized field names
            // stay _sourceId and _sourceName.
            get
            {
                return _sourceId;
            }
            set
            {
                _sourceId = value;
            }
        }

        /// <summary>
        /// Nazwa DMS pochodzenia danych podatnika.
        /// </summary>
        public string SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                _sourceName = value;
            }
        }

        /// <summary>
        /// Listy osób do kontaktu.
        /// </summary>
        public List<ITradeManager> TradeManagerList { get; set; }
    }
}
