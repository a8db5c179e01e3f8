using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs wspierający operacje drag&drop dla TreeList.
	/// </summary>
	public interface ITreeNodeDragDropControl
	{
		/// <summary>
		/// NodeDragDrop is raised only while this is true.
		/// </summary>
		bool NodeDragDropEnabled { get; set; }

		event EventHandler<TreeNodeDragDropEventArgs> NodeDragDrop;
	}
}
