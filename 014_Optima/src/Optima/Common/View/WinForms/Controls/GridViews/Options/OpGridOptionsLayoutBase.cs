/*
 * Customizes DevExpress grid layout storage with two extra flags. StoreSortInfo defaults to true,
 * and StoreShowAutoFilterRow defaults to false and is marked hidden from layout serialization. The
 * remaining members are re-declared with new, each forwarding to the base member. Only their
 * attributes change: they are hidden from the property browser, and some get new defaults or
 * serialization settings. The values they store stay the same.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options {
	public abstract class OpGridOptionsLayoutBase : OptionsLayoutGrid {
		private bool innerStoreSortInfo;
		private bool innerStoreShowAutoFilterRow;

		/// <summary>
		/// Sets the two flags to match their DefaultValue attributes: true for sort info and false
		/// for the auto-filter row.
		/// </summary>
		protected OpGridOptionsLayoutBase() {
			innerStoreSortInfo = true;
			innerStoreShowAutoFilterRow = false;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string LayoutVersion { get => base.LayoutVersion; set => base.LayoutVersion = value; }

		[DefaultValue(true)]
		[Description("Czy zapisywać sortowanie?")]
		public virtual bool StoreSortInfo {
			get {
				return innerStoreSortInfo;
			}
			set {
				innerStoreSortInfo = value;
			}
		}

		/// <summary>
		/// XtraSerializationVisibility.Hidden keeps this flag itself out of saved layouts.
		/// </summary>
		[XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
		[Description("Czy zapisywać widoczność wiersza automatycznego filtra?")]
		[DefaultValue(false)]
		public virtual bool StoreShowAutoFilterRow {
			get {
				return innerStoreShowAutoFilterRow;
			}
			set {
				innerStoreShowAutoFilterRow = value;
			}
		}

		/// <summary>
		/// Content visibility with the Cached flag makes the serializer restore into the existing
		/// column-layout object instead of replacing it.
		/// </summary>
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cached)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public new OptionsColumnLayout Columns => base.Columns;

		/// <summary>
		/// This member and the three after it keep the base value and only change browsing, default
		/// and serialization attributes.
		/// </summary>
		[XtraSerializableProperty]
		[DefaultValue(false)]
		[Browsable(false)]
		public new bool StoreAllOptions { get => base.StoreAllOptions; set => base.StoreAllOptions = value; }

		[DefaultValue(false)]
		[XtraSerializableProperty]
		[Browsable(false)]
		public new bool StoreAppearance { get => base.StoreAppearance; set => base.StoreAppearance = value; }

		[DefaultValue(true)]
		[XtraSerializableProperty]
		[Browsable(false)]
		public new bool StoreDataSettings { get => base.StoreDataSettings; set => base.StoreDataSettings = value; }

		[DefaultValue(true)]
		[XtraSerializableProperty]
		[Browsable(false)]
		public new bool StoreVisualOptions { get => base.StoreVisualOptions; set => base.StoreVisualOptions = value; }
	}
}
