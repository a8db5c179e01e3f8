/*
 * Holds raw certificate bytes with their password as a SecureString, both set once by the
 * constructor.
 */
using System.Security;

namespace AutoLogonTokens
{
    class SecurePayload
    {
        public byte[] Data { get; private set; }
        public SecureString Password { get; private set; }

        public SecurePayload(byte[] data, SecureString password)
        {
            Data = data;
            Password = password;
        }
    }
}
