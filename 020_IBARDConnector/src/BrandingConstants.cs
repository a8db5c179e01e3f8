/*
 * Static string settings used across the connector: sign-on service names for production and test,
 * two cookie names, and two domain suffixes.
 */
namespace IBARDConnector
{
    class BrandingConstants
    {
        public static string ServiceNameProdSSO = "ibard";
        public static string ServiceNameTestSSO = "ibard-tst";
        public static string CookieName = "ib24session";
        public static string BetaCookieName = "ibsession";
        public static string TstDomain = ".tst.cloudstore.example";
        public static string ProdDomain = ".cloudstore.example";
    }
}
