/*
 * Abstract base for objects that expose keyed values as properties. The TypeDescriptionProvider
 * attribute routes descriptors through KeyTypeDescriptionProvider, so binding sees each key as a
 * KeyPropertyDescriptor that calls GetValue and SetValue here, while subclasses store the values
 * through GetValue and SetValueCore. Binding, notification and event members forward to the
 * wrapped object when it implements IProxy, and otherwise do nothing or return null or false.
 */
using System;
using System.ComponentModel;
using Optima.Common.Proxy;


namespace Optima.Common.Wrappers
{
	[TypeDescriptionProvider(typeof(KeyTypeDescriptionProvider))]
	public abstract class KeyWrapperBase : IDisposable, IProxy
	{
		#region ctor

		readonly IProxy proxy;
		protected KeyWrapperBase(object wrappedObject)
		{
			proxy = wrappedObject as IProxy;
		}

		#endregion

		#region IProxy

		protected bool IsProxy => proxy != null;

		#region data

		protected internal abstract object GetValue(string key);
		protected internal abstract void SetValueCore(string key, object value);

		protected internal void SetValue(string key, object value)
		{
			// Both sides are typed object, so this compares references: only a different instance
			// is written and announced.
			if (GetValue(key) != value)
			{
				SetValueCore(key, value);
				OnPropertyChanged(key);
			}
		}

		#endregion

		#region hahs

		private object tag;
		object tag2;

		public object Item => !IsProxy ? null : proxy.Item;

		public object Tag { get { return tag; } set { tag = value; } }

		public object Tag2 { get { return tag2; } set { tag2 = value; } }

		public bool BindingSuspended => !IsProxy ? false : proxy.BindingSuspended;

		public void SuspendBinding()
		{
			if (IsProxy) proxy.SuspendBinding();
		}

		public void ResumeBinding()
		{
			if (IsProxy) proxy.ResumeBinding();
		}

		public void OnPropertyChanged(string propertyName)
		{
			// The proxy must also implement IProxyBase, otherwise this cast throws
			// InvalidCastException.
			if (IsProxy)
				((IProxyBase)proxy).OnPropertyChanged(propertyName);
		}

		public void OnPropertyChanged(params string[] propertyNames)
		{
			if (IsProxy)
				((IProxyBase)proxy).OnPropertyChanged(propertyNames);
		}

		public void OnItemChanged()
		{
			if (IsProxy)
				proxy.OnItemChanged();
		}

		#endregion

		#region events

		public event EventHandler ItemChanged
		{
			// Without a proxy the handler is dropped and never raised.
			add { if (IsProxy) proxy.ItemChanged += value; }
			remove { if (IsProxy) proxy.ItemChanged -= value; }
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { if (IsProxy) proxy.PropertyChanged += value; }
			remove { if (IsProxy) proxy.PropertyChanged -= value; }
		}

		#endregion

		#endregion

		public abstract void Dispose();
	}
}
