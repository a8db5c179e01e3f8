/*
 * Declares a single operation that combines two strings into one result string.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IQueryStringHelper
    {
        string Concat(string string1, string string2);
    }
}
