/*
 * Carries the context for picking an edit view: the edit mode, the optional edit and add causes,
 * and the current item, all fixed at construction. It also holds a ViewId, which is the only
 * member with a setter, so a handler can replace the value the arguments were created with.
 */
using System;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Method <see cref="GetEditViewIdDelegate"/> arguments
	/// </summary>
	/// <remarks><preliminary/></remarks>
	public class GetEditViewIdEventArgs : EventArgs
	{
		private ViewId viewId;
		private readonly EditMode mode;
		/// <summary>
		/// Both causes are nullable, and the constructor does not require either one to be set.
		/// </summary>
		private readonly ListEventArgs.EditCause? editCause;
		private readonly ListEventArgs.AddCause? addCause;
		private readonly object currentItem;

		/// <remarks><preliminary/></remarks>
		public GetEditViewIdEventArgs(ViewId viewId, EditMode mode, ListEventArgs.EditCause? editCause,
			ListEventArgs.AddCause? addCause, object currentItem)
		{
			this.ViewId = viewId;
			this.mode = mode;
			this.editCause = editCause;
			this.addCause = addCause;
			this.currentItem = currentItem;
		}

		/// <remarks><preliminary/></remarks>
		public ViewId ViewId
		{
			get { return viewId; }
			set { viewId = value; }
		}

		/// <remarks><preliminary/></remarks>
		public EditMode Mode
		{
			get { return mode; }
		}

		/// <remarks><preliminary/></remarks>
		public ListEventArgs.EditCause? EditCause
		{
			get { return editCause; }
		}

		/// <remarks><preliminary/></remarks>
		public ListEventArgs.AddCause? AddCause
		{
			get { return addCause; }
		}

		/// <remarks><preliminary/></remarks>
		public object CurrentItem
		{
			get { return currentItem; }
		}
	}
}
