/*
 * Reads and writes an attribute value kept in two slots, the string Value and the untyped
 * ValueObject. SetValue keeps at most one slot filled. ParseAndSetValue turns input text into a
 * typed value according to the attribute class type. The GetValue readers return a stored value of
 * the requested type and otherwise parse the text from GetValueString.
 */
using TorvoVel.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TorvoVel.Attribute.Extensions
{
    public static class AttributeExtensions
    {
        /// <summary>
        /// Tries in order a stored bool, then a ValueInt of 1 or 0, then known words in the text,
        /// then bool.TryParse, and returns null when none of these fits; a ValueInt of 0 wins even
        /// when Value reads yes.
        /// </summary>
        public static bool? GetValueBoolean(
          this IAttribute attribute)
        {
            if (attribute.ValueObject is bool)
            {
                return new bool?((bool)attribute.ValueObject);
            }
            if (attribute.ValueInt == 1)
            {
                return new bool?(true);
            }
            if (attribute.ValueInt == 0)
            {
                return new bool?(false);
            }
            string str = attribute.GetValueString();
            if (str != null)
            {
                // Matching uses the lowercased text without trimming, so TRUE matches here, while
                // ' true ' falls through to bool.TryParse, which accepts it.
                if (str.ToLower() == "1" || str.ToLower() == "tak" || (str.ToLower() == "yes" || str.ToLower() == "true"))
                {
                    return new bool?(true);
                }
                if (str.ToLower() == "0" || str.ToLower() == "nie" || (str.ToLower() == "no" || str.ToLower() == "false"))
                {
                    return new bool?(false);
                }
            }
            bool result;
            return bool.TryParse(str, out result) ? new bool?(result) : new bool?();
        }

        public static int? GetValueInt(
          this IAttribute attribute)
        {
            // Only a boxed int is returned directly; any other value goes through its text, so a
            // stored decimal 5 reads as 5, while 5.5 fails to parse and gives null.
            if (attribute.ValueObject is int)
            {
                return new int?((int)attribute.ValueObject);
            }
            int result;
            return int.TryParse(attribute.GetValueString(), out result) ? new int?(result) : new int?();
        }

        public static decimal? GetValueDecimal(
          this IAttribute attribute)
        {
            object valueObject = attribute.ValueObject;
            if (valueObject is decimal)
            {
                return new decimal?((decimal)valueObject);
            }
            decimal result;
            // Tries NumberStyles.Any in the current culture first and falls back to the invariant
            // culture only if that fails, so text that is valid in both cultures gets the current
            // culture's reading.
            return decimal.TryParse(attribute.GetValueString(), NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? new decimal?(result) : (!decimal.TryParse(attribute.GetValueString(), NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? new decimal?() : new decimal?(result));
        }

        public static string GetValueString(
          this IAttribute attribute)
        {
            // A whitespace-only Value is skipped in favour of ValueObject.
            if (!string.IsNullOrWhiteSpace(attribute.Value))
            {
                return attribute.Value;
            }
            // Decimals get at most four decimals and no trailing zeros, so 2.50 gives 2.5; other
            // objects use their own ToString, and an attribute with both slots empty gives null.
            decimal? valueObject = attribute.ValueObject as decimal?;
            if (valueObject.HasValue)
            {
                return valueObject.Value.ToString("0.####");
            }
            return attribute.ValueObject != null ? attribute.ValueObject.ToString() : null;
        }

        /// <summary>
        /// A null argument is not a string, so it clears both slots, which is how ClearValue
        /// empties an attribute.
        /// </summary>
        public static void SetValue(this IAttribute attribute, object valueObject)
        {
            if (valueObject is string)
            {
                attribute.Value = (string)valueObject;
                attribute.ValueObject = null;
            }
            else
            {
                attribute.Value = null;
                attribute.ValueObject = valueObject;
            }
        }

        /// <summary>
        /// A blank value clears the attribute for every type, even a list type with no valid
        /// values; a value that fails its type check throws before SetValue, so the old value stays
        /// in place.
        /// </summary>
        public static void ParseAndSetValue(
          this IAttribute attribute,
          string value,
          int? attributeType,
          List<string> validValues)
        {
            if (attribute == null)
            {
                throw new NullReferenceException(nameof(attribute));
            }
            if (!attributeType.HasValue)
            {
                throw new NullReferenceException(nameof(attributeType));
            }
            if (string.IsNullOrWhiteSpace(value))
            {
                attribute.SetValue(null);
                return;
            }
            // The int is cast to the enum without a range check, so a number with no matching
            // member reaches the default branch and throws there; Unset is rejected earlier.
            AttributeClassTypes? nullable1 = new AttributeClassTypes?(attributeType.HasValue ? (AttributeClassTypes)attributeType.GetValueOrDefault() : new AttributeClassTypes());
            AttributeClassTypes? nullable2 = nullable1;
            AttributeClassTypes attributeClassTypes = AttributeClassTypes.Unset;
            if ((nullable2.GetValueOrDefault() == attributeClassTypes ? (nullable2.HasValue ? 1 : 0) : 0) != 0)
            {
                throw new System.Exception(string.Format("Nieobsługiwany typ atrybutu: '{0}'", attributeType));
            }
            nullable2 = nullable1;
            attributeClassTypes = AttributeClassTypes.list;
            if (nullable2.GetValueOrDefault() == attributeClassTypes & nullable2.HasValue && validValues == null)
            {
                throw new NullReferenceException(nameof(validValues));
            }
            System.Exception exception = new System.Exception(string.Format("Nieprawidłowa wartość ('{0}') dla atrybutu klasy ('{1}').", value, nullable1));
            switch (nullable1.Value)
            {
                case AttributeClassTypes.boolean:
                    string[] source1 = new string[4] { "1", "yes", "true", "tak" };
                    string[] strArray1 = new string[4] { "0", "no", "false", "nie" };
                    // The input is lowercased and compared case-insensitively, so YES and Tak both
                    // map to true; the value stored is a bool, not the text.
                    if (source1.Contains<string>(value?.ToLower(), StringComparer.Create(CultureInfo.CurrentCulture, true)))
                    {
                        attribute.SetValue(true);
                        return;
                    }
                    if (strArray1.Contains<string>(value?.ToLower(), StringComparer.Create(CultureInfo.CurrentCulture, true)))
                    {
                        attribute.SetValue(false);
                        return;
                    }
                    throw exception;
                case AttributeClassTypes.text:
                    attribute.SetValue(value);
                    return;
                case AttributeClassTypes.number:
                    decimal result1;
                    // As in GetValueDecimal, the current culture is tried before the invariant
                    // one, and the result is stored as a decimal.
                    if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result1))
                    {
                        attribute.SetValue(result1);
                        return;
                    }
                    if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result1))
                    {
                        attribute.SetValue(result1);
                        return;
                    }
                    throw exception;
                case AttributeClassTypes.list:
                    // Membership is case-insensitive, but the input keeps its own casing: with
                    // valid values Red and Blue, red is accepted and stored as red.
                    if (validValues.Contains<string>(value, StringComparer.Create(CultureInfo.CurrentCulture, true)))
                    {
                        attribute.SetValue(value);
                        return;
                    }
                    throw exception;
                case AttributeClassTypes.integer:
                    int result2;
                    if (int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result2))
                    {
                        attribute.SetValue(result2);
                        return;
                    }
                    if (int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result2))
                    {
                        attribute.SetValue(result2);
                        return;
                    }
                    throw exception;
                case AttributeClassTypes.dateTime:
                    DateTime result3;
                    // Dates are parsed in the current culture only, with no invariant fallback,
                    // and are stored as DateTime.
                    if (!DateTime.TryParse(value, out result3))
                    {
                        throw exception;
                    }
                    attribute.SetValue(result3);
                    return;
                default:
                    throw new System.Exception(string.Format("Nieobsługiwany typ atrybutu: '{0}'", attributeType));
            }
        }

        /// <summary>
        /// Converts the enum to its int and delegates, so the null-type check can never fire
        /// through this overload.
        /// </summary>
        public static void ParseAndSetValue(
          this IAttribute attribute,
          string value,
          AttributeClassTypes attributeType,
          List<string> validValues)
        {
            attribute.ParseAndSetValue(value, new int?((int)attributeType), validValues);
        }

        public static void ClearValue(this IAttribute attribute)
        {
            attribute.SetValue(null);
        }
    }
}
