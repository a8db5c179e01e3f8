/*
 * Decides whether telemetry should run and reads the license key stamped on events, returning null
 * rather than throwing when anything is missing.
 */
using System;
using Optima.Common;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Helpery rdzenia telemetrii: sprawdzenie aktywności i odczyt klucza licencji.
    /// </summary>
    public static class TelemetryHelper
    {
        public static bool IsActive(TelemetryOptions options)
        {
            return options != null && options.Enabled && options.HasAnySink;
        }

        public static bool IsActive(OptimaContext context)
        {
            // A null context or Services short-circuits to IsActive(null), which is false.
            return IsActive(context?.Services?.GetService<TelemetryOptions>());
        }

        internal static string GetLicenseKey()
        {
            try
            {
                Optima.Common.IOptimaAccess optimaAccess = OptimaContext.Instance?.OptimaAccess;
                if (optimaAccess == null || optimaAccess.CIV)
                {
                    return null;
                }
                string hASPKeyNumberEx = optimaAccess.Application?.HASPKeyNumberEx;
                // Whitespace-only keys become null and others are trimmed, e.g. " 123 " gives
                // "123".
                return string.IsNullOrWhiteSpace(hASPKeyNumberEx) ? null : hASPKeyNumberEx.Trim();
            }
            catch
            {
                // Any exception yields null, which keeps Emit from throwing during the license
                // lookup.
                return null;
            }
        }
    }
}
