namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Klasa przechowująca podstawowe informacje na temat kolumny w widoku - dostępnej w panelu administratora w zakładce dostępność (do ustawienia checka)
    /// </summary>
    public class ColumnViewItem
    {
        #region Fields

        /// <summary>
        /// Tytuł kolumny
        /// </summary>
        private readonly string caption;
       
        /// <summary>
        /// Nazwa kolumny
        /// </summary>
        private readonly string name;
        
        /// <summary>
        /// Kolejność wyświetlania kolumny
        /// </summary>
        private int visibleIndex;
        
        /// <summary>
        /// Identyfikacja nazwy widoku z ColumnInfo
        /// </summary>
        private readonly string columnViewInfoName;

        /// <summary>
        /// Nazwa widoku
        /// </summary>
        private readonly string viewName;

        /// <summary>
        /// Informuje czy kolumna jest edytowalna
        /// </summary>
        private readonly bool editable;

        /// <summary>
        /// Informuje czy kolumna może mieć zmienioną dostępność
        /// </summary>
        private bool canEditAvailability;

        /// <summary>
        /// Identyfikator widoku
        /// </summary>
        private readonly int viewId;

        /// <summary>
        /// Informuje czy kolumna jest kolumną użytkownika
        /// </summary>
        private readonly bool isUserColumn;
        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor klasy ColumnViewItem
        /// </summary>
        /// <param name="caption">Tytuł kolumny</param>
        /// <param name="name">Nazwa kolumny</param>
        /// <param name="visibleIndex">Kolejność wyświetlania kolumny</param>
        /// <param name="columnViewInfoName">Informacja na temat nazwy widoku z ColumnInfo</param>
        /// <param name="viewName">Nazwa widoku</param>
        /// <param name="editable">Czy kolumna edytowalna</param>
        /// <param name="canEditAvailability">Czy można edytować dostępność</param>
        /// <param name="viewId">Identyfikator widoku</param>
        /// <param name="isUserColumn">Informuje czy kolumna jest kolumną użytkownika</param>
        public ColumnViewItem(string caption, string name, int visibleIndex, string columnViewInfoName, string viewName, bool editable, bool canEditAvailability, int viewId, bool isUserColumn)
        {
            this.caption = caption;
            this.name = name;
            // -1 marks a column that is not shown. The comparer sorts such columns after the shown
            // ones.
            this.visibleIndex = visibleIndex;
            this.columnViewInfoName = columnViewInfoName;
            this.viewName = viewName;
            this.editable = editable;
            // Unlike most fields, this one stays writable after construction through
            // CanEditAvailability.
            this.canEditAvailability = canEditAvailability;
            this.viewId = viewId;
            this.isUserColumn = isUserColumn;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Tytuł kolumny
        /// </summary>
        public string Caption
        {
            get
            {
                return caption;
            }
        }
        
        /// <summary>
        /// Nazwa kolumny
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Identyfikacja nazwy widoku z ColumnInfo
        /// </summary>
        public string ColumnViewInfoName
        {
            get
            {
                return columnViewInfoName;
            }
        }

        /// <summary>
        /// Kolejność wyświetlania kolumny
        /// </summary>
        public int VisibleIndex
        {
            get
            {
                return visibleIndex;
            }
            // Changing the index after items are sorted does not reorder them; the list has to be
            // sorted again.
            set
            {
                visibleIndex = value;
            }
        }

        /// <summary>
        /// Nazwa z której korzystamy w dostępności/widoczności kolumny
        /// </summary>
        public string CustomizationName
        {
            get
            {
                // For example, columnViewInfoName "Info", viewName "gvMain" and name "colKod" give
                // "Info,gvMain,colKod". A comma inside any part shifts the split that the
                // settings' Apply methods perform.
                return columnViewInfoName + "," + viewName + "," + name;
            }
        }

        /// <summary>
        /// Czy kolumna jest edytowalna
        /// </summary>
        public bool Editable
        {
            get
            {
                return editable;
            }
        }

        /// <summary>
        /// Czy kolumna może mieć zmienianą dostępność
        /// </summary>
        public bool CanEditAvailability
        {
            get
            {
                return canEditAvailability;
            }
            set
            {
                canEditAvailability = value;
            }
        }

        /// <summary>
        /// Identyfikator widoku
        /// </summary>
        public int ViewId
        {
            get
            {
                return viewId;
            }
        }

        /// <summary>
        /// Informuje czy kolumna jest kolumną użytkownika
        /// </summary>
        public bool IsUserColumn
        {
            get
            {
                return isUserColumn;
            }
        }
        #endregion
    }
}
