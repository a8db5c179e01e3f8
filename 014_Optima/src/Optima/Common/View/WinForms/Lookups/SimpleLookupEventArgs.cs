/*
 * Carries one or more keys chosen in a lookup, plus a Canceled flag that handlers can set, and
 * offers them as the first key, its int id, or an int id per key.
 */
using System;
using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Lookups
{
    public class SimpleLookupEventArgs : EventArgs
    {
        public SimpleLookupEventArgs(object selectedKey)
        {
            // A single key becomes a one-element array; a null key gives {null}, so SelectedKey is
            // null and SelectedIds is {0}.
            SelectedKeys = new object[] { selectedKey };
        }

        public SimpleLookupEventArgs(object[] selectedKeys)
        {
            SelectedKeys = selectedKeys;
        }

        public bool Canceled { get; set; }

        public object SelectedKey
        {
            // Null when the array is null or empty, otherwise the first key.
            get { return SelectedKeys == null || SelectedKeys.Length == 0 ? null : SelectedKeys[0]; }
        }

        public int SelectedId
        {
            get
            {
                // Only a boxed int counts here; any other key, including TypAndId, gives 0.
                if (SelectedKey is int)
                    return (int)SelectedKey;
                else
                    return 0;
            }
        }

        public int[] SelectedIds
        {
            get
            {
                // Null rather than an empty array when there are no keys.
                if (SelectedKeys != null && SelectedKeys.Length > 0)
                {
                    int[] result = new int[SelectedKeys.Length];
                    for (int i = 0; i < SelectedKeys.Length; i++)
                    {
                        object selectedKey = SelectedKeys[i];
                        // Each key maps by its type, with 0 for unknown types. Example: keys {7,
                        // "x"} give {7, 0}.
                        if (selectedKey is Optima.Common.Helpers.TypAndIdAndAtrID)
                            result[i] = ((Optima.Common.Helpers.TypAndIdAndAtrID)selectedKey).Id;
                        else if (selectedKey is Optima.Common.Helpers.TypAndId)
                            result[i] = ((Optima.Common.Helpers.TypAndId)selectedKey).Id;
                        else if (selectedKey is int)
                            result[i] = (int)selectedKey;
                        else
                            result[i] = 0;
                    }
                    return result;
                }
                return null;
            }
        }

        /// <summary>
        /// Holds the caller's array by reference, so later changes to it show through.
        /// </summary>
        private readonly object[] SelectedKeys;
    }
}
