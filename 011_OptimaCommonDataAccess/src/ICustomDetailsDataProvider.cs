/*
 * Lets callers add one field, given by name, to a provider's details.
 */
namespace Optima.Common.DataAccess
{
    public interface ICustomDetailsDataProvider
    {
        void AddField(string fieldName);
    }
}
