namespace Optima.Common.ViewResources {
    /// <summary>
    ///   Resource class of the names the code reads (its .resx, with the texts, is absent from the first commit).
    /// </summary>
    public class CustomExceptionsMessages {
        private static global::System.Resources.ResourceManager resourceMan;

        internal CustomExceptionsMessages() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.ViewResources.CustomExceptionsMessages", typeof(CustomExceptionsMessages).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string CannotComputeSafeTempFileName {
            get {
                return ResourceManager.GetString("CannotComputeSafeTempFileName", Culture);
            }
        }

        public static string EditedElementChanged {
            get {
                return ResourceManager.GetString("EditedElementChanged", Culture);
            }
        }

        public static string GeneralNetworkError {
            get {
                return ResourceManager.GetString("GeneralNetworkError", Culture);
            }
        }

        public static string OutOfMemory {
            get {
                return ResourceManager.GetString("OutOfMemory", Culture);
            }
        }
    }
}
