using Optima.Common.Helpers;

namespace Optima.Common.Licensing
{
    /// <summary>
    /// The older module codes are even numbers counting down from 72. CRMP and OPIS are outside
    /// that run.
    /// </summary>
    public enum PrimaModul
    {
        KP = 72,
        KH = 70,
        ST = 68,
        FA = 66,
        MAG = 64,
        PK = 62,
        ANL = 60,
        CRM = 58,
        PKXL = 56,
        KHP = 54,
        DET = 52,
        BIU = 50,
        SRW = 48,
        OBD = 46,
        KB = 44,
        KBP = 42,
        HAP = 40,
        ADM = 38,
        CRMP = 16,
        OPIS = 1700,
        // Names StandardLicenseState uses for the codes above (its comments give the numbers, its module texts the acronyms).
        FenvoVex = KP,
        KadryDominient = KH,
        KadryStart = ST,
        FakturyZakupu = FA,
        Magazyn = MAG,
        KasaFiskalna = PK,
        KadryDetalFinanse = PKXL,
        KadryBiuro = KHP,
        Deklaracje = DET,
        Biuro = BIU,
        Bills = SRW,
        Seller = OBD,
        // The numbers BIAnalysesModule gives the same names.
        AnalizyBI = 6001,
        AnalizyBiNoLimit = 6002,
        ///////// Nowy system licencji: //////////
        Podstawowy      = 25000,
        FinanseBasic    = 25010,
        FinansePro      = 25020,
        LogistykaBasic  = 25030,
        LogistykaPro    = 25040,
        RetailBasic     = 25050,
        RetailPro       = 25060,
        /// <summary>
        /// HRBasic and HRPro use the same numbers as PrimaModulHRSubscription.HRBasic20 and
        /// HRPro100.
        /// </summary>
        HRBasic         = 25071, //Prima HR Basic (bez ustalania limitu miejsc pracy)
        HRPro           = 25073, //Prima HR Pro (bez ustalania limitu miejsc pracy)
        DodatkowyFA     = 25090,
        DodatkowyOBD    = 25100,
        DodatkowyCRM    = 25110,
        DodatkowyKH     = 25120,
        DodatkowyOW     = 25130,
        DodatkowyST     = 25150,
        // HR key modules 013's LoginPresenter names with no number: in order after DodatkowyST (25141..25144 are the
        // installation options, not reused here). No key here reports them.
        ZarzadzanieKapitalemLudzkim = 25151,
        RCP = 25152,
        Platnik = 25153,
        PracownikHR = 25154,
        AnalitykaHRStandard = 25155,
        AnalitykaHRPremium = 25156,
        OfertyPracyHR = 25157,
        AnalitykaHRWynagrodzenia = 25158,
        SwiadczeniaPracownicze = 25159,
        KwestionariuszeHR = 25160,
        SzkoleniaBHP = 25161,
        PlanyUrlopoweHR = 25162
    }

    /// <summary>
    /// XL HR tiers: Basic uses 27001 to 27008 and Pro uses 27021 to 27028, ordered by workplace
    /// limit.
    /// </summary>
    public enum PrimaModulXLHRSubscription
    {
        XLHRBasic100        = 27001 ,       //Licencje domyślne - 100 miejsc pracy        
        XLHRBasic200        = 27002,        //Licencje domyślne - 200 miejsc pracy        
        XLHRBasic300        = 27003,        //Licencje domyślne - 300 miejsc pracy        
        XLHRBasic400        = 27004,        //Licencje domyślne - 400 miejsc pracy        
        XLHRBasic500        = 27005,        //Licencje domyślne - 500 miejsc pracy        
        XLHRBasic750        = 27006,        //Licencje domyślne - 750 miejsc pracy        
        XLHRBasic1000       = 27007,        //Licencje domyślne - 1000 miejsc pracy        
        XLHRBasicUnlimited  = 27008,        //Licencje domyślne - Unlimited miejsc pracy        
        XLHRPro100          = 27021,        //Licencje domyślne - 100 miejsc pracy        
        XLHRPro200          = 27022,        //Licencje domyślne - 200 miejsc pracy        
        XLHRPro300          = 27023,        //Licencje domyślne - 300 miejsc pracy        
        XLHRPro400          = 27024,        //Licencje domyślne - 400 miejsc pracy        
        XLHRPro500          = 27025,        //Licencje domyślne - 500 miejsc pracy        
        XLHRPro750          = 27026,        //Licencje domyślne - 750 miejsc pracy        
        XLHRPro1000         = 27027,        //Licencje domyślne - 1000 miejsc pracy        
        XLHRProUnlimited    = 27028         //Licencje domyślne - Unlimited miejsc pracy        
    }

