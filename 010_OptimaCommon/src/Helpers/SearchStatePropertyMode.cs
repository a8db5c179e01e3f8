/*
 * Selects one of three modes for searching a state property, with Default as 0.
 */
namespace Optima.Common.Helpers
{
    public enum SearchStatePropertyMode
    {
        Default = 0,
        InAllInterfaces = 1,
        InAllInterfacesExcludingClientCollections = 2, 
    }
}
