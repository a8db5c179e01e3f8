/*
 * Fills Optima drop-down controls with data read through an ADO session. Each public extension is
 * a thin overload for one control type that forwards to a private helper. The helpers create the
 * named collection with session.CreateObject, turn it into an array or a dictionary, and hand the
 * result to SetDataSource. List variants either read one field per record or keep whole elements;
 * dictionary variants pair a key field with a value field, or an element with one of its
 * properties. Overloads without a filter or sort pass an empty string: the object and dictionary
 * helpers treat that as no filter, while the list helpers pass it to CollectionHelper.CreateArray
 * unchanged.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public static class DropDownExtensions
    {
        #region Helpers

        /// <summary>
        /// Creates the collection named collectionName and has CollectionHelper.CreateArray build a
        /// T[] from fieldName with the given filter and sort. It then assigns that array as the
        /// data source; the collection object itself is not kept.
        /// </summary>
        private static void SetListDataSource<T>(object dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter, string sort)
        {
            var collection = (CDNBase.IAdoCollection)session.CreateObject(collectionName);
            var array = Optima.Common.Helpers.CollectionHelper.CreateArray<T>(collection, fieldName, filter, sort);
            SetDataSource(dropDown, array);
        }

        /// <summary>
        /// Same as the six-argument form with an empty sort string, so every repository-item list
        /// overload comes through here without a sort.
        /// </summary>
        private static void SetListDataSource<T>(object dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter)
        {
            SetListDataSource<T>(dropDown, session, collectionName, fieldName, filter, "");
        }

        /// <summary>
        /// Keeps whole collection elements as T rather than one field. The filter is applied by
        /// setting the recordset's Filter before CreateArray runs, and only when it is non-empty.
        /// filter must not be null, because its Length is read.
        /// </summary>
        private static void SetObjectListDataSource<T>(object dropDown, CDNBase.IAdoSession session, string collectionName, string filter)
        {
            T[] array = null;

            var collection = (CDNBase.IAdoCollection)session.CreateObject(collectionName);
            if (filter.Length > 0)
                collection.Recordset.Filter = filter;
            
            array = Optima.Common.Helpers.CollectionHelper.CreateArray<T>(collection);

            SetDataSource(dropDown, array);
        }
        
        /// <summary>
        /// Builds an IDictionary&lt;T, S&gt; from a key field and a value field. An empty filter
        /// selects the three-argument CreateDictionary; any other filter goes to the four-argument
        /// overload instead of being set on the recordset as the object helpers do.
        /// </summary>
        private static void SetDictionaryDataSource<T, S>(object dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName, string filter)
        {
            var collection = (CDNBase.IAdoCollection)session.CreateObject(collectionName);

            System.Collections.Generic.IDictionary<T, S> dict;
            if (filter.Length == 0)
                dict = Optima.Common.Helpers.CollectionHelper.CreateDictionary<T, S>(collection, keyFieldName, valueFieldName);
            else
                dict = Optima.Common.Helpers.CollectionHelper.CreateDictionary<T, S>(collection, keyFieldName, valueFieldName, filter);
            
            SetDataSource(dropDown, dict);
        }

        /// <summary>
        /// Maps each collection element, cast to T, to the value of its valueFieldName property,
        /// which is read through ReflectionHelper and cast to S. Dictionary.Add throws
        /// ArgumentException when two elements are equal as keys. A value of another type throws
        /// InvalidCastException inside the loop, and either exception leaves the control's data
        /// source untouched.
        /// </summary>
        private static void SetObjectDictionaryDataSource<T, S>(object dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName, string filter)
        {
            System.Collections.Generic.IDictionary<T, S> dict = new System.Collections.Generic.Dictionary<T, S>();

            var collection = (CDNBase.IAdoCollection)session.CreateObject(collectionName);
            // As in SetObjectListDataSource, the filter is set before the foreach starts, so it is
            // already in place when the collection is enumerated.
            if (filter.Length > 0)
                collection.Recordset.Filter = filter;

            foreach (T obj in collection)
                dict.Add(obj, (S)Optima.Common.Helpers.ReflectionHelper.GetProperty(obj, valueFieldName));

            SetDataSource(dropDown, dict);
        }

        /// <summary>
        /// Dispatches on the runtime type because the helpers take dropDown as object. An
        /// OpDropDown is checked first, then an OpDropDownRepositoryItem; a value that passes
        /// neither check is left unchanged and no error is raised.
        /// </summary>
        private static void SetDataSource(object dropDown, object dataSource)
        {
            if (dropDown is OpDropDown)
                (dropDown as OpDropDown).DataSource = dataSource;
            else
                if (dropDown is OpDropDownRepositoryItem)
                    (dropDown as OpDropDownRepositoryItem).DataSource = dataSource;
        }

        #endregion

        #region OpDropDown

        /// <summary>
        /// Only the OpDropDown region offers a sort argument, and it goes straight through to
        /// CollectionHelper.CreateArray.
        /// </summary>
        public static void SetDataSourceAsList<T>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter, string sort)
        {
            SetListDataSource<T>(dropDown, session, collectionName, fieldName, filter, sort);
        }

        public static void SetDataSourceAsList<T>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter)
        {
            SetListDataSource<T>(dropDown, session, collectionName, fieldName, filter);
        }

        /// <summary>
        /// Shortest list form: it calls the four-argument overload with an empty filter, and that
        /// overload in turn passes an empty sort.
        /// </summary>
        public static void SetDataSourceAsList<T>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName)
        {
            dropDown.SetDataSourceAsList<T>(session, collectionName, fieldName, "");
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string filter)
        {
            SetObjectListDataSource<T>(dropDown, session, collectionName, filter);
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName)
        {
           dropDown.SetDataSourceAsObjectList<T>(session, collectionName, "");
        }

        /// <summary>
        /// T is the type of the keys read from keyFieldName, and S is the type of the values read
        /// from valueFieldName.
        /// </summary>
        public static void SetDataSourceAsDictionary<T, S>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName, string filter)
        {
            SetDictionaryDataSource<T, S>(dropDown, session, collectionName, keyFieldName, valueFieldName, filter);
        }

        public static void SetDataSourceAsDictionary<T, S>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName)
        {
            dropDown.SetDataSourceAsDictionary<T, S>(session, collectionName, keyFieldName, valueFieldName, "");
        }

        /// <summary>
        /// The collection elements themselves become the keys, so T must match the type the
        /// collection enumerates, or the foreach cast fails.
        /// </summary>
        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName, string filter)
        {
            SetObjectDictionaryDataSource<T, S>(dropDown, session, collectionName, valueFieldName, filter);
        }

        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDown dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName)
        {
            dropDown.SetDataSourceAsObjectDictionary<T, S>(session, collectionName, valueFieldName, "");
        }

        #endregion

        #region OpDropDownRepositoryItem

        /// <summary>
        /// Same forwarding as the OpDropDown overloads, but the repository-item forms have no sort
        /// parameter.
        /// </summary>
        public static void SetDataSourceAsList<T>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter)
        {
            SetListDataSource<T>(dropDown, session, collectionName, fieldName, filter);
        }

        public static void SetDataSourceAsList<T>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName)
        {
            dropDown.SetDataSourceAsList<T>(session, collectionName, fieldName, "");
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string filter)
        {
            SetObjectListDataSource<T>(dropDown, session, collectionName, filter);
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName)
        {
            dropDown.SetDataSourceAsObjectList<T>(session, collectionName, "");
        }

        public static void SetDataSourceAsDictionary<T, S>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName, string filter)
        {
            SetDictionaryDataSource<T, S>(dropDown, session, collectionName, keyFieldName, valueFieldName, filter);
        }

        public static void SetDataSourceAsDictionary<T, S>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName)
        {
            dropDown.SetDataSourceAsDictionary<T, S>(session, collectionName, keyFieldName, valueFieldName, "");
        }

        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName, string filter)
        {
            SetObjectDictionaryDataSource<T, S>(dropDown, session, collectionName, valueFieldName, filter);
        }

        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDownRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName)
        {
            dropDown.SetDataSourceAsObjectDictionary<T, S>(session, collectionName, valueFieldName, "");
        }

        #endregion

        #region OpDropDownGridRepositoryItem

        /// <summary>
        /// These values reach SetDataSource as object, so they are assigned only if they pass one
        /// of its two type checks.
        /// </summary>
        public static void SetDataSourceAsList<T>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName, string filter)
        {
            SetListDataSource<T>(dropDown, session, collectionName, fieldName, filter);
        }

        public static void SetDataSourceAsList<T>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string fieldName)
        {
            dropDown.SetDataSourceAsList<T>(session, collectionName, fieldName, "");
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string filter)
        {
            SetObjectListDataSource<T>(dropDown, session, collectionName, filter);
        }

        public static void SetDataSourceAsObjectList<T>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName)
        {
            dropDown.SetDataSourceAsObjectList<T>(session, collectionName, "");
        }

        public static void SetDataSourceAsDictionary<T, S>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName, string filter)
        {
            SetDictionaryDataSource<T, S>(dropDown, session, collectionName, keyFieldName, valueFieldName, filter);
        }

        public static void SetDataSourceAsDictionary<T, S>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string keyFieldName, string valueFieldName)
        {
            dropDown.SetDataSourceAsDictionary<T, S>(session, collectionName, keyFieldName, valueFieldName, "");
        }

        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName, string filter)
        {
            SetObjectDictionaryDataSource<T, S>(dropDown, session, collectionName, valueFieldName, filter);
        }

        public static void SetDataSourceAsObjectDictionary<T, S>(this OpDropDownGridRepositoryItem dropDown, CDNBase.IAdoSession session, string collectionName, string valueFieldName)
        {
            dropDown.SetDataSourceAsObjectDictionary<T, S>(session, collectionName, valueFieldName, "");
        }

        #endregion
    }
}
