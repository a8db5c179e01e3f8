/*
 * Reads the ControlNameToolTips setting once and caches whether it equals "enabled" in any letter
 * case.
 */
using System;
using Optima.Common.Logic.Services;

namespace App.ControlTips
{
    internal class ToolTipSettings
    {
        static bool? enabled;

        public static bool Enabled
        {
            get
            {
                // The setting is read only on first access, so later changes to it are not picked
                // up.
                if (!enabled.HasValue)
                {
                    enabled = new AppSettingsHelper().GetValue("ControlNameToolTips").ToLowerInvariant() == "enabled";
                }

                return enabled.Value;
            }
        }
    }
}
