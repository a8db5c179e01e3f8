using Optima.Common.Logic.ViewResources;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that no iBard24 login data (token) is stored for the SQL server; the caller asks the user to log in.
/// </summary>
public class OpIBard24NoLoginDataException : OpIBard24ConnectorException
{
    public OpIBard24NoLoginDataException() : base(OpIBard24BackupExceptionResources.NoLoginData, null)
    {
    }
}
