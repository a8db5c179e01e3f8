// The program's own FenleTro COM server, written from its .NET callers (012 EmailSender, 014
// EvaluateMailDynaExprNoWindowHelper): messages over CDN.MailWiadomosci and their accounts over CDN.MailKontaEMail.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;
using FenleTro;
using MailClient;

namespace FenleTroSrv
{
    /// <summary>
    /// Messages (CDN.MailWiadomosci, in the configuration database, as the mail lists read them). The attachments
    /// added to its messages are written (CDN.MailZalaczniki) when the session saves, after the messages' rows.
    /// </summary>
    [ProgId("CDN.Wiadomosci")]
    [ClassInterface(ClassInterfaceType.None)]
    public class WiadomosciKolekcja : KolekcjaBazy, ISaveable
    {
        private readonly List<Wiadomosc> _wiadomosci = new List<Wiadomosc>();

        public WiadomosciKolekcja() : base("CDN.MailWiadomosci", "MWD_MWDID")
        {
        }

        protected override bool Konfiguracyjna
        {
            get { return true; }
        }

        protected override ObiektBazy NowyObiekt()
        {
            var wiadomosc = new Wiadomosc();
            _wiadomosci.Add(wiadomosc);
            return wiadomosc;
        }

        void ISaveable.OnSave(SaveType _iAction)
        {
            OnSave(_iAction);
            foreach (Wiadomosc wiadomosc in _wiadomosci)
                wiadomosc.ZapiszZalaczniki();
        }
    }

    /// <summary>
    /// A message: its fields are the row's columns; Wyslij sends it through the SMTP server of its account (021's
    /// MailSender) and puts it in the folder given (CDN.MailIdentyfikatory, where the mail lists find a folder's messages).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Wiadomosc : ObiektBazy, IWiadomosc
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>The files added (path, kind), written with the message and sent with it.</summary>
        private readonly List<KeyValuePair<string, int>> _zalaczniki = new List<KeyValuePair<string, int>>();
        private int _zapisane;

        public string Adresaci { get { return Pole<string>("MWD_Adresaci"); } set { Pole("MWD_Adresaci", value); } }

        public string DoWiadomosci { get { return Pole<string>("MWD_DoWiadomosci"); } set { Pole("MWD_DoWiadomosci", value); } }

        public string UkrytyDW { get { return Pole<string>("MWD_UkrytyDW"); } set { Pole("MWD_UkrytyDW", value); } }

        public string Temat { get { return Pole<string>("MWD_Temat"); } set { Pole("MWD_Temat", value); } }

        public string Tresc { get { return Pole<string>("MWD_Tresc"); } set { Pole("MWD_Tresc", value); } }

        public string TrescHTML { get { return Pole<string>("MWD_TrescHTML"); } set { Pole("MWD_TrescHTML", value); } }

        /// <summary>1 HTML (TrescHTML is sent), otherwise plain text (Tresc).</summary>
        public int Format { get { return Pole<int>("MWD_Format"); } set { Pole("MWD_Format", value); } }

        public int Status { get { return Pole<int>("MWD_Status"); } set { Pole("MWD_Status", value); } }

        public string Watek { get { return Pole<string>("MWD_Watek"); } set { Pole("MWD_Watek", value); } }

        public int Watkowanie { get { return Pole<int>("MWD_Watkowanie"); } set { Pole("MWD_Watkowanie", value); } }

        public int MKEID { get { return Pole<int>("MWD_MKEID"); } set { Pole("MWD_MKEID", value); } }

        public int ProcId { get { return Pole<int>("MWD_ProcId"); } set { Pole("MWD_ProcId", value); } }

        public int Windykacja { get { return Pole<int>("MWD_Windykacja"); } set { Pole("MWD_Windykacja", value); } }

        public int PodpisTyp { get { return Pole<int>("MWD_PodpisTyp"); } set { Pole("MWD_PodpisTyp", value); } }

