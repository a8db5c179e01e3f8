/*
 * Gives no-op defaults for a list part's behaviour so derived strategies override only the hooks
 * they need. The item hooks do nothing, the filter expression is empty, and both factory methods
 * return null.
 */
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters.Strategies
{
    public class ListPartBehavingStrategyBase : IListPartBehavingStrategy
    {
        public virtual string CustomFilterExpression
        {
            get { return string.Empty; }
        }

        #region IListPartBehavingStrategy Members

        public virtual void AddNewItem(ProviderListItemAddingEventArgs e)
        {
        }

        public virtual void EditItem(ProviderListItemEditingEventArgs e)
        {
        }

        public virtual void OnItemAdded(ProviderListItemAddedEventArgs e)
        {
        }

        public virtual void OnItemEdited(ProviderListItemEditedEventArgs e)
        {
        }

        public virtual void OnItemsDeleted(object[] keys)
        {
        }

        /// <summary>
        /// Returns null here; only an override creates a real data provider.
        /// </summary>
        public virtual Optima.Common.DataAccess.IListDataProvider CreateDataProvider()
        {
            return null;
        }

        /// <summary>
        /// Returns null here; an override must supply a deleting strategy if the list part needs
        /// one.
        /// </summary>
        public virtual IRowDeletingStrategy CreateDeletingStrategy()
        {
            return null;
        }
        #endregion
    }
}
