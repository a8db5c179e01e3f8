namespace Optima.Common.View.ViewResources {
    // Strongly typed access to OpIBardBackupLoginResources.resx (the keys the iBard24 backup presenters read).
    internal class OpIBardBackupLoginResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.View.ViewResources.OpIBardBackupLoginResources", typeof(OpIBardBackupLoginResources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string HostConnectionError {
            get { return ResourceManager.GetString("HostConnectionError", resourceCulture); }
        }
    }
}
