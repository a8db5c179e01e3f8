using System.Security.Cryptography;
using System.Text;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Klucze zdarzen telemetrii (rozrachunek, pracownik, dokument) wysylane jako skrot SHA-256 (hex, male litery)
    /// zamiast identyfikatorow z bazy.
    /// </summary>
    public static class Subject
    {
        public static class Tag
        {
            public static string Compute(string key)
            {
                return Sha256Hex(key);
            }
        }

        internal static string Sha256Hex(string value)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                var text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }
    }

    /// <summary>Skrot SHA-256 pary "id;numer" dokumentu KSeF w zdarzeniach agenta KSeF.</summary>
    public static class Digest
    {
        public static string ComputePairSignatureSha256(string pair)
        {
            return Subject.Sha256Hex(pair);
        }
    }
}
