using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs wspierający operacje drag&drop dla ListGrid.
	/// </summary>
	public interface IRowDragDropControl
	{
		/// <summary>
		/// RowDragDrop is raised only while this is true.
		/// </summary>
		bool RowDragDropEnabled { get; set; }

		event EventHandler<ListRowDragDropEventArgs> RowDragDrop;
	}
}
