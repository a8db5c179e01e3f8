/*
 * Holds file entries made of a path, a display name and a description, and collects them in a
 * typed list that skips repeats. FilePickerItem starts every text property as an empty string, and
 * its longer constructors chain to the shorter ones, so any value not passed stays empty. The
 * collection's Add returns the index of an item already present instead of storing a second copy,
 * and AddRange sends each element through Add so the same rule holds for batches.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;

    public class FilePickerItem
    {
        string path;
        string name;
        string description;

        [DefaultValue("")]
        [Description("Nazwa")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DefaultValue("")]
        [Description("Opis")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [Description("Ścieżka do pliku")]
        [DefaultValue("")]
        public string Path
        { 
            get { return path; }
            set { path = value; }
        }

        public FilePickerItem()
        {
            path = string.Empty;
            name = string.Empty;
            description = string.Empty;
        }

        public FilePickerItem(string path) : this()
        {
            this.Path = path;
        }

        public FilePickerItem(string path, string name, string decription) : this(path)
        {
            this.Name = name;
            this.Description = decription;
        }

    }

    public class FilePickerItemCollection : CollectionBase
    {
        /// <summary>
        /// List.Contains uses Equals, which FilePickerItem does not override, so only the same
        /// instance counts as a repeat; two separate items with identical paths are both stored and
        /// get different indexes.
        /// </summary>
        public virtual int Add(FilePickerItem item)
        {
            if (List.Contains(item))
            {
                return List.IndexOf(item);
            }
            return List.Add(item);
        }

        public virtual void AddRange(FilePickerItem[] items)
        {	foreach (FilePickerItem t in items)  {   Add(t); }  }

        public virtual bool Contains(FilePickerItem item)
        {	return InnerList.Contains(item);   }

        public virtual int IndexOf(FilePickerItem item)
        {	return InnerList.IndexOf(item);     }

        [Description("Gets a FilePickerItem by index.")]
        public FilePickerItem this[int index]
        {	get { return InnerList[index] as FilePickerItem;  }   }
    }




}
