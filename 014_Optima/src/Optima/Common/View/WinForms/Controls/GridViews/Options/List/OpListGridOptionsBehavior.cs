/*
 * Behavior options for the list grid view that turn on full row-value caching during updates,
 * sorting by the first column when no sort is set, and automatic moves to the last row. The
 * overrides only forward to the base so they can carry DefaultValue attributes.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
	public class OpListGridOptionsBehavior : OpGridOptionsBehaviorBase {

		[System.ComponentModel.DefaultValue(CacheRowValuesMode.CacheAll)]
		public override CacheRowValuesMode CacheValuesOnRowUpdating {
			get => base.CacheValuesOnRowUpdating;
			set => base.CacheValuesOnRowUpdating = value;
		}

		[System.ComponentModel.DefaultValue(true)]
		public override bool SortByFirstColumnWhenNoSorting {
			get => base.SortByFirstColumnWhenNoSorting;
			set => base.SortByFirstColumnWhenNoSorting = value;
		}

		[System.ComponentModel.DefaultValue(true)]
		public override bool AllowAutoMoveToLastRow {
			get => base.AllowAutoMoveToLastRow;
			set => base.AllowAutoMoveToLastRow = value;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpListGridOptionsBehavior(OpGridListView view):base(view) {
			// These values must match the DefaultValue attributes above, because the attributes
			// themselves set nothing.
			CacheValuesOnRowUpdating = CacheRowValuesMode.CacheAll;
			SortByFirstColumnWhenNoSorting = true;
			AllowAutoMoveToLastRow = true;
		}

	}

}
