/*
 * Returns a new DevExFilterParser from each CreateParser call.
 */
using Optima.Common.Logic.Filters.Parser;

namespace Optima.Common.View.WinForms.Filters.Parser;

public class FilterParserFactory : IFilterParserFactory
{
    public IFilterParser CreateParser()
    {
        return new DevExFilterParser();
    }
}
