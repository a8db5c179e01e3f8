/*
 * Produces Int32 ids through GetNextId and has a parameterless Reset.
 */
using System;

namespace Optima.Common.Logic.Filters
{
    public interface IKeyGenerator
    {
        Int32 GetNextId();
        void Reset();
    }
}
