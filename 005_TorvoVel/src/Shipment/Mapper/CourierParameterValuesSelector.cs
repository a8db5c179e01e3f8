/*
 * Reads typed courier parameters from a list of code and value attributes. Top-level lookups match
 * an attribute's Code to the string the GetStringValue extension returns for a parameter code.
 * Sub-parcel lookups match "index#code". Both skip attributes whose Value is blank. The first
 * attribute in list order that matches any of the given codes wins, so list order, not argument
 * order, decides precedence. Every typed getter returns null when nothing matches or the value
 * does not parse.
 */
using TorvoVel.Attribute;
using TorvoVel.Enums.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvoVel.Shipment.Mapper
{
    public class CourierParameterValuesSelector
    {
        /// <summary>
        /// Matches codes that start with one or more digits and then '#'. "2#X" matches, "X" does
        /// not.
        /// </summary>
        private const string IS_SUB_PARCEL_PARAMETER_REGEX = @"^[0-9]+#.*$";
        /// <summary>
        /// The constructor keeps the caller's list reference. A null list makes the first LINQ
        /// lookup throw ArgumentNullException.
        /// </summary>
        private readonly List<IAttribute> allCourierAttributeValues;

        public CourierParameterValuesSelector(List<IAttribute> courierAttributeValues)
        {
            this.allCourierAttributeValues = courierAttributeValues;
        }

        private List<IAttribute> GetSubPracelCourierAttributeValues()
        {
            var subParcelRegex = new Regex(IS_SUB_PARCEL_PARAMETER_REGEX);
            return allCourierAttributeValues.Where(x => subParcelRegex.IsMatch(x.Code)).ToList();
        }

        private IAttribute GetAttribute(params Enums.CourierParameterCode[] codes)
        {
            // Example: codes (A, B) with list [B="x", A="y"] returns B, because the list is
            // scanned first. An A="  " entry is passed over as blank.
            return allCourierAttributeValues.FirstOrDefault(x => codes.Any(y => x.Code == y.GetStringValue() && !string.IsNullOrWhiteSpace(x.Value)));
        }

        private IAttribute GetAttribute(int subParcelIndex, params Enums.CourierParameterCode[] codes)
        {
            // For index 3 and a code whose string is "X", this matches Code "3#X" only.
            return allCourierAttributeValues.FirstOrDefault(x => codes.Any(y => x.Code == $"{subParcelIndex}#{y.GetStringValue()}" && !string.IsNullOrWhiteSpace(x.Value)));
        }

        public bool? GetBoolean(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            if (parameter != null)
            {
                // Only the exact text "1" is true. A non-blank value such as "true" or "yes" gives
                // false, not null.
                return "1".Equals(parameter.Value);
            }
            return null;
        }

        public bool? SubParcelGetBoolean(int subParcelIndex, params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(subParcelIndex, codes);
            if (parameter != null)
            {
                return "1".Equals(parameter.Value);
            }
            return null;
        }

        public float? GetFloat(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            float val;
            // NumberStyles.Any with the invariant culture reads ',' as a thousands separator, so
            // "1,234.5" gives 1234.5 and "1,5" gives 15.
            if (parameter != null && float.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        public float? SubParcelGetFloat(int subParcelIndex, params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(subParcelIndex, codes);
            float val;
            if (parameter != null && float.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        public string GetString(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            if (parameter != null)
            {
                // Never blank here, since GetAttribute skips blank values.
                return parameter.Value;
            }
            return null;
        }

        public string SubParcelGetString(int subParcelIndex, params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(subParcelIndex, codes);
            if (parameter != null)
            {
                return parameter.Value;
            }
            return null;
        }

        public List<int> GetSubParcelIndexes()
        {
            var subParcelParameters = GetSubPracelCourierAttributeValues();
            // Codes "1#A", "1#B", "2#A" give the distinct indexes 1 and 2. Unlike the getters,
            // entries with blank values still count. An index too large for int makes int.Parse
            // throw.
            return subParcelParameters.Select(x => x.Code.Substring(0, x.Code.IndexOf('#'))).Select(x => int.Parse(x)).Distinct().ToList();
        }

        public int? GetInt(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            int val;
            // NumberStyles.Any allows a decimal point only if the fraction is zero: "12.0" gives
            // 12, "12.5" gives null.
            if (parameter != null && int.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        public int? SubParcelGetInt(int subParcelIndex, params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(subParcelIndex, codes);
            int val;
            if (parameter != null && int.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        public DateTime? GetDate(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            DateTime val;
            // This overload parses with the current culture, unlike the invariant-culture numeric
            // getters, so the same text can give different dates per culture.
            if (parameter != null && DateTime.TryParse(parameter.Value, out val))
            {
                return val;
            }
            return null;
        }

        public decimal? GetDecimal(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            decimal val;
            // Same invariant rules as GetFloat, but decimal keeps the exact digits.
            if (parameter != null && decimal.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        public double? GetDouble(params Enums.CourierParameterCode[] codes)
        {
            var parameter = GetAttribute(codes);
            double val;
            if (parameter != null && double.TryParse(parameter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }
    }
}
