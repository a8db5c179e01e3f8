using System;
using System.Xml.Linq;
using Optima.Common.Logic.KSeF;
using Xunit;

namespace Optima.Tests012.KSeF
{
    /// <summary>
    /// Signing a KSeF document (KSeFServiceCIV.SignDocXMLEx) with a certificate that is not in the current user's store:
    /// the operator is asked to pick one (the picker's SelectCertificate), and when none is picked nothing is signed and
    /// the user is told no certificate was chosen.
    /// </summary>
    public class KSeFSigningTests
    {
        /// <summary>The certificate picker as KSeFServiceCIV calls it (a static SelectCertificate); the operator picks none.</summary>
        public class NoChoicePicker
        {
            public static object SelectCertificate()
            {
                return null;
            }
        }

        [Fact]
        public void DocumentIsNotSignedWhenNoCertificateIsChosen()
        {
            new KSeFServiceCIV(new string('0', 40)) { Cert = new NoChoicePicker() };
            var request = new XDocument(new XElement("InitSessionSignedRequest", new XElement("Identifier", "1234563218")));

            var refused = Assert.Throws<ApplicationException>(() => KSeFServiceCIV.SignDocXMLEx(request));

            Assert.Equal(Optima.Common.Logic.Properties.Resources.UzytkownikNieWybralCertyfikatu, refused.Message);
        }
    }
}
