/*
 * Public key data read from the server's JSON; PublicKey holds a CSP blob, and Id goes into the
 * token.
 */
using System;
namespace EncryptionProvider.Data
{
    internal class Key
    {
	    public Guid Id { get; set; }
	    public DateTime DateExpire { get; set; }
        public byte[] PublicKey { get; set; } = { };
    }
}
