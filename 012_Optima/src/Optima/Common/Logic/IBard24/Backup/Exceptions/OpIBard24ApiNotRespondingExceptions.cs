using Optima.Common.Logic.ViewResources;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the iBard24 API of a remote server does not respond.
/// </summary>
public class OpIBard24RemoteApiNotRespondingException : OpIBard24ConnectorException
{
    public OpIBard24RemoteApiNotRespondingException(string serverName)
        : base(string.Format(OpIBard24BackupExceptionResources.RemoteApiNotResponding, serverName), null)
    {
    }
}

/// <summary>
/// Indicates that the iBard24 agent is not installed on this computer.
/// </summary>
public class OpIBard24NotInstalledLocallyException : OpIBard24ConnectorException
{
    public OpIBard24NotInstalledLocallyException() : base(OpIBard24BackupExceptionResources.NotInstalledLocally, null)
    {
    }
}

/// <summary>
/// Indicates that the local iBard24 API still does not respond after the agent was started.
/// </summary>
public class OpIBard24LocalApiNotRespondingException : OpIBard24ConnectorException
{
    public OpIBard24LocalApiNotRespondingException() : base(OpIBard24BackupExceptionResources.LocalApiNotResponding, null)
    {
    }
}
