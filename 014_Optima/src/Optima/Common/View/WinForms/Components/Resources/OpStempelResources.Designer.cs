namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpStempelResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpStempelResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpStempelResources", typeof(OpStempelResources));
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

        public static string DeklaracjeInsertDateToolTip {
            get {
                return ResourceManager.GetString("DeklaracjeInsertDateToolTip", resourceCulture);
            }
        }

        public static string DeklaracjeInsertEditorToolTip {
            get {
                return ResourceManager.GetString("DeklaracjeInsertEditorToolTip", resourceCulture);
            }
        }

        public static string DeklaracjeInsertLabel {
            get {
                return ResourceManager.GetString("DeklaracjeInsertLabel", resourceCulture);
            }
        }

        public static string DeklaracjeModifyDateToolTip {
            get {
                return ResourceManager.GetString("DeklaracjeModifyDateToolTip", resourceCulture);
            }
        }

        public static string DeklaracjeModifyEditorToolTip {
            get {
                return ResourceManager.GetString("DeklaracjeModifyEditorToolTip", resourceCulture);
            }
        }

        public static string DeklaracjeModifyLabel {
            get {
                return ResourceManager.GetString("DeklaracjeModifyLabel", resourceCulture);
            }
        }

        public static string InsertDateToolTip {
            get {
                return ResourceManager.GetString("InsertDateToolTip", resourceCulture);
            }
        }

        public static string InsertEditorToolTip {
            get {
                return ResourceManager.GetString("InsertEditorToolTip", resourceCulture);
            }
        }

        public static string InsertLabel {
            get {
                return ResourceManager.GetString("InsertLabel", resourceCulture);
            }
        }

        public static string ModifyDateToolTip {
            get {
                return ResourceManager.GetString("ModifyDateToolTip", resourceCulture);
            }
        }

        public static string ModifyEditorToolTip {
            get {
                return ResourceManager.GetString("ModifyEditorToolTip", resourceCulture);
            }
        }

        public static string ModifyLabel {
            get {
                return ResourceManager.GetString("ModifyLabel", resourceCulture);
            }
        }
    }
}
