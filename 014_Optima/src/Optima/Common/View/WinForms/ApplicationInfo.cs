/*
 * Exposes static properties of the WinForms Application class through IApplicationInfo, so callers
 * can read them without touching Application directly. Most members read Application live on every
 * call, and ApplicationPath is only a settable slot.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Доступ к статическим свойствам Application
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        public string CompanyName
        {
            get { return Application.CompanyName; }
        }

        public System.Globalization.CultureInfo CurrentCulture
        {
            get { return Application.CurrentCulture; }
        }

        public string ExecutablePath
        {
            get { return Application.ExecutablePath; }
        }

        public string Name
        {
            // Reports the product name, not the company name.
            get { return Application.ProductName; }
        }

        public string StartupPath
        {
            get { return Application.StartupPath; }
        }

        public string StartupPathDebugIndependent
        {
            get
            {
                // Currently returns exactly the same value as StartupPath.
                return StartupPath;
            }
        }

        /// <summary>
        /// Nothing in this class assigns it, so it stays null until a caller sets it.
        /// </summary>
        public string ApplicationPath { get; set; }
    }
}
