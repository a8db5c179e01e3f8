namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpFilePickerResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpFilePickerResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpFilePickerResources", typeof(OpFilePickerResources));
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ChooseDirectoryButtonTooltip {
            get {
                return ResourceManager.GetString("ChooseDirectoryButtonTooltip", resourceCulture);
            }
        }

        public static string ChooseDirectoryEditTooltip {
            get {
                return ResourceManager.GetString("ChooseDirectoryEditTooltip", resourceCulture);
            }
        }

        public static string ErrorTextNoDirectory {
            get {
                return ResourceManager.GetString("ErrorTextNoDirectory", resourceCulture);
            }
        }

        public static string ErrorTextNoFile {
            get {
                return ResourceManager.GetString("ErrorTextNoFile", resourceCulture);
            }
        }

        public static string ErrorTextPathEmpty {
            get {
                return ResourceManager.GetString("ErrorTextPathEmpty", resourceCulture);
            }
        }

        public static string ErrorTextPathTooLongOrInvalid {
            get {
                return ResourceManager.GetString("ErrorTextPathTooLongOrInvalid", resourceCulture);
            }
        }

        public static string FileButtonTooltip {
            get {
                return ResourceManager.GetString("FileButtonTooltip", resourceCulture);
            }
        }

        public static string FileEditTooltip {
            get {
                return ResourceManager.GetString("FileEditTooltip", resourceCulture);
            }
        }
    }
}
