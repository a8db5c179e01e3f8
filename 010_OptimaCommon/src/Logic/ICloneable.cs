/*
 * Typed clone contract: the new Clone returning T hides the untyped System.ICloneable.Clone.
 */
using System;

namespace Optima.Common.Logic
{
    public interface ICloneable<T> : System.ICloneable
    {
        new T Clone();
    }
}
