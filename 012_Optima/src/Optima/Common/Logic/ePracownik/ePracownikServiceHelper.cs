/*
 * Calls the ePracownik SOAP service to read status, order the service or buy a paid period. Each
 * call builds its request XML with ePracownikXmlHelper and creates a fresh client from the shared
 * binding and endpoint. It then calls one operation and converts the reply through the same
 * helper. Failures are logged and turned into the "service unavailable" resource message instead
 * of being rethrown. IsServiceActive builds on PobierzDane.
 */
using System;
using System.Xml.Linq;

using log4net;

using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.ePracownikService;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.ePracownik
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    public class ePracownikServiceHelper
    {
        /// <summary>
        /// Sends only credentials and does not throw for any failure inside the try block; the
        /// caller gets the fallback object from PobierzDaneBrakPolaczenia instead.
        /// </summary>
        public EPracownikDane PobierzDane(IOptimaContext context)
        {
            try
            {
                ePracownikXmlHelper xmlHelper = new ePracownikXmlHelper();
                XElement daneWejsciowe = xmlHelper.BuildCredentialsRoot(context);
                ePracownikSoapClient client = new ePracownikSoapClient(ZasobyOptimaExServices.CustomBinding,
                                                                       ZasobyOptimaExServices.ePracownikServiceEndpointAddress);
                XElement odpowiedz = client.PobierzDane(daneWejsciowe);

                return xmlHelper.ConvertGetDataOutputXml(odpowiedz);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(typeof(ePracownikServiceHelper)).Error("CfgEPracownikOnline PobierzDane", ex);
                return PobierzDaneBrakPolaczenia();
            }
        }
        
        /// <summary>
        /// StatusUslugi Int32.MinValue marks a failed connection, and the message goes into both
        /// ErrorMessage and StatusUslugiOpis. All other properties keep their Init defaults.
        /// </summary>
        private EPracownikDane PobierzDaneBrakPolaczenia()
        {
            string komunikat = Resources.EPracownik_usluga_niedostepna;

            return new EPracownikDane()
            {
                ErrorMessage = komunikat,
                StatusUslugi = Int32.MinValue,
                StatusUslugiOpis = komunikat,
            };
        }

        public string ZamawianieUslugi(IOptimaContext context, EPracownikDane dane, out string errorMessage)
        {
            try
            {
                ePracownikXmlHelper xmlHelper = new ePracownikXmlHelper();
                // Ordering uses the request without a hash; the purchase in ZakupUslugi uses the
                // hashed one.
                XElement daneWejsciowe = xmlHelper.BuildRequestWithoutHash(context, dane);
                ePracownikSoapClient client = new ePracownikSoapClient(ZasobyOptimaExServices.CustomBinding,
                                                                       ZasobyOptimaExServices.ePracownikServiceEndpointAddress);
                XElement odpowiedz = client.Rejestruj(daneWejsciowe);
                
                return xmlHelper.ConvertRejestrujOutput(odpowiedz, out errorMessage);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(typeof(ePracownikServiceHelper)).Error("CfgEPracownikOnline ZamawianieUslugi", ex);
                
                // An out parameter must be assigned on every path. The message of an
                // OptimaMessageException is kept, while any other exception or an empty message
                // becomes the unavailable text.
                errorMessage = string.Empty;
                if (ex is Optima.Common.Exceptions.OptimaMessageException)
                {
                    errorMessage = ex.Message;
                }

                if (StringExtensions.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = PobierzDaneBrakPolaczenia().StatusUslugiOpis;
                }

                // An empty return value together with a non-empty errorMessage signals failure to
                // the caller.
                return String.Empty;
            }
        }
             
        public void ZakupUslugi(IOptimaContext context, EPracownikDane dane, out string errorMessage)
        {
            try
            {
                ePracownikXmlHelper xmlHelper = new ePracownikXmlHelper();
                XElement daneWejsciowe = xmlHelper.BuildRequestWithHash(context, dane);
                ePracownikSoapClient client = new ePracownikSoapClient(ZasobyOptimaExServices.CustomBinding,
                                                                       ZasobyOptimaExServices.ePracownikServiceEndpointAddress);
                XElement odpowiedz = client.ZakupOkresPlatny(daneWejsciowe);
                 
                // The converter's return value is discarded, so only errorMessage reports the
                // outcome.
                xmlHelper.ConvertRejestrujOutput(odpowiedz, out errorMessage);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(typeof(ePracownikServiceHelper)).Error("CfgEPracownikOnline ZakupUslugi", ex);
                // Unlike ZamawianieUslugi, this path always reports the unavailable text, even for
                // an OptimaMessageException.
                errorMessage = PobierzDaneBrakPolaczenia().StatusUslugiOpis;
            } 
        }  

        public bool IsServiceActive(IOptimaContext context)
        {
            bool aktywna = true;
            try
            {
                var dane = PobierzDane(context);
                // Only status 6 counts as inactive. A connection failure yields Int32.MinValue
                // from the fallback, so the service is still reported as active.
                aktywna = dane.StatusUslugi != 6;
            }
            catch (Exception)
            { 
            }
            return aktywna;
        }
    }
}
