/*
 * Shared proxy contract: disposable, raises property-change and ItemChanged notifications, and
 * carries two untyped Tag slots. Binding can be suspended and resumed, and BindingSuspended
 * reports which of the two states it is in.
 */
using System;

namespace Optima.Common.Proxy
{
	public interface IProxyBase : System.ComponentModel.INotifyPropertyChanged, IDisposable
	{
		object Tag { get; set; }
		object Tag2 { get; set; }
		void SuspendBinding();
		void ResumeBinding();
		bool BindingSuspended { get; }
		void OnPropertyChanged( string propertyName );
		void OnPropertyChanged( params string[] propertyNames );
		void OnItemChanged();
		event EventHandler ItemChanged;
	}
}
