/*
 * Extension helpers for grid views: one lists bound DataRows in view order, the other finds the
 * row handle next to the focused row.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace Optima.Common.View.WinForms.Controls
{
	public static class GridViewExtensions
	{
		/// <summary>
		/// Walks indices 0 to DataRowCount - 1, so the view's sorting and filtering set the order;
		/// server mode or any non-data row throws InvalidOperationException.
		/// </summary>
		public static DataRow[] GetDataRowsConsideringViewOrder( this OpGridViewBase view )
		{
			if ( view.IsServerMode )
			{
				throw new System.InvalidOperationException( "Grid must be in client mode" );
			}

			var result = new List<DataRow>();
			for ( var i = 0; i < view.DataRowCount; i++ )
			{
				if ( view.IsDataRow( i ) )
				{
					result.Add( view.GetDataRow( i ) );
				}
				else
				{
					throw new System.InvalidOperationException( "Row is not DataRow" );
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// With cyclic, stepping past either end wraps: with the last of 10 rows focused, next
		/// gives 10, which becomes 0. Any handle that isn't a data row is returned as int.MinValue.
		/// </summary>
		public static int GetNearRowHandle( this GridView view, bool next, bool cyclic )
		{
			int newHandle = view.FocusedRowHandle + ( next ? 1 : -1 );
			if ( cyclic )
			{
				if ( newHandle < 0 )
				{
					newHandle = view.DataRowCount - 1;
				}
				else if ( newHandle >= view.DataRowCount )
				{
					newHandle = 0;
				}
			}

			if ( !view.IsDataRow( newHandle ) )
			{
				newHandle = int.MinValue;
			}

			return newHandle;
		}
	}
}
