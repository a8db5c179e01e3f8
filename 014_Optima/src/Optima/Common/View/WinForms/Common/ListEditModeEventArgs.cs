/*
 * Event data that carries a fixed edit cause and an edit mode that handlers can read and replace.
 */
using System;
using Optima.Common.View.Presenters;

using ListEventArgs = Optima.Common.View.Presenters.ListEventArgs;
namespace Optima.Common.View.WinForms.Common
{
  public class ListEditModeEventArgs : EventArgs
	{
		#region Fields
		private readonly ListEventArgs.EditCause editCause;
		/// <summary>
		/// Holds the enum's default value unless the second constructor or the setter assigns it.
		/// </summary>
		private ListEditMode editMode;
		#endregion

		#region Constructors
		public ListEditModeEventArgs(ListEventArgs.EditCause editCause)
		{
			this.editCause = editCause;
		}

		public ListEditModeEventArgs(ListEventArgs.EditCause editCause, ListEditMode defaultEditMode) : this(editCause)
		{
			editMode = defaultEditMode;
		}
		#endregion

		#region Properties
		public ListEventArgs.EditCause EditCause
		{
			get { return editCause; }
		}

		public ListEditMode EditMode
		{
			get { return editMode; }
			set { editMode = value; }
		}
		#endregion
	}
}
