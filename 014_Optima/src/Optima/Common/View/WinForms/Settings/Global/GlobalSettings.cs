/*
 * Groups an operator collection and a shared collection of global view settings, each created on
 * first access.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public class GlobalSettings
    {
        private GlobalViewSettingsCollection _operator;
        private GlobalViewSettingsCollection _shared;

        public GlobalViewSettingsCollection Operator
        {
            // Never returns null; the same instance is reused after the first read.
            get { return _operator ?? (_operator = new GlobalViewSettingsCollection()); }
        }

        public GlobalViewSettingsCollection Shared
        {
            get { return _shared ?? (_shared = new GlobalViewSettingsCollection()); }
        }
    }
}
