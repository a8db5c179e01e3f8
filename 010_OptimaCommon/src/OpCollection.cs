/*
 * Wraps a CDNBase collection so that changes to the collection and to single items can be kept or
 * undone through StateManager snapshots. Collection-level snapshots exist only when the wrapped
 * collection is an IClientCollection and the constructor flag is set. Item snapshots live in a
 * dictionary keyed by the item; an entry is created on first save and removed on restore, accept
 * or delete. The usual order is AddNew or SaveState before an edit, then AcceptState to drop the
 * snapshots, or RestoreState or CancelNew to roll back. Initialize probes Count once, and
 * HaveCount then gates index lookups and Reload.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Optima.Common.Helpers;

using CDNBase;
#endregion

namespace Optima.Common
{
    public class OpCollection : System.Collections.ICollection, IEnumerable
    {
        #region private fields
        
        /// <summary>
        /// May be null; Initialize then sets haveCount to false and CopyTo does nothing.
        /// </summary>
        private readonly CDNBase.ICollection collection;
        private readonly bool manageCollectionState;
        private readonly Optima.Common.Helpers.SearchStatePropertyMode searchStatePropertyMode;

        /// <summary>
        /// Stays null unless the collection is an IClientCollection and state management was
        /// requested, so IsCollectionStateManaged checks both conditions.
        /// </summary>
        private Optima.Common.Helpers.StateManager collectionStateManager;
        /// <summary>
        /// One manager per item, created by SaveItemState and removed by ReleaseItemState or
        /// ReleaseAllItemStates.
        /// </summary>
        private readonly Dictionary<object, Optima.Common.Helpers.StateManager> itemStateManagers;
        /// <summary>
        /// Set once in Initialize, depending on whether reading Count threw
        /// NotImplementedException.
        /// </summary>
        private bool haveCount;
        #endregion
		
        public OpCollection(CDNBase.ICollection collection, bool manageCollectionState, Optima.Common.Helpers.SearchStatePropertyMode searchStatePropertyInAllInterfaces)
        {
            itemStateManagers = new Dictionary<object, Optima.Common.Helpers.StateManager>();

            this.collection = collection;
            this.manageCollectionState = manageCollectionState;
            searchStatePropertyMode = searchStatePropertyInAllInterfaces;
            // Runs last because it reads the collection and manageCollectionState fields assigned
            // above.
            Initialize();
        }
        
        public void CopyTo(Array array, int index)
        {
            // Items are written from index onward, so three items copied at index 2 fill slots 2,
            // 3 and 4.
            if (Collection != null)
                foreach (var item in Collection)
                {
                    array.SetValue(item, index);
                    index++;
                }
        }
        public int Count
        {
            get { return Collection.Count; }
        }
        public bool IsSynchronized
        {
            get { return false; }
        }
        public object SyncRoot
        {
            get { return null; }
        }
        public IEnumerator GetEnumerator()
        {
            return Collection.GetEnumerator();
        }
        public CDNBase.ICollection Collection
        {
            get { return collection; }
        }
        public object this[object vIndex]
        {
            get { return Collection[vIndex]; }
        }
        /// <summary>
        /// True, if collection have "Count" property
        /// </summary>
        public bool HaveCount
        {
            get { return haveCount; }
        }
        
        public int GetCollectionNewItemIndex(object item)
        {
            // Assumes the new item was appended at the end, so a Count of 5 gives index 4; the
            // result is -1 when Count is unavailable.
            if (HaveCount)
                return Count - 1;
            else return -1;
        }
        public object AddNew(object vClone)
        {
            // The collection snapshot is taken before the add so that a rollback can undo it, and
            // the item snapshot is taken after, which captures the new item's initial values.
            SaveCollectionState();
            object item = Collection.AddNew(vClone);
            SaveItemState(item);
            return item;
        }
        public object SaveState(object vItem)
        {
            SaveCollectionState();

            SaveItemState(vItem);
            return vItem;
        }
        /// <summary>
        /// Przywraca stan elementu kolekcji
        /// </summary>
        /// <param name="vItem">Element kolekcji</param>
        public void RestoreState(object vItem)
        {
            // A null item rolls back only the collection state.
            if (vItem != null)
            {
                // Restore must run before release, because releasing removes the item's manager.
                RestoreItemState(vItem);
                ReleaseItemState(vItem);
            }
            RestoreCollectionState();
        }

        public void AcceptState()
        {
            // Drops every item snapshot, not just one.
            ReleaseAllItemStates();
            AcceptCollectionState();
        }

        public void AcceptState(object vItem)
        {
            ReleaseItemState(vItem);
            AcceptCollectionState();
        }


        public void CancelNew(object vItem)
        {
            if (vItem != null)
            {
                RestoreItemState(vItem);
                ReleaseItemState(vItem);
                // The item is restored and its snapshot released before the deletion is attempted;
                // Delete's own release then finds no entry and does nothing.
                ComHelper.Try(
                    delegate
                    {
                        Delete(vItem);
                    });
            }
            RestoreCollectionState();
        }
        

        public void Resync(object vWhere)
        {
            Collection.Resync(vWhere);
        }
        public void Delete(object vItem)
        {
            // Releasing first ensures that no snapshot stays in the dictionary for a removed item.
            ReleaseItemState(vItem);
            Collection.Delete(vItem);
        }
        public void SaveCollectionState()
        {
            if (IsCollectionStateManaged())
                collectionStateManager.SaveState();
        }
        public void RestoreFirstCollectionState()
        {
            if (IsCollectionStateManaged())
                collectionStateManager.RestoreFirstState();
        }
        /// <summary>
        /// Przeladowanie kolekcji
        /// </summary>
        public void Reload()
        {
            // Reload is tried only when the Count probe succeeded; a NotImplementedException from
            // Reload is ignored.
            if (HaveCount)
            {
                try
                {
                    var adoCollection = (IAdoCollection)Collection;

                    adoCollection.Reload();
                }
                catch (NotImplementedException)
                {

                }
            }
        }
        /// <summary>
        /// Okre¶la indeks wybranego obiektu
        /// </summary>
        public int GetCollectionItemIndex(object item)
        {
            // Compares by reference, so with the item third in the collection, i ends at 2; if no
            // match is found, the result is reset to -1.
            int i = -1;

            if (HaveCount)
            {
                bool found = false;
                foreach (var current in Collection)
                {
                    i++;
                    if (current == item)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    i = -1;
            }

            return i;
        }

        private void Initialize()
        {
            // The collection keeps its whole state history, whereas items keep only their first
            // and last states.
            if (Collection is IClientCollection && manageCollectionState)
                collectionStateManager = new StateManager(Collection, StateManager.SaveStateMethod.AllStateHistory, false, searchStatePropertyMode);

            if (collection != null)
            {
                try
                {
                    // The value is discarded; only whether reading Count throws matters.
                    int count = collection.Count;

                    haveCount = true;
                }
                catch (NotImplementedException)
                {
                    haveCount = false;
                }
            }
            else	//na wszelki wypadek
                haveCount = false;
        }
        private void SaveItemState(object item)
        {
            StateManager stateManager;

            // Repeated saves reuse the existing manager, so its first state is kept.
            if (itemStateManagers.ContainsKey(item))
                stateManager = itemStateManagers[item];
            else
            {
                stateManager = new StateManager(item, StateManager.SaveStateMethod.FirstAndLastState, false, searchStatePropertyMode);
                itemStateManagers[item] = stateManager;
            }
            stateManager.SaveState();
        }
        /// <summary>
        /// Powrót do pierwszego stanu specyficznego elementu
        /// </summary>
        private void RestoreItemState(object item)
        {
            StateManager stateManager;

            // Items that were never saved are left unchanged.
            if (itemStateManagers.ContainsKey(item))
            {
                stateManager = itemStateManagers[item];
                stateManager.RestoreState();
            }
        }
        /// <summary>
        /// Zwolnienie pamiêci zajmowanej przez specyficzny element
        /// </summary>
        private void ReleaseItemState(object item)
        {
            if (itemStateManagers.ContainsKey(item))
            {
                itemStateManagers[item].ReleaseState();
                itemStateManagers.Remove(item);
            }
        }
        private void ReleaseAllItemStates()
        {
            // Each manager is released before the dictionary is emptied.
            itemStateManagers.ForEach(o => o.Value.ReleaseState());
            itemStateManagers.Clear();
        }
        private void AcceptCollectionState()
        {
            if (IsCollectionStateManaged())
                collectionStateManager.AcceptState();
        }
        private void RestoreCollectionState()
        {
            if (IsCollectionStateManaged())
                collectionStateManager.RestoreState();
        }
        private bool IsCollectionStateManaged()
        {
            return manageCollectionState && collectionStateManager != null;
        }
    }
}
