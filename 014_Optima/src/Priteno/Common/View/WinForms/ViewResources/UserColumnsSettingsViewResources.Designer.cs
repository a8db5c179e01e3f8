using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class UserColumnsSettingsViewResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal UserColumnsSettingsViewResources() {
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.UserColumnsSettingsViewResources", typeof(UserColumnsSettingsViewResources));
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
		
		internal static string ColumnsSublistValueStyleMenuItem {
			get {
				return ResourceManager.GetString("ColumnsSublistValueStyleMenuItem", resourceCulture);
			}
		}
		
		internal static string ColumnStyleAlreadyUsed {
			get {
				return ResourceManager.GetString("ColumnStyleAlreadyUsed", resourceCulture);
			}
		}
		
		internal static string DefaultVisibleAvailableChangedMulti {
			get {
				return ResourceManager.GetString("DefaultVisibleAvailableChangedMulti", resourceCulture);
			}
		}
		
		internal static string DefaultVisibleAvailableChangedSingle {
			get {
				return ResourceManager.GetString("DefaultVisibleAvailableChangedSingle", resourceCulture);
			}
		}
		
		internal static string ExportSyntaxError {
			get {
				return ResourceManager.GetString("ExportSyntaxError", resourceCulture);
			}
		}
		
		internal static string FilterDynamicVariables {
			get {
				return ResourceManager.GetString("FilterDynamicVariables", resourceCulture);
			}
		}
		
		internal static string ImportAnotherList {
			get {
				return ResourceManager.GetString("ImportAnotherList", resourceCulture);
			}
		}
		
		internal static string ImportAnotherListWithContext {
			get {
				return ResourceManager.GetString("ImportAnotherListWithContext", resourceCulture);
			}
		}
		
		internal static string ImportAnotherSublist {
			get {
				return ResourceManager.GetString("ImportAnotherSublist", resourceCulture);
			}
		}
		
		internal static string ImportSyntaxError {
			get {
				return ResourceManager.GetString("ImportSyntaxError", resourceCulture);
			}
		}
		
		internal static string ImportUnknownList {
			get {
				return ResourceManager.GetString("ImportUnknownList", resourceCulture);
			}
		}
		
		internal static string PerformanceChecking {
			get {
				return ResourceManager.GetString("PerformanceChecking", resourceCulture);
			}
		}
		
		internal static string PerformanceCheckingCustomQuery {
			get {
				return ResourceManager.GetString("PerformanceCheckingCustomQuery", resourceCulture);
			}
		}
		
		internal static string PerformanceCheckingCustomQuerySqlError {
			get {
				return ResourceManager.GetString("PerformanceCheckingCustomQuerySqlError", resourceCulture);
			}
		}
		
		internal static string PerformanceCheckingDefaultQuery {
			get {
				return ResourceManager.GetString("PerformanceCheckingDefaultQuery", resourceCulture);
			}
		}
		
		internal static string PerformanceCheckingDefaultQuerySqlError {
			get {
				return ResourceManager.GetString("PerformanceCheckingDefaultQuerySqlError", resourceCulture);
			}
		}
		
		internal static string QueryCorrect {
			get {
				return ResourceManager.GetString("QueryCorrect", resourceCulture);
			}
		}
		
		internal static string SqlError {
			get {
				return ResourceManager.GetString("SqlError", resourceCulture);
			}
		}
		
		internal static string StandardDynamicVariables {
			get {
				return ResourceManager.GetString("StandardDynamicVariables", resourceCulture);
			}
		}
	}
}