        public int ObjId { get { return Pole<int>("MWD_ObjId"); } set { Pole("MWD_ObjId", value); } }

        public int ObjType { get { return Pole<int>("MWD_ObjType"); } set { Pole("MWD_ObjType", value); } }

        public int ObjSubType { get { return Pole<int>("MWD_ObjSubType"); } set { Pole("MWD_ObjSubType", value); } }

        public int PodmiotAdresatTyp { get { return Pole<int>("MWD_PodmiotAdresatTyp"); } set { Pole("MWD_PodmiotAdresatTyp", value); } }

        public int PodmiotAdresatID { get { return Pole<int>("MWD_PodmiotAdresatID"); } set { Pole("MWD_PodmiotAdresatID", value); } }

        /// <summary>The account of MKEID; null when the message has none.</summary>
        public object KontoEMail
        {
            get
            {
                if (MKEID == 0)
                    return null;
                var konta = new KontaEMailKolekcja();
                konta.InitializeSession(Session);
                return konta.Pierwszy("MKE_MKEID = ?", null, MKEID);
            }
        }

        object IWiadomosc.Session
        {
            get { return Session; }
        }

        /// <summary>A file to go with the message (its content is read when the session saves the message).</summary>
        public void DodajZalacznik(string path, int typ)
        {
            _zalaczniki.Add(new KeyValuePair<string, int>(path, typ));
        }

        /// <summary>An image of the HTML body: the native engine links it into the body.</summary>
        public void DodajZalacznik2(string path, int typ)
        {
            throw Silnik.Brak("Obraz treści HTML wiadomości");
        }

        /// <summary>Writes the files added since the last save, under the message's key (known once its row is written).</summary>
        internal void ZapiszZalaczniki()
        {
            ADODB.Connection connection = ((IAdoSession)Session).ConfigConnection;
            for (; _zapisane < _zalaczniki.Count; _zapisane++)
            {
                KeyValuePair<string, int> plik = _zalaczniki[_zapisane];
                var command = new ADODB.Command
                {
                    ActiveConnection = connection,
                    CommandText = "INSERT INTO CDN.MailZalaczniki (MZA_MWDID, MZA_Typ, MZA_Nazwa, MZA_Dane) VALUES (?, ?, ?, ?)"
                };
                command.Parameters.Append(command.CreateParameter("", ADODB.DataTypeEnum.adInteger, ADODB.ParameterDirectionEnum.adParamInput, 0, ID));
                command.Parameters.Append(command.CreateParameter("", ADODB.DataTypeEnum.adInteger, ADODB.ParameterDirectionEnum.adParamInput, 0, plik.Value));
                command.Parameters.Append(command.CreateParameter("", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 0, Path.GetFileName(plik.Key)));
                command.Parameters.Append(command.CreateParameter("", ADODB.DataTypeEnum.adLongVarBinary, ADODB.ParameterDirectionEnum.adParamInput, 0, File.ReadAllBytes(plik.Key)));
                object parameters = System.Type.Missing;
                command.Execute(out object _, ref parameters);
            }
        }

