/*
 * Plain data holders with no logic of their own: each property reads and writes its private
 * backing field with no checks or conversions. RecognizedElements holds a document's header values
 * and nests a CurrencyExchange. SellerContractor and BuyerContractor carry the two parties'
 * identity and address details. ProductValue pairs an amount with an integer status.
 */
namespace Optima.Common.Logic.OCR
{
	/// <summary>
	/// Holds a rate, an integer multiplier and a date string. No value is checked, and nothing
	/// links them, so a zero multiplier or a null date is stored as given.
	/// </summary>
	public class CurrencyExchange
	{
		private double _rate;
		private int _multiplier;
		private string _date;

		public double rate { get { return _rate; } set { _rate = value; } }
		public int multiplier { get { return _multiplier; } set { _multiplier = value; } }
		public string date { get { return _date; } set { _date = value; } }
	}

	/// <summary>
	/// Pairs a decimal amount with an integer status. Neither property limits the range of its
	/// value, and no status codes are defined in this class.
	/// </summary>
	public class ProductValue
	{
		private decimal _value;
		private int _status;

		public decimal value { get { return _value; } set { _value = value; } }
		public int status { get { return _status; } set { _status = value; } }
	}

	/// <summary>
	/// Every date here is kept as a raw string and is never parsed, so any format, or null, passes
	/// through unchanged. New instances start with isCorrection false and every reference field
	/// null.
	/// </summary>
	public class RecognizedElements
	{
		private string _documentNumber;
		private string _dateOfIssue;
		private string _dateOfOrder;
		private string _dateOfDelivery;
		private string _dateOfSale;
		private string _dueDate;
		private string _paymentForm;
		private string _bankAccountNumber;
		private string _orderNumber;
		private bool _isCorrection;
		private string _correctedDocumentNumber;
		private string _currency;
		/// <summary>
		/// Stays null until a CurrencyExchange is assigned, so callers reading rate or multiplier
		/// through it must check for null first.
		/// </summary>
		private CurrencyExchange _currencyExchange;
		private string _language;
		private string _kSeFNumber;
		private string _dateOfSending;

		public string documentNumber { get { return _documentNumber; } set { _documentNumber = value; } }
		public string dateOfIssue { get { return _dateOfIssue; } set { _dateOfIssue = value; } }
		public string dateOfOrder { get { return _dateOfOrder; } set { _dateOfOrder = value; } }
		public string dateOfDelivery { get { return _dateOfDelivery; } set { _dateOfDelivery = value; } }
		public string dateOfSale { get { return _dateOfSale; } set { _dateOfSale = value; } }
		public string dueDate { get { return _dueDate; } set { _dueDate = value; } }
		public string paymentForm { get { return _paymentForm; } set { _paymentForm = value; } }
		public string bankAccountNumber { get { return _bankAccountNumber; } set { _bankAccountNumber = value; } }
		public string orderNumber { get { return _orderNumber; } set { _orderNumber = value; } }
		/// <summary>
		/// Nothing ties this flag to correctedDocumentNumber: either can be set without the other.
		/// </summary>
		public bool isCorrection { get { return _isCorrection; } set { _isCorrection = value; } }
		public string correctedDocumentNumber { get { return _correctedDocumentNumber; } set { _correctedDocumentNumber = value; } }
		public string currency { get { return _currency; } set { _currency = value; } }
		public CurrencyExchange currencyExchange { get { return _currencyExchange; } set { _currencyExchange = value; } }
		public string language { get { return _language; } set { _language = value; } }
		public string kSeFNumber { get { return _kSeFNumber; } set { _kSeFNumber = value; } }
		public string dateOfSending { get { return _dateOfSending; } set { _dateOfSending = value; } }
	}

	/// <summary>
	/// The full tin and its split parts, tinPrefix and tinWithoutPrefix, are stored separately. No
	/// code keeps them consistent, so whoever fills one must fill the others.
	/// </summary>
	public class SellerContractor
	{
		private string _tin;
		private string _companyName;
		private string _street;
		private string _streetNumber;
		private string _apartmentsNumber;
		private string _postCode;
		private string _postOffice;
		private string _city;
		private string _voivodeship;
		private bool _activeVATTaxpayer;
		private string _tinWithoutPrefix;
		private string _tinPrefix;

		public string tin { get { return _tin; } set { _tin = value; } }
		public string companyName { get { return _companyName; } set { _companyName = value; } }
		public string street { get { return _street; } set { _street = value; } }
		public string streetNumber { get { return _streetNumber; } set { _streetNumber = value; } }
		public string apartmentsNumber { get { return _apartmentsNumber; } set { _apartmentsNumber = value; } }
		public string postCode { get { return _postCode; } set { _postCode = value; } }
		public string postOffice { get { return _postOffice; } set { _postOffice = value; } }
		public string city { get { return _city; } set { _city = value; } }
		public string voivodeship { get { return _voivodeship; } set { _voivodeship = value; } }
		public bool activeVATTaxpayer { get { return _activeVATTaxpayer; } set { _activeVATTaxpayer = value; } }
		public string tinWithoutPrefix { get { return _tinWithoutPrefix; } set { _tinWithoutPrefix = value; } }
		public string tinPrefix { get { return _tinPrefix; } set { _tinPrefix = value; } }
	}

	/// <summary>
	/// Has the same members as SellerContractor but is a separate type with no shared base, so a
	/// change to one must be copied to the other by hand.
	/// </summary>
	public class BuyerContractor
	{
		private string _tin;
		private string _companyName;
		private string _street;
		private string _streetNumber;
		private string _apartmentsNumber;
		private string _postCode;
		private string _postOffice;
		private string _city;
		private string _voivodeship;
		private bool _activeVATTaxpayer;
		private string _tinWithoutPrefix;
		private string _tinPrefix;

		public string tin { get { return _tin; } set { _tin = value; } }
		public string companyName { get { return _companyName; } set { _companyName = value; } }
		public string street { get { return _street; } set { _street = value; } }
		public string streetNumber { get { return _streetNumber; } set { _streetNumber = value; } }
		public string apartmentsNumber { get { return _apartmentsNumber; } set { _apartmentsNumber = value; } }
		public string postCode { get { return _postCode; } set { _postCode = value; } }
		public string postOffice { get { return _postOffice; } set { _postOffice = value; } }
		public string city { get { return _city; } set { _city = value; } }
		public string voivodeship { get { return _voivodeship; } set { _voivodeship = value; } }
		public bool activeVATTaxpayer { get { return _activeVATTaxpayer; } set { _activeVATTaxpayer = value; } }
		public string tinWithoutPrefix { get { return _tinWithoutPrefix; } set { _tinWithoutPrefix = value; } }
		public string tinPrefix { get { return _tinPrefix; } set { _tinPrefix = value; } }

	}
}
