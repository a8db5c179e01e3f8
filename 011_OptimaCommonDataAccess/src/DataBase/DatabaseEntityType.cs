/*
 * Distinguishes whether a database object is a table or a view.
 */
namespace Optima.Common.DataAccess.DataBase
{
    public enum DatabaseEntityType
    {
        Table,
        View
    }
}
