/*
 * Extends ILog with eight events that a progress view can subscribe to. A stop can be requested
 * both through RequestStop() and through the writable RequestingStop flag. NewestLoggedEvents is
 * paired with UpdateNewestLoggedEvents, and the interface also stores a Point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	public interface IProgressLog : ILog, ILogBase<ILog>, ILogBase
	{
		event EventHandler ProgressStopped;

		event EventHandler Refresh;

		event EventHandler<EventChangedEventArgs> AppendedEvent;

		event EventHandler LevelOpened;

		event EventHandler<EventChangedEventArgs> LevelClosed;

		event EventHandler TitleChanged;

		event EventHandler OperationDescriptionChanged;

		event EventHandler Stopping;

		void RequestStop();

		bool RequestingStop { get; set; }

		IList<Event> NewestLoggedEvents { get; }

		void UpdateNewestLoggedEvents();

		void OnShown();

		void OnViewsClosed();

		Point LogProgressLocation { get; set; }
	}
}
