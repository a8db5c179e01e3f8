/*
 * Lets callers remove an event or property descriptor by name: each overload looks the descriptor
 * up through the collection's string indexer and hands that result to the collection's own Remove.
 */
using System;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [Localizable(false)]
    public static class DescriptorCollectionExtensions
    {
        public static void Remove(this EventDescriptorCollection collection, String name)
        {
            collection.Remove(collection[name]);
        }

        public static void Remove(this PropertyDescriptorCollection collection, String name)
        {
            collection.Remove(collection[name]);
        }
    }
}
