using System.Collections.Generic;

namespace Optima.Common.Logic.Cache
{
    /// <summary>
    /// Building a list from items stores a clone of each item (Clone and CloningCacheList rely on it).
    /// </summary>
    public partial class CloneableList<T>
    {
        public CloneableList()
        {
        }

        public CloneableList(IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (T item in items)
                AddClone(item);
        }
    }
}
