/*
 * Collects item ids while items are processed, then asks the checked-list view to deselect each id
 * in the order it was added.
 */
using System.Collections.Generic;
using Optima.Common.View;

namespace Optima.Common.View.Common
{
    public class DeselectProceededItems
    {
        /// <summary>
        /// Created on the first AddItem and null until then; Deselect treats null like an empty
        /// list. Duplicates are kept, so one id can be deselected twice.
        /// </summary>
        IList<object> _itemsToDeselect;
        private readonly ICheckedListView _view;

        public DeselectProceededItems(ICheckedListView view)
        {
            _view = view;
        }

        public void AddItem(object id)
        {
            if (_itemsToDeselect == null)
            {
                _itemsToDeselect = new List<object>();
            }
            _itemsToDeselect.Add(id);
        }

        public void Deselect()
        {
            if (_itemsToDeselect == null)
            {
                return;
            }
            if (_itemsToDeselect.Count == 0)
            {
                return;
            }
            // The list is not cleared afterwards, so a second Deselect call repeats the same ids.
            foreach (var item in _itemsToDeselect)
            {
                DeselectItem(item);                     
            }
        }

        private void DeselectItem(object id)
        {
            _view.DeselectItem(id);
        }
    }
}
