// Optima.Utils.DynamicLanguage.DynamicLanguageHelper: the text-to-date helpers of the ERP's newer dynamic language library
// (Optima.Utils, in no part) that DynamicParameterStorage/RegistryParameterHandler.cs calls. They hand on to the parsers
// of the ERP's own dynamic language (DynamicExpressionManager.Str2Date/Str2Time/Str2DateTime), which read the same forms.
using System;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Utils.DynamicLanguage
{
    public static class DynamicLanguageHelper
    {
        /// <summary>Data z tekstu "rrrr-m-d" (albo numeru dnia Clariona); null, gdy tekstu brak lub ma inną postać.</summary>
        public static DateTime? Str2Date(string value)
        {
            return Parse(value, (parser, text, dt) => { parser.Str2Date(text, ref dt); return dt; });
        }

        /// <summary>Czas z tekstu "g:m:s[.ms]" (dnia 1899-12-30); null, gdy tekstu brak lub ma inną postać.</summary>
        public static DateTime? Str2Time(string value)
        {
            return Parse(value, (parser, text, dt) => { parser.Str2Time(text, ref dt); return dt; });
        }

        /// <summary>Data z czasem z tekstu "rrrr-m-d[ g:m:s[.ms]]"; null, gdy tekstu brak lub ma inną postać.</summary>
        public static DateTime? Str2DateTime(string value)
        {
            return Parse(value, (parser, text, dt) => { parser.Str2DateTime(text, ref dt); return dt; });
        }

        private delegate DateTime Parser(DynamicExpressionManager parser, string text, DateTime dt);

        // The parsers leave the date as given when the text has another shape: DateTime.MinValue marks "not read".
        private static DateTime? Parse(string value, Parser parse)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            DateTime result = parse(new DynamicExpressionManager(), value, DateTime.MinValue);
            return result == DateTime.MinValue ? (DateTime?)null : result;
        }
    }
}
