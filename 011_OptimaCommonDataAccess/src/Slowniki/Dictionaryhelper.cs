/*
 * Adds one placeholder entry, chosen by LookupItemType, to a lookup: "all" text, "new" text or an
 * empty string. One overload keys the entry by id, the other adds only the text to a string
 * collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    public class DictionaryHelper
    {
        public static void AddLookupTypeItem(Dictionary<int,string> lookupDictionary, LookupItemType addItemType)
        {
            if (lookupDictionary == null)
            {
                lookupDictionary = new Dictionary<int, string>();
            }
            // Any LookupItemType value other than All, New or Empty matches no case and leaves the
            // collection unchanged.
            switch (addItemType)
            {
                // All and Empty both use key 0, so adding both to one dictionary makes
                // Dictionary.Add throw ArgumentException. New uses -1 and can sit beside either.
                case LookupItemType.All:
                    lookupDictionary.Add(0, AllItem.Wszystkie);
                    break;
                case LookupItemType.New:
                    lookupDictionary.Add(-1, SlownikiResources.LookupItemTypeNowy);
                    break;
                case LookupItemType.Empty:
                    lookupDictionary.Add(0, string.Empty);
                    break;
            }
        }

        public static void AddLookupTypeItem(ICollection<string> lookupDictionary, LookupItemType addItemType)
        {
            if (lookupDictionary == null)
            {
                lookupDictionary = new Collection<string>();
            }
            // Adds the same three texts as the dictionary overload but without ids, so callers
            // that need the 0 or -1 key must use the dictionary form.
            switch (addItemType)
            {
                case LookupItemType.All:
                    lookupDictionary.Add(AllItem.Wszystkie);
                    break;
                case LookupItemType.New:
                    lookupDictionary.Add(SlownikiResources.LookupItemTypeNowy);
                    break;
                case LookupItemType.Empty:
                    lookupDictionary.Add(string.Empty);
                    break;
            }
        }
    }
}
