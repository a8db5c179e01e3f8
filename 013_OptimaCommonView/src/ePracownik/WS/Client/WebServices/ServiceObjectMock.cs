/*
 * Builds the WCF endpoint and binding for the ePracownik service with message-level security.
 * GetAddress takes the service URL from the ePracownikSerwerUslugi app setting, or a built-in
 * default when that setting is empty. It attaches an X.509 identity made from the embedded
 * certificate constant, which the client expects the service to match. GetBinding returns a
 * message-secured WS-HTTP binding that authenticates with a user name, so callers must set
 * user-name credentials on the client. The two methods are independent and the caller pairs them.
 */
using System;
using System.Configuration;

using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Optima.Common.Helpers;

namespace Optima.Common.View.ePracownik.WS.Client.WebServices
{
    class ServiceObjectMock
    {
        const string CertificateAsHex = "AwAAAAEAAAAUAAAAmsbLz447FmzIfad43e/6mA04EDsgAAAAAQAAANEDAAAwggPNMIICtaADAgECAhA3+PW2iiJ5k/+wYld7XpqrMA0GCSqGSIb3DQEBBQUAMDwxCzAJBgNVBAYTAlVTMRUwEwYDVQQKEwxUaGF3dGUsIEluYy4xFjAUBgNVBAMTDVRoYXd0ZSBTU0wgQ0EwHhcNMTExMTI1MDAwMDAwWhcNMTUwMTIzMjM1OTU5WjBmMQswCQYDVQQGEwJQTDEUMBIGA1UECBMLbWFsb3BvbHNraWUxDzANBgNVBAcUBktyYWtvdzETMBEGA1UEChQKQ29tYXJjaCBTQTEbMBkGA1UEAxQSd3d3LmVycC5jb21hcmNoLnBsMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAgXEzhR3XYJcbL3gCQxvvr5dUqpuM5ZmOtKf1RlpGKUh8Fz3JVsfWKkLOOMVgWxJhNn6xfVxevvku5GUyO8iCS+OFRYUp5LCWXhQFYYAxMZ/JXRgdLksXA7INk6OzqqU5KKeIMiesBrDG0lMynQ2GH+pjY7WS7xjahHsRNuuaoRryo0KastefaXkNT2hQcZOZ68skhuntMyzX62dYAAaEsJO/oAKhDsOmCE/kIuGwmGWizxU5qNvdr1DqxlXgM5GNC4tCwokjszpzAcfEzrIhACzD/A6GjY9huTHumDCIZXhzF3gcYpedLqPhEj98wx9OZEro+F5o/QMyVLgb1myYKQIDAQABo4GgMIGdMAwGA1UdEwEB/wQCMAAwOgYDVR0fBDMwMTAvoC2gK4YpaHR0cDovL3N2ci1vdi1jcmwudGhhd3RlLmNvbS9UaGF3dGVPVi5jcmwwHQYDVR0lBBYwFAYIKwYBBQUHAwEGCCsGAQUFBwMCMDIGCCsGAQUFBwEBBCYwJDAiBggrBgEFBQcwAYYWaHR0cDovL29jc3AudGhhd3RlLmNvbTANBgkqhkiG9w0BAQUFAAOCAQEAhtqRel/T9LA0CgFcBPokoF8Ymxv/hzYgN1D6QKkaj5iZAj198bebbWu4ozjCuYZ63aDPhzrFqHAibDSyyvKm7NulOg4rpWHqszLCHlOEmiuWjxAdQE+2qfuCFjDSOPDCcF/j3rY6fb0aPzelyY6ux+QGy0ttc7CADadRPbKOefroCOYBeHVdxG01fDI71HZnaYqH3Pf/no3pWslsN2WtjFaGh+InI/kMQ9IVfaYSChhKdPj/S6l5RXmOP8qQFcKwUMEQYI6qp+M280Yt6ubNe/mO73bewqRsZjNN00AyBUH/t7WvAD7T1oGMfL1RQ/F/mnslrfS9MB+hmviOJ27KPQ==";

        public static EndpointAddress GetAddress()
        {
            string endpoint = ConfigurationManager.AppSettings.Get("ePracownikSerwerUslugi");
            if (endpoint.IsNullOrEmpty())
            {
                endpoint = "http://host-a.example/WebServices/ePracownik/ePracownik.svc";
            }

            EndpointIdentity identity = EndpointIdentity.CreateX509CertificateIdentity(new X509Certificate2(HexToByteArray(CertificateAsHex)));

            var header = AddressHeader.CreateAddressHeader(null);
            return new EndpointAddress(new Uri(endpoint), identity, header);
        }

        private static byte[] HexToByteArray(string hex)
        {
            // Copies the string's UTF-16 code units as raw memory, two bytes per character, with
            // no character parsing; a 10-character string gives 20 bytes.
            var cert = new byte[hex.Length * 2];
            Buffer.BlockCopy(hex.ToCharArray(), 0, cert, 0, cert.Length);

            return cert;
        }

        public static Binding GetBinding()
        {
            // The false argument disables reliable sessions.
            var bind = new WSHttpBinding(SecurityMode.Message, false)
            {
                MaxReceivedMessageSize = int.MaxValue
            };

            var messageSecurity = new NonDualMessageSecurityOverHttp
            {
                ClientCredentialType = MessageCredentialType.UserName
            };
            bind.Security.Message = messageSecurity;

            // CustomBinding copies the binding's elements when it is built, so every setting above
            // must be in place before this line.
            return new CustomBinding(bind);
        }
    }
}
