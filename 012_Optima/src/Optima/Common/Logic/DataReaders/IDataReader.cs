/*
 * Starts a query chain: Select takes the select text and returns the next clause step.
 */
using System;

namespace Optima.Common.Logic.DataReaders
{
    public interface IDataReader
    {
        ISelectClause Select(String text);
    }
}
