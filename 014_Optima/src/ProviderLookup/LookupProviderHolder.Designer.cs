using System;
using Optima.Common.DataAccess;
using Optima.Common.View.Lookups;


namespace ProviderLookup
{
    internal class LookupProviderHolder
    {
        private IProviderLookupView lookupView;

        private Type designTimeDataProviderType = null;

        private IListDataProvider dataProvider = null;

        private bool designTimeAddAllItem = false;
        private bool designTimeUseTriangleBracketsForAllItem = false;

        public LookupProviderHolder(IProviderLookupView lookupView)
        {
            this.lookupView = lookupView;
        }

        public bool GetAddAllItem()
        {
            return designTimeAddAllItem;
        }

        public void SetAddAllItem(bool value)
        {
            if (value != designTimeAddAllItem)
            {
                designTimeAddAllItem = value;

                IAllItemDataProvider allItemDataProvider = dataProvider as IAllItemDataProvider;
                if (allItemDataProvider != null)
                {
                    allItemDataProvider.AddAllItem = value;
                }
            }
        }

        public bool GetUseTriangleBrackets()
        {
            return designTimeUseTriangleBracketsForAllItem;
        }

        public void SetUseTriangleBrackets(bool value)
        {
            if (value != designTimeUseTriangleBracketsForAllItem)
            {
                designTimeUseTriangleBracketsForAllItem = value;

                IAllItemDataProvider allItemDataProvider = dataProvider as IAllItemDataProvider;
                if (allItemDataProvider != null)
                {
                    allItemDataProvider.UseTriangleBracketsForAllItem = value;
                }
            }
        }

        public Type GetProviderType()
        {
            return designTimeDataProviderType;
        }

        public void SetProviderType(Type value)
        {
            // Sprawdzamy czy podany typ jest dziedziczony z interface'a IListDataProvider.
            if (typeof(IListDataProvider).IsAssignableFrom(value))
            {
                designTimeDataProviderType = value;
            }
        }

        public bool HasDataProvider()
        {
            return dataProvider != null;
        }

        public void CreateDataProvider(IDataContext dataContext)
        {
            if (designTimeDataProviderType != null)
            {
                dataProvider = (IListDataProvider)Activator.CreateInstance(designTimeDataProviderType, dataContext);

                IAllItemDataProvider allItemDataProvider = dataProvider as IAllItemDataProvider;
                if (allItemDataProvider != null)
                {
                    allItemDataProvider.AddAllItem = GetAddAllItem();
                    allItemDataProvider.UseTriangleBracketsForAllItem = GetUseTriangleBrackets();
                }
            }
        }

        public void ApplyDataProvider()
        {
            if (dataProvider != null)
            {
                lookupView.DataProvider = dataProvider;
            }
        }
    }
}
