/*
 * Event data for a view-link click: it holds the target ViewId and an optional parameter, both
 * fixed by the constructor.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpViewLinkClickEventArgs : EventArgs {
		private readonly ViewId _viewId;
		private readonly object _parameter;
		public OpViewLinkClickEventArgs(ViewId viewId, object parameter) {
			_viewId = ViewId.NoView;
			_viewId = viewId;
			_parameter = parameter;
		}
		public ViewId ViewId => _viewId;
		public object Parameter => _parameter;
	}
}
