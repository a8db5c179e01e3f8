// The program's own FenleTro COM server, written from its .NET callers (013 SmsHelper, 012 SmsSendingService and
// SmsServerHelper, 014 SmsFromContext): SMS records over CDN.Sms.
using System;
using System.Runtime.InteropServices;
using CDNHeal;
using FenleTro;

namespace FenleTroSrv
{
    /// <summary>SMS records (CDN.Sms, in the configuration database, as 011's SMS list reads them).</summary>
    [ProgId("CDN.OptimaSmsy")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OptimaSmsyKolekcja : KolekcjaBazy
    {
        public OptimaSmsyKolekcja() : base("CDN.Sms", "SMS_SmsId")
        {
        }

        protected override bool Konfiguracyjna
        {
            get { return true; }
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new OptimaSmsObiekt();
        }
    }

    /// <summary>
    /// An SMS record: phone, text, sender, status (012's OptimaMsgStatus), the addressee and the object it is about.
    /// A new record is not sent (status 0) and dated now (SMS_DataDok, the date 011's SMS list shows for it).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class OptimaSmsObiekt : ObiektBazy, IOptimaSms
    {
        protected override void NowyWiersz()
        {
            Pole("SMS_Status", 0);
            Pole("SMS_DataDok", DateTime.Now);
        }

        public int Status { get { return Pole<int>("SMS_Status"); } set { Pole("SMS_Status", value); } }

        public string Telefon { get { return Pole<string>("SMS_Telefon"); } set { Pole("SMS_Telefon", value); } }

        public string Tresc { get { return Pole<string>("SMS_Tresc"); } set { Pole("SMS_Tresc", value); } }

        public int IdNadawcy { get { return Pole<int>("SMS_IdNadawcy"); } set { Pole("SMS_IdNadawcy", value); } }

        public string NazwaNadawcy { get { return Pole<string>("SMS_NazwaNadawcy"); } set { Pole("SMS_NazwaNadawcy", value); } }

        public int WyslanoUTF8 { get { return Pole<int>("SMS_WyslanoUTF8"); } set { Pole("SMS_WyslanoUTF8", value); } }

        public int Windykacja { get { return Pole<int>("SMS_Windykacja"); } set { Pole("SMS_Windykacja", value); } }

        public int ProcId { get { return Pole<int>("SMS_ProcId"); } set { Pole("SMS_ProcId", value); } }

        /// <summary>Set: the subject (a CDNHeal IPodmiot) becomes the addressee (its kind and key).</summary>
        public object Podmiot
        {
            get { throw Silnik.Brak("Podmiot wiadomości SMS"); }
            set
            {
                var podmiot = (IPodmiot)value;
                PodmiotAdresatTyp = podmiot.PodmiotTyp;
                PodmiotAdresatID = podmiot.ID;
            }
        }

        public int PodmiotAdresatTyp { get { return Pole<int>("SMS_PodmiotAdresatTyp"); } set { Pole("SMS_PodmiotAdresatTyp", value); } }

        public int PodmiotAdresatID { get { return Pole<int>("SMS_PodmiotAdresatID"); } set { Pole("SMS_PodmiotAdresatID", value); } }

        public int PrzedstawicielId { get { return Pole<int>("SMS_PrzedstawicielId"); } set { Pole("SMS_PrzedstawicielId", value); } }

        public int ObjType { get { return Pole<int>("SMS_ObjType"); } set { Pole("SMS_ObjType", value); } }

        public int ObjId { get { return Pole<int>("SMS_ObjId"); } set { Pole("SMS_ObjId", value); } }

        public int SzablonId { get { return Pole<int>("SMS_SzablonId"); } set { Pole("SMS_SzablonId", value); } }

        public void Verify()
        {
            throw Silnik.Brak("Weryfikacja wiadomości SMS");
        }

        public void InitializeClone(ADODB.Recordset _rs)
        {
            throw Silnik.Brak("Kopia wiadomości SMS");
        }

        public void WyczyscPodmiot()
        {
            throw Silnik.Brak("Czyszczenie podmiotu wiadomości SMS");
        }
    }
}