    /// <summary>
    /// These codes sit in the same 250xx range as PrimaModul, and 25071 and 25073 appear in both
    /// enums.
    /// </summary>
    public enum PrimaModulHRSubscription
    {
        HRBasic20 = 25071,       //Licencje domyślne – 20 miejsc pracy
        HRBasic50 = 25072,        //Licencje domyślne – 50 miejsc pracy
        HRPro100 = 25073,        //Licencje domyślne – 100 miejsc pracy
        HRPro200 = 25074,        //Licencje domyślne - 200 miejsc pracy
        HRPro300 = 25075,        //Licencje domyślne - 300 miejsc pracy
        HRPro400 = 25076,        //Licencje domyślne - 400 miejsc pracy
        HRPro500 = 25077,        //Licencje domyślne - 500 miejsc pracy
        HRProUnlimited = 25078,        //Licencje domyślne - Unlimited miejsc pracy 


    }

    /// <summary>
    /// Subscription options use 25141 to 25144. Don't reuse these numbers in PrimaModul.
    /// </summary>
    public enum PrimaModulSubscriptionInstallationOptions
    {
        BR              = 25141 ,       //Moduł obsługi biuro rachunkowo-kadrowe
        AnalyticalDescription           = 25142,        //Moduł Opis Analityczny
        EDI             = 25143,        //Prima EDI - doręczenia elektroniczne   
        CashRegisterTerminal            = 25144,        //Moduł Kasa/Bank Plus

    }

    /// <summary>
    /// The perpetual codes are unrelated to the subscription codes. CashRegisterTerminal is 14 here
    /// and 25144 there.
    /// </summary>
    public enum PrimaModulPerpetualInstallationOptions
    {
        CashRegisterTerminal    = 14,
        BR      = 1701


    }  


    /// <summary>
    /// The subscription module codes SubscriptionLicenseState names: the numbers PrimaModul, PrimaModulHRSubscription and
    /// PrimaModulSubscriptionInstallationOptions give the same modules (their module texts tell which).
    /// </summary>
    public enum PrimaModulSubscription
    {
        WariantPodstawowy = PrimaModul.Podstawowy,
        FinanseBasicPakiet10GTU = PrimaModul.FinanseBasic,
        FinansePro = PrimaModul.FinansePro,
        LogistykaBasic = PrimaModul.LogistykaBasic,
        LogistykaPro = PrimaModul.LogistykaPro,
        RetailBasic = PrimaModul.RetailBasic,
        RetailPro = PrimaModul.RetailPro,
        HRBasicPakiet20PracowCD = PrimaModulHRSubscription.HRBasic20,
        HRBasicPakiet50PracowBCD = PrimaModulHRSubscription.HRBasic50,
        HRProPakiet100PracowBCD = PrimaModulHRSubscription.HRPro100,
        HRProPakiet200PracowBCD = PrimaModulHRSubscription.HRPro200,
        HRProPakiet300PracowBCD = PrimaModulHRSubscription.HRPro300,
        HRProPakiet400PracowBCD = PrimaModulHRSubscription.HRPro400,
        HRProPakiet500PracowBCD = PrimaModulHRSubscription.HRPro500,
        HRProPakiet99999PracowBCD = PrimaModulHRSubscription.HRProUnlimited,
        DodatkowyFA = PrimaModul.DodatkowyFA,
        DodatkowyOBD = PrimaModul.DodatkowyOBD,
        DodatkowyCRM = PrimaModul.DodatkowyCRM,
        DodatkowyKH = PrimaModul.DodatkowyKH,
        DodatkowyOW = PrimaModul.DodatkowyOW,
        DodatkowyST = PrimaModul.DodatkowyST,
        OPIS = PrimaModulSubscriptionInstallationOptions.AnalyticalDescription,
        ECOD = PrimaModulSubscriptionInstallationOptions.EDI,
        DrukowanieTerminaloweFiskalne = PrimaModulSubscriptionInstallationOptions.CashRegisterTerminal,
    }
}
