// Stands in for SecureBlackbox's SBPDF and SBPDFSecurity units: opening a PDF to tell whether it is encrypted and how
// many signature fields it has (read from its objects: /Encrypt in the trailer, /Type /Sig dictionaries).
using System;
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

    public class TElPDFDocument
    {
        private string m_Text;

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
            m_Text = null;
        }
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
}
