namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpValidationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpValidationResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpValidationResources", typeof(OpValidationResources));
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

        /// <summary>
        ///   Looks up a localized string named DefaultColumnUniqueErrorText.
        /// </summary>
        public static string DefaultColumnUniqueErrorText {
            get {
                return ResourceManager.GetString("DefaultColumnUniqueErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultEmailErrorText.
        /// </summary>
        public static string DefaultEmailErrorText {
            get {
                return ResourceManager.GetString("DefaultEmailErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultEmptyErrorText.
        /// </summary>
        public static string DefaultEmptyErrorText {
            get {
                return ResourceManager.GetString("DefaultEmptyErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultErrorText.
        /// </summary>
        public static string DefaultErrorText {
            get {
                return ResourceManager.GetString("DefaultErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultFieldNameErrorText.
        /// </summary>
        public static string DefaultFieldNameErrorText {
            get {
                return ResourceManager.GetString("DefaultFieldNameErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultKsefIdWewErrorText.
        /// </summary>
        public static string DefaultKsefIdWewErrorText {
            get {
                return ResourceManager.GetString("DefaultKsefIdWewErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultNipErrorText.
        /// </summary>
        public static string DefaultNipErrorText {
            get {
                return ResourceManager.GetString("DefaultNipErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named DefaultPeselErrorText.
        /// </summary>
        public static string DefaultPeselErrorText {
            get {
                return ResourceManager.GetString("DefaultPeselErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named NieaktywnaFormaPlatnosci.
        /// </summary>
        public static string NieaktywnaFormaPlatnosci {
            get {
                return ResourceManager.GetString("NieaktywnaFormaPlatnosci", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named iKsg24_ClientIdDalnerix_DigitsOnly.
        /// </summary>
        public static string iKsg24_ClientIdDalnerix_DigitsOnly {
            get {
                return ResourceManager.GetString("iKsg24_ClientIdDalnerix_DigitsOnly", resourceCulture);
            }
        }
    }
}
