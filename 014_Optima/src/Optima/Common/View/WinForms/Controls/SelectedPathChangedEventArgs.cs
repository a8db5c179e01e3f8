/*
 * Event data that carries either a plain path or a FilePickerItem; SelectedPath prefers the item's
 * Path when an item was given, and IsPathFromSelectedItem tells which source applies.
 */
using System;


namespace Optima.Common.View.WinForms.Controls
{
    public class SelectedPathChangedEventArgs : EventArgs
    {
        private readonly string selectedPath;
        private readonly FilePickerItem selectedItem;

        public SelectedPathChangedEventArgs(string path)
        {
            this.selectedPath = path;
        }

        public SelectedPathChangedEventArgs(FilePickerItem item)
        {
            this.selectedItem = item;
        }

        public string SelectedPath
        {
            // With the string constructor the item is null, so the stored path is returned; with
            // the item constructor given null, this returns null.
            get { return this.selectedItem != null ? this.selectedItem.Path : this.selectedPath; }
        }

        public bool IsPathFromSelectedItem
        {
            get { return this.selectedItem != null; }
        }

        public FilePickerItem SelectedItem
        {
            get { return this.selectedItem; }
        }
    }
}
