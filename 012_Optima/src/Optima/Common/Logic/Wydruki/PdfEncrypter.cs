using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Zabezpiecza hasłem (i zdejmuje zabezpieczenie z) plik PDF z wynikiem wydruku; plik jest zmieniany w miejscu.
    /// </summary>
    public class PdfEncrypter
    {
        /// <summary>
        /// Szyfruje plik PDF hasłem: bez hasła pliku nie da się otworzyć.
        /// </summary>
        public void Encrypt(string path, string password)
        {
            PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
            document.SecuritySettings.UserPassword = password;
            document.SecuritySettings.OwnerPassword = password;
            document.Save(path);
        }

        /// <summary>
        /// Zdejmuje z pliku PDF szyfrowanie hasłem, którym został zaszyfrowany.
        /// </summary>
        public void Decrypt(string path, string password)
        {
            PdfDocument document = PdfReader.Open(path, password, PdfDocumentOpenMode.Modify);
            document.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            document.Save(path);
        }
    }
}
