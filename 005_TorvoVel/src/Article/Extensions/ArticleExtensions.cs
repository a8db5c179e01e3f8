/*
 * Derives display and unit-converted values from an article. GetFormattedGroupPath swaps the path
 * separator. The weight getters parse the article's free-text unit with GetWeightUnit, then
 * GetWeight converts through grams: GetGgramValue scales up to grams and GetValueInUnit scales
 * down to the target unit. A missing weight, a blank unit or an unrecognised unit yields null.
 */
using TorvoVel.Article;
using TorvoVel.Attribute;
using System;

namespace TorvoVel.Article.Extensions
{
    public static class ArticleExtensions
    {
        public static string GetFormattedGroupPath(this IArticle article, string separator)
        {
            if (string.IsNullOrWhiteSpace(article.ArticleGroupPath))
                return null;

            // A path containing a backslash followed by a pipe is returned as it is, with no
            // separator substitution.
            if (article.ArticleGroupPath.Contains("\\|"))
                return article.ArticleGroupPath;

            // For example, "Tools/Hand" with separator " > " becomes "Tools > Hand".
            return article.ArticleGroupPath.Replace("/", separator);
        }

        public static decimal? GetWeightGrossInUnit(this IArticle article, WeightUnit unit)
        {
            if (!article.WeightGross.HasValue || string.IsNullOrWhiteSpace(article.WeightGrossUnit))
                return null;

            var articleUnit = article.WeightGrossUnit.GetWeightUnit();

            // unset means the unit text matched none of the known spellings, so no conversion is
            // attempted.
            if (articleUnit == WeightUnit.unset)
                return null;

            return GetWeight(articleUnit, unit, article.WeightGross.Value);
        }

        public static decimal? GetWeightNetInUnit(this IArticle article, WeightUnit unit)
        {
            if (!article.WeightNet.HasValue || string.IsNullOrWhiteSpace(article.WeightNetUnit))
                return null;

            var articleUnit = article.WeightNetUnit.GetWeightUnit();

            if (articleUnit == WeightUnit.unset)
                return null;

            return GetWeight(articleUnit, unit, article.WeightNet.Value);
        }

        /// <summary>
        /// Converts through grams. For example, 2.5 kg to dkg is 2.5 × 1000 = 2500 g, then 2500 /
        /// 10 = 250 dkg.
        /// </summary>
        private static decimal GetWeight(WeightUnit inUnit, WeightUnit outUnit, decimal value)
        {
            // With equal units the value comes back unchanged, with no round trip through grams.
            if (outUnit == inUnit)
                return value;

            decimal gValue = GetGgramValue(inUnit, value);

            return GetValueInUnit(outUnit, gValue);
        }

        private static decimal GetValueInUnit(WeightUnit outUnit, decimal gValue)
        {
            switch (outUnit)
            {
                case WeightUnit.dkg:
                    return gValue / 10m;
                case WeightUnit.g:
                    return gValue;
                case WeightUnit.kg:
                    return gValue / 1000m;
                // Any target other than dkg, g or kg, including t and unset, is divided as tonnes.
                default:
                    return gValue / 1000000m;
            }
        }

        private static decimal GetGgramValue(WeightUnit inUnit, decimal value)
        {
            switch (inUnit)
            {
                case WeightUnit.dkg:
                    return value * 10m;
                case WeightUnit.g:
                    return value;
                case WeightUnit.kg:
                    return value * 1000m;
                // Any source other than dkg, g or kg is multiplied as tonnes. Callers filter out
                // unset first.
                default:
                    return value * 1000000m;
            }
        }

        /// <summary>
        /// Matching trims and uppercases, so " kg " and "Kg" both give kg. Callers check for blank
        /// text before calling.
        /// </summary>
        private static WeightUnit GetWeightUnit(this string erpUnit)
        {
            switch (erpUnit.Trim().ToUpper())
            {
                case "G":
                case "GRAM":
                    return WeightUnit.g;
                case "T":
                case "TONA":
                    return WeightUnit.t;
                case "KG":
                    return WeightUnit.kg;
                case "DKG":
                    return WeightUnit.dkg;
                default:
                    return WeightUnit.unset;
            }
        }
    }
}
