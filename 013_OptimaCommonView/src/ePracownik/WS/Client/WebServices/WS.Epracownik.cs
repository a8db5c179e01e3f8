/*
 * Supplies the address and binding for the ePracownik service over basic HTTP. The address comes
 * from the SerwerEPracownik app setting, falling back to the built-in production address when that
 * setting is null or empty. GetBinding raises the message and reader quotas to int.MaxValue,
 * except for a nesting depth of 32, and sets two-hour open, close, receive and send timeouts. It
 * picks transport security from GetAddress itself, so both methods reread the same setting and
 * agree.
 */
using System;
using System.Xml;
using System.ServiceModel;
namespace Optima.Common.View.ePracownik.WS.Client.WebServices
{
    using System.ServiceModel.Channels;

    static class ServiceObjectMock_EpracownikV2
    {
        private static string Server
        {
            get
            {
                string reti = System.Configuration.ConfigurationManager.AppSettings.Get("SerwerEPracownik");
                if (string.IsNullOrEmpty(reti))
                {
                    return ServerProd;
                }

                return reti;
            }
        }

        [System.ComponentModel.Localizable(false)]
        private static string ServerDemo
        {
            get { return "http://host-b.example/WebServices/ePracownik/ePracownik.svc"; }
        }

        [System.ComponentModel.Localizable(false)]
        private static string ServerProd
        {
            get { return "https://api.hr-portal.example/v01/epracownik.svc"; }
        }

        public static EndpointAddress GetAddress()
        {
            return new EndpointAddress(new Uri(Server));
        }

        public static Binding GetBinding()
        {
            XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas()
            {
                MaxStringContentLength = int.MaxValue,
                MaxDepth = 32,
                MaxArrayLength = int.MaxValue,
                MaxBytesPerRead = int.MaxValue,
                MaxNameTableCharCount = int.MaxValue
            };

            var bind = new System.ServiceModel.BasicHttpBinding()
            {
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = quotas,
                OpenTimeout = new System.TimeSpan(2, 0, 0),
                CloseTimeout = new System.TimeSpan(2, 0, 0),
                ReceiveTimeout = new System.TimeSpan(2, 0, 0),
                SendTimeout = new System.TimeSpan(2, 0, 0)
            };

            // For example, a configured https address gets Transport security, while an http one
            // keeps the default mode with no security.
            if (GetAddress().Uri.OriginalString.StartsWith("https")) // SSL
            {
                bind.Security.Mode = BasicHttpSecurityMode.Transport;
            }

            // Wrapping copies the finished binding elements, so the security mode must be set
            // before this line.
            return new CustomBinding(bind);
        }
    }
}
