/*
 * Builds and recognises the localized label of an all entry and swaps it for a fixed token in
 * saved view settings. GetAllItemValue wraps the masculine or non-masculine resource text in
 * dashes or angle brackets. IsAllItem accepts any of those four forms, SaveViewSettings stores the
 * token instead, and LoadViewSettings maps the token back to the dashed label of the gender the
 * caller passes.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;

// ReSharper disable CheckNamespace

namespace Optima.Common.DataAccess.Helper
{
    public static class AllItem
    {
	    private static string _NOT_TRANSLATABLE_ALL = "equ_all_in_settings";
	    
        public static string Wszystkie 
        {
            get
            {
                return GetAllItemValue(AllItemGenders.NonMasculine);
            }
        }
        
        public static string Wszyscy 
        {
            get
            {
                return GetAllItemValue(AllItemGenders.Masculine);
            }
        }

        public static string GetAllItemValue(AllItemGenders allItemGender = AllItemGenders.Masculine, bool useTriangleBracketsForAllItem = false)
        {
            string prefix, sufix;
            if (useTriangleBracketsForAllItem)
            {
                prefix = "<";
                sufix = ">";
            }
            else
            {
                prefix = sufix = "-";
            }

            var allItem = allItemGender == AllItemGenders.Masculine
                    ? Optima.Common.DataAccess.ProviderResources.AllItemDataProviderResources.AllMasculine
                    : Optima.Common.DataAccess.ProviderResources.AllItemDataProviderResources.AllNonMasculine;
            return prefix + allItem + sufix;
        }

        private static List<string> GetAllItemValues()
	    {
		    return new List<string>() { GetAllItemValue(AllItemGenders.Masculine, true), GetAllItemValue(AllItemGenders.Masculine),
										GetAllItemValue(AllItemGenders.NonMasculine, true), GetAllItemValue(AllItemGenders.NonMasculine)};
	    }
	    
	    /// <summary>
	    /// Null or empty gives false; any other value must equal one of the four labels exactly, as
	    /// List.Contains uses ordinal equality, so with resource text R the accepted values are
	    /// &lt;R&gt; and -R- for each gender.
	    /// </summary>
	    public static bool IsAllItem(string symbol)
	    {
		    if (symbol.IsNullOrEmpty())
		    {
			    return false;
		    }
		    return GetAllItemValues().Contains(symbol);
        }

        public static string SaveViewSettings(string value)
        {
            string result = value;

            if (IsAllItem(value))
            {
	            result = _NOT_TRANSLATABLE_ALL;
            }

            return result;
        }

        /// <summary>
        /// The gender is not stored with the token, so a label saved from the non-masculine form
        /// and loaded with the default gender comes back masculine; angle-bracket forms are never
        /// returned here.
        /// </summary>
        public static string LoadViewSettings(string value, AllItemGenders allItemGender = AllItemGenders.Masculine)
        {
            if (value.EqualsIC(_NOT_TRANSLATABLE_ALL))
            {
                return GetAllItemValue(allItemGender);
            }

			if (value.EqualsIC("-wszystkie-"))
			{
				return GetAllItemValue(allItemGender);
			}

            return value;
        }
        
        public enum AllItemGenders
        {
            Masculine,
            NonMasculine
        }
    }
}
