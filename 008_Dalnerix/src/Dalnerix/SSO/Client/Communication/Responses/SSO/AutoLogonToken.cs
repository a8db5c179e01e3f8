namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using App.Strings;
    using AutoLogonTokens;
    using Dalnerix.SSO.Client.Exceptions.SSO;
    using Newtonsoft.Json;
    using System;
    using System.Reflection;

    /// <summary>
    /// Auto-logon token; only Alt, Credentials and Salt are serialized, Version and PackedValue
    /// travel outside the JSON.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class AutoLogonToken
    {
        /// <summary>
        /// SSO Token version.
        /// </summary>
        [JsonIgnore]
        public ushort Version { get; private set; }

        /// <summary>
        /// Part of SSO key holder during encoding/decoding token.
        /// </summary>
        [JsonProperty]
        public string Alt { get; private set; }

        /// <summary>
        /// Encrypted Autologon Token value.
        /// </summary>
        [JsonProperty]
        public string Credentials { get; private set; }

        /// <summary>
        /// Salt used during encoding/decoding token.
        /// </summary>
        [JsonProperty]
        public string Salt { get; private set; }

        /// <summary>
        /// String representation of AutoLogonToken.It has same value as ToString() method.
        /// </summary>
        [JsonIgnore]
        public string PackedValue { get; private set; }

        /// <summary>
        /// Parameterless constructor used when JSON is deserialized; Version stays 0 and
        /// PackedValue null.
        /// </summary>
        public AutoLogonToken()
        {
        }

        public AutoLogonToken(ushort version, string alt, string credentials, string salt)
        {
            this.Version = version;
            this.Alt = alt;
            this.Credentials = credentials;
            this.Salt = salt;
        }

        /// <summary>
        /// Used after packing or unpacking so ToString returns the base64 string.
        /// </summary>
        public AutoLogonToken(ushort version, string alt, string credentials, string salt, string packedValue)
            : this(version, alt, credentials, salt)
        {
            this.PackedValue = packedValue;
        }

        /// <summary>
        /// Return the packed Auto Logon Token.
        /// </summary>
        /// <returns>Packed Auto Logon Token.</returns>
        public override string ToString()
        {
            // Null for tokens built without a packed value.
            return this.PackedValue;
        }

        /// <summary>
        /// Verifies if username and password is right for given tokens.
        /// </summary>
        /// <param name="username">Login to verify.</param>
        /// <param name="password">Password to verify.</param>
        /// <returns>
        /// True if user is entitled to login, false otherwise.
        /// </returns>
        /// <exception cref="Dalnerix.SSO.Client.Exceptions.SSO.SSOUnexpectedErrorException">Invalid version of AutoLogon token</exception>
        public bool Verify(string username, char[] password)
        {
            // Only version 1 hashing is known; any other version, including 0 from a bare
            // deserialized token, throws.
            if (this.Version != 1)
            {
                throw new SSOUnexpectedErrorException(StringDecoder.GetString66());
            }

            // Recomputes the salted hash with the stored salt and compares base64 strings; a null
            // or invalid Salt makes FromBase64String throw.
            return Convert.ToBase64String(CryptoHelper.ComputeSha512Hash(username.ToCharArray(), password, Convert.FromBase64String(this.Salt))) == this.Credentials;
        }
    }
}
