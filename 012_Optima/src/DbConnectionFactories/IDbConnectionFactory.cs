using System.Data;
using System.Threading.Tasks;

namespace Optima.Base.Abstractions.Database
{
    /// <summary>
    /// Asynchronous connection factory (company and configuration databases). Written from its one implementer,
    /// DbConnectionFactoryAdapter: the members it provides.
    /// </summary>
    public interface IDbConnectionFactory
    {
        Task<IDbConnection> CreateCompanyConnection();

        Task<IDbConnection> CreateConfigConnection();
    }
}
