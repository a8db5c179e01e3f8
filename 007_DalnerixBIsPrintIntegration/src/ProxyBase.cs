/*
 * Shared base for the sPrint proxies. It creates the backend target of type T lazily through
 * GetTargetCore, keeps it for query calls, and drops it after a main action so that the next call
 * builds a new one. Main actions run through PerformMainAction, or through
 * PerformMainActionWithRetry when a backend exit should be tried once more. The retry path turns a
 * second exit into a failed OperationResult.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Dalnerix.BI.sPrint.Integration
{
    public abstract class ProxyBase<T>
    {
        protected readonly ClientInfo ClientInfo;
        protected readonly Dictionary<string, object> CustomData;
        protected readonly SPrintInstallation Installation;
        protected readonly ILogger Logger;
        protected readonly Options Options;
        /// <summary>
        /// A static field in a generic class exists once per closed type T, so every proxy of the
        /// same kind creates and resets its target under this one lock.
        /// </summary>
        private static readonly object LockHandle = new object();
        /// <summary>
        /// Holds default both before the first GetTarget and after each Reset.
        /// </summary>
        private T _target;

        internal ProxyBase(SPrintInstallation installation, ClientInfo clientInfo, ILogger logger = null, Options options = null, Dictionary<string, object> customData = null)
        {
            Installation = installation;
            ClientInfo = clientInfo;
            Logger = logger;
            Options = options;
            CustomData = customData;
        }

        /// <summary>
        /// CustomData with the licence server added under LicenseInfo.CustomDataKey (a new dictionary when the caller
        /// gave none), for the constructors that take a LicenseInfo.
        /// </summary>
        protected static Dictionary<string, object> WithLicense(Dictionary<string, object> customData, LicenseInfo licenseInfo)
        {
            // When the caller supplies a dictionary, the entry is written into that same instance
            // rather than a copy, so the caller also sees it.
            Dictionary<string, object> data = customData ?? new Dictionary<string, object>();
            data[LicenseInfo.CustomDataKey] = licenseInfo;
            return data;
        }

        protected Version Version
        {
            get
            {
                // Version of the assembly that holds this code; TypeFactory picks a backend
                // assembly whose major version equals its major version.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        protected T GetTarget()
        {
            lock (LockHandle)
            {
                // This null test treats default as "no target", which works for the interface
                // types the proxies use as T.
                if (_target != null)
                    return _target;

                _target = GetTargetCore();

                return _target;
            }
        }

        private void Reset()
        {
            lock (LockHandle)
            {
                _target = default;
            }
        }

        protected async Task<OperationResult> PerformMainAction(Func<T, Task<OperationResult>> func)
        {
            // The Reset that follows makes the next call build a new target, while query calls
            // made before this reuse the cached one.
            var result = await func(GetTarget());
            Reset();
            return result;
        }

        protected async Task<OperationResult> PerformMainActionWithRetry(Func<T, Task<OperationResult>> func)
        {
            OperationResult result;
            try
            {
                result = await func(GetTarget());
            }
            catch (BackendExitedException e)
            {
                Logger?.LogWarning($"sPrint exited: {e}. It may by by design.(Application Updated).");
                try
                {
                    // Retries once on whatever GetTarget now returns. A second
                    // BackendExitedException is not rethrown but is reported as a failed result.
                    result = await func(GetTarget());
                }
                catch (BackendExitedException e2)
                {
                    var errorMessage = $"sPrint exited. Child process pipe connection to sPrint could not be established. {e2}";
                    Logger?.LogWarning(errorMessage);
                    result = new OperationResult(false, errorMessage);
                }
            }

            Reset();
            return result;
        }

        protected abstract T GetTargetCore();
    }
}
