using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ListCustomizationResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal ListCustomizationResources() {
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.ListCustomizationResources", typeof(ListCustomizationResources));
                    resourceMan = temp;
				}
				return resourceMan;
			}
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static string DataErrorTitle {
			get {
				return ResourceManager.GetString("DataErrorTitle", resourceCulture);
			}
		}
		
		internal static string InvalidFormat {
			get {
				return ResourceManager.GetString("InvalidFormat", resourceCulture);
			}
		}
		
		internal static string InvalidFormatMessage {
			get {
				return ResourceManager.GetString("InvalidFormatMessage", resourceCulture);
			}
		}
		
		internal static string InvalidFormatMessageForContext {
			get {
				return ResourceManager.GetString("InvalidFormatMessageForContext", resourceCulture);
			}
		}
		
		internal static string InvalidFormatMessageForSublist {
			get {
				return ResourceManager.GetString("InvalidFormatMessageForSublist", resourceCulture);
			}
		}
		
		internal static string MultipleRowsError {
			get {
				return ResourceManager.GetString("MultipleRowsError", resourceCulture);
			}
		}
		
		internal static string NoDataLoadedError {
			get {
				return ResourceManager.GetString("NoDataLoadedError", resourceCulture);
			}
		}
		
		internal static string ProviderCustomizedQueryErrorText {
			get {
				return ResourceManager.GetString("ProviderCustomizedQueryErrorText", resourceCulture);
			}
		}
		
		internal static string ProviderCustomizedQueryErrorTextForSublist {
			get {
				return ResourceManager.GetString("ProviderCustomizedQueryErrorTextForSublist", resourceCulture);
			}
		}
		
		internal static string ProviderCustomizedSummaryErrorText {
			get {
				return ResourceManager.GetString("ProviderCustomizedSummaryErrorText", resourceCulture);
			}
		}
		
		internal static string ProviderCustomizedSummaryErrorTextForSublist {
			get {
				return ResourceManager.GetString("ProviderCustomizedSummaryErrorTextForSublist", resourceCulture);
			}
		}
	}
}
