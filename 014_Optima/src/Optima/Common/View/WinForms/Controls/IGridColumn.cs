/*
 * Declares the column contract for list and grid views. IListColumn carries the basics any list
 * column needs: value type, bound field name, display format, filter mode, visibility and the
 * owning data viewer. IGridColumn builds on it with export, printout, customization and
 * default-layout settings for grid columns.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using Optima.Common.View.WinForms.GridSupport;
using System;
using VisualBasic = Microsoft.VisualBasic;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs grid column интерфейсы
	/// </summary>
	public interface IGridColumn : IListColumn
	{
		HorzAlignment DefaultValueAlignment { get; }
		bool ExportAsText { get; set; }
		bool IsCustomizationAllowShow { get; set; }
		string PrefixFieldName { get; }
		int MaxPrintoutWidth { get; set; }
		bool ShowValueAsYesNo { get; }
		bool VisibleInDefaultLayout { get; set; }

		
		
		string GetExportCaption();
		
		bool EditableInEip { get; }
		
		void ApplyAllowShowColumnSetting(bool allowShow, bool columnAllowShowBeforeCustomization);
		
		void SetVisibilityIncludingGrouping(bool visibility);
	}

	/// <summary>
	/// IUserColumn also derives from this base, so code that takes an IListColumn accepts grid
	/// columns and user columns alike.
	/// </summary>
	public interface IListColumn
	{
		Type ColumnType { get; }

		IEditableDataViewer DataViewer { get; }

		DevExpress.Utils.FormatInfo DisplayFormat { get; }

		string FieldName { get; }

		DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }

		bool Visible { get; set; }
	}
}
