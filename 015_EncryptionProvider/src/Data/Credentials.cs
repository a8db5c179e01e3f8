/*
 * Credential fields serialised to JSON before encryption; unset LicenceKey and Pin stay empty, Id
 * stays null.
 */
namespace EncryptionProvider.Data
{
    internal class Credentials
    {
        public string Id { get; set; }
        public string LicenceKey { get; set; } = string.Empty;
        public string Pin { get; set; } = string.Empty;
    }
}
