/*
 * Turns a COM collection into a bindable table or binding list through CollectionHelper. Whether a
 * filter string was given decides between the filtered and unfiltered builder. The instance method
 * limits the table to the property names passed to the constructor; the static methods call the
 * overloads that take no property list.
 */
using System.Collections.Generic;
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters.Helpers
{
    public class COMCollectionConverter
    {
        string[] propertyNames;

        public COMCollectionConverter(params string[] fields)
        {
            propertyNames = fields;
        }

        public object ToDataTable(ICollection collection, string filter)
        {
            // Null and empty filters are treated alike, and both give the unfiltered result.
            if (string.IsNullOrEmpty(filter))
            {
                return CollectionHelper.CreateTable(collection, propertyNames);
            }

            return CollectionHelper.CreateFilteredTable(collection, filter, propertyNames);
        }

        public static object ConvertToDataTable(ICollection collection, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return CollectionHelper.CreateTable(collection);
            }

            return CollectionHelper.CreateFilteredTable(collection, filter);
        }


        public static object ConvertToBindingList<T>(ICollection collection, string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return CollectionHelper.CreateComBindingList<T>(collection);
            }

            return CollectionHelper.CreateComBindingList<T>(collection, filter);
        }
    }
}
