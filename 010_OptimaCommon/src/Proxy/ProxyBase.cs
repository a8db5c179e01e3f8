/*
 * Wraps one item of type T and raises PropertyChanged and ItemChanged for it, unless a suspend
 * counter is above zero. Child proxies made through NewProxy are stored by name and are suspended
 * and resumed with their parent, so a nested set of proxies pauses and resumes as one. Equality
 * and hashing look through every proxy layer to the innermost item; when that item is a T with a
 * record identity, they compare by ID. Adding and removing event handlers uses lock-free
 * compare-and-swap loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Optima.Common.Helpers;

namespace Optima.Common.Proxy
{
    [DebuggerTypeProxy(typeof(ProxyBaseDebugView<>))]
    public class ProxyBase<T> : IProxy<T>, IProxyBase, INotifyPropertyChanged, IDisposable, IProxy, IEquatable<T>
    {
        private readonly T _item;

        private readonly ProxyProviderBase _proxyProvider;

        /// <summary>
        /// Child proxies keyed by the property or method name they were made for. A later NewProxy
        /// under the same name replaces the earlier entry, so only the latest child is suspended
        /// and resumed.
        /// </summary>
        private readonly Dictionary<string, IProxy> _childProxies;

        /// <summary>
        /// Nesting depth of SuspendBinding calls; events fire only while it is zero. Example: two
        /// SuspendBinding calls give 2, the first ResumeBinding gives 1 and raises nothing, and the
        /// second gives 0 and raises ItemChanged.
        /// </summary>
        private int _suspendCount;

        private object _tag;

        private object _tag2 = null;

        private EventHandler _itemChanged = null;

        private PropertyChangedEventHandler _propertyChanged = null;

        public T Item => _item;

        object IProxy.Item => Item;

        public event EventHandler ItemChanged
        {
            add
            {
                // Reads the current list and builds a combined copy, which is stored only if the
                // field still holds the list that was read. If another thread changed the field
                // meanwhile, CompareExchange returns the newer list and the loop retries on it, so
                // no concurrent subscription is lost.
                EventHandler eventHandler = _itemChanged;
                EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref _itemChanged, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}
			remove
            {
                // Same retry loop as add, removing the handler from the latest list.
                EventHandler eventHandler = _itemChanged;
                EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref _itemChanged, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, value2, propertyChangedEventHandler2);
				}
				while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, value2, propertyChangedEventHandler2);
				}
				while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
			}
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        public object Tag2
        {
            get
            {
                return _tag2;
            }
            set
            {
                _tag2 = value;
            }
        }

        public bool BindingSuspended => _suspendCount != 0;

        public ProxyBase(T item, ProxyProviderBase proxyProvider)
        {
            _childProxies = new Dictionary<string, IProxy>();
			_item = item;
            _proxyProvider = proxyProvider;
        }

        /// <summary>
        /// Each call suspends every registered child once and then raises this proxy's own counter,
        /// so the parent and its children go one level deeper together.
        /// </summary>
        public void SuspendBinding()
        {
            _childProxies.Values.ForEach(SuspendChildBinding);
			_suspendCount++;
        }

        static void SuspendChildBinding(IProxy p)
        {
            p.SuspendBinding();
        }

        /// <summary>
        /// The counter is decremented only when it is above zero, so it never goes negative.
        /// Children are still resumed and OnItemChanged still runs, but that stays silent while the
        /// counter is above zero. ItemChanged therefore fires only on the call that reaches zero,
        /// or on a call made when nothing was suspended.
        /// </summary>
        public void ResumeBinding()
        {
            if (_suspendCount > 0)
            {
                _suspendCount--;
            }
            _childProxies.Values.ForEach(ResumeChildBinding);
			OnItemChanged();
        }

        static void ResumeChildBinding(IProxy p)
        {
            p.ResumeBinding();
        }

        public void OnPropertyChanged(string propertyName)
        {
            if (!BindingSuspended && _propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This check only skips the loop; the single-name overload checks the counter again for
        /// each name.
        /// </summary>
        public void OnPropertyChanged(params string[] propertyNames)
        {
            if (!BindingSuspended)
            {
                foreach (string propertyName in propertyNames)
                {
                    OnPropertyChanged(propertyName);
                }
            }
        }

        public void OnItemChanged()
        {
            if (!BindingSuspended && _itemChanged != null)
            {
                _itemChanged(this, EventArgs.Empty);
            }
        }

        protected TS GetRealItem<TS>(TS o)
        {
            return ProxyExtensions.GetRealItem(o);
		}

		/// <summary>
		/// A result that is not IProxy is returned as it is and is not tracked. A tracked child
		/// gets one SuspendBinding per current suspend level: with _suspendCount at 2 it is
		/// suspended twice, and it raises events again only after both parent ResumeBinding calls.
		/// </summary>
		protected TS NewProxy<TS>(TS o, string property)
		{
			var result = _proxyProvider.NewProxy(o);
            var pr = result as IProxy;
            if (pr == null)
            {
                return result;
            }
            _childProxies[property] = pr;
			for (int j = 0; j < _suspendCount; j++)
			{
				pr.SuspendBinding();
			}
			return result;
		}

		/// <summary>
		/// Only forgets the child proxies; the item and the event subscribers stay as they are.
		/// </summary>
		public void Dispose()
        {
            _childProxies.Clear();
        }

        /// <summary>
        /// Implementacja IEquatable.
        /// </summary>
        public bool Equals(T other)
        {
            return this.Equals((object) other);
        }

        /// <summary>
        /// Both sides are first unwrapped through every proxy layer. When both inner objects are T
        /// and CDNBase.IIdentity, they are equal by ID alone, so two distinct objects for the same
        /// record match. Otherwise object.Equals decides, which also treats two nulls as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            object obj1 = ProxyExtensions.GetRealItem((object)this);
            object obj2 = ProxyExtensions.GetRealItem(obj);
            if (obj1 is T 
                && obj2 is T
                && obj1 is CDNBase.IIdentity
                && obj2 is CDNBase.IIdentity)
            {
                return ((CDNBase.IIdentity) obj1).ID == ((CDNBase.IIdentity) obj2).ID;
            }
            return object.Equals(obj1, obj2);
        }

        public override int GetHashCode()
        {
            // The hash follows Equals: the ID for items of type T with a record identity,
            // otherwise the fully unwrapped item.
            object obj1 = ProxyExtensions.GetRealItem((object)this);
            if (obj1 is T && obj1 is CDNBase.IIdentity)
            {
                return ((CDNBase.IIdentity) obj1).ID.GetHashCode();
            }
            return obj1 == null ? 0 : obj1.GetHashCode();
        }

        /// <summary>
        /// The first check compares references, because both operands are object there. After the
        /// null checks, Equals unwraps and compares, so a proxy compared with its own inner item is
        /// equal.
        /// </summary>
        public static bool operator ==(ProxyBase<T> a, object b)
        {
            if ((object)a == b)
            {
                return true;
            }
            if ((object)a == null || b == null)
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ProxyBase<T> a, object b)
        {
            return !(a == b);
        }
    }

	/// <summary>
	/// Debugger display for ProxyBase that shows only the wrapped Item and hides the proxy field.
	/// </summary>
	internal class ProxyBaseDebugView<T>
	{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ProxyBase<T> _proxy;

		public T Item => _proxy.Item;

		public ProxyBaseDebugView(ProxyBase<T> proxy)
		{
			_proxy = proxy;
		}
	}
}
