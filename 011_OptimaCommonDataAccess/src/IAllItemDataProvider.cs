/*
 * Settable flags for adding an all item and for wrapping it in triangle brackets.
 */
namespace Optima.Common.DataAccess
{
    public interface IAllItemDataProvider
    {
        bool AddAllItem { get; set; }
        bool UseTriangleBracketsForAllItem { get; set; }
    }
}
