/*
 * Seals accounting data into a Message envelope and opens it again, checking both the data that
 * comes out and the signer the signature was verified against. Seal sets the data, the signing
 * certificate and the receiver's certificate, then reads XML. Open sets the receiver's
 * certificate, assigns XML and reads AccountingData. It then fetches the verified signer through
 * reflection on the private accData field. The tests cover a round trip, resealing a received
 * message with new data, and a signer without a trusted root.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using AdeClient;
using Xunit;

namespace AdeClient.Tests
{
    /// <summary>
    /// The accounting-data envelope (Message.XML): compressed, XML-DSig signed, encrypted for the receiving division;
    /// read back, it is decrypted and its signature checked against a trusted root.
    /// </summary>
    [Collection("certificates")]
    public class MessageEnvelopeTests
    {
        /// <summary>
        /// Its invoice number is searched for in the sealed text to show that the data does not
        /// travel in clear.
        /// </summary>
        private const string Data = "<Dane><Dokument Numer=\"FS/1/2026\" Kwota=\"123.45\" /></Dane>";
        private readonly TestCertificates certificates;

        public MessageEnvelopeTests(TestCertificates certificates)
        {
            this.certificates = certificates;
        }

        private static string Seal(X509Certificate2 signer, X509Certificate2 receiver)
        {
            var message = new Message();
            message.AccountingData = Data;
            message.SignatureCertificate = new Certificate(signer);
            // Rebuilt from RawData, the receiver's certificate carries only its public part, which
            // is all that encrypting for it needs.
            message.EncryptionCertificates = new ICertificate[] { new Certificate(new X509Certificate2(receiver.RawData)) };
            // Reading XML after the data and certificates are set produces the sealed envelope.
            return message.XML;
        }

        private static X509Certificate2 Open(string envelope, X509Certificate2 receiver, out string data)
        {
            var message = new Message();
            // When opening, the receiver's own certificate is given as SignatureCertificate before
            // XML is assigned.
            message.SignatureCertificate = new Certificate(receiver);
            message.XML = envelope;
            data = message.AccountingData;
            // the signer the envelope's signature was verified against (null: not verified)
            object accountingData = typeof(Message).GetField("accData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(message);
            return (X509Certificate2)accountingData.GetType().GetMethod("GetSigningCertificate").Invoke(accountingData, null);
        }

        [Fact]
        public void Envelope_signed_by_the_division_opens_and_verifies_at_the_receiver()
        {
            string envelope = Seal(certificates.Division, certificates.Division);
            Assert.DoesNotContain("FS/1/2026", envelope);

            string data;
            X509Certificate2 signer = Open(envelope, certificates.Division, out data);

            Assert.Equal(Data, data);
            Assert.NotNull(signer);
            // Compared by thumbprint because the returned certificate is a different object from
            // the one that signed.
            Assert.Equal(certificates.Division.Thumbprint, signer.Thumbprint);
        }

        [Fact]
        public void Received_message_with_new_data_is_sealed_again()
        {
            var message = new Message();
            message.SignatureCertificate = new Certificate(certificates.Division);
            message.XML = Seal(certificates.Division, certificates.Division);
            // New data and recipients are set on a message that was opened from an envelope.
            // Reading XML must then seal the new data rather than hand back the envelope that was
            // received.
            message.AccountingData = "<Dane><Dokument Numer=\"FS/2/2026\" /></Dane>";
            message.EncryptionCertificates = new ICertificate[] { new Certificate(new X509Certificate2(certificates.Division.RawData)) };

            string data;
            Open(message.XML, certificates.Division, out data);

            Assert.Equal("<Dane><Dokument Numer=\"FS/2/2026\" /></Dane>", data);
        }

        [Fact]
        public void Signature_of_a_certificate_without_a_trusted_root_is_not_verified()
        {
            string envelope = Seal(certificates.Untrusted, certificates.Division);

            string data;
            X509Certificate2 signer = Open(envelope, certificates.Division, out data);

            // The data is still returned when the signature cannot be verified; only the signer
            // comes back null.
            Assert.Equal(Data, data);
            Assert.Null(signer);
        }
    }
}
