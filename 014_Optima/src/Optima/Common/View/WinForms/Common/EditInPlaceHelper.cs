/*
 * Adapts an in-place editable list control to the ISavableViewExt contract. Its constructor
 * subscribes to the list's validating, saved and cancelled events, and each one is re-raised from
 * the helper with the helper as sender and the original arguments. Handlers live in a lazily
 * created EventHandlerList keyed by private static objects. Edit commands go straight to the list
 * control, and WasSaved records whether any item has been saved since construction.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Common
{
    public class EditInPlaceHelper : ISavableViewExt
    {
        #region Zdarzenia

        /// <summary>
        /// These objects serve only as identity keys in the EventHandlerList, one per event.
        /// </summary>
        private static readonly object CancelledEvent = new object();
        private static readonly object SavedEvent = new object();
        private static readonly object ValidatingEvent = new object();

        #endregion

        #region Pola prywatne

        private readonly IEditableInPlaceListControl listControl;

        /// <summary>
        /// Set on the first save and never cleared, so it stays true for the helper's lifetime.
        /// </summary>
        private bool wasSaved = false;

        #endregion

        #region Pola prywatne

        private EventHandlerList _Events;

        #endregion

        #region Konstruktory

        public EditInPlaceHelper(IEditableInPlaceListControl listControl)
        {
            this.listControl = listControl;
            // No handler is removed anywhere in this class, so these subscriptions last as long as
            // the list control holds them.
            listControl.ValidatingItem += separateListControl_ValidatingItem;
            listControl.ItemSaved += listControl_ItemSaved;
            listControl.ItemCancelled += listControl_ItemCancelled;
        }

        public event EventHandler<ValidatingEditInPlaceListEventArgs> Validating
        {
            add { Events.AddHandler(ValidatingEvent, value); }
            remove { Events.RemoveHandler(ValidatingEvent, value); }
        }

        #endregion

        #region Metody prywatne

        private void listControl_ItemSaved(object sender, EditInPlaceListEventArgs args)
        {
            wasSaved = true;
            // Looks up the combined delegate for the key; null means nobody subscribed.
            SavedEventHandler eh = (SavedEventHandler) Events[SavedEvent];
            if (eh != null)
            {
                eh(this, args);
            }
        }

        private void listControl_ItemCancelled(object sender, EditInPlaceListEventArgs args)
        {
            // The list's arguments reach Cancelled subscribers typed as plain EventArgs.
            EventHandler eh = (EventHandler) Events[CancelledEvent];
            if (eh != null)
            {
                eh(this, args);
            }
        }

        private void separateListControl_ValidatingItem(object sender, ValidatingEditInPlaceListEventArgs ags)
        {
            EventHandler<ValidatingEditInPlaceListEventArgs> eh =
                Events[ValidatingEvent] as EventHandler<ValidatingEditInPlaceListEventArgs>;
            if (eh != null)
            {
                eh(this, ags);
            }
        }

        #endregion

        #region Metody chronione

        protected EventHandlerList Events
        {
            // Created on the first add, remove or raise.
            get { return _Events ?? (_Events = new EventHandlerList()); }
        }

        #endregion

        #region Implementacja ISaveable

        public bool WasSaved
        {
            get { return wasSaved; }
        }

        public bool ShouldDeleteItemOnCancelled
        {
            get { return true; }
        }

        public event SavedEventHandler Saved
        {
            add { Events.AddHandler(SavedEvent, value); }
            remove { Events.RemoveHandler(SavedEvent, value); }
        }

        public event EventHandler Cancelled
        {
            add { Events.AddHandler(CancelledEvent, value); }
            remove { Events.RemoveHandler(CancelledEvent, value); }
        }

        #endregion

        #region Implementacja ISavableViewExt

        public bool CheckCanEndEdit()
        {
            // With no edit open there is nothing to finish, so editing may end. Otherwise the
            // result of EndEdit decides.
            return listControl.IsEditing ? listControl.EndEdit() : true;
        }

        public void AddNewItem()
        {
            listControl.AddItem();
        }

        public void EditCurrentItem()
        {
            listControl.EditCurrentItem();
        }

        #endregion
    }
}
