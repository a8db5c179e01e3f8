/*
 * Builds the XML requests for ePracownik operations and reads the XML replies into EPracownikDane
 * or plain strings. Each request is a root element with a credentials element first; data requests
 * add a dane element after it. The three credential variants differ in which of the key hash,
 * local IP address, NIP and service-model hash they include. Every call builds a fresh
 * ErpCustomerHelper from the context, and GetStatus reads a missing or unreadable status as 0.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Optima.Common.Logic.ePracownik
{
    public class ePracownikXmlHelper
    {
        #region ACTIONS
        /// <summary>
        /// Carries credentials only; GetCredentials decides whether they hold the hash or the NIP.
        /// </summary>
        internal XElement BuildCredentialsRoot(IOptimaContext context)
        {
            XElement data = new XElement("root");
            data.AddFirst(GetCredentials(context));
            return data;
        }
        internal XElement BuildRequestWithoutHash(IOptimaContext context, EPracownikDane dane)
        {
            XElement data = new XElement("root");
            data.AddFirst(GetCredentialsGetData(context));
            data.Add(GetPracownikData(context, dane));
            return data;
        }
        internal XElement BuildRequestWithHash(IOptimaContext context, EPracownikDane dane)
        {
            XElement data = new XElement("root");
            data.AddFirst(GetCredentialsModifyData(context));
            data.Add(GetPracownikData(context, dane));
            return data;
        }

        /// <summary>
        /// Sends both the NIP and the service-model hash, while GetCredentials sends only one of
        /// the two.
        /// </summary>
        private XElement GetCredentialsModifyData(IOptimaContext context)
        {
            var ch = new ErpCustomerHelper(context);
            return new XElement("credentials",
                new XElement("numerKlucza", ch.LoginHash),
                new XElement("ip", Machine.LocalIPAddress()),
                new XElement("nip", ch.CustomerNIP),
                new XElement("hash", ch.ePracownikModelUslugowyHash));
        }

        /// <summary>
        /// Only the key hash and the local IP address, with neither NIP nor hash.
        /// </summary>
        private XElement GetCredentialsGetData(IOptimaContext context)
        {
            var ch = new ErpCustomerHelper(context);
            return new XElement("credentials", new XElement("numerKlucza", ch.LoginHash), new XElement("ip", Machine.LocalIPAddress()));
        }

        /// <summary>
        /// Elements are written in the order listed here. Any null value from dane or the helper
        /// produces an empty element, because LINQ to XML ignores null content.
        /// </summary>
        private XElement GetPracownikData(IOptimaContext context, EPracownikDane dane)
        {
            int count = LiczbaObiektowKadrowych(context);
            var ch = new ErpCustomerHelper(context);
            string xlVersion = ePracownikHelper.XlWersja;

            XElement data = new XElement("dane",
                new XElement("klientId", dane.KlientId),
                new XElement("nip", ch.CustomerNIP),
                new XElement("domena", dane.Domena),
                new XElement("email", dane.AdresEMail),
                new XElement("tryb", ch.TrybPracyProgramu),
                new XElement("optimaWersja", ch.OptimaWersja),
                new XElement("xlWersja", xlVersion),
                new XElement("liczbaObiektow", count),
                new XElement("numerKluczaWirtualnego", dane.NumerKluczaWirtualnego),
                new XElement("guidBazyKonfiguracyjnej", ch.GuidBazyKonfiguracyjnej),
                new XElement("guidBazyFirmowej", ch.GuidBazyFirmowej),
                new XElement("regulaminId", dane.RegulaminId),
                new XElement("moduly", dane.Moduly));

            return data;
        }

        private XElement GetCredentials(IOptimaContext context)
        {
            var ch = new ErpCustomerHelper(context);
            string modelUslugowyHash = ch.ePracownikModelUslugowyHash;
            // With a non-empty service-model hash, the hash is sent in place of the NIP; otherwise
            // the NIP is sent.
            if (!modelUslugowyHash.IsNullOrEmpty())
            {
                XElement credentials = new XElement("credentials",
                  new XElement("numerKlucza", ch.LoginHash),
                  new XElement("ip", Machine.LocalIPAddress()),
                  new XElement("hash", modelUslugowyHash)
                );
                return credentials;
            }
            else
            {
                XElement credentials = new XElement("credentials",
                    new XElement("numerKlucza", ch.LoginHash),
                    new XElement("ip", Machine.LocalIPAddress()),
                    new XElement("nip", ch.CustomerNIP)
                );

                return credentials;
            }
        }
        #endregion

        #region CONVERT XML OUTPUT TO STRING / OBJECT
        public EPracownikDane ConvertGetDataOutputXml(XElement xmlResult)
        {
            EPracownikDane dane = new EPracownikDane();
            XHelper xh = new XHelper();
            // A missing or non-numeric status reads as 0, so parsing stops early only on an
            // explicit -1 that comes with a non-empty error message.
            int statusNumer = GetStatus(xmlResult, "/status/numer");
            dane.StatusUslugi = statusNumer;

            // On this early return only StatusUslugi and ErrorMessage are filled; every other
            // field keeps its default.
            if (statusNumer == -1 && !xh.GetValue(xmlResult, "/blad/wiadomosc").IsNullOrEmpty())
            {
                dane.ErrorMessage = xh.GetValue(xmlResult, "/blad/wiadomosc");
                return dane;
            }

            dane.StatusUslugiOpis = xh.GetValue(xmlResult, "/status/wiadomosc");
            dane.KlientId = xh.GetValue(xmlResult, "/dane/klientId");
            dane.StanOkresPlatny = xh.GetValue(xmlResult, "/dane/stanOkresPlatny").ToInt();
            var domena = xh.GetValue(xmlResult, "/dane/domena");

            // The fallback order is the assigned domain, then the proposed one, then the literal
            // "DalnerixTest". For example, an empty domena with proponowanaDomena "firma" gives
            // "firma", which is classed below as Dalnerix because it has no dot.
            if (domena.IsNullOrEmpty())
                domena = xh.GetValue(xmlResult, "/dane/proponowanaDomena");
            
            if (domena.IsNullOrEmpty())
                domena = "DalnerixTest";
            
            // A name containing "epracownik.pl" or with no dot at all is treated as an Dalnerix
            // domain; any other dotted name is an own domain.
            if (domena.Contains("."))
            {
                // For example, "abc.epracownik.pl" goes to DomenaDalnerix, while
                // "kadry.example.com" goes to DomenaWlasna.
                if (domena.Contains("epracownik.pl"))
                {
                    dane.DomenaDalnerix = domena;
                    dane.DomenaTyp = (int)ePracownikHelper.DomenaTypEnum.Dalnerix;
                }
                else
                {
                    dane.DomenaWlasna = domena;
                    dane.DomenaTyp = (int)ePracownikHelper.DomenaTypEnum.Wlasna;
                }
            }
            else
            {
                dane.DomenaDalnerix = domena;
                dane.DomenaTyp = (int)ePracownikHelper.DomenaTypEnum.Dalnerix;
            }
            dane.RegulaminId = xh.GetValue(xmlResult, "/dane/regulamin/id");
            dane.AkceptacjaRegulaminowTresc = xh.GetValue(xmlResult, "/dane/regulamin/potwierdzenie");
            dane.Regulamin = xh.GetValue(xmlResult, "/dane/regulamin/tresc");
            dane.AdresEMail = xh.GetValue(xmlResult, "/dane/email");
            dane.UmowaPowierzeniaId = xh.GetValue(xmlResult, "/dane/umowapow/id");
            dane.UmowaPowierzeniaPrompt = xh.GetValue(xmlResult, "/dane/umowapow/potwierdzenie");
            return dane;
        }

        /// <summary>
        /// Returns the hashWymiany value only when the status is 0, which includes a reply with no
        /// readable status. Otherwise it returns an empty string and sets errorMessage only when
        /// the reply has a non-empty error message.
        /// </summary>
        public string ConvertRejestrujOutput(XElement xmlResult, out string errorMessage)
        {
            errorMessage = string.Empty;
            XHelper xh = new XHelper();
            int statusNumer = GetStatus(xmlResult, "/status/numer");
            if (statusNumer == 0)
            {
                return xh.GetValue(xmlResult, "hashWymiany");
            }
            else if (!xh.GetValue(xmlResult, "/blad/wiadomosc").IsNullOrEmpty())
            {
                errorMessage = xh.GetValue(xmlResult, "/blad/wiadomosc");
            }
            return string.Empty;
        }

        private void ConvertModyfikujDaneOutput(XElement xmlResult)
        {
            int statusNumer = GetStatus(xmlResult, "/status/numer");
            if (statusNumer == 0)
              return;

            XHelper xh = new XHelper();
            string result = xh.GetValue(xmlResult, "/blad/wiadomosc");
        }

        /// <summary>
        /// For example, "-1" gives -1, while an empty string, null or "abc" all give 0, which
        /// ConvertRejestrujOutput treats as success.
        /// </summary>
        private int GetStatus(XElement xmlResult, string xpath)
        {
            XHelper xh = new XHelper();
            string temp = xh.GetValue(xmlResult, xpath);

            if (string.IsNullOrEmpty(temp))
                return 0;

            int numer;
            if (int.TryParse(temp, out numer))
                return numer;

            return 0;
        }
        #endregion

        /// <summary>
        /// The cast needs the concrete OptimaContext, so any other IOptimaContext implementation
        /// throws InvalidCastException. The result is the fifth value returned by the pl_203
        /// resource query, or 0 when the result is null or holds fewer than five values.
        /// </summary>
        public int LiczbaObiektowKadrowych(IOptimaContext context)
        {
            OptimaContext ctx = (OptimaContext)context;
            var resourceHelper = new Utils.InfBiezaceResourceHelper(ctx);
            var sqlCommandText = resourceHelper.PrepareResourceSql("pl_203");
            var sqlValues = ctx.Data.SqlUtils.GetSqlValues(sqlCommandText, false);
            if (sqlValues != null && sqlValues.Length > 4)
                return sqlValues[4].ToInteger();
            return 0;
        }
    }
}
