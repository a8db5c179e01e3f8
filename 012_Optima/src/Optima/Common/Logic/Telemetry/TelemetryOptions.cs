/*
 * Holds the mutable switches, limits and endpoint settings that decide whether the collector is
 * active and where events go. The constructor fills in defaults, and FromAppConfig overrides only
 * Enabled, the endpoint, both sink switches and the environment from app settings. HasAnySink
 * combines the sink switches into the second condition that TelemetryHelper.IsActive checks next
 * to Enabled. Setters do no validation, so range checks fall to the consumers, as the collector
 * does for QueueCapacity. The static members derive the buffer database location and journal mode
 * from OptimaContext.IsCivAccessGranted.
 */
using System;
using System.Configuration;
using System.IO;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Opcje telemetrii. Kolektor jest aktywny tylko wtedy, gdy telemetria jest włączona
    /// i istnieje co najmniej jedno ujście.
    /// </summary>
    public sealed class TelemetryOptions
    {
        /// <summary>
        /// Equals the literal 200 that TelemetryCollector.TakeBatch uses to cap each batch, so the
        /// two must be changed together.
        /// </summary>
        public const int MaxBatchSize = 200;

        private bool _enabled;

        public const int DefaultQueueCapacity = 2000;

        /// <summary>
        /// The collector treats zero or negative values as DefaultQueueCapacity, so 0 means a queue
        /// of 2000, not an unbounded or empty one.
        /// </summary>
        private int _queueCapacity;

        public const int OutboxMaxEvents = 10000;

        public const int OutboxMaxAgeDays = 7;

        public const long OutboxMaxFileBytes = 16777216L;

        public const string DefaultGalileoEndpoint = "https://otlp.telemetry.example";

        private string _galileoEndpoint;

        private int _galileoTimeoutSeconds;

        public const string GalileoEnabledAppSettingKey = "TelemetryGalileoEnabled";

        public const string EnvironmentAppSettingKey = "TelemetryEnvironment";

        public const string DefaultEnvironment = "prod";

        private string _environment;

        private bool _galileoEnabled;

        private bool _logSinkEnabled;

        /// <summary>Wyłącznik nadrzędny — false wyłącza kolektor w ogóle.</summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        /// <summary>Pojemność kanału bounded kolektora.</summary>
        public int QueueCapacity
        {
            get
            {
                return _queueCapacity;
            }
            set
            {
                _queueCapacity = value;
            }
        }

        /// <summary>Ścieżka bazy trwałego bufora telemetrii.</summary>
        public static string OutboxDbPath()
        {
            // When IsCivAccessGranted is true the database goes under the roaming ApplicationData
            // folder, otherwise under LocalApplicationData; the fixed subfolders and file name are
            // appended with Path.Combine.
            string folderPath = System.Environment.GetFolderPath(OptimaContext.IsCivAccessGranted ? System.Environment.SpecialFolder.ApplicationData : System.Environment.SpecialFolder.LocalApplicationData);
            return System.IO.Path.Combine(folderPath, "Dalnerix", "Opt!ma", "Telemetry", "telemetry.db");
        }

        /// <summary>Czy baza bufora używa trybu WAL (poza trybem CIV).</summary>
        public static bool OutboxUsesWal
        {
            get
            {
                // Follows the same flag as OutboxDbPath, so WAL is used exactly when the local
                // application data folder is chosen.
                return !OptimaContext.IsCivAccessGranted;
            }
        }

        /// <summary>Endpoint Galileo; null/pusty wyłącza sink Galileo.</summary>
        public string GalileoEndpoint
        {
            get
            {
                return _galileoEndpoint;
            }
            set
            {
                _galileoEndpoint = value;
            }
        }

        /// <summary>Timeout połączeń z Galileo (sekundy).</summary>
        public int GalileoTimeoutSeconds
        {
            get
            {
                return _galileoTimeoutSeconds;
            }
            set
            {
                _galileoTimeoutSeconds = value;
            }
        }

        /// <summary>
        /// Środowisko wysyłki (domyślnie <c>prod</c>).
        /// </summary>
        public string Environment
        {
            get
            {
                return _environment;
            }
            set
            {
                _environment = value;
            }
        }

        /// <summary>Czy sink Galileo (OTLP) jest podpięty.</summary>
        public bool GalileoEnabled
        {
            get
            {
                return _galileoEnabled;
            }
            set
            {
                _galileoEnabled = value;
            }
        }

        /// <summary>Czy diagnostyczny sink logu jest podpięty.</summary>
        public bool LogSinkEnabled
        {
            get
            {
                return _logSinkEnabled;
            }
            set
            {
                _logSinkEnabled = value;
            }
        }

        /// <summary>Czy istnieje co najmniej jedno ujście — tylko wtedy kolektor jest aktywny.</summary>
        public bool HasAnySink
        {
            get
            {
                // && binds tighter than ||, so this is (GalileoEnabled and a non-empty endpoint)
                // or LogSinkEnabled. With the defaults it is true, but setting GalileoEndpoint to
                // "" while LogSinkEnabled stays false makes it false and the collector inactive.
                return GalileoEnabled && !string.IsNullOrEmpty(GalileoEndpoint) || LogSinkEnabled;
            }
        }

        /// <summary>
        /// Czyta opcje z konfiguracji aplikacji.
        ///
        /// Brak klucza = domyślna wartość właściwości. Wartość nierozpoznawalna jako bool
        /// spada na domyślną.
        /// </summary>
        public static TelemetryOptions FromAppConfig()
        {
            // QueueCapacity and GalileoTimeoutSeconds are not read here and keep the constructor's
            // 2000 and 30.
            return new TelemetryOptions
            {
                Enabled = ReadBool("TelemetryEnabled", true),
                GalileoEndpoint = ReadString("TelemetryGalileoEndpoint", DefaultGalileoEndpoint),
                GalileoEnabled = ReadBool(GalileoEnabledAppSettingKey, true),
                LogSinkEnabled = ReadBool("TelemetryLogSinkEnabled", false),
                Environment = ReadString(EnvironmentAppSettingKey, DefaultEnvironment)
            };
        }

        private static bool ReadBool(string key, bool defaultValue)
        {
            // A missing key gives null, which TryParse rejects, so it falls back to the default
            // just as "yes" or "1" would; "True" and "false" parse regardless of case.
            if (!bool.TryParse(ConfigurationManager.AppSettings[key], out bool result))
            {
                return defaultValue;
            }
            return result;
        }

        private static string ReadString(string key, string defaultValue)
        {
            string text = ConfigurationManager.AppSettings[key];
            // An empty value falls back to the default, but whitespace-only text is returned
            // unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
            return defaultValue;
        }

        /// <summary>
        /// LogSinkEnabled keeps the field default of false, so a new instance has only the Galileo
        /// switch on.
        /// </summary>
        public TelemetryOptions()
        {
            _enabled = true;
            _queueCapacity = DefaultQueueCapacity;
            _galileoEndpoint = DefaultGalileoEndpoint;
            _galileoTimeoutSeconds = 30;
            _environment = DefaultEnvironment;
            _galileoEnabled = true;
        }
    }
}
