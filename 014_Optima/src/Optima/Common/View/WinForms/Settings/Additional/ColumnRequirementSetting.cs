namespace Optima.Common.View.WinForms.Settings.Additional
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Optima.Common.View.WinForms.Settings.Customization;
    using Optima.Common.View.WinForms.Settings.SettingItems;

    /// <summary>
    /// Klasa opisująca obowiązkowość kolumn w widoku
    /// </summary>
    public class ColumnRequirementSetting : ICustomizationSettings, IApplicable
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
        public ColumnRequirementSetting()
        {
            settings = new Dictionary<string, string>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Ustawienia obowiązkowości kolumn
        /// Kolumna (klucz) - jej obowiązkowość (stan różny od 0 - obowiązkowa)
        /// </summary>
        public Dictionary<string, string> Settings
        {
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
                // The polarity is the reverse of the other two settings: "0" means not required,
                // so a column with no entry is optional.
                return "0";
            }
        }

        /// <summary>
        /// Identyfikator ustawienia ColumnRequirement
        /// </summary>
        public CustomSettingId SettingId
        {
            get
            {
                return CustomSettingId.ColumnRequirement;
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
            // Requirement is never editable per control for this setting.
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
                // Any value other than "0", including "1" or an empty string, marks the column as
                // required.
                if (column.Value != "0") allColumns.Add(column.Key);
            }
            var colCollection = new SettingColumnCollection();
            foreach (var column in allColumns)
            {
                // Same split as the availability setting: three parts are needed, and extra parts
                // are ignored.
                var col = column.Split(',');
                colCollection.AddIfNotContains(col[0]).AddIfNotContains(col[1]).AddIfNotContains(col[2]);
            }
            customizableView.ApplyColumnRequirementSetting(colCollection);
        }
        #endregion
    }
}
