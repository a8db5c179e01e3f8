/*
 * Saves and restores the State of an object, and of the objects reachable through its read-only
 * properties. The constructor first finds those child objects by reflection and builds a child
 * StateManager for each one. Only then does it take an optional first snapshot. Each save,
 * restore, accept and release call works on this manager's own object and then passes down to
 * every child. SaveStateMethod decides whether snapshots sit in one slot or on a stack. In the
 * all-interfaces search modes each child keeps a parent link, which stops the search at objects
 * already higher in the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Optima.Common.Proxy;

namespace Optima.Common.Helpers
{
	public class StateManager
	{
		public enum SaveStateMethod
		{
			/// <summary>
			/// Keeps every snapshot on the stack until it is popped.
			/// </summary>
			AllStateHistory,
			/// <summary>
			/// Keeps at most two snapshots: the first one at the bottom and the latest one on top.
			/// </summary>
			FirstAndLastState,
			/// <summary>
			/// Keeps one snapshot in _savedState and never creates the stack.
			/// </summary>
			OnlyLastState
		}

		private CDNBase.IStateable _stateable;
		private object _obj;
		private SaveStateMethod _saveStateMethod;
		private object _savedState;
		/// <summary>
		/// Null in OnlyLastState mode, so every use of it must first check the mode.
		/// </summary>
		private Stack<object> _stateHistory;
		private List<StateManager> _innerManagers;
		private string _name = string.Empty;
		private readonly StateManager ParentManager;
		private readonly SearchStatePropertyMode SearchStatePropertyInAllInterfaces;

		public StateManager(object stateable, SaveStateMethod saveStateMethod, bool saveState)
		{
			this._name = string.Empty;
			InitManager(stateable, saveStateMethod, saveState);
		}

		public StateManager(object stateable, SaveStateMethod saveStateMethod, bool saveState, SearchStatePropertyMode searchStatePropertyInAllInterfaces)
		{
			this._name = string.Empty;
			this.SearchStatePropertyInAllInterfaces = searchStatePropertyInAllInterfaces;
			InitManager(stateable, saveStateMethod, saveState);
		}

		public StateManager(StateManager parentManager, object stateable, SaveStateMethod saveStateMethod, bool saveState)
		{
			this._name = string.Empty;
			this.ParentManager = parentManager;
			InitManager(stateable, saveStateMethod, saveState);
		}

		public StateManager(StateManager parentManager, object stateable, SaveStateMethod saveStateMethod, bool saveState, SearchStatePropertyMode searchStatePropertyInAllInterfaces)
		{
			this._name = string.Empty;
			this.ParentManager = parentManager;
			this.SearchStatePropertyInAllInterfaces = searchStatePropertyInAllInterfaces;
			InitManager(stateable, saveStateMethod, saveState);
		}

		private void InitManager(object stateable, SaveStateMethod saveStateMethod, bool saveState)
		{
			_obj = stateable;
			_stateable = stateable as CDNBase.IStateable;
			_saveStateMethod = saveStateMethod;
			if (saveStateMethod != SaveStateMethod.OnlyLastState)
				_stateHistory = new Stack<object>();
			// stateable must not be null, because ToString is called on it here; child managers
			// later replace this name with their property name.
			Name = stateable.ToString();
			// Children must exist before SaveState runs, so that the first save reaches them
			// through InnerManagersAction.
			SearchStateableInnerObject();
			if (saveState)
				SaveState();
		}

		public StateManager(object stateable, SaveStateMethod saveStateMethod)
			: this(stateable, saveStateMethod, true)
		{
		}

		public StateManager(object stateable)
			: this(stateable, SaveStateMethod.FirstAndLastState)
		{
		}

		public StateManager(CDNBase.IStateable stateable, SaveStateMethod saveStateMethod)
			: this((object)stateable, saveStateMethod)
		{
		}

		public StateManager(CDNBase.IStateable stateable)
			: this(stateable, SaveStateMethod.FirstAndLastState)
		{
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public object Stateable
		{
			get { return _obj; }
		}

		public bool HasInnerManagers
		{
			// Checks the field rather than InnerManagers, because that getter would create an
			// empty list and make this always true.
			get { return _innerManagers != null; }
		}

		private List<StateManager> InnerManagers
		{
			get { return _innerManagers ?? (_innerManagers = new List<StateManager>()); }
		}

		public void InnerManagersAction(Action<StateManager> action)
		{
			if (this.HasInnerManagers)
				this.InnerManagers.ForEach(m => action(m));
		}

		public void SaveState()
		{
			if (_saveStateMethod == SaveStateMethod.OnlyLastState)
			{
				_savedState = GetState();
			}
			else 
			{
				// Example in FirstAndLastState: saving A, then B, gives [A,B]; saving C pops B and
				// pushes C, giving [A,C].
				if (_saveStateMethod == SaveStateMethod.FirstAndLastState)
					if (_stateHistory.Count > 1)
						_stateHistory.Pop();
				_stateHistory.Push(GetState());
			}
			InnerManagersAction(m => m.SaveState());
		}

		public void RestoreState()
		{
			CheckIfStateHistorySaved();
			// Pops the top snapshot, so repeated restores step back through the history. In
			// OnlyLastState the same slot is reused and is not cleared.
			SetState(_saveStateMethod == SaveStateMethod.OnlyLastState ? _savedState : _stateHistory.Pop());
			InnerManagersAction(m => m.RestoreState());
		}

		public void AcceptState()
		{
			if (_saveStateMethod == SaveStateMethod.OnlyLastState)
				_savedState = null;
			else if (_stateHistory.Count > 1)
				_stateHistory.Pop();
			InnerManagersAction(m => m.AcceptState());
		}

		public void ReleaseState()
		{
			if (_saveStateMethod == SaveStateMethod.OnlyLastState)
				_savedState = null;
			else
				_stateHistory.Clear();
			InnerManagersAction(m => m.ReleaseState());
		}

		public void RestoreFirstState()
		{
			CheckIfStateHistorySaved();
			if (_saveStateMethod == SaveStateMethod.OnlyLastState)
				SetState(_savedState);
			else
			{
				// LINQ Last on a Stack enumerates from top to bottom, so this is the earliest
				// snapshot pushed.
				SetState(_stateHistory.Last());
				_stateHistory.Clear();
			}
			InnerManagersAction(m => m.RestoreFirstState());
		}

		private void CheckIfStateHistorySaved()
		{
			// In OnlyLastState nothing is checked; a null _savedState is quietly ignored by
			// SetState.
			if ((_saveStateMethod != SaveStateMethod.OnlyLastState) && (_stateHistory.Count == 0))
				throw new ArgumentException("No state saved to restore");
		}

		private object GetState()
		{
			if (_stateable != null)
				return IsPropertyInClientCollection() ? null : _stateable.State;
			else
				return _obj.GetProperty("State");
		}

		private void SetState(object value)
		{
			// A null snapshot never overwrites the current state.
			if (value != null)
				if (_stateable != null)
				{
					if (IsPropertyInClientCollection())
						return;
					_stateable.State = value;
				}
				else
					_obj.SetProperty("State", value);
		}

		private bool IsPropertyInClientCollection()
		{
			return SearchStatePropertyInAllInterfaces == SearchStatePropertyMode.InAllInterfacesExcludingClientCollections
				&& _stateable is CDNBase.ClientCollection;
		}

		/// <summary>
		/// Each public property of the runtime type that passes FilterPropertyInReadOnly with a
		/// non-null value becomes a child manager. The child is created with saveState false; the
		/// parent's cascade saves it later.
		/// </summary>
		private void SearchStateableInnerObject()
		{
			foreach (var p in _obj.GetType().GetProperties())
			{
				object value = null;
				if (FilterPropertyInReadOnly(p, out value))
					if (value != null)
						if (IsSearchStatePropertyInAllInterfaces())
						{
							// Skips values that are this object or any ancestor's object, which
							// stops endless recursion through back-references.
							if (IsNotInOldManagersTree(value))
							{
								var stateManager = new StateManager(this, value, _saveStateMethod, false, this.SearchStatePropertyInAllInterfaces);
								stateManager.Name = p.Name;
								this.InnerManagers.Add(stateManager);
							}
						}
						else
						{
							// No parent link is passed here, so this path has no cycle check.
							var stateManager = new StateManager(value, _saveStateMethod, false, this.SearchStatePropertyInAllInterfaces);
							stateManager.Name = p.Name;
							this.InnerManagers.Add(stateManager);
						}
			}
		}

		private bool IsSearchStatePropertyInAllInterfaces()
		{
			return SearchStatePropertyInAllInterfaces == SearchStatePropertyMode.InAllInterfaces 
				|| SearchStatePropertyInAllInterfaces == SearchStatePropertyMode.InAllInterfacesExcludingClientCollections;
		}

		private bool IsNotInOldManagersTree(object value)
		{
			// Compares by reference, since both operands are typed object.
			var result = Stateable == value;
			var parent = ParentManager;
			while (!result && (parent != null))
			{
				if (parent.Stateable == value)
					result = true;
				else
					parent = parent.ParentManager;
			}
			return !result;
		}

		private bool FilterPropertyInReadOnly(PropertyInfo p, out object value)
		{
			value = null;
			// Only readable, non-writable, non-indexed properties are looked at.
			var result = IsPropertyReadOnly(p) && !IsIndexerProperty(p);
			if (result)
			{
				var interfaces = p.PropertyType.GetAllInterfaces();
				// Collections are tested first; if that test fails, the search mode picks which
				// other test runs.
				if (IsCollectionWithState(interfaces, p, out value))
					return true;
				if (IsSearchStatePropertyInAllInterfaces())
					return IsPropertyInComObjectWithPropertyGetValue(p, out value);
				else
					return IsInEmbeddedProperty(interfaces, p, out value);
			}
			return false;
		}

		private bool IsIndexerProperty(PropertyInfo p)
		{
			return p.GetIndexParameters().Length > 0;
		}

		private bool IsPropertyReadOnly(PropertyInfo p)
		{
			return p.CanRead && !p.CanWrite;
		}

		private bool IsCollectionWithState(IEnumerable<Type> interfaces, PropertyInfo p, out object value)
		{
			CDNBase.IClientCollection collection = null;
			value = null;
			try
			{
				// The ComHelper.Try result decides the branch; the cast gives null for values that
				// are not IClientCollection.
				if (interfaces.Contains(typeof(CDNBase.ICollection)) && Helpers.ComHelper.Try(() => collection = p.GetValue(_obj, null) as CDNBase.IClientCollection))
				{
					value = collection;
					if (IsSearchStatePropertyInAllInterfaces())
					{
						// In all-interfaces mode a collection counts only if it is stateable and
						// its State can be read; otherwise this falls through to false.
						if (collection is CDNBase.IStateable)
						{
							object tmpState = null;
							if (!Helpers.ComHelper.Try(() => tmpState = (collection as CDNBase.IStateable).State))
								return false;
							return true;
						}
					}
					else
						return collection != null;
				}
			}
			catch (TargetInvocationException)
			{
			}
			return false;
		}

		private bool IsInEmbeddedProperty(IEnumerable<Type> interfaces, PropertyInfo p, out object value)
		{
			value = null;
			// The type counts if it implements IStateable or has any property named State,
			// readable or not.
			if (interfaces.Contains(typeof(CDNBase.IStateable)) 
				|| p.PropertyType.GetProperties().Select(c => c.Name).Contains("State")) 
			{
				object propValue = null;
				Helpers.ComHelper.Try(() => propValue = p.GetValue(_obj, null));
				value = propValue;
				// Returns true even when the read failed; the null value is then skipped by the
				// caller.
				return true;
			}
			return false;
		}

		private bool IsPropertyInComObjectWithPropertyGetValue(PropertyInfo p, out object value)
		{
			value = null;
			object propValue = null;
			if (IsNeedToCheckPropertyTypeStateable(p.PropertyType))
			{
				bool ok = false;
				try
				{
					propValue = p.GetValue(_obj, null);
					ok = true;
				}
				catch (System.Runtime.InteropServices.COMException)
				{
				}
				catch (System.NotImplementedException)
				{
				} 
				catch (Exception ex)
				{
					// Reflection wraps getter exceptions in TargetInvocationException, so COM and
					// not-implemented failures are also recognised as the inner exception.
					if ((!(ex.InnerException is System.Runtime.InteropServices.COMException))
						&& (!(ex.InnerException is System.NotImplementedException)))
					{
						throw ex;
					}
				}
				// A stateable value whose State cannot be read is rejected, because GetState would
				// fail later.
				if (ok && (propValue is CDNBase.IStateable))
				{
					ok = false;
					try
					{
						var tmpValue = (propValue as CDNBase.IStateable).State;
						ok = true;
					}
					catch (System.Runtime.InteropServices.COMException)
					{
					}
					catch (System.NotImplementedException)
					{
					}
					if (!ok)
						return false;
				}
				// If the read failed, value stays null and the caller skips it.
				value = propValue;
				return true;
			}
			return false;
		}

		private bool IsNeedToCheckPropertyTypeStateable(Type t)
		{
			var interfaces = t.GetInterfaces();
			if (interfaces.Contains(typeof(CDNBase.IStateable)))
				return true;
			// Requires State to be both readable and writable, because SetState must assign it.
			var prop = t.GetProperties().Find(p => (p.Name == "State") && p.CanRead && p.CanWrite);
			if (prop != null)
				return true;
			// GetProperties on an interface omits members of the interfaces it inherits, so each
			// base interface is checked recursively.
			if (t.IsInterface)
				foreach (var i in interfaces)
					if (IsNeedToCheckPropertyTypeStateable(i))
						return true;
			return false;
		}

	}
}
