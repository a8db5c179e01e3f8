/*
 * Two bookkeeping operation kinds, numbered from 1; 0 is unnamed.
 */
namespace Optima.Common.View.Presenters.Lookups
{
    public enum BookKeepingOperationType
    {
        PreBookKeeping = 1,
        BookKeeping = 2
    }
}
