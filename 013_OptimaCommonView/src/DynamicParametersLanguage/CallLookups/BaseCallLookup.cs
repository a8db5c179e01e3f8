/*
 * Base for lookups that open a list view and turn its outcome into the lookup's selected keys, ID
 * and cancel flag. A view is first attached through AttatchView, which subscribes to its accept
 * and cancel events. ActionSelectItem then switches that view to single-choice lookup mode before
 * running the inherited lookup.
 */
using Optima.Common.Logic.DynamicParametersLanguage;
using System;

namespace Optima.Common.View.DynamicParametersLanguage.CallLookups
{
    [Serializable]
    public abstract class BaseCallLookup : CallLookupList, ICallLookupByView
    {
        /// <summary>
        /// Not serialized, so a deserialized lookup has no view until one is attached again.
        /// </summary>
        [NonSerialized()]
        private ILookupListView view = null;

        private bool modificationDisalbed = false;

        public abstract ViewId ViewId { get; }

        protected BaseCallLookup()
        {            
        }

        protected BaseCallLookup(string param1, string param2, string param3)
            : base(param1, param2, param3)
        {

        }

        public ILookupListView View => this.view;

        public bool ModificationDisabled
        {
            set
            {
                modificationDisalbed = value;
            }
        }

        /// <summary>
        /// The old view is unhooked and disposed before it is replaced, so it can no longer raise
        /// events into this lookup; passing null just releases the current view.
        /// </summary>
        public void AttatchView(ILookupListView view)
        {
            if (this.view != null)
            {
                this.view.ItemAccepted -= this.OnViewItemAccepted;
                this.view.ChoiceCanceled -= this.OnViewChoiceCancelled;
                this.view.Dispose();
            }
            this.view = view;

            // ModificationDisabled must be set before attaching, because the restrictions are
            // applied only here and only to views that implement IModificationDisable.
            if (modificationDisalbed && this.view != null && view is IModificationDisable)
            {
                ((IModificationDisable)view).AddingDisabled = true;
                ((IModificationDisable)view).AddingSerialDisabled = true;
                ((IModificationDisable)view).CloningDisabled = true;
                ((IModificationDisable)view).EditingDisabled = true;
                ((IModificationDisable)view).DeletingDisabled = true;
                view.DeletingEnabledInLookupMode = false;
            }

            if (this.view != null)
            {
                this.view.ItemAccepted += this.OnViewItemAccepted;
                this.view.ChoiceCanceled += this.OnViewChoiceCancelled;
            }
        }

        public override bool ActionSelectItem(string code, int id)
        {
            View.LookupMode = true;

            View.CanAcceptManyItems = false;

            return base.ActionSelectItem(code, id);
        }

        private void OnViewItemAccepted(object sender, EventArgs e)
        {
            ViewItemAccepted(sender, e);
        }

        protected virtual void ViewItemAccepted(object sender, EventArgs e)
        {
            this.SelectedItemKeys = this.View.SelectedItemsKeys;
            // Only an int key sets ID and clears the cancel flag; any other key leaves both as
            // they were.
            if (this.View.SelectedItemKey is int)
            {
                this.ID = (int)this.View.SelectedItemKey;
                this.LookupCanceled = false;
            }
        }

        private void OnViewChoiceCancelled(object sender, EventArgs e)
        {
            this.LookupCanceled = true;
        }
    }
}
