namespace Optima.Common.Logic.Messages {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class DatabeseErrorResources {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DatabeseErrorResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.Logic.Messages.DatabeseErrorResources", typeof(DatabeseErrorResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DeleteReferenceConstraint {
            get {
                return ResourceManager.GetString("DeleteReferenceConstraint", resourceCulture);
            }
        }
        
        internal static string DeleteReferenceConstraintTranslated {
            get {
                return ResourceManager.GetString("DeleteReferenceConstraintTranslated", resourceCulture);
            }
        }
        
        internal static string DuplicateIndexKey {
            get {
                return ResourceManager.GetString("DuplicateIndexKey", resourceCulture);
            }
        }
        
        internal static string DuplicateIndexKeyTranslated {
            get {
                return ResourceManager.GetString("DuplicateIndexKeyTranslated", resourceCulture);
            }
        }
    }
}
