/*
 * Loads or creates one COM item from a collection obtained through an ADO session, and caches that
 * item together with the filter that found it. The constructors set some mix of collection,
 * collection id, key field, filter, item and clone flag. When no collection was supplied, it is
 * created from the session on first use. CurrentItem does the work: it returns the cached item,
 * looks one up by filter, or adds a new one when there is no filter. It can also swap the item for
 * a copy added to the collection. LoadItem and its variants change the filter and drop the cache.
 */
using log4net;
using System.ComponentModel;
using System.Runtime.InteropServices;
using CDNBase;

namespace Optima.Common
{
	public class OptimaComLoader
	{
		private readonly IAdoSession _session;
		private ICollection _collection;
		[Localizable(false)]
		private readonly string _collectionId;
		private object _object;
		private string _filter;
		private readonly string _keyField;
		private bool _clone;
		private static readonly ILog _log = LogManager.GetLogger(typeof (OptimaComLoader));
		private COMException _lastException;

		public OptimaComLoader(IAdoSession session, [Localizable(false)] string collectionId)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collectionId = collectionId;
		}

		public OptimaComLoader(IAdoSession session, string collectionId, string keyField) : this(session, collectionId, keyField, null)
		{
		}

		public OptimaComLoader(IAdoSession session, [Localizable(false)] string collectionId, [Localizable(false)] string keyField, object itemKey)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collectionId = collectionId;
			_keyField = keyField;
			if (itemKey != null)
			{
				// For example, keyField "ID" and itemKey 5 give the filter "ID = 5". A null key
				// leaves the filter empty, so CurrentItem adds a new item instead.
				_filter = string.Format("{0} = {1}", keyField, itemKey);
			}
		}

		public OptimaComLoader(IAdoSession session, string collectionId, string keyField, object itemKey, bool clone) : this(session, collectionId, keyField, itemKey)
		{
			_clone = clone;
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, object item, bool clone)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collection = collection;
			_object = item;
			_clone = clone;
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, string collectionId, object item)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collection = collection;
			_collectionId = collectionId;
			_object = item;
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, string collectionId, string keyField) : this(session, collection, keyField)
		{
			_collectionId = collectionId;
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, string collectionId, object item, string keyField, object itemKey)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collection = collection;
			_collectionId = collectionId;
			_object = item;
			_keyField = keyField;
			if (itemKey != null)
			{
				_filter = string.Format("{0} = {1}", keyField, itemKey);
			}
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, string collectionId, object item, string keyField, object itemKey, bool clone) : this(session, collection, collectionId, item, keyField, itemKey)
		{
			_clone = clone;
		}

		public OptimaComLoader(IAdoSession session, ICollection collection, string keyField)
		{
			_collectionId = string.Empty;
			_filter = string.Empty;
			_keyField = string.Empty;
			_session = session;
			_collection = collection;
			_keyField = keyField;
		}

		public object CurrentItem
		{
			get
			{
				// A failed lookup stays failed: the stored exception is rethrown on every access
				// until LoadItem is called with a different filter, which clears it.
				if (_lastException != null)
				{
					_log.Warn("Kolejne próba załadowania błędnego elementu " + LogStateText(), _lastException);
					throw _lastException;
				}
				if (_object == null)
				{
					// No filter means no existing item is wanted, so a new one is added to the
					// collection.
					if (string.IsNullOrEmpty(_filter))
					{
						_object = Collection.AddNew(null);
						_log.InfoFormat("Dodanie do kolekcji {0}", LogStateText());
					}
					else
					{
						try
						{
							_object = Collection[_filter];
						}
						catch (COMException ex)
						{
							_lastException = ex;
							_log.Warn("Nieudane ładowanie elementu " + LogStateText(), ex);
							throw;
						}
					}
				}
				// Cloning happens once: the loaded item is passed to AddNew to add a copy, and the
				// flag and filter are cleared. A later LoadItem with the old filter then sees a
				// change and reloads the original.
				if (_clone)
				{
					_object = Collection.AddNew(_object);
					_clone = false;
					_filter = string.Empty;
				}
				return _object;
			}
		}

		private string LogStateText()
		{
			return string.Format("collectionId={0}, filter={1}, clone={2}", _collectionId, _filter, _clone);
		}

		public ICollection Collection
		{
			get
			{
				// Created lazily from the session by collection id and reused by every later call.
				return _collection ?? (_collection = (ICollection)_session.CreateObject(_collectionId, null));
			}
		}

		public IAdoSession Session
		{
			get
			{
				return _session;
			}
		}

		public object LoadItem(string filter)
		{
			// The same filter keeps the cached item and any stored failure; a new filter forces a
			// fresh lookup on the next CurrentItem access.
			if (_filter != filter)
			{
				_filter = filter;
				_object = null;
				_lastException = null;
			}
			return CurrentItem;
		}

		public object LoadItemByKey(object key)
		{
			return LoadItem($"{_keyField} = {key}");
		}

		public object LoadItem(string field, object value)
		{
			return LoadItem($"{field} = {value}");
		}

		public object LoadedItem
		{
			get
			{
				return _object;
			}
		}

		/// <summary>
		/// Only the item is dropped; the filter and any stored failure stay, so the next
		/// CurrentItem access repeats the same lookup.
		/// </summary>
		public void ClearLoadedItem()
		{
			_object = null;
		}
	}
}
