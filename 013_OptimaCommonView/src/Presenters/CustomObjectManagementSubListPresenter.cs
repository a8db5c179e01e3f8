/*
 * Wraps the sublist presenter so that two flags, fixed at construction, decide whether the
 * inherited add and edit handling runs. ManageAdding gates OnItemAdding, OnItemAdded and
 * OnItemAddingCancelled. ManageEditing gates OnItemEditing, OnItemEdited and
 * OnItemEditingCancelled. When a flag is false, the whole base chain for that step is skipped,
 * including ComSublistPresenter's numbering of new items. OnItemAdded, OnItemEdited and
 * OnItemEditingCancelled still report to the view directly.
 */
using Optima.Common.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters
{
    /// <remarks><preliminary/></remarks>
    public class CustomObjectManagementSubListPresenter : ComSublistPresenter
    {
        /// <summary>
        /// Both flags are readonly and every constructor sets them, so they cannot change during
        /// the presenter's life.
        /// </summary>
        private readonly bool _manageAdding;
        private readonly bool _manageEditing;

        /// <remarks><preliminary/></remarks>
        public CustomObjectManagementSubListPresenter(IComSublistView view, GetDataSourceDelegate dataSourceDelegate, bool manageAdding, bool manageEditing)
            : base(view, dataSourceDelegate)
        {
            _manageAdding = manageAdding;
            _manageEditing = manageEditing;
        }

        /// <remarks><preliminary/></remarks>
        public CustomObjectManagementSubListPresenter(IComSublistView view, string keyField, GetItemKeyDelegate itemKeyDelegate, bool manageAdding, bool manageEditing)
            : base(view, keyField, itemKeyDelegate)
        {
            _manageAdding = manageAdding;
            _manageEditing = manageEditing;
        }

        /// <remarks><preliminary/></remarks>
        public CustomObjectManagementSubListPresenter(IComSublistView view, string keyField, GetItemKeyDelegate itemKeyDelegate, GetDataSourceDelegate dataSourceDelegate, bool manageAdding, bool manageEditing)
            : base(view, keyField, itemKeyDelegate, dataSourceDelegate)
        {
            // This constructor passes no renumbering callback, so ComSublistPresenter's optional
            // callback stays null.
            _manageAdding = manageAdding;
            _manageEditing = manageEditing;
        }

        /// <remarks/>
        public bool ManageAdding
        {
            get { return _manageAdding; }
        }

        /// <remarks/>
        public bool ManageEditing
        {
            get { return _manageEditing; }
        }

        /// <remarks/>
        protected override void OnItemAdding(ComListItemAddingEventArgs e)
        {
            // With ManageAdding false, a new item's ordering property is not set, because that
            // happens in ComSublistPresenter.OnItemAdding.
            if (ManageAdding)
            {
                base.OnItemAdding(e);
            }
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemAdded(ComListItemAddedEventArgs e)
        {
            if (ManageAdding)
            {
                base.OnItemAdded(e);
            }
            // Runs whatever ManageAdding is. With the flag set, ComSublistPresenter.OnItemAdded
            // has already called View.OnItemAdded before this line.
            View.OnItemAdded((ComSublistItemAddedEventArgs)e);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemAddingCancelled(ComListItemAddingEventArgs e)
        {
            // Unlike added and edited items, a cancelled add reaches the view only through the
            // base chain, so with ManageAdding false the view is not told.
            if (ManageAdding)
            {
                base.OnItemAddingCancelled(e);
            }
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemEditing(ComListItemEditingEventArgs e)
        {
            // ComSublistPresenter does not override this step, so the flag gates the inherited
            // editing handling directly.
            if (ManageEditing)
            {
                base.OnItemEditing(e);
            }
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemEdited(ComListItemEditedEventArgs e)
        {
            if (ManageEditing)
            {
                base.OnItemEdited(e);
            }
            View.OnItemEdited((ComSublistItemEditedEventArgs)e);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemEditingCancelled(ComListItemEditingEventArgs e)
        {
            if (ManageEditing)
            {
                base.OnItemEditingCancelled(e);
            }
            View.OnItemEditingCancelled((ComSublistItemEditingEventArgs)e);
        }
    }
}
