// Stands in for SecureBlackbox's SBPDF and SBPDFSecurity units: opening a PDF to tell whether it is encrypted and how
// many signature fields it has (read from its objects: /Encrypt in the trailer, /Type /Sig dictionaries).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SBPDF
{
    public static class __Global
    {
        public static void Initialize()
        {
        }
    }

    public class TElPDFDocument : IDisposable
    {
        private string m_Text;
        private readonly List<TElPDFSignature> m_Signatures = new List<TElPDFSignature>();

        public int DecryptionMode { get; set; }

        public SBPDFSecurity.TElPDFSecurityHandler EncryptionHandler { get; set; }

        public IList<TElPDFSignature> Signatures
        {
            get { return m_Signatures; }
        }

        public int AddSignature()
        {
            m_Signatures.Add(new TElPDFSignature());
            return m_Signatures.Count - 1;
        }

        public void Decrypt()
        {
            // SecureBlackbox decrypts the opened document with the EncryptionHandler that is set,
            // but this stub always throws instead, whatever handler or mode is set.
            throw new NotSupportedException("No PDF security engine in this build.");
        }

        public void RemoveSignature(int index, int mode)
        {
            // The real document removes the signature at the index, but this stub throws for every
            // index and mode.
            throw new NotSupportedException("No PDF signing engine in this build.");
        }

        public void Dispose()
        {
            m_Text = null;
        }

        public void Open(Stream stream)
        {
            using (MemoryStream data = new MemoryStream())
            {
                stream.CopyTo(data);
                m_Text = Encoding.GetEncoding("ISO-8859-1").GetString(data.ToArray());
            }
            if (!m_Text.StartsWith("%PDF-", StringComparison.Ordinal))
            {
                m_Text = null;
                throw new InvalidDataException("The stream is not a PDF document.");
            }
        }

        private string Text
        {
            get
            {
                if (m_Text == null)
                    throw new InvalidOperationException("No document is open.");
                return m_Text;
            }
        }

        public bool Encrypted
        {
            get { return Regex.IsMatch(Text, @"/Encrypt\s*\d+\s+\d+\s+R"); }
        }

        public int SignatureCount
        {
            get { return Regex.Matches(Text, @"/Type\s*/Sig\b").Count; }
        }

        public void Close(bool saveChanges)
        {
            // The real Close(true) writes the changes back to the document, while this stub only
            // drops the loaded text and throws if any signature was added.
            m_Text = null;
            if (saveChanges && m_Signatures.Count > 0)
                throw new NotSupportedException("No PDF signing engine in this build.");
        }
    }

    public class TElPDFSignature
    {
        public SBPDFSecurity.TElPDFSecurityHandler Handler { get; set; }

        public string AuthorName { get; set; }

        public string Reason { get; set; }

        public DateTime SigningTime { get; set; }

        public bool Invisible { get; set; }

        public int SignatureType { get; set; }
    }
}

namespace SBPDFSecurity
{
    public static class __Global
    {
        public static void Initialize()
        {
        }
    }

    public abstract class TElPDFSecurityHandler
    {
    }

    public class TElPDFPasswordSecurityHandler : TElPDFSecurityHandler
    {
        public string UserPassword { get; set; }

        public int StreamEncryptionAlgorithm { get; set; }
    }

    public enum TSBPDFPublicKeySignatureType
    {
        pstPKCS7SHA1 = 0,
        pstPKCS7 = 1
    }

    public class TElPDFPublicKeySecurityHandler : TElPDFSecurityHandler
    {
        public SBCustomCertStorage.TElCustomCertStorage CertStorage { get; set; }

        public int HashAlgorithm { get; set; }

        public TSBPDFPublicKeySignatureType SignatureType { get; set; }

        public string CustomName { get; set; }
    }
}
