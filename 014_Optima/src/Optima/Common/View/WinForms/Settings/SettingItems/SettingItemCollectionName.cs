/*
 * Generic named list of named items: the collection itself carries a Name, and items are looked up
 * by exact, case-sensitive Name comparison. The new() constraint lets AddIfNotContains(string)
 * create missing items.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.SettingItems
{
    public class SettingItemCollectionName<T> : SettingItemName where T : SettingItemName, new()
    {
        private readonly List<T> internalCollection;

        public void Add(T item)
        {
            internalCollection.AddIfNotContains(item);
        }

        /// <summary>
        /// Returns the first item with this name, or creates, names and appends a new one. Calling
        /// it twice with "Width" yields the same instance.
        /// </summary>
        public T AddIfNotContains(string name)
        {
            T item = internalCollection.Find(z => z.Name == name);
            if (item == null)
            {
                item = new T();
                item.Name = name;
                internalCollection.Add(item);
            }
            return item;
        }

        public T GetItemByName(string name)
        {
            return internalCollection.Find(z => z.Name == name);
        }

        public bool Contains(string name)
        {
            return (internalCollection.Find(z => z.Name == name)) != null;
        }

        /// <summary>
        /// Exposes the live list, so changes made through it skip the name checks.
        /// </summary>
        public List<T> Collection
        {
            get
            {
                return internalCollection;
            }
        }

        public SettingItemCollectionName()
        {
            internalCollection = new List<T>();
        }
    }
}
