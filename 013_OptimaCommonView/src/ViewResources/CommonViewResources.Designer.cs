namespace Optima.Common.View.ViewResources {
    /// <summary>
    ///   Texts shared by the presenters (file filters, questions, the IWD month states, login notes). The class
    ///   is missing from the first commit: written with the names its callers read, the texts in CommonViewResources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class CommonViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CommonViewResources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.View.ViewResources.CommonViewResources", typeof(CommonViewResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        public static string allFiles => ResourceManager.GetString("allFiles", resourceCulture);
        
        public static string brakW => ResourceManager.GetString("brakW", resourceCulture);
        
        public static string questionU => ResourceManager.GetString("questionU", resourceCulture);
        
        public static string IWDStatusZamkniecieMiesiaca_Otwarty => ResourceManager.GetString("IWDStatusZamkniecieMiesiaca_Otwarty", resourceCulture);
        
        public static string IWDStatusZamkniecieMiesiaca_Zamkniety => ResourceManager.GetString("IWDStatusZamkniecieMiesiaca_Zamkniety", resourceCulture);
        
        public static string LoginPresenter_AutoRCP_Aplikacja_RCP_zostanie_uruchomiona => ResourceManager.GetString("LoginPresenter_AutoRCP_Aplikacja_RCP_zostanie_uruchomiona", resourceCulture);
    }
}
