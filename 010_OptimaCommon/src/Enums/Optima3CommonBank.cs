namespace Optima.Common.Enums
{
	/// <summary>
	/// Codes 0 to 8 name the operations a cash-register restriction can cover.
	/// </summary>
	public enum AkcjaZakazuDoKas
	{
		Lista = 0,
		Dodawanie = 1,
		Podglad = 2,
		Zmiana = 3,
		ZmianaC = 4,
		Rozliczanie = 5,
		Usuwanie = 6,
		UsuwanieC = 7,
		UjemneSaldo = 8,
		// Names KasaBankService uses for the operations above (the BRZ_ column each maps to: L, D, Z, ZC, R).
		Odczyt = Lista,
		Wstawienie = Dodawanie,
		Usuniecie = Usuwanie,
		UsuniecieCaloscDokumentu = UsuwanieC,
		Realizowanie = Rozliczanie,
		// Named by callers with no number: in order after the existing ones.
		OdczytUproszczony = 9,
		OdczytUproszczonyCaloscDokumentu = 10,
		ZapisZDefiniowanymStanem = 11,
		DodawanieRozliczenZBankowychZamowien = 12,
		DodawanieNowychRozliczenZBankowychZamowien = 13,
	}

	/// <summary>
	/// Codes 1 to 4 name the object a cash-register restriction applies to.
	/// </summary>
	public enum ObiektZakazuDoKas
	{
		Rejestr = 1,
		Raport = 2,
		Zdarzenie = 3,
		Zapis = 4,
		// Names KasaBankService uses for the objects above (the BRZ_ columns Rach, Rap, Zdarz, Zap).
		Rejestry = Rejestr,
		RejestryPrzychodowe = Raport,
		ZdarzeniaGospodarcze = Zdarzenie,
		Zaplaty = Zapis,
		// Names the account-number verifiers use: a payment event (BZd) and a cash/bank record (BZp).
		Platnosc = Zdarzenie,
		ZapisKB = Zapis,
		// Bank payment orders (named by callers with no number, no BRZ_ column: in order after the existing ones).
		BankoweZamowieniaNaPlatnosc = 5,
		BankoweZamowieniaPlatnosci = 6,
		BankoweRozliczeniaZamowienZPlatnosciami = 7,
	}

	/// <summary>
	/// Codes 1 to 3 are company documents, shared documents and the printout archive.
	/// </summary>
	public enum BibliotekaDokumentowTyp
	{
		DokumentFirmowy = 1,
		DokumentWspolny = 2,
		ArchiwumWydrukow = 3
	}

	/// <summary>
	/// BnkXml and BnkWebserviceResposeFromFile share the value 5, so they compare equal and cannot
	/// be told apart once stored.
	/// </summary>
	public enum BnkExchangeFormatType
	{
		None = 0,
		DefinedFileStructure = 1,
		CdcWebservice = 2,
		CdcXml = 3,
		BnkWebservice = 4,
		BnkXml = 5,
		BnkWebserviceResposeFromFile = 5,
		// Kinds the bank-format classification (CashAndBankHelper.GetBnkExchangeFormatType) only returns and
		// compares and whose stored codes no file shows: on the reserved range from -1001 (README, "Jobs stopped here").
		XML = -1001,
		XMLImport = -1002,
		// Names 012's bank services give the kinds above: the CDC web service (CDCService's statement and balances
		// skip other formats), the bank web service (SendPayments) and the bank library's XML (SavePaymentsToXml).
		CDC = CdcWebservice,
		SendPayments = BnkWebservice,
		XmlGeneric = BnkXml
	}

	/// <summary>
	/// None is -1 and Domestic 0; the Citi variants start at 10.
	/// </summary>
	public enum BnkFormatWym_XML_Rodzaj
	{
		None = -1,
		Domestic = 0,
		Foreign = 1,
		SEPA = 2,
		SEPA_BZWBK = 3,
		CitiPolandDomestic = 10,
		CitiPolandTax = 11,
		CitiPolandInternational = 12,
		CitiPolandSEPA = 13,
		CitiImport = 14,
		// Names 012's bank services give the kinds above: no kind (XMLService's start value, the send checks of
		// SendPayments and CDCService), and the Citi XML file's kinds SavePaymentsToXml writes (domestic, tax office,
		// international, EUR = SEPA).
		BFW_Brak = None,
		Nieokreslony = None,
		_Null = None,
		bxmlrKrajowe = CitiPolandDomestic,
		bxmlrURZĄD_SKARBOWY = CitiPolandTax,
		bxmlrMIĘDZYNARODOWE = CitiPolandInternational,
		bxmlrEUR = CitiPolandSEPA,
		// The CDC XML kinds XMLService only compares (two of them as a byte), whose stored codes no file shows: in
		// order after the highest code of this column (012 BnkFormatXmlVariant's 15); no bank format carries them.
		BFW_XML_AGB_EN = 16,
		BFW_XML_AGB_PL = 17,
		BFW_XML_CelBank = 18,
		BFW_XML_PL_Euro = 19
	}

	/// <summary>
	/// Zero means the ordering party bears the charges.
	/// </summary>
	public enum CDCOplatyPonosi
	{
		Zleceniodawca = 0,
		Zleceniobiorca = 1,
		ObajPoRowno = 2,
		// Names CDCService gives the same parties (debtor DEBT, creditor CRED, shared SHAR).
		Dluznik = Zleceniodawca,
		Wierzyciel = Zleceniobiorca,
		KazdyPonosiCzesc = ObajPoRowno
	}

	/// <summary>
	/// Brak is 0, meaning no person type set.
	/// </summary>
	public enum CDCSEPAOsobaTyp
	{
		Brak = 0,
		Prawna = 1,
		Fizyczna = 2
	}

	/// <summary>
	/// Values are grouped: generic and single banks below 10, further banks from 51, Citi XML
	/// variants from 101, and AIS and OCR from 201.
	/// </summary>
	public enum CDCWariant
	{
		None = -1,
		Inny = 0,
		RF = 1,
		ING = 2,
		PEKAO = 3,
		BNP_Paribas = 4,
		Alior = 5,
		Millennium = 51,
		mBank = 52,
		CitiConnect = 53,
		CitiConnectImportXml = 54,
		Santander = 55,
		PKOBP = 56,
		XmlCitiPolandDomestic = 101,
		XmlCitiPolandExpressElixir = 102,
		XmlCitiPolandTax = 103,
		XmlCitiPolandSplitPayment = 104,
		XmlCitiPolandInternational = 105,
		XmlCitiPolandSEPA = 106,
		AIS = 201,
		OCR = 202,
		// Variants the statement matching only compares and whose stored codes no file shows: on the reserved
		// range from -1001 (README, "Jobs stopped here"); no bank format carries them.
		Wariant4_NetCash = -1001,
		Wariant4SplitPayment = -1002,
		Wariant53_ZPTPremium = -1003,
		// The CDC variant whose status code 999 means cancelled (CDCStatusPrzelewu only compares it): reserved range.
		CDCWariant2 = -1004,
		// The commission variant CDCService sends with isPEKAO: the PEKAO variant.
		PROWIZJE_PKO = PEKAO,
		// Variants CDCService and XMLService only compare (or start from before the format's own variant is read),
		// whose stored codes no file shows: reserved range; no bank format carries them.
		BOZ = -1005,
		CDC = -1006,
		CDC2008 = -1007,
		CDC2019 = -1008,
		CDC2020 = -1009,
		CDC2021 = -1010,
		CDC2024 = -1011,
		CDCII3 = -1012,
		CDCXII = -1013,
		CDC_One = -1014,
		CDC_Polska = -1015,
		CDC_Santander = -1016,
		CDC_Singpay = -1017,
		CI = -1018,
		IClient = -1019,
		IInzynieringowe = -1020
	}

	/// <summary>
	/// Zero selects the Windows certificate store.
	/// </summary>
	public enum CertificatesSource
	{
		WindowsStore = 0,
		PKOBPCryptographicCard = 1
	}

	/// <summary>
	/// Zero selects MS SQL Server, so a default value means MS SQL.
	/// </summary>
	public enum DbServerType
	{
		MsSql = 0,
		PostgreSql = 1,
		// In-process only (SqlUtils' server info); never stored.
		mysql = 2,
		mssql2005 = MsSql
	}

	/// <summary>
	/// Codes 1 to 4 are the warehouse kinds.
	/// </summary>
	public enum MagazynTyp
	{
		Lokalny = 1,
		Odlegly = 2,
		Serwisowy = 3,
		Mobilny = 4
	}

	/// <summary>
	/// Block refuses a resend; the other option sends it as a new message.
	/// </summary>
	public enum PaymentResendOptions
	{
		Block = 1,
		SendWithNewMessage = 2,
		// Names the send code gives the options above: a payment registered in the bank is not sent again
		// (CDCService, SendPayments); a rejected one is sent with a new message id (CDCService).
		DoNotSend = Block,
		Forbided = Block,
		ResendRejected = SendWithNewMessage
	}

	/// <summary>
	/// Codes 1 to 4 choose which date a transfer takes.
	/// </summary>
	public enum PaymentsTransferDateType
	{
		Today = 1,
		DueDate = 2,
		RealizationDate = 3,
		Other = 4,
		// Names CDCService gives the four dates (its ObliczDateZdarzenia: BZd_Termin, BZd_DataReal, today, the chosen
		// date), and the due date under its Polish name.
		Termin = DueDate,
		Data = RealizationDate,
		Biezaca = Today,
		Wybrana = Other,
		DataWymagalnosci = DueDate,
		// Dates the grouping of collective transfers by date only compares (CDCService, XMLService, SendPayments,
		// SavePaymentsToXml), whose codes no file shows: reserved range; the user picks only the four above, so
		// grouping by date stays off there (SendPayments also passes its name on, read as the due date).
		DataPodatkowa = -1001,
		Completion = -1002,
		Employees = -1003,
		PaymentsTransferDate = -1004,
		PaymentsTransferDateWithBlockDays = -1005,
		OneDayPeriod = -1006,
		EachPaymentHasItsTransferDate = -1007
	}

	/// <summary>
	/// Zerowe is 0 though declared second; Dowolne (2) matches either balance.
	/// </summary>
	public enum SaldoPS
	{
		Niezerowe = 1,
		Zerowe = 0,
		Dowolne = 2
	}

	/// <summary>
	/// Declared out of numeric order; the values, not the order, are what is stored.
	/// </summary>
	public enum SlownikKSIType
	{
		Bank = 2,
		Kontrahent = 1,
		Pracownik = 3,
		Wspolnik = 4,
		SrodekTrwaly = 6,
		Towar = 7,
		Urzad = 5
	}

	/// <summary>
	/// Zero disables the duplicate check; 1 warns and 2 blocks.
	/// </summary>
	public enum SprawdzanieDuplikacjiKnt
	{
		Brak = 0,
		Ostrzegaj = 1,
		Blokuj = 2
	}

	/// <summary>
	/// Same codes as SprawdzanieDuplikacjiKnt but kept as a separate type, so values need an
	/// explicit cast between the two.
	/// </summary>
	public enum SprawdzanieDuplikacjiPrac
	{
		Brak = 0,
		Ostrzegaj = 1,
		Blokuj = 2
	}

	/// <summary>
	/// Zero means the reason does not apply.
	/// </summary>
	public enum SrodekTrwalyJpkPrzyczynaWykreslenia
	{
		NieDotyczy = 0,
		Inne = 1,
		Darowizna = 2,
		Kradziez = 3,
		Przekwalifikowanie = 4,
		Sprzedaz = 5,
		Niedobor = 6,
		Niepieniezny = 7,
		// Named by 011 SrTListaDataProvider with no number: in order after the existing ones.
		SprzedazZysk = 8,
		SprzedazStrata = 9,
		Likwidacja = 10,
		Stwierdzenie = 11,
		ZmianaWartosci = 12,
		ReorganizacjaSpolki = 13,
		ZniszczenieUszkodzenie = 14,
	}

	/// <summary>
	/// Zero is Darowizna, so a default value reads as a donation, not as no value.
	/// </summary>
	public enum SrodekTrwalyJpkRodzajDokNabycia
	{
		Darowizna = 0,
		FakturaVAT = 1,
		Inne = 2,
		UmowaSprzedazy = 3,
		WkladNiepieniezny = 4,
		Wytworzenie = 5,
		// Named by 011 SrTListaDataProvider with no number: in order after the existing ones.
		ZakupZagr = 6,
		ZakupKrajowy = 7,
		WytworzenieSrodkaTrwalego = 8,
		WytworzenieWartoscNiematerialnych = 9,
		DarowiznaZExemptOd01072003 = 10,
		DarowiznaZExemptDo01072003 = 11,
	}

	/// <summary>
	/// States run from buffer (0) through to bank confirmation (3) in increasing order.
	/// </summary>
	public enum StanZdarzenia
	{
		Bufor = 0,
		DoRealizacji = 1,
		WyslaneDoBanku = 2,
		PotwierdzonePrzezBank = 3,
		// A state the payment status check only compares and whose stored code no file shows: on the reserved
		// range from -1001 (README, "Jobs stopped here"); no payment carries it.
		Anulowana = -1001,
		// States the CDC payment status (CDCStatusPrzelewu.ObliczStanZdarzeniaKB) returns and its caller only
		// compares, whose stored codes no file shows: on the reserved range too.
		Oczekujace = -1002,
		CzekaNaZeskanowanie = -1003,
		Wykonane = -1004,
		// States the send and status code stores (zdarzenie.Stan = (int)...) under other names: a sent payment is 2
		// and above (SignPaymentsWithCertificate: "BZdStan >= 2 // wyslany"; SavePaymentsToXml stores 2), a
		// rejected one goes back to be sent again (state 1, as GetPaymentsStatusReport does; only 1 passes the send
		// check), a completed one is the bank's confirmation.
		Wyslany = WyslaneDoBanku,
		Odrzucony = DoRealizacji,
		nieakceptowany = DoRealizacji,
		Zrealizowany = PotwierdzonePrzezBank,
		// States SendPayments only compares with the bank library's answer: reserved range.
		akceptowany = -1005,
		weryfikacja = -1006
	}

	/// <summary>
	/// None is -1; 0 is SSL.
	/// </summary>
	public enum TypOperacjiCertyfikatu
	{
		None = -1,
		SSL = 0,
		CitiClientSignAndDecrypt = 1,
		CitiBankEncrypt = 2,
		CitiBankVerifySignature = 3,
		SantanderApplication = 4,
		PKOBPLoginSign = 5
	}

	/// <summary>
	/// Cancel is 0, so a default value cancels acceptance.
	/// </summary>
	public enum WhenToAcceptPayments
	{
		Cancel = 0,
		BeforeSendingWhileSelectingCertificateForSignature = 1,
		AfterSendingOnBankWebsite = 2,
		// Names CDCService and SendPayments give their default: acceptance after sending, in the bank.
		AfterSending = AfterSendingOnBankWebsite,
		OnlyWhenInBank = AfterSendingOnBankWebsite,
		// The mode CDCService only compares (no signing before the send), whose code no file shows: reserved range.
		Online = -1001
	}

	/// <summary>
	/// Default is 0; the others select a specific XML payment kind.
	/// </summary>
	public enum XmlGeneralPaymentsType
	{
		Default = 0,
		Domestic = 1,
		Tax = 2,
		SplitPayment = 3,
		International = 4,
		SEPA = 5,
		// SavePaymentsToXml's name of the SEPA kind (the EUR Citi file, logged as SEPA transfers).
		EUR = SEPA
	}
}
