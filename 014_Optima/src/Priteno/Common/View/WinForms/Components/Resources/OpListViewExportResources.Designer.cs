namespace Priteno.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpListViewExportResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpListViewExportResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.OpListViewExportResources", typeof(OpListViewExportResources));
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

        public static string ExportCurrentView {
            get {
                return ResourceManager.GetString("ExportCurrentView", resourceCulture);
            }
        }

        public static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }

        public static string ExportProgress {
            get {
                return ResourceManager.GetString("ExportProgress", resourceCulture);
            }
        }

        public static string ExportSelectedOnlyCurrentView {
            get {
                return ResourceManager.GetString("ExportSelectedOnlyCurrentView", resourceCulture);
            }
        }

        public static string ExportSelectedOnlyData {
            get {
                return ResourceManager.GetString("ExportSelectedOnlyData", resourceCulture);
            }
        }

        public static string ExportSelectedOnlyToClipboard {
            get {
                return ResourceManager.GetString("ExportSelectedOnlyToClipboard", resourceCulture);
            }
        }

        public static string ExportToClipboard {
            get {
                return ResourceManager.GetString("ExportToClipboard", resourceCulture);
            }
        }

        public static string ExportToDisk {
            get {
                return ResourceManager.GetString("ExportToDisk", resourceCulture);
            }
        }

        public static string ExportToIBard24 {
            get {
                return ResourceManager.GetString("ExportToIBard24", resourceCulture);
            }
        }

        public static string HtmlFileFilter {
            get {
                return ResourceManager.GetString("HtmlFileFilter", resourceCulture);
            }
        }

        public static string PdfFileFilter {
            get {
                return ResourceManager.GetString("PdfFileFilter", resourceCulture);
            }
        }

        public static string RtfFileFilter {
            get {
                return ResourceManager.GetString("RtfFileFilter", resourceCulture);
            }
        }

        public static string XlsFileFilter {
            get {
                return ResourceManager.GetString("XlsFileFilter", resourceCulture);
            }
        }

        public static string XlsxFileFilter {
            get {
                return ResourceManager.GetString("XlsxFileFilter", resourceCulture);
            }
        }
    }
}
