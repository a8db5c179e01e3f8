// The program's own COM library OP_KASBOLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace OP_KASBOLib
{
    /// <summary>Cash and bank registers (cdn.BnkRachunki).</summary>
    [ProgId("CDN.Rachunki")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RachunkiKolekcja : KolekcjaBazy
    {
        public RachunkiKolekcja() : base("CDN.BnkRachunki", "BRa_BRaID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new RachunekClass();
        }
    }

    /// <summary>A cash or bank register (object type 1120).</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RachunekClass : ObiektBazy, Rachunek
    {
        public string Symbol
        {
            get { return Pole<string>("BRa_Symbol"); }
            set { Pole("BRa_Symbol", value); }
        }

        public string Akronim
        {
            get { return Pole<string>("BRa_Akronim"); }
            set { Pole("BRa_Akronim", value); }
        }

        public string Nazwa
        {
            get { return Pole<string>("BRa_Nazwa"); }
            set { Pole("BRa_Nazwa", value); }
        }

        /// <summary>1 cash register, 2 bank account.</summary>
        public int Typ
        {
            get { return Pole<int>("BRa_Typ"); }
            set { Pole("BRa_Typ", value); }
        }

        public string RachunekNr
        {
            get { return Pole<string>("BRa_RachunekNr"); }
            set { Pole("BRa_RachunekNr", value); }
        }

        public int IBAN
        {
            get { return Pole<int>("BRa_IBAN"); }
            set { Pole("BRa_IBAN", value); }
        }

        /// <summary>The bank the account is kept in (BRa_BNaID).</summary>
        public IBank Bank
        {
            get { return Kb.Bank(Session, Pole<int>("BRa_BNaID")); }
            set { Pole("BRa_BNaID", value == null ? (object)null : value.ID); }
        }

        /// <summary>The register's currency (BRa_Waluta, a symbol; empty for the system currency).</summary>
        public IWaluta Waluta
        {
            get { return Kb.Waluta(Session, Pole<string>("BRa_Waluta")); }
            set { Pole("BRa_Waluta", value == null || value.CzySystemowa != 0 ? string.Empty : value.Symbol); }
        }

        public KBO_PRZELEWY_SEPA_DOM PrzelewySEPA
        {
            get { return (KBO_PRZELEWY_SEPA_DOM)Pole<int>("BRa_PrzelewySEPA"); }
            set { Pole("BRa_PrzelewySEPA", (int)value); }
        }

        public string CDCIdentyfikatorFirmy
        {
            get { return Pole<string>("BRa_CDCIdentyfikatorFirmy"); }
            set { Pole("BRa_CDCIdentyfikatorFirmy", value); }
        }
    }

    /// <summary>
    /// Banks (cdn.BnkNazwy) whose objects are also this library's Bank, so that callers may take them as either.
    /// </summary>
    [ProgId("CDN.Banki")]
    [ClassInterface(ClassInterfaceType.None)]
    public class BankiKolekcja : KolekcjaBazy
    {
        public BankiKolekcja() : base("CDN.BnkNazwy", "BNa_BNaID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new BankClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class BankClass : CDNHeal.Bank, Bank
    {
        /// <summary>The certificates kept with the bank (cdn.BnkCertyfikaty).</summary>
        public override ICollection Certyfikaty => Szczegoly(new BankCertyfikatyKolekcja(), "BCe_BNaID");

        /// <summary>The operators' login methods at the bank (cdn.BnkSposobyLogowania).</summary>
        public override ICollection SposobyLogowania => Szczegoly(new BankSposobyLogowaniaKolekcja(), "BSL_BNaID");
    }

    public class BankSposobyLogowaniaKolekcja : KolekcjaBazy
    {
        public BankSposobyLogowaniaKolekcja() : base("cdn.BnkSposobyLogowania", "BSL_BSLID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new BankSposobLogowaniaClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class BankSposobLogowaniaClass : ObiektBazy, BankSposobLogowania
    {
        /// <summary>The operator who logs in this way (from the configuration database).</summary>
        public IOperator Operator => Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("BSL_OpeID")) as IOperator;

        /// <summary>The bank service's login type (BnkService.LoginType).</summary>
        public int TypLogowania => Pole<int>("BSL_TypLogowania");

        /// <summary>The kind of the signing certificate (BnkService.CertificateType).</summary>
        public int TypCertyfikatu => Pole<int>("BSL_TypCertyfikatu");

        public string Login => Pole<string>("BSL_Login");
    }

    public class BankCertyfikatyKolekcja : KolekcjaBazy
    {
        public BankCertyfikatyKolekcja() : base("cdn.BnkCertyfikaty", "BCe_BCeID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new BankCertyfikatClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class BankCertyfikatClass : ObiektBazy, BankCertyfikat
    {
        /// <summary>The operator the certificate is kept for (from the configuration database); none for the bank's own.</summary>
        public IOperator Operator => Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("BCe_OpeID")) as IOperator;

        /// <summary>What the certificate is used for (Optima.Common.Enums.TypOperacjiCertyfikatu).</summary>
        public int TypOperacji => Pole<int>("BCe_TypOperacji");

        public string Thumbprint => Pole<string>("BCe_Thumbprint");

        /// <summary>The certificate itself (base64), for the bank's certificates the program only encrypts to or verifies with.</summary>
        public string Content => Pole<string>("BCe_Content");
    }

    /// <summary>Payment forms (cdn.FormyPlatnosci).</summary>
    [Guid("125ED7E5-3A82-4205-B826-8FD4EC452357")]
    [ProgId("CDN.FormyPlatnosci")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FormyPlatnosciKolekcja : KolekcjaBazy
    {
        public FormyPlatnosciKolekcja() : base("CDN.FormyPlatnosci", "FPl_FPlId")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new FormaPlatnosciClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class FormaPlatnosciClass : ObiektBazy, FormaPlatnosci
    {
        public string Nazwa
        {
            get { return Pole<string>("FPl_Nazwa"); }
        }

        /// <summary>Kind of payment (cash, transfer, card, credit...).</summary>
        public int Typ
        {
            get { return Pole<int>("FPl_Typ"); }
        }

        /// <summary>Days to the due date.</summary>
        public int Termin
        {
            get { return Pole<int>("FPl_Termin"); }
        }

        public int Nieaktywny
        {
            get { return Pole<int>("FPl_NieAktywny"); }
        }
    }

    /// <summary>Credit card types (cdn.KartyKredytowe).</summary>
    [ProgId("CDN.KartyKr")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KartyKrKolekcja : KolekcjaBazy
    {
        public KartyKrKolekcja() : base("CDN.KartyKredytowe", "KKr_KKrID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new KartaKrClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class KartaKrClass : ObiektBazy, IKartaKr
    {
        public string Nazwa
        {
            get { return Pole<string>("KKr_Nazwa"); }
        }
    }

    /// <summary>Bank exchange formats (cdn.BnkFormatyWym).</summary>
    [ProgId("CDN.BnkFormatyWym")]
    [ClassInterface(ClassInterfaceType.None)]
    public class BnkFormatyWymKolekcja : KolekcjaBazy
    {
        public BnkFormatyWymKolekcja() : base("CDN.BnkFormatyWym", "BFN_BFNID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new BnkFormatWymClass();
        }
    }

    /// <summary>The same formats under the name one caller uses.</summary>
    [ProgId("CDN.BnkFormatWym")]
    [ClassInterface(ClassInterfaceType.None)]
    public class BnkFormatWymKolekcja : BnkFormatyWymKolekcja
    {
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class BnkFormatWymClass : ObiektBazy, BnkFormatWym
    {
        public string Nazwa
        {
            get { return Pole<string>("BFN_Nazwa"); }
        }

        public int Nieaktywny
        {
            get { return Pole<int>("BFN_Nieaktywny"); }
        }

        public int Standardowy
        {
            get { return Pole<int>("BFN_Standardowy"); }
        }

        public int ObslugaEksportu
        {
            get { return Pole<int>("BFN_ObslugaEksportu"); }
        }

        public int ObslugaImportu
        {
            get { return Pole<int>("BFN_ObslugaImportu"); }
        }

        public string RozszerzeniePliku
        {
            get { return Pole<string>("BFN_RozszerzeniePliku"); }
        }

        public int XML
        {
            get { return Pole<int>("BFN_XML"); }
        }

        public int XML_Rodzaj
        {
            get { return Pole<int>("BFN_XML_Rodzaj"); }
        }

        /// <summary>1 when the format is a bank's web service (CDC).</summary>
        public int CDC
        {
            get { return Pole<int>("BFN_CDC"); }
        }

        public int CDCWariant
        {
            get { return Pole<int>("BFN_CDCWariant"); }
        }

        public string CDCAdres
        {
            get { return Pole<string>("BFN_CDCAdres"); }
        }
    }

    /// <summary>Look-ups of the objects the cash/bank documents point to.</summary>
    internal static class Kb
    {
        internal static IBank Bank(ISession session, int id)
        {
            return id == 0 || session == null ? null : session.CreateObject("CDN.Banki", "BNa_BNaID = " + id) as IBank;
        }

        /// <summary>A currency by its symbol; an empty symbol is the system currency (key 1).</summary>
        internal static IWaluta Waluta(ISession session, string symbol)
        {
            if (session == null)
                return null;
            string where = string.IsNullOrEmpty(symbol) ? "WNa_WNaID = 1" : "WNa_Symbol = '" + symbol.Replace("'", "''") + "'";
            return session.CreateObject("CDN.Waluty", where) as IWaluta;
        }

        /// <summary>The symbol a currency is stored under (empty for the system currency).</summary>
        internal static object Symbol(IWaluta waluta)
        {
            return waluta == null || waluta.CzySystemowa != 0 ? string.Empty : waluta.Symbol;
        }

        /// <summary>The subject of a document by its kind (1 counterparty, 2 bank, 3 employee, 5 office) and key.</summary>
        internal static IPodmiot Podmiot(ISession session, int typ, int id)
        {
            if (session == null || id == 0)
                return null;
            switch (typ)
            {
                case 1:
                    return session.CreateObject("CDN.Kontrahenci", "Knt_KntID = " + id) as IPodmiot;
                case 2:
                    return session.CreateObject("CDN.Banki", "BNa_BNaID = " + id) as IPodmiot;
                case 3:
                    return session.CreateObject("CDN.Pracownicy", "PRA_PraId = " + id) as IPodmiot;
                case 5:
                    return session.CreateObject("CDN.Urzedy", "Urz_UrzID = " + id) as IPodmiot;
                default:
                    throw new COMException("Nieobsługiwany rodzaj podmiotu: " + typ + ".", unchecked((int)0x80070057));
            }
        }

        internal static IRachunek Rachunek(ISession session, int id)
        {
            return id == 0 || session == null ? null : session.CreateObject("CDN.Rachunki", "BRa_BRaID = " + id) as IRachunek;
        }
    }

    /// <summary>The error of an operation of the program's native cash/bank engine.</summary>
    internal static class Silnik
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        internal static COMException Brak(string operacja)
        {
            return new COMException(operacja + ": operacja silnika programu, którego ta biblioteka nie zawiera.", E_NOTIMPL);
        }
    }
}
