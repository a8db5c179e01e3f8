/*
 * Supplies SSO clients on demand; the production and test factories differ only in the flag they
 * pass to SSOClient.
 */
using Dalnerix.SSO.Client;

namespace IBARDConnector
{
    internal interface ISSOFactory
    {
        ISSOClient Create();
    }

    internal class ProdSSOFactory : ISSOFactory
    {
        public ISSOClient Create()
        {
            return new SSOClient(true);
        }
    }

    internal class TestSSOFactory : ISSOFactory
    {
        public ISSOClient Create()
        {
            return new SSOClient(false);
        }
    }
}
