/*
 * Exposes the host's company database server and name, company name and accounting-office flag,
 * and creates company and config IDbConnections.
 */
using System.Data;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Host
{
  public interface IOptimaHostContext
  {
    string CompanyDatabaseServer { get; }

    string CompanyDatabaseName { get; }

    string CompanyName { get; }

    bool IsAccountingOffice { get; }

    IDbConnection CreateCompanyConnection();

    IDbConnection CreateConfigConnection();
  }
}
