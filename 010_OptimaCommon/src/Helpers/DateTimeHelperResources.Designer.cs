namespace Optima.Common.Helpers {
    /// <summary>
    ///   Resource class of the names the code reads (its .resx, with the texts, is absent from the first commit).
    /// </summary>
    public class DateTimeHelperResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal DateTimeHelperResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.Helpers.DateTimeHelperResources", typeof(DateTimeHelperResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Annual {
            get {
                return ResourceManager.GetString("Annual", Culture);
            }
        }
    }
}
