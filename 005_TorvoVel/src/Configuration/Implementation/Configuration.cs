/*
 * Holds one configuration entry keyed by Code, with generic string, int, float and date slots,
 * owner identifiers, and a display text rendered from a template. Most value setters store the new
 * value and then call the inherited SetEntityState with Modified and the property's name. The
 * StringValue3 setter makes that call only when the value differs. The auto-properties, such as
 * Code, DateTimeValue, ModuleId, ExternalId and Id, never make it. DisplayString reads the current
 * values on every request, so nothing is cached between changes.
 */
using System;
using System.Runtime.Serialization;
using TorvoVel.Enums;
using TorvoVel.Enums.Extensions;
using TorvoVel.Main;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Configuration.Implementation
{
    public class Configuration : WelbelioBusinessObject, IConfiguration
    {
        public string Code { get; set; }

        private string _stringValue;
        public string StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                _stringValue = value;
                // Runs on every assignment, including one that writes back the same value, so
                // SetEntityState is called even when nothing changes.
                SetEntityState(EntityStateType.Modified, "StringValue");
            }
        }

        public DateTime? DateTimeValue { get; set; }
        /// <summary>
        /// Private auto-property used as the backing store for IntValue; writing it directly
        /// bypasses the SetEntityState call in the IntValue setter.
        /// </summary>
        private int? _intValue { get; set; }

        private float? _numericValue;
        private string _stringValue2;
        /// <summary>
        /// OptionalField lets serializer-based deserialization accept a stream that lacks this
        /// field; the field then stays null.
        /// </summary>
        [OptionalField]
        private string _stringValue3;
        
        private float? _numericValue2;
        private int? _intValue2;
        public float? NumericValue2
        {
            get
            {
                return _numericValue2;
            }
            set
            {
                _numericValue2 = value;
                SetEntityState(EntityStateType.Modified, "NumericValue2");
            }
        }

        public DateTime? DateTimeValue2 { get; set; }
        public int? ModuleId { get; set; }
        
        private int? _accountId;

        public int? AccountId
        {
            get
            {
                return _accountId;
            }
            set
            {
                _accountId = value;
                SetEntityState(EntityStateType.Modified, "AccountId");
            }
        }

        public float? NumericValue
        {
            get
            {
                return _numericValue;
            }
            set
            {
                _numericValue = value;
                SetEntityState(EntityStateType.Modified, "NumericValue");
            }
        }

        public int? ExternalId { get; set; }
        public int? CourierTypeId { get; set; }
        public int? CourierDeliveryTypeId { get; set; }

        public string StringValue2
        {
            get
            {
                return _stringValue2;
            }
            set
            {
                _stringValue2 = value;
                SetEntityState(EntityStateType.Modified, "StringValue2");
            }
        }

        public int? IntValue2
        {
            get
            {
                return _intValue2;
            }
            set
            {
                _intValue2 = value;
                SetEntityState(EntityStateType.Modified, "IntValue2");
            }
        }

        public int? IntValue
        {
            get
            {
                return _intValue;
            }
            set
            {
                _intValue = value;
                SetEntityState(EntityStateType.Modified, "IntValue");
            }
        }
        public int? Id { get; set; }

        public string DisplayStringFormat { get; set; }
        /// <summary>
        /// Rebuilt on each read by running Replace over DisplayStringFormat once per {Token}.
        /// Tokens are matched with their braces, so {IntValue} does not match inside {IntValue2}. A
        /// null replacement removes the token, and a nullable int without a value prints as an
        /// empty string. Later Replace calls also scan text inserted by earlier ones, so a value
        /// containing a token's text gets substituted too.
        /// </summary>
        public string DisplayString
        {
            get
            {
                // A null, empty or whitespace-only format is returned as is, so callers can
                // receive null.
                if (string.IsNullOrWhiteSpace(DisplayStringFormat))
                {
                    return DisplayStringFormat;
                }

                // Example: format "{Code}: {IntValueAsOnOff}, {NumericValue}" with Code "A",
                // IntValue 1 and NumericValue 2.5 gives "A: Włączony, 2.5", using the current
                // culture's separator. Any IntValue other than 1, null included, gives
                // "Wyłączony". {DescriptionOrCode} falls back to Code when Description is blank.
                // {StringValueOrIntValue} tries StringValue, then IntValue, then empty.
                // {NumericValueAsInt} rounds, so 2.7 gives "3". {IntValue2AsDocumentType} gives
                // "Wszystkie" when IntValue2 is null.
                return DisplayStringFormat
                    .Replace("{Code}", Code)
                    .Replace("{DescriptionOrCode}", string.IsNullOrWhiteSpace(Description) ? Code : Description)
                    .Replace("{Description}", Description)
                    .Replace("{StringValueOrIntValue}", !string.IsNullOrWhiteSpace(StringValue) ? StringValue : IntValue != null ? IntValue.ToString() : "")
                    .Replace("{StringValue}", StringValue)
                    .Replace("{StringValue2}", StringValue2)
                    .Replace("{IntValue}", IntValue.ToString())
                    .Replace("{IntValueAsDocumentType}", ((DocumentStorageTypes?)IntValue2)?.ToString())
                    .Replace("{IntValueAsOnOff}", IntValue == 1 ? "Włączony" : "Wyłączony")
                    .Replace("{DateTimeValueAsLongDate}", DateTimeValue?.ToLongDateString().ToString())
                    .Replace("{DateTimeValue}", DateTimeValue?.ToString())
                    .Replace("{IntValue2}", IntValue2.ToString())
                    .Replace("{NumericValue}", NumericValue?.ToString("0.##"))
                    .Replace("{NumericValueAsInt}", NumericValue?.ToString("0"))
                    .Replace("{NumericValue2}", NumericValue2?.ToString("0.##"))
                    .Replace("{NumericValue2AsInt}", NumericValue2?.ToString("0"))
                    .Replace("{IntValue2AsDocumentType}", ((DocumentStorageTypes?)IntValue2)?.ToString() ?? "Wszystkie")
                    .Replace("{IntValue2AsDocumentRealizationType}", ((DocumentStorageRealizationTypes?)IntValue2) != null ? ((DocumentStorageRealizationTypes?)IntValue2)?.GetStringValue() : "")
                    .Replace("{AccountId}", AccountId.ToString());
            }
        }

        private string _description;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                SetEntityState(EntityStateType.Modified, "Description");
            }
        }

        public string StringValue3
        {
            get
            {
                return _stringValue3;
            }
            set
            {
                // Returns early on an equal string, compared by content, so reassigning the same
                // text leaves SetEntityState uncalled; no other value setter in this class has
                // this check.
                if(value==_stringValue3) return;
                _stringValue3 = value;
                SetEntityState(EntityStateType.Modified, "StringValue3");
            }
        }
        public override string ToString()
        {
            // For Code "ABC" this yields Configuration 'ABC'; a null Code leaves the quotes empty.
            return string.Format(@"Configuration '" + Code + @"'");
        }
    }
}
