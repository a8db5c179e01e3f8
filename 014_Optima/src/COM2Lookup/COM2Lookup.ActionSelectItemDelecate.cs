/*
 * Callback type that takes a CallLookupList and returns a bool.
 */
using Optima.Common.Logic.DynamicParametersLanguage;

namespace COM2Lookup
{
    public delegate bool ActionSelectItemDelecate(CallLookupList cll);
}
