using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using System.Data;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.DataAccess;
using FilterState;
using DataViewerCore;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace Optima.Common.View.WinForms.GridSupport
{
    /// <summary>
    /// Адаптер источника данных для работы в режиме ClientMode
    /// </summary>
    public class ClientModeGridDataAdapter : DataTable, IGridDataAdapter
    {
        /// <summary>
        /// Клиентский источник данных
        /// </summary>
        private IListDataProvider dataProvider;

        /// <summary>
        /// OptimaGridControl, в котором показаны данные
        /// </summary>
        private IListDataViewer viewer;

        /// <summary>
        /// Текущий выражения фильтра датасета
        /// </summary>
        private string activeFilterExpression = string.Empty;

        /// <summary>
        /// Счетчик приостановки загрузки данных
        /// </summary>
        private int dataLoadSuspensionCounter;

        /// <summary>
        /// Элемент управления для приостановки обработки изменения данных ClientMode
        /// </summary>
        private ColumnFilterState dataControllerListChangesHelper = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataProvider">Клиентский источник данных</param>
        /// <param name="viewer">Элемент управления OptimaGridControl</param>
        public ClientModeGridDataAdapter(IListDataProvider dataProvider, IListDataViewer viewer)
        {
            this.dataProvider = dataProvider;
            this.viewer = viewer;

            // This subscription keeps the adapter reachable from the viewer until
            // UnsubscribeFromViewerEvents is called with the same viewer.
            viewer.FieldNamesChanged += Viewer_FieldNamesChanged;

            // The table is filled at construction with no filter and no sorting.
            LoadAllData();
        }

        /// <summary>
        /// Загрузить все данные 
        /// </summary>
        public void LoadAllData()
        {
            LoadAllData(string.Empty, null);
        }

        /// <summary>
        /// Загрузить все данные
        /// </summary>
        /// <param name="filterExpression"> Выражение фильтра </param>
        /// <param name="sortExpressions"> Массив выражений сортировки строк </param>
        public void LoadAllData(string filterExpression, string[] sortExpressions)
        {
            // While loading is suspended, the request is only recorded. A later call overwrites an
            // earlier one, so only the last filter and sorting survive until ResumeDataLoad.
            if (dataLoadSuspensionCounter == 0)
            {
                // Both rows and columns are dropped because the provider rebuilds the schema from
                // the viewer's current field names.
                Clear();
                Columns.Clear();

                dataProvider.LoadAllData(this, viewer.FieldNames, filterExpression, sortExpressions);

                viewer.SynchronizeDataController(); // Возможно, данные не менялись (кроме свойства фильтра), но свойство UnboundData нужно синхронизировать обязательно.
                // This is set only after a real load, so a deferred request does not change the
                // filter used for custom summaries.
                activeFilterExpression = filterExpression;
            }
            else
            {
                // Marks that a reload was requested; ResumeDataLoad reloads only when this is set.
                DataControllerListChanges.SetFilterEnabled(true);
                DataControllerListChanges.FilterExpression = filterExpression;
                DataControllerListChanges.SetFilterValues(sortExpressions);
            }
        }

        /// <summary>
        /// Получить в названиях колонок значение пользовательского агрегата
        /// </summary>
        /// <param name="fieldName"> Имя поля</param>
        /// <returns> Возвращает значение пользовательского агрегата </returns>
        public object GetCustomSummaryValue(string fieldName)
        {
            ISummaryProvider provider = dataProvider as ISummaryProvider;
            if (provider != null)
            {
                // Uses the filter of the last completed load, not a pending one recorded during
                // suspension.
                return provider.GetSummary(provider.GetCustomSummaryExpression(fieldName, GetSummariesIgnoreNullValues()), activeFilterExpression);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Выражение фильтра, применённое к последнему запросу данных из источника данных
        /// </summary>
        public string ActiveFilterExpression
        {
            get
            {
                return activeFilterExpression;
            }
        }

        /// <summary>
        /// Источник данных
        /// </summary>
        IListDataProvider IGridDataAdapter.DataProvider
        {
            get
            {
                return dataProvider;
            }
        }

        /// <summary>
        /// Получить ключ данных для строки
        /// </summary>
        /// <param name="row">Строка</param>
        /// <returns>Ключ данных для строки</returns>
        public object GetRowKey(DataRow row)
        {
            return dataProvider.GetRowKey(row);
        }

        /// <summary>
        /// Получить строку по её ключу
        /// </summary>
        /// <param name="key">Ключ строки</param>
        /// <returns>Строка, если она нашлась, иначе null</returns>
        public DataRow GetRowByKey(object key)
        {
            // Linear scan over every row of the table, including rows the grid currently hides.
            // Returns null when no key matches.
            foreach (DataRow row in Rows)
            {
                if (object.Equals(dataProvider.GetRowKey(row), key))
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Получить массив ключей видимых строк
        /// </summary>
        /// <param name="sort">Вернуть отсортированные данные</param>
        /// <returns>Массив ключей видимых строк</returns>
        public object[] GetVisibleKeys(bool sort = false)
        {
            // Keys follow the grid's current visible row order.
            DataRow[] visibleRows = viewer.DataController.GetVisibleRows();

            object[] keys = new object[visibleRows.Length];
            for (int i = 0; i < visibleRows.Length; i++)
            {
                keys[i] = dataProvider.GetRowKey(visibleRows[i]);
            }

            return keys;
        }

        /// <summary>
        /// Получить индекс в гриде по значению ключа строки
        /// </summary>
        /// <param name="key">Значение ключа строки</param>
        /// <returns>Индекс строки</returns>
        public int GetRowIndexByKey(object key)
        {
            DataRow[] visibleRows = viewer.DataController.GetVisibleRows();

            for (int i = 0; i < visibleRows.Length; i++)
            {
                if (object.Equals(dataProvider.GetRowKey(visibleRows[i]), key))
                {
                    return i;
                }
            }

            // A missing key gives Int32.MinValue, not -1, so callers must compare against that
            // value.
            return Int32.MinValue;
        }

        /// <summary>
        /// Получить ключ строки (конкретного типа) по индексу в гриде
        /// </summary>
        /// <param name="index">Индекс строки</param>
        /// <returns>Ключ строки</returns>
        public object GetRowKeyByIndex(int index)
        {
            // Negative or out-of-range indexes return null instead of throwing.
            if (index >= 0)
            {
                DataRow[] visibleRows = viewer.DataController.GetVisibleRows();
                if (index < visibleRows.Length)
                {
                    return dataProvider.GetRowKey(visibleRows[index]);
                }
            }
            return null;
        }

        /// <summary>
        /// Приостановить загрузку данных
        /// </summary>
        public void SuspendDataLoad()
        {
            // Suspensions nest: loading resumes only after the same number of ResumeDataLoad
            // calls.
            dataLoadSuspensionCounter++;
        }

        /// <summary>
        /// Возобновить загрузку данных
        /// </summary>
        /// <param name="reloadData">Перезагрузить, даже если прежде не было попыток загрузки</param>
        public void ResumeDataLoad(bool reloadData)
        {
            // Surplus calls while the counter is zero are ignored.
            if (dataLoadSuspensionCounter > 0)
            {
                dataLoadSuspensionCounter--;

                // The counter is already zero here, so the LoadAllData call below loads at once
                // instead of being deferred again.
                if (dataLoadSuspensionCounter == 0)
                {
                    // With reloadData false, a request recorded during suspension is discarded by
                    // the Clear below.
                    if (reloadData && DataControllerListChanges.GetFilterEnabled())
                    {
                        LoadAllData(DataControllerListChanges.FilterExpression, DataControllerListChanges.GetFilterValues());
                    }

                    DataControllerListChanges.Clear();
                }
            }
        }

        /// <summary>
        /// Отключить слушатели событий от элемента управления, чтобы
        /// объект мог быть собран Garbage Collector-ом даже тогда,
        /// когда элемент управления ещё жив
        /// </summary>
        /// <param name="viewer">Элемент управления IListDataViewer</param>
        public void UnsubscribeFromViewerEvents(IListDataViewer viewer) 
        {
            viewer.FieldNamesChanged -= Viewer_FieldNamesChanged;
        }
        
        /// <summary>
        /// Обновить названия колонок
        /// </summary>
        public void UpdateFieldNames() 
        {
            LoadAllData();
        }

        /// <summary>
        /// Свойство, реализующее ленивую инициализацию хелпера для работы с ClientMode
        /// </summary>
        private ColumnFilterState DataControllerListChanges
        {
            get
            {
                if (dataControllerListChangesHelper == null)
                {
                    dataControllerListChangesHelper = new ColumnFilterState();
                }
                return dataControllerListChangesHelper;
            }
        }

        /// <summary>
        /// Свойство для выяснения, нужно ли игнорировать NULL-значения при вычислении сумм
        /// в режиме ClientMode.
        /// </summary>
        private bool GetSummariesIgnoreNullValues()
        {
            // Viewers that are not ISummaryHost default to ignoring NULL values.
            ISummaryHost dataController = viewer as ISummaryHost;
            if (dataController != null)
            {
                return dataController.SummariesIgnoreNullValues;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Обработчик события, уведомляющего об изменении списка свойств в гриде
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void Viewer_FieldNamesChanged(object sender, DataViewerFieldNamesChangedEventArgs e)
        {
            // Reloads only when fields were added and at least one shown field has no column;
            // removed fields leave their columns in place. The reload uses no filter and no
            // sorting, and during suspension it replaces any recorded request.
            if (e.FieldNamesAdded && e.ShownFieldNames.Any(x => !Columns.Contains(x)))
            {
                LoadAllData();
            }
        }
    }
}
