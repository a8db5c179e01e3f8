/*
 * Detects designer execution: true when the current process name exactly matches a listed Visual
 * Studio process, or when the license manager reports design-time usage. The process check runs
 * once and is cached, so later reads are cheap.
 */
using DevExpress.Utils.Design;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    public static class DesignModeCheck
    {
        /// <summary>
        /// Stays null until the first read of IsVisualStudio, then holds the cached result.
        /// </summary>
        static bool? _isVisualStudio;
        [Localizable(false)]
        static readonly string[] visualStudioProcessNames = new string[] { "devenv" };
        public static bool IsVisualStudio
        {
            get
            {
                if (_isVisualStudio == null)
                {
                    _isVisualStudio = visualStudioProcessNames.Contains(Process.GetCurrentProcess().ProcessName);
                }
                return _isVisualStudio.Value;
            }
        }
        public static bool DesignMode
        {
            get
            {
                return IsVisualStudio || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }
        /// <summary>
        /// Checks whether allocated control is running under designer.
        /// </summary>        
        internal static bool IsControlInDesignMode(this Control obj)
        {
            // The control argument is not consulted.
            return DesignMode;
        }
    }
}
