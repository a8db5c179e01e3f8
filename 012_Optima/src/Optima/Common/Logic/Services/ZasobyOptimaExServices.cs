/*
 * Supplies the endpoint address and binding used to call the ePracownik web service. The address
 * comes from the SerwerEPracownikModelUslugowy app setting, with a built-in default when that
 * setting is missing or empty, and the binding pairs SOAP 1.1 text encoding with an HTTPS
 * transport.
 */
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Configuration;

namespace Optima.Common.Logic.Services
{
 #region ePracownikServices
    public class ZasobyOptimaExServices
    {
        public static EndpointAddress ePracownikServiceEndpointAddress
        {
            // Each access builds a new EndpointAddress.
            get
            {
                // Pobranie adresu z app.config
                string adr = ConfigurationManager.AppSettings.Get("SerwerEPracownikModelUslugowy");

                // Jeżeli adres jest pusty używamy adresu domyślnego
                if (string.IsNullOrEmpty(adr))
                    adr = @"https://services.example/webservices/zasobyoptimaex/epracownik/epracownik.asmx";

                return new EndpointAddress(adr);
            }
        }

        public static CustomBinding CustomBinding
        {
            get
            {
                TextMessageEncodingBindingElement te = new TextMessageEncodingBindingElement();
                te.MessageVersion = System.ServiceModel.Channels.MessageVersion.Soap11;

                HttpsTransportBindingElement bindingElement = new HttpsTransportBindingElement();
                // Setting the receive limit to int.MaxValue lets large responses through instead
                // of having them rejected by the transport's default size limit.
                bindingElement.MaxReceivedMessageSize = int.MaxValue;

                return new CustomBinding(te, bindingElement);
            }
        }        

        public ZasobyOptimaExServices()
        {
            
        }        

    }
    #endregion ePracownikServices
}
