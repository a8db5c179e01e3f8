/*
 * Represents one telemetry event whose name, service name and scope name must be non-empty and
 * whose timestamp is fixed when the event is built; attributes are added afterwards through the
 * chaining With method. License is the only scalar that changes after construction:
 * TelemetryCollector.Emit overwrites it with TelemetryHelper.GetLicenseKey(), and EmitDurablyAsync
 * overwrites it with the license passed in, both through the internal SetLicense.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Pojedyncze zdarzenie telemetryczne: nazwa, czas UTC, dataset, service.name, scope.name,
    /// licencja oraz lista atrybutów.
    /// </summary>
    public sealed class TelemetryEvent
    {
        /// <summary>
        /// Created before the argument checks; With only appends to it, so the order is insertion
        /// order and the same key can appear more than once.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _attributes;

        private readonly string _name;

        private readonly string _dataset;

        private readonly string _serviceName;

        private readonly string _scopeName;

        private readonly DateTime _timestampUtc;

        private string _license;

        /// <param name="name">Nazwa zdarzenia (wymagana, niepusta).</param>
        /// <param name="dataset">Dataset zdarzenia.</param>
        /// <param name="serviceName">service.name (wymagany).</param>
        /// <param name="scopeName">scope.name (wymagany).</param>
        public TelemetryEvent(string name, string dataset, string serviceName, string scopeName)
        {
            _attributes = new List<KeyValuePair<string, object>>();
            // IsNullOrEmpty makes an empty string fail too, and both null and "" throw
            // ArgumentNullException; dataset is not checked and may be null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentNullException("serviceName");
            }
            if (string.IsNullOrEmpty(scopeName))
            {
                throw new ArgumentNullException("scopeName");
            }
            _name = name;
            _dataset = dataset;
            _serviceName = serviceName;
            _scopeName = scopeName;
            // Taken at construction, not at emission; the internal constructor replaces it
            // afterwards.
            _timestampUtc = System.DateTime.UtcNow;
        }

        internal TelemetryEvent(string name, string dataset, string serviceName, string scopeName, DateTime timestampUtc, string license)
            : this(name, dataset, serviceName, scopeName)
        {
            // SpecifyKind relabels without converting: a Local or Unspecified 10:00 is stored as
            // 10:00 UTC, so callers must pass a value that is already in UTC.
            _timestampUtc = timestampUtc.Kind == DateTimeKind.Utc ? timestampUtc : DateTime.SpecifyKind(timestampUtc, DateTimeKind.Utc);
            License = license;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Dataset
        {
            get
            {
                return _dataset;
            }
        }

        public string ServiceName
        {
            get
            {
                return _serviceName;
            }
        }

        public string ScopeName
        {
            get
            {
                return _scopeName;
            }
        }

        public DateTime TimestampUtc
        {
            get
            {
                return _timestampUtc;
            }
        }

        /// <summary>
        /// Numer klucza licencji przypisany do zdarzenia; brak ustalonej wartości to null.
        /// Kolektor podstawia go sam przy emisji.
        /// </summary>
        public string License
        {
            get
            {
                return _license;
            }
            private set
            {
                _license = value;
            }
        }

        /// <summary>
        /// Internal, so only this assembly can reassign the license; passing null clears it.
        /// </summary>
        internal void SetLicense(string license)
        {
            License = license;
        }

        /// <summary>
        /// Atrybuty w kolejności dodania przez <see cref="With"/>.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, object>> Attributes
        {
            get
            {
                return _attributes;
            }
        }

        /// <summary>
        /// Dodaje atrybut. Pusty klucz, wartość null i pusty tekst są pomijane.
        /// </summary>
        public TelemetryEvent With(string key, object value)
        {
            // Returning this keeps chaining working when an attribute is skipped; a value of 0 or
            // false is kept because only null is rejected.
            if (string.IsNullOrEmpty(key) || value == null)
            {
                return this;
            }
            string text = value as string;
            // Only the empty string is dropped; whitespace-only text such as " " is stored.
            if (text != null && string.IsNullOrEmpty(text))
            {
                return this;
            }
            _attributes.Add(new KeyValuePair<string, object>(key, value));
            return this;
        }
    }
}
