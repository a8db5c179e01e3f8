/*
 * Filter choice between all items, only active ones or only inactive ones; All is zero.
 */
namespace Optima.Common.DataAccess.Logistyka
{
    public enum ItemsToShow
    {
       All = 0,
       Active = 1,
       Inactive = 2
    }
}
