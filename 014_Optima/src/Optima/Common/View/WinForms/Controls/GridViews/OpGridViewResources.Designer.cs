namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpGridViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpGridViewResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpGridViewResources", typeof(OpGridViewResources));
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
        ///   Looks up a localized string named CheckFilterSelectAll.
        /// </summary>
        public static string CheckFilterSelectAll {
            get {
                return ResourceManager.GetString("CheckFilterSelectAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ClearFilter.
        /// </summary>
        public static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ClearSorting.
        /// </summary>
        public static string ClearSorting {
            get {
                return ResourceManager.GetString("ClearSorting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named CollapseAllDetails.
        /// </summary>
        public static string CollapseAllDetails {
            get {
                return ResourceManager.GetString("CollapseAllDetails", resourceCulture);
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
        ///   Looks up a localized string named CopyRow.
        /// </summary>
        public static string CopyRow {
            get {
                return ResourceManager.GetString("CopyRow", resourceCulture);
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
        ///   Looks up a localized string named CustomNonErrorImageErrorText.
        /// </summary>
        public static string CustomNonErrorImageErrorText {
            get {
                return ResourceManager.GetString("CustomNonErrorImageErrorText", resourceCulture);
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
        ///   Looks up a localized string named ExpandAllDetails.
        /// </summary>
        public static string ExpandAllDetails {
            get {
                return ResourceManager.GetString("ExpandAllDetails", resourceCulture);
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
        ///   Looks up a localized string named No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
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
        ///   Looks up a localized string named ShowFooter.
        /// </summary>
        public static string ShowFooter {
            get {
                return ResourceManager.GetString("ShowFooter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string named ShowGroupFooters.
        /// </summary>
        public static string ShowGroupFooters {
            get {
                return ResourceManager.GetString("ShowGroupFooters", resourceCulture);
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

        /// <summary>
        ///   Looks up a localized string named Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
