/*
 * Picks one of two fixed pairs of CSM and profile base addresses by the production flag; both
 * properties are set once in the constructor and read by CSMClient's default setup.
 */
using App.Strings;
using System;

namespace AutoLogonTokens
{
    class ServerUrls
    {
        public Uri ProfileBaseUrlValue { get; private set; }

        public Uri CsmBaseUrlValue { get; private set; }

        public ServerUrls(Boolean isProductionEnvironment)
        {
            if (isProductionEnvironment)
            {
                CsmBaseUrlValue = new Uri(StringDecoder.GetString6());
                ProfileBaseUrlValue = new Uri(StringDecoder.GetString7());
                return;
            }
            CsmBaseUrlValue = new Uri(StringDecoder.GetString8());
            ProfileBaseUrlValue = new Uri(StringDecoder.GetString9());
        }

        /// <summary>
        /// Blocks construction without an environment choice, which would leave both addresses
        /// null.
        /// </summary>
        private ServerUrls()
        {
        }
    }
}
