/*
 * Selects between the company database and the configuration database.
 */
namespace Optima.Common.DataAccess.DataBase
{
    public enum DatabaseType
    {
        Company,
        Config
    }
}
