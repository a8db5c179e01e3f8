/*
 * A list of cloneable items that can itself be cloned through both the typed and the
 * System.ICloneable interface; AddClone stores a clone of the item instead of the item.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Cache
{
    public partial class CloneableList<T> : List<T>, ICloneable<CloneableList<T>>, System.ICloneable where T : ICloneable<T>
    {
        public CloneableList(int count) : base(count)
        {
        }

        public CloneableList<T> Clone()
        {
            return new CloneableList<T>(this);
        }

        object System.ICloneable.Clone() { return this.Clone(); }

        void AddClone(T item)
        {
            base.Add(item.Clone());
        }
    }
}
