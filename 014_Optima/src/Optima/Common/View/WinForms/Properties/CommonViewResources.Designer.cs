// CommonViewResources (014): the resource class 014's controls read through Optima.Common.View.WinForms.ViewResources
// (013 has its own CommonViewResources in another namespace, with other strings); missing from the first commit with its
// .resx, so the strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class CommonViewResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.CommonViewResources", typeof(CommonViewResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Close {
			get { return ResourceManager.GetString("Close", resourceCulture); }
		}

		internal static string Gmina {
			get { return ResourceManager.GetString("Gmina", resourceCulture); }
		}

		internal static string Powiat {
			get { return ResourceManager.GetString("Powiat", resourceCulture); }
		}

		internal static string Województwo {
			get { return ResourceManager.GetString("Województwo", resourceCulture); }
		}

		internal static string Search {
			get { return ResourceManager.GetString("Search", resourceCulture); }
		}

		internal static string SublistAddForm {
			get { return ResourceManager.GetString("SublistAddForm", resourceCulture); }
		}

		internal static string SublistAddInPlace {
			get { return ResourceManager.GetString("SublistAddInPlace", resourceCulture); }
		}

		internal static string NowyKluczView_ContactPartnerInfoLabel {
			get { return ResourceManager.GetString("NowyKluczView_ContactPartnerInfoLabel", resourceCulture); }
		}

		internal static string AllItems {
			get { return ResourceManager.GetString("AllItems", resourceCulture); }
		}

		internal static string OpCustomerRelatedItems_RibbonPageGroupText {
			get { return ResourceManager.GetString("OpCustomerRelatedItems_RibbonPageGroupText", resourceCulture); }
		}

		internal static string OpRibbonForm_AddCustomerRelatedItemsRibbonButtons_OnlyCRM_Caption {
			get { return ResourceManager.GetString("OpRibbonForm_AddCustomerRelatedItemsRibbonButtons_OnlyCRM_Caption", resourceCulture); }
		}

		internal static string DektetPRecordLabel {
			get { return ResourceManager.GetString("DektetPRecordLabel", resourceCulture); }
		}

		internal static string DekretPDateLabel {
			get { return ResourceManager.GetString("DekretPDateLabel", resourceCulture); }
		}
	}
}