        /// <summary>
        /// Sends the message (addressees, copies, blind copies, subject, body, files) through its account's SMTP server;
        /// a refusal comes back as the mail client's own text. The message sent goes into the folder folderId.
        /// </summary>
        public void Wyslij(int folderId)
        {
            var konto = (KontoEMailObiekt)KontoEMail;
            if (konto == null)
                throw new COMException("Wiadomość nie ma konta e-mail.", E_FAIL);
            var sender = new MailSender();
            konto.Nadawca(sender, ((IAdoSession)Session).ConfigConnection.ConnectionString);
            sender.ParseAddressesTo(Adresaci);
            sender.ParseAddressesCc(DoWiadomosci);
            sender.ParseAddressesBcc(UkrytyDW);
            sender.SetSubject(Temat);
            if (Format == 1)
                sender.SetBody(TrescHTML, BodyType.HTML);
            else
                sender.SetBody(Tresc, BodyType.PLAIN);
            foreach (KeyValuePair<string, int> plik in _zalaczniki)
                sender.AddAttachment(plik.Key);
            MailClientException wynik = sender.Send();
            if (wynik.Error != 0)
                throw new COMException(wynik.ErrorText ?? wynik.Message, E_FAIL);

            var command = new ADODB.Command
            {
                ActiveConnection = ((IAdoSession)Session).ConfigConnection,
                CommandText = "INSERT INTO CDN.MailIdentyfikatory (MID_MWDID, MID_MFLID, MID_MKEID) VALUES (?, ?, ?)"
            };
            foreach (int value in new[] { ID, folderId, MKEID })
                command.Parameters.Append(command.CreateParameter("", ADODB.DataTypeEnum.adInteger, ADODB.ParameterDirectionEnum.adParamInput, 0, value));
            object parameters = System.Type.Missing;
            command.Execute(out object _, ref parameters);
        }
    }

    /// <summary>Mail accounts (CDN.MailKontaEMail, in the configuration database).</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class KontaEMailKolekcja : KolekcjaBazy
    {
        public KontaEMailKolekcja() : base("CDN.MailKontaEMail", "MKE_MKEID")
        {
        }

        protected override bool Konfiguracyjna
        {
            get { return true; }
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new KontoEMailObiekt();
        }
    }

    /// <summary>
    /// A mail account: its address and sender name, and its SMTP server's address, port, SSL, login, password and
    /// authentication method (021's AuthMethod codes). Receiving, connection tests and OAuth2 tokens are the native
    /// engine's.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class KontoEMailObiekt : ObiektBazy, IKontoEMail
    {
        public string POP3 { get { return Pole<string>("MKE_POP3"); } }

        public string SMTP { get { return Pole<string>("MKE_SMTP"); } }

        public string RefreshToken { get { return Pole<string>("MKE_RefreshToken"); } }

        public int Nieaktywne { get { return Pole<int>("MKE_Nieaktywne"); } }

        /// <summary>Gives the sender the account's SMTP server and login and the account's address as the sender.</summary>
        internal void Nadawca(MailSender sender, string configConnectionString)
        {
            sender.SetCredentials(Pole<string>("MKE_Uzytkownik"), Pole<string>("MKE_Haslo"), SMTP, Pole<int>("MKE_SMTPPort"),
                Pole<int>("MKE_SMTPSSL"), Pole<int>("MKE_MetodaAutoryzacji"), configConnectionString, ID, 0);
            sender.SetFrom(Pole<string>("MKE_EMail"), Pole<string>("MKE_OpisOd"));
        }

        public void Verify()
        {
            throw Silnik.Brak("Weryfikacja konta e-mail");
        }

        public void InitializeClone(ADODB.Recordset pRSPattern)
        {
            throw Silnik.Brak("Kopia konta e-mail");
        }

        public void Wyslij()
        {
            throw Silnik.Brak("Wysyłka wiadomości konta e-mail");
        }

        public int Odbierz()
        {
            throw Silnik.Brak("Odbiór wiadomości konta e-mail");
        }

        public void TestConnectionSMTP(byte[] cert)
        {
            throw Silnik.Brak("Test połączenia SMTP");
        }

        public void TestConnection(byte[] cert)
        {
            throw Silnik.Brak("Test połączenia");
        }

        public int MetodaAutoryzacjiId(int excludeOAuth2)
        {
            throw Silnik.Brak("Metoda autoryzacji serwera");
        }

        public void UstawHaslo(string Haslo)
        {
            throw Silnik.Brak("Hasło konta e-mail");
        }

        public void UstawRefreshToken(string Haslo)
        {
            throw Silnik.Brak("Token konta e-mail");
        }
    }
}
