/*
 * Two SQL Server versions, numbered implicitly from zero.
 */
namespace Optima.Common.DataAccess
{
    public enum MsSqlVersion
    {
        Sql2000,
        Sql2005
    }
}
