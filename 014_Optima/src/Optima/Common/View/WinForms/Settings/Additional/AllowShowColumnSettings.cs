namespace Optima.Common.View.WinForms.Settings.Additional
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Optima.Common.View.WinForms.Settings.Customization;
    using Optima.Common.View.WinForms.Settings.SettingItems;

    /// <summary>
    /// Klasa opisująca możliwość wyświetlania kolumn w widoku
    /// </summary>
    public class AllowShowColumnSettings : ICustomizationSettings, IApplicable
    {
        #region Fields

        /// <summary>
        /// Ustawienia dostępności kolumn
        /// </summary>
        private Dictionary<string, string> settings;
        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor dla obiektu ustawień dostępności kolumn
        /// </summary>
        public AllowShowColumnSettings()
        {
            settings = new Dictionary<string, string>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Ustawienia dostępności kolumn
        /// Kolumna (klucz) - jej dostępność (stan 1 - dostępna)
        /// </summary>
        public Dictionary<string, string> Settings
        {
            // Apply expects each key to have at least three comma-separated parts, as
            // ColumnViewItem.CustomizationName builds them.
            get { return settings; }
            set { settings = value; }
        }

        /// <summary>
        /// Domyślna wartość dla dodatkowych ustawień
        /// </summary>
        public string DefaultValue
        {
            get
            {
                // "1" means the column is allowed, so a column with no entry, or an empty
                // dictionary, restricts nothing.
                return "1";
            }
        }

        /// <summary>
        /// Identyfikator ustawienia AllowShowColumn
        /// </summary>
        public CustomSettingId SettingId
        {
            get
            {
                return CustomSettingId.AllowShowColumn;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Sprawdza czy podana kontrolka może mieć wartość dostępności zmienianą
        /// </summary>
        /// <param name="ctr">Kontrolka, która może być modyfikowana</param>
        /// <returns>Czy dana kontrolka może mieć zmienianą dostępność</returns>
        public bool CanEdit(Control ctr)
        {
            // Availability is never editable per control for this setting.
            return false;
        }

        /// <summary>
        /// Czy ustawienia mające działać dla wszystkich operatorów
        /// </summary>
        public bool Global
        {
            // Not global, so Save writes these rows under each operator's id.
            get { return false; }
        }
        #endregion
        #region Interface methods implementation

        /// <summary>
        /// Metoda służąca do aplikacji ustawień dodatkowych kolumn w odpowiadających im viewach
        /// </summary>
        /// <param name="customizableView">Widok konfigurowalny</param>
        public void Apply(ICustomizableView customizableView)
        {
            var allColumns = new List<string>();
            foreach (var column in this.settings)
            {
                // Any value other than "1", including "0" or an empty string, marks the column as
                // not allowed.
                if (column.Value != "1") allColumns.Add(column.Key);
            }
            var colCollection = new SettingColumnCollection();
            foreach (var column in allColumns)
            {
                // For example, "Info,gvMain,colKod" gives three parts. A key with fewer than three
                // parts throws IndexOutOfRangeException, and parts beyond the third are ignored.
                var col = column.Split(',');
                // Each part is added on its own and skipped when already present, so the
                // collection holds the separate parts, not whole keys.
                colCollection.AddIfNotContains(col[0]).AddIfNotContains(col[1]).AddIfNotContains(col[2]);
            }
            customizableView.ApplyAllowShowColumnSettings(colCollection);
        }
        #endregion
    }
}
