using System.Data;

namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Opens connections to the configuration and company databases for code outside the desktop
    /// data context (API host, repositories); the caller owns and disposes each connection.
    /// </summary>
    public interface IOptimaDbConnectionFactory
    {
        IDbConnection CreateConfigConnection();

        IDbConnection CreateCompanyConnection();
    }
}
