using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that an iBard24 component is already installed and prevents the installation from happening.
/// </summary>
public class OpIBard24AlreadyInstalledException : OpIBard24InstallerException
{
    /// <summary>
    /// Derives from the installer exception, so handlers for installer failures catch this one as
    /// well.
    /// </summary>
    public OpIBard24AlreadyInstalledException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
