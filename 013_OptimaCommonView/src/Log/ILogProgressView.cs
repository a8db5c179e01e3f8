/*
 * Progress view contract built on ILogView. RefreshDataSource takes the changed Event plus a
 * levelClosed flag. AllowUserClose is read/write, while Location and Modal are read-only.
 */
using System;
using System.Drawing;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	public interface ILogProgressView : ILogView, IPresentableView, IView, IDisposable, ICreationalView
	{
		event EventHandler Shown;

		bool AllowUserClose { get; set; }

		OpenProgressOptions Options { get; set; }

		void Refresh();

		void RefreshOperation();

		void RefreshDataSource(Event changedEvent, bool levelClosed);

		void AttatchProgress();

		bool AskStop();

		Point Location { get; }

		bool Modal { get; }

		void Stopping();
	}
}
