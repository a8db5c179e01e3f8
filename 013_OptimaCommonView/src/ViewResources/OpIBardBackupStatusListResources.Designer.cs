namespace Optima.Common.View.ViewResources {
    // Strongly typed access to OpIBardBackupStatusListResources.resx (the keys the iBard24 backup presenters read).
    internal class OpIBardBackupStatusListResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.View.ViewResources.OpIBardBackupStatusListResources", typeof(OpIBardBackupStatusListResources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ChangeBackupScheduleError {
            get { return ResourceManager.GetString("ChangeBackupScheduleError", resourceCulture); }
        }

        internal static string LoadWait {
            get { return ResourceManager.GetString("LoadWait", resourceCulture); }
        }

        internal static string UpdateScheduleWait {
            get { return ResourceManager.GetString("UpdateScheduleWait", resourceCulture); }
        }
    }
}
