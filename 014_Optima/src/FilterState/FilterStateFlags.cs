/*
 * Holds the settings of one filter: five boolean switches, a modified marker and a list of
 * selected items, each read or written through a get/set method pair. A new instance and one after
 * Clear are in the same state: allowAll and allowNone are true, every other flag is false and
 * items is empty. No setter changes isModified, so callers must set it themselves.
 */
using System.Collections.Generic;

namespace FilterState
{
    internal class FilterStateFlags
    {
        private bool isActive;
        private bool isPinned;
        private bool allowAll;
        private bool allowNone;
        private bool isInverted;
        /// <summary>
        /// Created once and never replaced. GetItems hands out this same list, so callers add or
        /// remove items in place, and Clear empties it without breaking their reference.
        /// </summary>
        private readonly List<object> items;
        private bool isModified;

        public FilterStateFlags()
        {
            isActive = false;
            isPinned = false;
            allowAll = true;
            allowNone = true;
            isInverted = false;
            items = new List<object>();
            isModified = false;
        }

        public bool GetIsActive()
        {
            return isActive;
        }

        public void SetIsActive(bool value)
        {
            isActive = value;
        }

        public bool GetIsPinned()
        {
            return isPinned;
        }

        public void SetIsPinned(bool value)
        {
            isPinned = value;
        }

        public bool GetAllowAll()
        {
            return allowAll;
        }

        public void SetAllowAll(bool value)
        {
            allowAll = value;
        }

        public bool GetAllowNone()
        {
            return allowNone;
        }

        public void SetAllowNone(bool value)
        {
            allowNone = value;
        }

        public bool GetIsInverted()
        {
            return isInverted;
        }

        public void SetIsInverted(bool value)
        {
            isInverted = value;
        }

        public List<object> GetItems()
        {
            return items;
        }

        public bool GetIsModified()
        {
            return isModified;
        }

        public void SetIsModified(bool value)
        {
            isModified = value;
        }

        public void Clear()
        {
            isActive = false;
            isPinned = false;
            allowAll = true;
            allowNone = true;
            isInverted = false;
            items.Clear();
            isModified = false;
        }
    }
}
