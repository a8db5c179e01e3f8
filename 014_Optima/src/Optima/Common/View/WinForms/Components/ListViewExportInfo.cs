/*
 * Immutable value holding the options for one list export: whether to include only selected items,
 * the list export type and an optional view export type, all fixed at construction.
 */
#region

using System;

#endregion

namespace Optima.Common.View.WinForms.Components
{
	public struct ListViewExportInfo
	{
		private readonly ListExportType exportType;
		private readonly ViewExportType viewExportType;
		private readonly Boolean selectedOnly;

		/// <summary>
		/// Callers passing only two arguments get ViewExportType.Undefined; a default-constructed
		/// struct instead holds false and each enum's zero value.
		/// </summary>
		public ListViewExportInfo(Boolean selectedOnly, ListExportType exportType, ViewExportType viewExportType = ViewExportType.Undefined )
		{
			this.exportType = exportType;
			this.viewExportType = viewExportType;
			this.selectedOnly = selectedOnly;
		}
		public ListExportType ExportType
		{
			get { return this.exportType; }
		}
		public ViewExportType ViewExportType
		{
			get { return this.viewExportType; }
		}
		public Boolean SelectedOnly
		{
			get { return selectedOnly; }
		}
	}
}
