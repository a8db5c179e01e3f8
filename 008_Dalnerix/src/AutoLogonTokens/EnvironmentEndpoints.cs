/*
 * Resolves the CSM and profile base addresses for one environment, falling back to built-in
 * defaults picked by the production flag when a caller passes an empty string, then derives two
 * endpoint addresses by appending fixed suffixes to a base string.
 */
using App.Strings;
using System;

namespace AutoLogonTokens
{
    class EnvironmentEndpoints
    {
        public Uri CsmBaseUrl { get; private set; }

        public Uri ProfileBaseUrl { get; private set; }

        public Uri CsmEndpointUrl { get; private set; }

        public Uri ProfileEndpointUrl { get; private set; }

        public EnvironmentEndpoints(Boolean isProductionEnvironment, String csmBaseUrl, String profileBaseUrl)
        {
            // Only an exactly empty string takes the default; a null passes through, and new Uri
            // then throws ArgumentNullException.
            if (csmBaseUrl == String.Empty)
                csmBaseUrl = isProductionEnvironment ? StringDecoder.GetString1() : StringDecoder.GetString0();

            if (profileBaseUrl == String.Empty)
                profileBaseUrl = isProductionEnvironment ? StringDecoder.GetString3() : StringDecoder.GetString2();

            // Parsing happens only after defaults are applied, so a malformed address, supplied or
            // default, throws UriFormatException from this constructor.
            CsmBaseUrl = new Uri(csmBaseUrl);
            ProfileBaseUrl = new Uri(profileBaseUrl);
            CsmEndpointUrl = new Uri(csmBaseUrl + StringDecoder.GetString4());
            ProfileEndpointUrl = new Uri(csmBaseUrl + StringDecoder.GetString5());
        }
    }
}
