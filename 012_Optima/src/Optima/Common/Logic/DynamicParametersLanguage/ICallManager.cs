/*
 * Pairs an Init overload with an action, one pair for list lookups and one for views; callers
 * dispose it.
 */
using System;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public interface ICallManager : IDisposable
    {
        void Init(CallLookupList callLookup);
        void PerformLookup(CallLookupList callLookup);

        void Init(CallView callView);
        void CallView(CallView callView);
    }
}
