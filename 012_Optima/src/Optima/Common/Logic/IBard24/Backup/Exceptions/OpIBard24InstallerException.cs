using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the installation of the iBard24 Installer or Connector component has failed.
/// </summary>
public class OpIBard24InstallerException : OpIBard24Exception
{
    /// <summary>
    /// Base for installer failures; the already-installed exception derives from it.
    /// </summary>
    public OpIBard24InstallerException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
