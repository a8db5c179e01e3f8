/*
 * Extends the DevExpress grid behavior options with extra permission flags for summaries, editing,
 * cloning, accepting, selecting, serial adding, row preview and layout reset. All of these default
 * to true, and sorting by the first column defaults to false. The constructor resets several base
 * options, and overrides re-declare those options only so their DefaultValue attributes match the
 * new starting values. Assign copies the base options first and then the ten field-backed flags
 * inside one update bracket. The two auto-properties, AllowAutoMoveToLastRow and
 * EnableSummaryFilteringInClientMode, are not copied by Assign.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options {
	public abstract class OpGridOptionsBehaviorBase : GridOptionsBehavior {
		/// <summary>
		/// Field initializers give the permission flags their true defaults before the constructor
		/// body runs; each value matches the DefaultValue attribute on its property.
		/// </summary>
		bool allowSummaries = true;
		bool allowGroupSummaries = true;
		bool allowEditRows = true;
		bool allowCloneRows = true;
		bool allowAcceptRows = true;
		bool allowSelectRows = true;
		bool allowResetLayout = true;
		bool allowAddSerial = true;
		bool allowRowPreview = true;
		bool sortByFirstColumnWhenNoSorting;

		/// <summary>
		/// These values differ from the DevExpress base defaults. They must match the DefaultValue
		/// attributes on the overrides below, or the designer would write them out as changed
		/// values.
		/// </summary>
		protected OpGridOptionsBehaviorBase(OpGridViewBase view) : base(view) {
			AllowIncrementalSearch = true;
			AutoPopulateColumns = false;
			AllowAddRows = DefaultBoolean.True;
			AllowDeleteRows = DefaultBoolean.True;
			CopyToClipboardWithColumnHeaders = false;
		}

		/// <summary>
		/// Gets or sets if end user can use main summaries
		/// </summary>
		[XtraSerializableProperty]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can use main summaries")]
		public virtual bool AllowSummaries {
			get { return allowSummaries; }
			set { allowSummaries = value;}
		}

		/// <summary>
		/// Gets or sets if end user can use group summaries
		/// </summary>
		[XtraSerializableProperty]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can use group summaries")]
		public virtual bool AllowGroupSummaries {
			get { return allowGroupSummaries; }
			// Turning the flag off also sets the view's GroupFooterShowMode to Hidden. Turning it
			// back on does not restore the previous footer mode, so a caller must set that mode
			// again.
			set { allowGroupSummaries = value; if (!allowGroupSummaries) { this.View.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden; } }
		}

		/// <summary>
		/// Gets or sets if end user can view items
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can view items")]
		public virtual bool AllowRowPreview {
			get { return allowRowPreview; }
			set { allowRowPreview = value; }
		}

		/// <summary>
		/// Gets or sets if end user can edit items
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can edit items")]
		public virtual bool AllowEditRows {
			get { return allowEditRows; }
			set { allowEditRows = value; }
		}
		/// <summary>
		/// Gets or sets if end user can accept row by double click or press ENTER key
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can accept row by double click or press ENTER key")]
		public virtual bool AllowAcceptRows {
			get { return allowAcceptRows; }
			set { allowAcceptRows = value; }
		}

		/// <summary>
		/// Gets or sets if end user can clone items
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can clone items")]
		public virtual bool AllowCloneRows {
			get { return allowCloneRows; }
			set { allowCloneRows = value; }
		}

		/// <summary>
		/// Gets or sets if end user can add serial items
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can add serial items")]
		public virtual bool AllowAddSerial {
			get { return allowAddSerial; }
			set { allowAddSerial = value; }
		}

		/// <summary>
		/// Gets or sets if end user can select items
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can select items")]
		public virtual bool AllowSelectRows {
			get { return allowSelectRows; }
			set { allowSelectRows = value; }
		}

		/// <summary>
		/// Gets or sets if end user can reset layout
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Gets or sets if end user can reset layout")]
		public virtual bool AllowResetLayout {
			get { return allowResetLayout; }
			set { allowResetLayout = value; }
		}

		/// <summary>
		/// This override and the three after it only forward to the base class. They exist to carry
		/// a DefaultValue that matches what the constructor sets.
		/// </summary>
		[DefaultValue(DefaultBoolean.True)]
		public override DefaultBoolean AllowAddRows {
			get {
				return base.AllowAddRows;
			}
			set {
				base.AllowAddRows = value;
			}
		}
		[DefaultValue(DefaultBoolean.True)]
		public override DefaultBoolean AllowDeleteRows {
			get {
				return base.AllowDeleteRows;
			}
			set {
				base.AllowDeleteRows = value;
			}
		}
		[DefaultValue(true)]
		public override bool AllowIncrementalSearch {
			get {
				return base.AllowIncrementalSearch;
			}
			set {
				base.AllowIncrementalSearch = value;
			}
		}
		[DefaultValue(false)]
		public override bool AutoPopulateColumns {
			get {
				return base.AutoPopulateColumns;
			}
			set {
				base.AutoPopulateColumns = value;
			}
		}
		/// <summary>
		/// Starts as false, which matches its DefaultValue attribute.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public virtual bool AllowAutoMoveToLastRow {
			get;
			set;
		} = false;

		[DefaultValue(false)]
		[XtraSerializableProperty]
		[Description("Gets or sets whether column captions are copied to the clipboard, when CTRL+C is pressed or the CopyToClipboard method is called.")]
		public override bool CopyToClipboardWithColumnHeaders {
			get {
				return base.CopyToClipboardWithColumnHeaders;
			}
			set {
				base.CopyToClipboardWithColumnHeaders = value;
			}
		}
		[DefaultValue(false)]
		[Description("Gets or sets whether sort automatically by first column when there is no sorting")]
		public virtual bool SortByFirstColumnWhenNoSorting {
			get { return sortByFirstColumnWhenNoSorting; }
			set { sortByFirstColumnWhenNoSorting = value;}
		}

		[DefaultValue(false)]
		[Description("Określa, czy będzie odpalane zdarzenie FilterSummary do filtrowania wierszy dla podsumowań (tylko w trybie klienckim)")]
		public virtual bool EnableSummaryFilteringInClientMode {
			get;
			set;
		}

		/// <summary>
		/// BeginUpdate and EndUpdate group all the assignments into a single change notification.
		/// The as-cast means a plain DevExpress options object copies only the base settings and
		/// leaves these flags untouched.
		/// </summary>
		public override void Assign(BaseOptions options) {
			BeginUpdate();
			try {
				base.Assign(options);
				OpGridOptionsBehaviorBase opt = options as OpGridOptionsBehaviorBase;
				if (opt != null) {
					allowSummaries = opt.AllowSummaries;
					// Writes the field directly, so the setter's side effect is skipped. Copying a
					// false value here does not hide the group footers; base.Assign just before
					// has already copied the view-level footer mode separately.
					allowGroupSummaries = opt.AllowGroupSummaries;
					allowEditRows = opt.AllowEditRows;
					allowCloneRows = opt.AllowCloneRows;
					allowAcceptRows = opt.AllowAcceptRows;
					allowSelectRows = opt.AllowSelectRows;
					allowResetLayout = opt.AllowResetLayout;
					allowAddSerial = opt.AllowAddSerial;
					allowRowPreview = opt.AllowRowPreview;
					sortByFirstColumnWhenNoSorting = opt.SortByFirstColumnWhenNoSorting;
				}
			} finally {
				// Runs in finally so the update counter stays balanced even if base.Assign throws.
				EndUpdate();
			}
		}
	}
}
