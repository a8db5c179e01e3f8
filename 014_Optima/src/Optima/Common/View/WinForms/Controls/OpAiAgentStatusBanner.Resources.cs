// The AI agent banner's (OpAiAgentStatusBanner) texts and icons in the part's resource class: their .resx entries are
// not in the first commit, so PlaceholderResourceManager gives each text as its key's words and each icon empty.
namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {

        /// <summary>
        /// Each getter calls GetString on every access and uses the shared resourceCulture. The key
        /// is a string literal that must match the resource entry's name exactly, because renaming
        /// the property does not change the key.
        /// </summary>
        public static string AiAgentBannerBuyTokenPackage {
            get {
                return ResourceManager.GetString("AiAgentBannerBuyTokenPackage", resourceCulture);
            }
        }

        public static string AiAgentBannerDisabled {
            get {
                return ResourceManager.GetString("AiAgentBannerDisabled", resourceCulture);
            }
        }

        public static string AiAgentBannerGoToTerms {
            get {
                return ResourceManager.GetString("AiAgentBannerGoToTerms", resourceCulture);
            }
        }

        public static string AiAgentBannerNormalTitle {
            get {
                return ResourceManager.GetString("AiAgentBannerNormalTitle", resourceCulture);
            }
        }

        public static string AiAgentBannerPromotionEnded {
            get {
                return ResourceManager.GetString("AiAgentBannerPromotionEnded", resourceCulture);
            }
        }

        public static string AiAgentBannerTermsNotAccepted {
            get {
                return ResourceManager.GetString("AiAgentBannerTermsNotAccepted", resourceCulture);
            }
        }

        /// <summary>
        /// The same rule holds for every banner text: a key that is missing or misspelled can only
        /// show up at run time, never at compile time.
        /// </summary>
        public static string AiAgentBannerTokensExhausted {
            get {
                return ResourceManager.GetString("AiAgentBannerTokensExhausted", resourceCulture);
            }
        }

        /// <summary>
        /// The icon getters return raw bytes rather than an image, so callers must decode them. The
        /// cast keeps a null result as null, but an entry of any type other than byte[] throws
        /// InvalidCastException.
        /// </summary>
        public static byte[] alert_close {
            get {
                object obj = ResourceManager.GetObject("alert_close", resourceCulture);
                return ((byte[])(obj));
            }
        }

        public static byte[] alert_error_outline {
            get {
                object obj = ResourceManager.GetObject("alert_error_outline", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
