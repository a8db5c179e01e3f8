/*
 * Base class for jobs that run against an Optima login. Subclasses implement Run and log through
 * these wrappers around one shared log4net logger. HasCrmLicence lets a job check for a CRM
 * licence, and its answer depends on the running mode read from the application configuration.
 */
using System;
using System.Configuration;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic.ApiIntegration;

namespace Optima.Common.Logic.ExternalApp
{
public abstract class OptimaJobRunner : IOptimaJobRunner
{
    private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    public abstract void Run(IOptimaLogin optimaLogin, OptimaCredentials optimaCredentials);

    /// <summary>
    /// The message is used as the format string, and description fills its {0} placeholder.
    /// </summary>
    protected void LogError(string message, string description)
    {
        Log.ErrorFormat(message, description);
    }

    protected void LogError(string message, Exception exception)
    {
        Log.Error(string.Format("{0} | {1}", message, exception.FullDescription()), exception);
    }

    protected void LogError(System.Exception exception)
    {
        Log.Error(exception.FullDescription(), exception);

    }

    protected void LogError(string message)
    {
        Log.ErrorFormat(message);
    }

    protected void LogInfo(string message)
    {
        Log.Info(message);
    }

    protected void LogInfo(string format, params object[] args)
    {
        Log.InfoFormat(format, args);
    }

    protected void LogDebug(string message)
    {
        Log.Debug(message);
    }

    protected bool HasCrmLicence(IOptimaLogin optimaLogin)
    {
        // In Asp running mode the licence is assumed and no key is checked. Otherwise a services
        // scope is opened, either CRM licence variant is accepted, and the scope is disposed
        // afterwards.
        if (OptimaOnline) return true;

        using (var scope = optimaLogin.Context.Services.CreateScope())
        {
            return scope.LicenseStateInfo.HasHaspKeyCRMLicense(optimaLogin) || scope.LicenseStateInfo.HasHaspKeyCRMPLicense(optimaLogin);
        }
    }

    protected bool OptimaOnline
    {
        get
        {
            var runningMode = OptimaRunningMode.Normal;
            // A missing or empty setting leaves the mode as Normal, so this returns false. A value
            // that is not an OptimaRunningMode name makes Enum.Parse throw, and the name must
            // match in case.
            var configuredRunningMode = ConfigurationManager.AppSettings.Get("OptimaRunningMode");
            if (!string.IsNullOrEmpty(configuredRunningMode))
            {
                runningMode = (OptimaRunningMode)Enum.Parse(typeof(OptimaRunningMode), configuredRunningMode);

            }
            return runningMode == OptimaRunningMode.Asp;
        }
    }
   }
}
