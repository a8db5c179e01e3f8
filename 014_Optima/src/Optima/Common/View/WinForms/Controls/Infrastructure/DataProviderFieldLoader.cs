/*
 * Resolves a list data provider type by name and builds it with a null data context. It returns
 * the field names that the provider reports, or null when neither name form resolves to a type.
 */
using System;
using Optima.Common.DataAccess;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class DataProviderFieldLoader
    {
        public string[] LoadFields(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                // Fallback for a bare name: for example, "Foo" becomes
                // "Optima.Common.DataAccess.Foo, Common.DataAccess".
                type = Type.GetType(string.Format("{0}.{1}, {2}", "Optima.Common.DataAccess", typeName, "Common.DataAccess"));
                if (type == null)
                {
                    return null;
                }
            }

            System.Reflection.ConstructorInfo listDataProviderCtor = type.GetConstructor(new Type[] { typeof(IDataContext) });
            // The constructor that takes IDataContext is invoked with null, so GetAvailableFields
            // must work without a context.
            ListDataProviderBase listDataProvider = (ListDataProviderBase)listDataProviderCtor.Invoke(new object[] { null });
            var fields = listDataProvider.GetAvailableFields();
            return fields;
        }
    }
}
