/*
 * Creates the storage service for a chosen environment, pairing each environment with its own SSO
 * factory and service name.
 */
using System;

namespace IBARDConnector
{
    public class IBARDService
    {
        public enum IBARDEnvironment
        {
            Prod,
            Tst
        }

        /// <summary>
        /// Factory method
        /// </summary>
        /// <returns> ICloudStorageService</returns>
        public static ICloudStorageService Create(IBARDEnvironment env = IBARDEnvironment.Prod)
        {
            switch (env)
            {
                case IBARDEnvironment.Prod:
                    // Construction already performs SSO discovery and an address lookup over the
                    // network.
                    return new CloudStorageService(new ProdSSOFactory(), BrandingConstants.ServiceNameProdSSO, env);
                case IBARDEnvironment.Tst:
                    return new CloudStorageService(new TestSSOFactory(), BrandingConstants.ServiceNameTestSSO, env);
                default:
                    // Reached only for values cast to the enum that are neither Prod nor Tst.
                    throw new ArgumentException("Unknown environment.");
            }

        }

    }
}
