/*
 * Supplies two query text pieces as strings, a source and a filter.
 */
using System;

namespace Optima.Common.Logic.DataReaders
{
    public interface IQueryPartsProvider
    {
        String From { get; }
        String MandatoryFilter { get; }
    }
}
