namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpTreeListResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpTreeListResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpTreeListResources", typeof(OpTreeListResources));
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
        ///   Looks up a localized string named Add.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named AddSerial.
        /// </summary>
        public static string AddSerial {
            get {
                return ResourceManager.GetString("AddSerial", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named BestFit.
        /// </summary>
        public static string BestFit {
            get {
                return ResourceManager.GetString("BestFit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named BestFitAllColumns.
        /// </summary>
        public static string BestFitAllColumns {
            get {
                return ResourceManager.GetString("BestFitAllColumns", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CollapseAll.
        /// </summary>
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CopyAllSummaries.
        /// </summary>
        public static string CopyAllSummaries {
            get {
                return ResourceManager.GetString("CopyAllSummaries", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CopyCell.
        /// </summary>
        public static string CopyCell {
            get {
                return ResourceManager.GetString("CopyCell", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CopyNode.
        /// </summary>
        public static string CopyNode {
            get {
                return ResourceManager.GetString("CopyNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CopySummary.
        /// </summary>
        public static string CopySummary {
            get {
                return ResourceManager.GetString("CopySummary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named Delete.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named Edit.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ExpandAll.
        /// </summary>
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named FooterToolTip.
        /// </summary>
        public static string FooterToolTip {
            get {
                return ResourceManager.GetString("FooterToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named FullScreenInfo.
        /// </summary>
        public static string FullScreenInfo {
            get {
                return ResourceManager.GetString("FullScreenInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named InvertSelection.
        /// </summary>
        public static string InvertSelection {
            get {
                return ResourceManager.GetString("InvertSelection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named Preview.
        /// </summary>
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named RemoveColumn.
        /// </summary>
        public static string RemoveColumn {
            get {
                return ResourceManager.GetString("RemoveColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ResetLayout.
        /// </summary>
        public static string ResetLayout {
            get {
                return ResourceManager.GetString("ResetLayout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named Select.
        /// </summary>
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named SelectAll.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named SelectItem.
        /// </summary>
        public static string SelectItem {
            get {
                return ResourceManager.GetString("SelectItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named SelectedOnly.
        /// </summary>
        public static string SelectedOnly {
            get {
                return ResourceManager.GetString("SelectedOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ShowRowSummaryFooter.
        /// </summary>
        public static string ShowRowSummaryFooter {
            get {
                return ResourceManager.GetString("ShowRowSummaryFooter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ShowSummaryFooter.
        /// </summary>
        public static string ShowSummaryFooter {
            get {
                return ResourceManager.GetString("ShowSummaryFooter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named UnselectAll.
        /// </summary>
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
    }
}
