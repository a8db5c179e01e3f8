/*
 * Tests CertHelper.CheckOrSelectCertificate with a self-signed certificate that the constructor
 * adds to the current user's personal store and Dispose removes. When the requested thumbprint is
 * in the store, that thumbprint comes back and the strict view factory shows that no view was
 * created. When it is not in the store, the factory's certificate picker is shown, its Title gets
 * the first argument, and the thumbprint of the certificate the picker returns is taken.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Moq;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.Messages;
using Optima.Common.View;
using Optima.Common.View.Helpers;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// Choosing the signing certificate (CertHelper.CheckOrSelectCertificate): a preferred certificate found in the
    /// current user's personal store is kept without asking; one that is not there is chosen in the certificate
    /// picker (WyborCertyfikatu), whose choice is taken.
    /// </summary>
    public class CertHelperTests : IDisposable
    {
        /// <summary>A self-signed certificate (CN=Optima test signer, no key), put in the store while a test runs.</summary>
        private readonly X509Certificate2 installed = new X509Certificate2(Convert.FromBase64String(
            "MIICGDCCAYGgAwIBAgIUErW9NjrHaSsp1W+UBBuaxClR10UwDQYJKoZIhvcNAQELBQAwHTEbMBkGA1UEAwwST3B0aW1hIHRlc3Qgc2lnbmVyMCAXDTI2MTIxNDAxNDI0MVoYDzIxMjYxMTIwMDE0MjQxWjAdMRswGQYDVQQDDBJPcHRpbWEgdGVzdCBzaWduZXIwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBANZ8QrJTaWgKAL1oTEqMWAnGMCrPuhX1b70M/w4watgKjYVU7R0u/qlCq6ikseD5egvkU2L7D6YXaKnnL/rJnt8pI4/omX+Mb9gOgVIyLGGTnUtK6DMOAmP2FgZmRxCXpw3DVANwQJR9ZHgkiZxWyhYyC1blvPfsekqnqkPewaaTAgMBAAGjUzBRMB0GA1UdDgQWBBT5BQlQVxS2j3jLMRwf4NN1wRtbGjAfBgNVHSMEGDAWgBT5BQlQVxS2j3jLMRwf4NN1wRtbGjAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAItrvXl2xUt2taGkv5JLu/N8Jsb2QDDtyO9qhQLW3g1xrHMUsiiaGsjRGvlv8i/HBeiYS+6VwszkhUzM4q7vJsZXwUSeHfsI1uoCUKSd10r4SIhHfJRGViO3xeXYQt0m/ZHS9gqk3KJHLKLMd2ozEhH+pA7EjPJRgsbFZHUF8k8J"));

        public CertHelperTests()
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                // ReadWrite is needed to add the certificate, which stays in the store for the
                // whole test.
                store.Open(OpenFlags.ReadWrite);
                store.Add(installed);
            }
        }

        public void Dispose()
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                // xUnit disposes each test's instance even after a failure, so the certificate is
                // always removed.
                store.Remove(installed);
            }
        }

        [Fact]
        public void InstalledCertificateIsKeptWithoutAsking()
        {
            // Strict behaviour makes any call to the factory throw, so passing shows the picker
            // was never opened.
            var views = new Mock<IViewFactory>(MockBehavior.Strict);

            string thumbprint = new CertHelper(null, views.Object).CheckOrSelectCertificate("t", "h", "d", installed.Thumbprint);

            // The thumbprint given is returned unchanged when the store holds it.
            Assert.Equal(installed.Thumbprint, thumbprint);
        }

        [Fact]
        public void MissingCertificateIsChosenInThePicker()
        {
            var picker = new Mock<IWyborCertyfikatuView>();
            picker.Setup(v => v.ShowDialog()).Returns(ViewResult.OK);
            // The picker hands back the installed certificate, so its thumbprint is the expected
            // result.
            picker.Setup(v => v.Certificate).Returns(new SigningCertificate(installed));
            var views = new Mock<IViewFactory>();
            // Every view id returns the picker mock.
            views.Setup(f => f.CreateView(It.IsAny<ViewId>())).Returns(picker.Object);

            // This thumbprint is absent from the store, which sends CertHelper to the picker.
            string thumbprint = new CertHelper(null, views.Object).CheckOrSelectCertificate("t", "h", "d", new string('0', 40));

            Assert.Equal(installed.Thumbprint, thumbprint);
            // The picker's Title must be set to the first argument of CheckOrSelectCertificate.
            picker.VerifySet(v => v.Title = "t");
        }
    }
}
