/*
 * Checks that PdfEncrypter changes the file at the given path rather than writing a new one. After
 * Encrypt, the one-page PDF opens only when the password is given. After Decrypt with that same
 * password, it opens without one. xUnit builds a fresh class instance for every test, so each test
 * gets its own unencrypted file from the constructor, and Dispose deletes that file afterwards.
 */
using System;
using System.IO;
using Optima.Common.Logic.Wydruki;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// An exported PDF printout with a password (PortableDocFormatWithPassword) is encrypted in place by PdfEncrypter;
    /// the electronic copy is decrypted again with the same password before it is stored.
    /// </summary>
    public class PdfEncrypterTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps repeated or parallel runs from sharing one file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "wydruk-" + Guid.NewGuid().ToString("N") + ".pdf");

        public PdfEncrypterTests()
        {
            var document = new PdfDocument();
            document.AddPage();
            // A single empty page is enough: the tests check only that the file opens and that
            // PageCount is 1.
            document.Save(path);
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void EncryptedPrintoutOpensOnlyWithThePasswordUntilDecrypted()
        {
            new PdfEncrypter().Encrypt(path, "Tajne1");

            // Opening without a password must fail with a reader exception whose message mentions
            // the password, so a plain parse failure would not pass this check.
            var error = Assert.Throws<PdfReaderException>(() => PdfReader.Open(path, PdfDocumentOpenMode.Import));
            Assert.Contains("password", error.Message);
            // The same file opens with the password and still holds its one page, so encryption
            // kept the content.
            Assert.Equal(1, PdfReader.Open(path, "Tajne1", PdfDocumentOpenMode.Import).PageCount);

            new PdfEncrypter().Decrypt(path, "Tajne1");

            // After Decrypt the file opens with no password, so the file itself was rewritten
            // unencrypted.
            Assert.Equal(1, PdfReader.Open(path, PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void DecryptWithAnotherPasswordFailsAndKeepsTheFileEncrypted()
        {
            new PdfEncrypter().Encrypt(path, "Tajne1");

            // A wrong password must make Decrypt throw before anything is written, which the next
            // line confirms by finding the file still locked.
            Assert.Throws<PdfReaderException>(() => new PdfEncrypter().Decrypt(path, "Inne"));
            Assert.Throws<PdfReaderException>(() => PdfReader.Open(path, PdfDocumentOpenMode.Import));
        }
    }
}
