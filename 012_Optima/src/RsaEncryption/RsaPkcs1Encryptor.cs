/*
 * Encrypts a short byte array with RSA PKCS#1 v1.5 padding under a public key given as PEM text.
 * The PEM body is base64-decoded, and a minimal DER reader then walks the SubjectPublicKeyInfo
 * structure to extract the modulus and exponent. These are imported into RSA.Create() for the
 * encryption.
 */
using System;
using System.Security.Cryptography;

namespace RsaEncryption;

internal static class RsaPkcs1Encryptor
{
    public static byte[] EncryptPkcs1(string publicKeyPem, byte[] plaintext)
    {
        if (plaintext == null)
        {
            throw new ArgumentNullException("plaintext");
        }
        RSAParameters keyParameters = ParseSubjectPublicKeyInfo(DecodePem(publicKeyPem));
        int modulusLength = keyParameters.Modulus?.Length ?? 0;
        // PKCS#1 v1.5 padding takes 11 bytes, so a 256-byte modulus allows at most 245 bytes;
        // larger input is rejected before encrypting.
        int maxLength = modulusLength - 11;
        if (modulusLength <= 11 || plaintext.Length > maxLength)
        {
            throw new CryptographicException($"Dane do zaszyfrowania ({plaintext.Length} B) przekraczają limit RSA PKCS#1 v1.5 " + $"({maxLength} B przy module {modulusLength} B).");
        }
        using RSA rsa = RSA.Create();
        rsa.ImportParameters(keyParameters);
        return rsa.Encrypt(plaintext, RSAEncryptionPadding.Pkcs1);
    }

    /// <summary>
    /// Keeps the text between the BEGIN header's closing dashes and the END marker, removes line
    /// breaks and spaces, and base64-decodes the rest; input without markers is decoded whole.
    /// </summary>
    private static byte[] DecodePem(string pem)
    {
        if (string.IsNullOrEmpty(pem))
        {
            throw new CryptographicException("Pusty klucz publiczny PEM.");
        }
        string text = pem;
        int beginIndex = text.IndexOf("-----BEGIN", StringComparison.Ordinal);
        if (beginIndex >= 0)
        {
            int headerEndIndex = text.IndexOf("-----", beginIndex + 5, StringComparison.Ordinal);
            if (headerEndIndex >= 0)
            {
                text = text.Substring(headerEndIndex + 5);
            }
        }
        int endIndex = text.IndexOf("-----END", StringComparison.Ordinal);
        if (endIndex >= 0)
        {
            text = text.Substring(0, endIndex);
        }
        text = text.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty)
            .Trim();
        return Convert.FromBase64String(text);
    }

    /// <summary>
    /// Reads the outer SEQUENCE (0x30) and skips the algorithm SEQUENCE by its length. It then
    /// reads the BIT STRING (0x03), whose first byte must be 0, and finally the inner SEQUENCE
    /// holding the modulus and the exponent.
    /// </summary>
    private static RSAParameters ParseSubjectPublicKeyInfo(byte[] der)
    {
        int offset = 0;
        ExpectTag(der, ref offset, 48);
        ReadLength(der, ref offset);
        ExpectTag(der, ref offset, 48);
        int algorithmLength = ReadLength(der, ref offset);
        offset += algorithmLength;
        ExpectTag(der, ref offset, 3);
        ReadLength(der, ref offset);
        byte unusedBits = der[offset];
        offset++;
        if (unusedBits != 0)
        {
            throw new CryptographicException("Nieoczekiwana liczba nieużywanych bitów w SPKI BIT STRING.");
        }
        ExpectTag(der, ref offset, 48);
        ReadLength(der, ref offset);
        byte[] modulus = ReadInteger(der, ref offset);
        byte[] exponent = ReadInteger(der, ref offset);
        return new RSAParameters
        {
            Modulus = modulus,
            Exponent = exponent
        };
    }

    private static void ExpectTag(byte[] der, ref int offset, byte tag)
    {
        if (offset >= der.Length || der[offset] != tag)
        {
            throw new CryptographicException($"Nieprawidłowy SPKI DER (oczekiwano tagu 0x{tag:X2} na pozycji {offset}).");
        }
        offset++;
    }

    /// <summary>
    /// Short form returns the byte itself; long form uses the low seven bits as a count of
    /// big-endian length bytes, so 0x82 0x01 0x0F gives 271.
    /// </summary>
    private static int ReadLength(byte[] der, ref int offset)
    {
        int first = der[offset++];
        if ((first & 128) == 0)
        {
            return first;
        }
        int byteCount = first & 127;
        int length = 0;
        for (int i = 0; i < byteCount; i++)
        {
            length = (length << 8) | der[offset++];
        }
        return length;
    }

    private static byte[] ReadInteger(byte[] der, ref int offset)
    {
        ExpectTag(der, ref offset, 2);
        int length = ReadLength(der, ref offset);
        int start = offset;
        // DER adds a leading zero byte to a positive INTEGER whose top bit is set; dropping it
        // turns 257 bytes into a 256-byte modulus.
        if (length > 0 && der[start] == 0)
        {
            start++;
            length--;
        }
        byte[] value = new byte[length];
        Array.Copy(der, start, value, 0, length);
        // Leaves offset just past the integer's content, at start + length.
        offset += start - offset + length;
        return value;
    }
}
