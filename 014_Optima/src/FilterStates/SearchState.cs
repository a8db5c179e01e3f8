/*
 * Holds one search filter's on/off flags and an item list. The setters only store values, so
 * nothing here sets the dirty flag when something changes. Clear puts every field back to the
 * values the constructor starts with.
 */
using System.Collections.Generic;

namespace FilterStates
{
    internal class SearchState
    {
        private bool active;
        private bool expanded;
        private bool enabled;
        private bool isDefault;
        private bool locked;
        readonly private List<object> items;
        private bool dirty;

        public SearchState()
        {
            enabled = true;
            isDefault = true;
            items = new List<object>();
        }

        public bool GetActive() { return active; }
        public void SetActive(bool value) { active = value; }
        public bool GetExpanded() { return expanded; }
        public void SetExpanded(bool value) { expanded = value; }
        public bool GetEnabled() { return enabled; }
        public void SetEnabled(bool value) { enabled = value; }
        public bool GetDefault() { return isDefault; }
        public void SetDefault(bool value) { isDefault = value; }
        public bool GetLocked() { return locked; }
        public void SetLocked(bool value) { locked = value; }
        /// <summary>
        /// Returns the live list, not a copy, so callers who add or remove items change this state
        /// directly.
        /// </summary>
        public List<object> GetItems() { return items; }
        public bool GetDirty() { return dirty; }
        public void SetDirty(bool value) { dirty = value; }

        public void Clear()
        {
            active = false;
            expanded = false;
            enabled = true;
            isDefault = true;
            locked = false;
            // Empties the list in place, so references already taken from GetItems stay valid
            // after Clear.
            items.Clear();
            dirty = false;
        }
    }
}
