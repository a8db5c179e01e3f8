/*
 * Base log view contract: Log is read/write, Events is set-only, and LogChanged uses the generic
 * EventHandler<EventArgs>.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	public interface ILogView : IPresentableView, IView, IDisposable, ICreationalView
	{
		ILog Log { get; set; }

		IList<Event> Events { set; }

		event EventHandler<EventArgs> LogChanged;

		void RefreshTitle();

		void RefreshLabels();

		void RefreshTime();

		void InitFilter();
	}
}
