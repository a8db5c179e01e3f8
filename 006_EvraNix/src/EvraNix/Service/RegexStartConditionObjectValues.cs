/*
 * Holds regex start-condition field values for one object, stored under each field's canonical
 * key. Case variants and attachment-prefixed aliases therefore read the same entry. Writes require
 * a registered key; GetValue throws for unknown keys while TryGetValue returns false.
 */
using System;
using System.Collections.Generic;

namespace EvraNix.Service
{
    /// <summary>
    /// Runtime values for canonical regex-capable member names.
    /// Attachment-prefixed keys resolve to their canonical field.
    /// </summary>
    public sealed class RegexStartConditionObjectValues
    {
        private readonly Dictionary<string, string> values =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int ObjectId { get; set; }

        public void SetValue(string fieldKey, string value)
        {
            var descriptor = RegexFieldCatalog.GetRequired(fieldKey);
            // Storing under descriptor.Key merges case variants; a later write replaces the
            // earlier value.
            values[descriptor.Key] = value;
        }

        public string GetValue(string startConditionFieldKey)
        {
            if (!RegexFieldCatalog.TryGetByStartConditionKey(
                startConditionFieldKey,
                out var descriptor))
            {
                throw new RegexStartConditionConfigurationException(
                    "Regex start condition contains an unsupported field.",
                    nameof(startConditionFieldKey));
            }

            // A registered field that was never set yields null instead of throwing.
            values.TryGetValue(descriptor.Key, out var value);
            return value;
        }

        public bool TryGetValue(string startConditionFieldKey, out string value)
        {
            value = null;

            // Returns false both for unregistered keys and for unset fields; value stays null in
            // either case.
            return RegexFieldCatalog.TryGetByStartConditionKey(
                    startConditionFieldKey,
                    out var descriptor) &&
                values.TryGetValue(
                    descriptor.Key,
                    out value);
        }
    }
}
