/*
 * Lazily reads and caches the ML log database and server names from application settings.
 */
using System;
using Optima.Common.Logic.Services;

namespace Optima.Common.View.WinForms.ML
{
    /// <summary>
    /// Provides configuration values for MachineLearning log (ML_Log).
    /// </summary>
    public class MlLogConfig
    {
        private static String _dbName;
        /// <summary>
        /// A null setting is not cached, so each access reads the settings again.
        /// </summary>
        public static String DbName => _dbName ?? (_dbName = (new AppSettingsHelper()).GetValue("MlLogDb"));

        private static String _serverName;
        public static String ServerName => _serverName ?? (_serverName = (new AppSettingsHelper()).GetValue("MlLogDbServer"));

        public static Boolean IsConfigured => !String.IsNullOrEmpty(DbName);
    }
}
