/*
 * SalesOrderResources declares no named values, so values come from casts or default.
 */
namespace TorvoVel.Enums
{
    public enum SalesOrderResources
    {
    }
}
