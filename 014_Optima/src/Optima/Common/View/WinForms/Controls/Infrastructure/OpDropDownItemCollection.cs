namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    /// Представляет собой коллекцию значений выпадающего списка бизнес-объекта.
    /// </summary>
    public class OpDropDownItemCollection : ComboBoxItemCollection
    {
        #region Поля (Private Fields)

        private readonly OpDropDownRepositoryItem OpDropDownRepositoryItem;
        private GetDisplayValueDelegate getDisplayValueDelegate;

        #endregion

        #region Конструкторы (Constructors)

        /// <summary>
        /// Представляет собой коллекцию значений выпадающего списка бизнес-объекта.
        /// </summary>
        public OpDropDownItemCollection(OpDropDownRepositoryItem properties)
            : base(properties)
        {
            getDisplayValueDelegate = null;
            OpDropDownRepositoryItem = properties;
        }

        #endregion

        #region Методы (Методы)

        public override string GetItemDescription(object item)
        {
            // Null and DBNull both give an empty description, so the display delegate is never
            // called with either of them.
            if (item != null && !(item.Equals(DBNull.Value)))
            {
                // Если делегат не был установлен, описанием служит строковое представление элемента
                return (getDisplayValueDelegate == null) ? item.ToString() : getDisplayValueDelegate(item);
            }

            return string.Empty;
        }

        /// <summary>
        /// Устанавливает описание элементов в соответствии с параметром данного метода.
        /// </summary>
        /// <param name="displayDelegate">Делегат на метод, который возвращает строку описания элемента коллекции.</param>
        public void SetDisplayFormat(GetDisplayValueDelegate displayDelegate)
        {
            getDisplayValueDelegate = displayDelegate;
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            // This runs after the base clear has finished, so the repository item refreshes its
            // special entries against the emptied list.
            OpDropDownRepositoryItem.RefreshSpecialItems();
        }

        /// <summary>
        /// Определяет индекс заданного объекта в коллекции.
        /// </summary>
        /// <returns>
        /// Индекс элемента заданного объекта, если он находится в этом списке; в противном случае — -1.
        /// </returns>
        /// <param name="item">Объект, который следует найти в коллекции.</param>
        /// <filterpriority>1</filterpriority>
        public override int IndexOf(object item)
        {
            // An item that the repository item classes as Custom is looked up by the position of
            // selectedEntry, not by its own value. This applies only while selectedEntry is set;
            // otherwise the normal lookup applies.
            if (OpDropDownRepositoryItem.selectedEntry != null
                && OpDropDownRepositoryItem.GetItemType(item) == OpDropDownItemType.Custom)
            {
                return IndexOfBase(OpDropDownRepositoryItem.selectedEntry);
            }

            // В противном случае используем стандартное поведение
            return IndexOfBase(item);
        }

        /// <summary>
        /// Определяет индекс заданного объекта в коллекции
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// Индекс элемента заданного объекта, если он находится в этом списке; в противном случае — -1.
        /// </returns>
        public int IndexOfBase(object item)
        {
            // This is a linear search using the item's Equals. A null item returns -1, and with
            // duplicates the first equal entry wins.
            if (item != null)
            {
                for (int i = 0; i < InnerList.Count; i++)
                {
                    if (item.Equals(InnerList[i]))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        #endregion
    }
}
