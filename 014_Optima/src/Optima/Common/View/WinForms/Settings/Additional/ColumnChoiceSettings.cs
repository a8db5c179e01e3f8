using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Klasa opisująca wybór kolumn w widoku
    /// </summary>
    public class ColumnChoiceSettings : ICustomizationSettings, IApplicable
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
        public ColumnChoiceSettings()
        {
            settings = new Dictionary<string, string>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Ustawienia widoczności kolumn
        /// Kolumna (klucz) - jej widoczność (stan 1 - widoczna)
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
                // "1" means the column is chosen, so a column with no entry stays visible.
                return "1";
            }
        }

        /// <summary>
        /// Identyfikator ustawienia ColumnChoice
        /// </summary>
        public CustomSettingId SettingId
        {
            get
            {
                return CustomSettingId.ColumnChoice;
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
            // Only controls implementing IColumnChoice can edit this setting, unlike the
            // availability and requirement settings, which never can.
            return ctr is IColumnChoice;
        }
        
        /// <summary>
        /// Czy ustawienia mające działać dla wszystkich operatorów
        /// </summary>
        public bool Global
        {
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
                // Any value other than "1" counts as a hidden column.
                if (column.Value != "1") allColumns.Add(column.Key);
            }
            // Keys are passed whole, not split into parts as in the availability and requirement
            // settings.
            customizableView.ApplyColumnChoiceSettings(allColumns);
        }
        #endregion
    }
}
