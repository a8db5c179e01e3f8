/*
 * Plain data holders used around the service client model. ApfinoConsent and ApfinoTerm wrap the
 * model's Consent and Terms and add a selection flag. IdentificableWihName is an ID and name pair
 * that can be cast from a Payment, and CounterpartyWithAcronym pairs a counterparty with its
 * acronym. ApfinoDebtcollectionAdditionalData flattens the counterparty and contact data of an
 * invoice. Tester reads markers from a local test configuration file once, at construction, and
 * turns them into boolean switches and string values for simulating service outcomes; with no file
 * present, every switch stays false and every string null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ApfinoService.Model;
using Optima.Common;

namespace Optima.Common.Logic.Apfino
{
	/// <summary>
	/// Consent item with public fields; required and selected are separate flags, and selected
	/// holds the choice made for this consent.
	/// </summary>
	public class ApfinoConsent
	{
		public string id = "";
		public string type = "";
		public string text = "";
		public bool required;
		public bool selected;

		public ApfinoConsent(
			string _id,
			string _type,
			string _text,
			bool _required,
			bool _isChecked = false
		)
		{
			id = _id;
			type = _type;
			text = _text;
			required = _required;
			selected = _isChecked;
		}

		/// <summary>
		/// A consent built from the service model always starts unselected.
		/// </summary>
		public ApfinoConsent(Consent _consent)
		{
			id = _consent.Id;
			type = _consent.Type;
			text = _consent.Text;
			required = _consent.Required;
			selected = false;
		}
	}
	/// <summary>
	/// Simple ID and name pair with public, mutable fields; the parameterless constructor leaves
	/// both null.
	/// </summary>
	public class IdentificableWihName
	{
		public string ID;
		public string Name;

		public IdentificableWihName()
		{
		}

		/// <summary>
		/// The second argument is stored as Name.
		/// </summary>
		public IdentificableWihName(string _ID, string _acronym)
		{
			ID = _ID;
			Name = _acronym;
		}

		/// <summary>
		/// A payment sent to Apfino, identified by the row id the service returns in its packages and named by
		/// its document number.
		/// </summary>
		public static explicit operator IdentificableWihName(Payment _payment)
		{
			return new IdentificableWihName(_payment.PaymentId, _payment.DocumentNumber);
		}
	}

	/// <summary>
	/// Keeps a service Counterparty together with its acronym.
	/// </summary>
	public class CounterpartyWithAcronym
	{
		public Counterparty Counterparty;
		public string Acronym;

		public CounterpartyWithAcronym(Counterparty _counterparty, string _acronym)
		{
			Counterparty = _counterparty;
			Acronym = _acronym;
		}
	}

	/// <summary>
	/// Terms item with public fields; isChecked records whether the terms were accepted and
	/// defaults to false.
	/// </summary>
	public class ApfinoTerm
	{
		public string id = "";
		public string url = "";
		public string text = "";
		public bool isChecked;

		public ApfinoTerm(
			string _id,
			string _url,
			string _text,
			bool _isChecked = false
		)
		{
			id = _id;
			url = _url;
			text = _text;
			isChecked = _isChecked;
		}

		/// <summary>
		/// Terms built from the service model always start unchecked.
		/// </summary>
		public ApfinoTerm(Terms _term)
		{
			id = _term.Id;
			url = _term.Url;
			text = _term.Text;
			isChecked = false;
		}
	}


	/// <summary>
	/// Counterparty address, currency and customer contact data, flattened into separate string
	/// fields.
	/// </summary>
	public class ApfinoDebtcollectionAdditionalData
	{
		public string CounterpartyName;
		public string CounterpartyTaxId;
		public string CounterpartyAddressStreet;
		public string CounterpartyAddressZipCode;
		public string CounterpartyAddressCity;
		public string CounterpartyAddressHouseNumber;
		public string CounterpartyAddressApartmentNumber;
		public string CurrencySymbol;
		public string CustomerEMail;
		public string CustomerPhone;

		/// <summary>
		/// The invoice and its CounterpartyAddress must be non-null or a NullReferenceException is
		/// thrown. A null value on the invoice replaces the empty-string default set first, so
		/// fields can still end up null.
		/// </summary>
		public ApfinoDebtcollectionAdditionalData(ApfinoService.Model.Invoice _invoice, string _customerEMail, string _customerPhone)
		{
			CounterpartyName = "";
			CounterpartyTaxId = "";
			CounterpartyAddressStreet = "";
			CounterpartyAddressZipCode = "";
			CounterpartyAddressCity = "";
			CounterpartyAddressHouseNumber = "";
			CounterpartyAddressApartmentNumber = "";
			CurrencySymbol = "";
			CustomerEMail = "";
			CustomerPhone = "";

			CounterpartyName = _invoice.CounterpartyName;
			CounterpartyTaxId = _invoice.CounterpartyTaxId;
			CounterpartyAddressStreet = _invoice.CounterpartyAddress.Street;
			CounterpartyAddressZipCode = _invoice.CounterpartyAddress.ZipCode;
			CounterpartyAddressCity = _invoice.CounterpartyAddress.City;
			CounterpartyAddressHouseNumber = _invoice.CounterpartyAddress.HouseNumber;
			CounterpartyAddressApartmentNumber = _invoice.CounterpartyAddress.ApartmentNumber;
			// CurrencySymbol receives the invoice's Currency value as it is.
			CurrencySymbol = _invoice.Currency;
			CustomerEMail = _customerEMail;
			CustomerPhone = _customerPhone;

		}
	}


	/// <summary>
	/// Switches for simulating service outcomes: one flag per scenario, plus user data values for
	/// the account-creation steps.
	/// </summary>
	public class Tester
	{

		public bool test_emptyExchangeKey;
		public bool test_noAccount;
		public bool test_noContract;

		public bool test_factoringVendorFaktoria;

		public bool test_factoringConditionsException;
		public bool test_factoringConditionsTimeout;
		public bool test_factoringConditionsRejected;
		public bool test_factoringConditionsNoCounterpartyLimit;
		public bool test_factoringConditionsAlreadyFunded;

		public bool test_factoringFundingException;
		public bool test_factoringFundingTimeout;
		public bool test_factoringFundingRejected;
		public bool test_factoringFundingAlreadyFunded;

		public bool test_factoringOK;

		public bool test_debtcollectionConditionsException;
		public bool test_debtcollectionConditionsTimeout;
		public bool test_debtcollectionConditionsRejected;
		public bool test_debtcollectionConditionsAlreadySent;
		public bool test_debtcollectionConditionsNullResponse;

		public bool test_debtcollectionCaseException;
		public bool test_debtcollectionCaseTimeout;
		public bool test_debtcollectionCaseRejected;
		public bool test_debtcollectionCaseAlreadySent;

		public bool test_debtcollectionOK;

		public bool test_debtcollectionCreateAccountBasicDataException;
		public bool test_debtcollectionCreateAccountBasicDataTimeout;

		public bool test_debtcollectionCreateAccountConsent1;
		public bool test_debtcollectionCreateAccountConsent2;
		public bool test_debtcollectionCreateAccountConsent3;
		public bool test_debtcollectionCreateAccountConsent4;

		public string test_debtcollectionCreateAccountUserName;
		public string test_debtcollectionCreateAccountUserSurname;
		public string test_debtcollectionCreateAccountUserEMail;
		public string test_debtcollectionCreateAccountUserPhone;

		public bool test_debtcollectionCreateAccountData2Exception;
		public bool test_debtcollectionCreateAccountData2Timeout;
		public bool test_debtcollectionCreateAccountData2InvalidData;

		public bool test_debtcollectionCreateAccountDebtcollectionConsentsException;
		public bool test_debtcollectionCreateAccountDebtcollectionConsentsTimeout;
		public bool test_debtcollectionCreateAccountConsent1_2;
		public bool test_debtcollectionCreateAccountConsent2_2;

		public bool test_debtcollectionCreateAccountDebtcollectionDataException;
		public bool test_debtcollectionCreateAccountDebtcollectionDataTimeout;

		public bool test_debtcollectionCreateAccountAskForRegistrationCodeException;
		public bool test_debtcollectionCreateAccountAskForRegistrationCodeTimeout;

		public bool test_debtcollectionCreateAccountCheckRegistrationCodeException;
		public bool test_debtcollectionCreateAccountCheckRegistrationCodeTimeout;
		public bool test_debtcollectionCreateAccountCheckRegistrationCodeInvalidCode;

		public bool test_debtcollectionCreateAccountOK;

		public bool test_transferException;

		public bool test_transferOK;


		public Tester()
		{
			//sprawdzenie czy plik do testow istnieje/zawiera odpowiednie elementy
			string filePath = "c:\\apfinoTest.cfg";
			// Without the file, the constructor sets nothing, so every bool stays false and every
			// string null.
			if (System.IO.File.Exists(filePath))
			{
				String cfgTester = System.IO.File.ReadAllText(filePath);

				// Each flag is a plain substring test for "+name" anywhere in the text. A marker
				// that starts with another marker also sets the shorter one, e.g.
				// "+debtcollectionCreateAccountConsent1_2" also sets
				// test_debtcollectionCreateAccountConsent1.
				test_emptyExchangeKey = cfgTester.Contains("+emptyExchangeKey");
				test_noAccount = cfgTester.Contains("+noAccount");
				test_noContract = cfgTester.Contains("+noContract");

				test_factoringVendorFaktoria = cfgTester.Contains("+factoringVendorFaktoria");

				test_factoringConditionsException = cfgTester.Contains("+factoringConditionsException");
				test_factoringConditionsTimeout = cfgTester.Contains("+factoringConditionsTimeout");
				test_factoringConditionsRejected = cfgTester.Contains("+factoringConditionsRejected");
				test_factoringConditionsNoCounterpartyLimit = cfgTester.Contains("+factoringConditionsNoCounterpartyLimit");
				test_factoringConditionsAlreadyFunded = cfgTester.Contains("+factoringConditionsAlreadyFunded");

				test_factoringFundingException = cfgTester.Contains("+factoringFundingException");
				test_factoringFundingTimeout = cfgTester.Contains("+factoringFundingTimeout");
				test_factoringFundingRejected = cfgTester.Contains("+factoringFundingRejected");
				test_factoringFundingAlreadyFunded = cfgTester.Contains("+factoringFundingAlreadyFunded");

				test_factoringOK = cfgTester.Contains("+factoringOK");

				test_debtcollectionConditionsException = cfgTester.Contains("+debtcollectionConditionsException");
				test_debtcollectionConditionsTimeout = cfgTester.Contains("+debtcollectionConditionsTimeout");
				test_debtcollectionConditionsRejected = cfgTester.Contains("+debtcollectionConditionsRejected");
				test_debtcollectionConditionsAlreadySent = cfgTester.Contains("+debtcollectionConditionsAlreadySent");
				test_debtcollectionConditionsNullResponse = cfgTester.Contains("+debtcollectionConditionsNullResponse");

				test_debtcollectionCaseException = cfgTester.Contains("+debtcollectionCaseException");
				test_debtcollectionCaseTimeout = cfgTester.Contains("+debtcollectionCaseTimeout");
				test_debtcollectionCaseRejected = cfgTester.Contains("+debtcollectionCaseRejected");
				test_debtcollectionCaseAlreadySent = cfgTester.Contains("+debtcollectionCaseAlreadySent");

				test_debtcollectionOK = cfgTester.Contains("+debtcollectionOK");

				test_debtcollectionCreateAccountBasicDataException = cfgTester.Contains("+debtcollectionCreateAccountBasicDataException");
				test_debtcollectionCreateAccountBasicDataTimeout = cfgTester.Contains("+debtcollectionCreateAccountBasicDataTimeout");

				test_debtcollectionCreateAccountConsent1 = cfgTester.Contains("+debtcollectionCreateAccountConsent1");
				test_debtcollectionCreateAccountConsent2 = cfgTester.Contains("+debtcollectionCreateAccountConsent2");
				test_debtcollectionCreateAccountConsent3 = cfgTester.Contains("+debtcollectionCreateAccountConsent3");
				test_debtcollectionCreateAccountConsent4 = cfgTester.Contains("+debtcollectionCreateAccountConsent4");

				// These values use the "+name:value" form and are read up to the end of their line
				// by GetFromCfg.
				test_debtcollectionCreateAccountUserName = GetFromCfg(cfgTester, "debtcollectionCreateAccountUserName");
				test_debtcollectionCreateAccountUserSurname = GetFromCfg(cfgTester, "debtcollectionCreateAccountUserSurname");
				test_debtcollectionCreateAccountUserEMail = GetFromCfg(cfgTester, "debtcollectionCreateAccountUserEMail");
				test_debtcollectionCreateAccountUserPhone = GetFromCfg(cfgTester, "debtcollectionCreateAccountUserPhone");

				test_debtcollectionCreateAccountData2Exception = cfgTester.Contains("+debtcollectionCreateAccountData2Exception");
				test_debtcollectionCreateAccountData2Timeout = cfgTester.Contains("+debtcollectionCreateAccountData2Timeout");
				test_debtcollectionCreateAccountData2InvalidData = cfgTester.Contains("+debtcollectionCreateAccountData2InvalidData");

				test_debtcollectionCreateAccountDebtcollectionConsentsException = cfgTester.Contains("+debtcollectionCreateAccountDebtcollectionConsentsException");
				test_debtcollectionCreateAccountDebtcollectionConsentsTimeout = cfgTester.Contains("+debtcollectionCreateAccountDebtcollectionConsentsTimeout");
				test_debtcollectionCreateAccountConsent1_2 = cfgTester.Contains("+debtcollectionCreateAccountConsent1_2");
				test_debtcollectionCreateAccountConsent2_2 = cfgTester.Contains("+debtcollectionCreateAccountConsent2_2");

				test_debtcollectionCreateAccountDebtcollectionDataException = cfgTester.Contains("+debtcollectionCreateAccountDebtcollectionDataException");
				test_debtcollectionCreateAccountDebtcollectionDataTimeout = cfgTester.Contains("+debtcollectionCreateAccountDebtcollectionDataTimeout");

				test_debtcollectionCreateAccountAskForRegistrationCodeException = cfgTester.Contains("+debtcollectionCreateAccountAskForRegistrationCodeException");
				test_debtcollectionCreateAccountAskForRegistrationCodeTimeout = cfgTester.Contains("+debtcollectionCreateAccountAskForRegistrationCodeTimeout");

				test_debtcollectionCreateAccountCheckRegistrationCodeException = cfgTester.Contains("+debtcollectionCreateAccountCheckRegistrationCodeException");
				test_debtcollectionCreateAccountCheckRegistrationCodeTimeout = cfgTester.Contains("+debtcollectionCreateAccountCheckRegistrationCodeTimeout");
				test_debtcollectionCreateAccountCheckRegistrationCodeInvalidCode = cfgTester.Contains("+debtcollectionCreateAccountCheckRegistrationCodeInvalidCode");
				
				test_debtcollectionCreateAccountOK = cfgTester.Contains("+debtcollectionCreateAccountOK");

				test_transferException = cfgTester.Contains("+transferException");
				test_transferOK = cfgTester.Contains("+transferOK");

			}
		}

		/// <summary>
		/// True when any of the four funding failure scenarios is switched on.
		/// </summary>
		public bool test_factoringFundFailed()
		{
			return test_factoringFundingException || test_factoringFundingTimeout || test_factoringFundingRejected || test_factoringFundingAlreadyFunded;
		}

		/// <summary>
		/// True when any of the four debt collection case failure scenarios is switched on.
		/// </summary>
		public bool test_debtcollectionCaseFailed()
		{
			return test_debtcollectionCaseException || test_debtcollectionCaseTimeout || test_debtcollectionCaseRejected || test_debtcollectionCaseAlreadySent;
		}

		/// <summary>
		/// Returns the text after "+what:" up to the next Environment.NewLine or the end of the
		/// file, without trimming, e.g. "+x:abc" followed by a line break gives "abc". It returns
		/// null when the marker is absent and an empty string when nothing follows the colon.
		/// </summary>
		string GetFromCfg(string cfg, string what)
		{
			string toFind = "+" + what + ":";
			int startInd = cfg.IndexOf(toFind);
			if (startInd >= 0)
			{
				// On Windows the break searched for is "\r\n", so a line ending with a bare "\n"
				// lets the value run on into the following lines.
				int endInd = cfg.IndexOf(Environment.NewLine, startInd + 1);
				if (endInd < 0)
					endInd = cfg.Length;
				return cfg.Substring(startInd + toFind.Length, endInd - (startInd + toFind.Length));
			}
			return null;
		}
	}
}
