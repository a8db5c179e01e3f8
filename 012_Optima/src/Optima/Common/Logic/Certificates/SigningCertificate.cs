using log4net;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Optima.Common.Logic.Certificates
{
    /// <summary>
    /// Captures the certificate's values once at construction; only FriendlyName can change
    /// afterwards, and only when a certificate object is held.
    /// </summary>
    public class SigningCertificate
    {
        /// <summary>
        /// Wewnętrzny obiekt certyfikatu.
        /// </summary>
        private readonly X509Certificate2 m_X509Certificate2;

        /// <summary>
        /// Jest to konkretna nazwa używana przez właściciela certyfikatu.
        /// </summary>
        private string m_FriendlyName;

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(SigningCertificate));

        /// <summary>
        /// Tworzy nowy obiekt reprezentujący certyfikat cyfrowy.
        /// </summary>
        /// <param name="certificate">Wczytany certyfikat.</param>
        public SigningCertificate(X509Certificate2 certificate)
        {
            // Takes the simple name without the issuer flag, so this is the owner's name and not
            // the issuer's.
            Subject = certificate.GetNameInfo(X509NameType.SimpleName, false);
            // Formats the issuer's raw distinguished-name bytes as a single-line string; the "CN"
            // label passed here does not limit the output to the common name.
            Issuer = new AsnEncodedData("CN", certificate.IssuerName.RawData).Format(false);
            m_FriendlyName = certificate.FriendlyName;
            Thumbprint = certificate.Thumbprint;
            EffectiveDate = certificate.NotBefore;
            ExpirationDate = certificate.NotAfter;
            HasPrivateKey = certificate.HasPrivateKey;
            // The wrapped object is kept so FriendlyName changes can be written back to it and so
            // callers can get it through Get509Certificate2.
            m_X509Certificate2 = certificate;
        }

        /// <summary>
        /// Pobiera temat certyfikatu cyfrowego. Jest to prosta nazwa właściciela certyfikatu.
        /// </summary>
        /// <value>
        /// Temat certyfikatu cyfrowego.
        /// </value>
        public string Subject { get; }

        /// <summary>
        /// Pobiera nazwę jednostki, która wystawiła certyfikat cyfrowy.
        /// </summary>
        /// <value>
        /// Nazwa wystawcy certyfikatu cyfrowego.
        /// </value>
        public string Issuer { get; }

        /// <summary>
        /// Pobiera bezpośredni odcisk SHA 1 certyfikatu cyfrowego.
        /// </summary>
        /// <value>
        /// Bezpośredni odcisk SHA 1 certyfikatu cyfrowego.
        /// </value>
        public string Thumbprint { get; }
        /// <summary>
        /// Pobiera datę pierwszego certyfikatu cyfrowego jest ważny.
        /// </summary>
        /// <value>
        /// Data pierwszego certyfikatu cyfrowego jest ważne.
        /// </value>
        public DateTime? EffectiveDate { get; }

        /// <summary>
        /// Pobiera datę ostatniego certyfikatu cyfrowego jest ważny.
        /// </summary>
        /// <value>
        /// Data do momentu wygaśnięcia certyfikatu cyfrowego.
        /// </value>
        public DateTime? ExpirationDate { get; }

        /// <summary>
        /// Pobiera wartość wskazującą, czy certyfikat cyfrowy zawiera klucz prywatny.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, jeżeli certyfikat cyfrowy posiada klucz prywatny; <see langword="false"/> jeżeli nie.
        /// </value>
        public bool? HasPrivateKey { get; }

        /// <summary>
        /// Pobiera lub ustawia konkretną nazwę używaną przez jego właściciela certyfikatu.
        /// </summary>
        /// <value>
        /// Nazwa certyfikatu.
        /// </value>
        public string FriendlyName
        {
            get => m_FriendlyName;
            set
            {
                // With no certificate held the assignment is ignored, so the getter keeps
                // returning the old name.
                if (m_X509Certificate2 != null)
                {
                    // The certificate is updated first; if that assignment throws, the cached name
                    // stays unchanged.
                    m_X509Certificate2.FriendlyName = value;
                    m_FriendlyName = value;
                }
            }
        }

        /// <summary>
        /// Metoda formatująca nazwy wystawcy lub właściciela certyfikatu
        /// </summary>      
        private string FormatWystawcaWlasciciela(string x509Name)
        {
            // Parses a textual distinguished name and formats it the same way as the issuer in the
            // constructor.
            try
            {
                X500DistinguishedName x500 = new X500DistinguishedName(x509Name);
                return new AsnEncodedData("CN", x500.RawData).Format(false);
            }
            catch (Exception ex)
            {
                // A name that cannot be parsed is logged and returned unchanged rather than
                // failing the caller.
                Log.Error(ex);
                return x509Name;
            }
        }

        /// <summary>
        /// Pobiera obiekt certyfikatu
        /// </summary>
        /// <returns>
        /// Metoda zwraca obiekt certyfikatu
        /// </returns>
        public X509Certificate2 Get509Certificate2()
        {
            return m_X509Certificate2;
        }
    }
}
