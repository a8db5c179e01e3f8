/*
 * Stores how documents go to an external printer: printer name matching, file or direct output, an
 * external reader's path and parameters, a files query, and page layout settings for the
 * DevExpress route. Every property except Id compares the incoming value with the current one
 * first. Only when they differ does it call the inherited SetEntityState with Modified and the
 * property name, and then it stores the value. Id is a plain stored value that never triggers that
 * call. The class only holds settings; nothing here prints.
 */
using TorvoVel.Main.Implementation;

namespace TorvoVel.Configuration.Implementation
{
    public class ExternalPrinterConfiguration : WelbelioBusinessObject, IExternalPrinterConfiguration
    {
        /// <summary>
        /// Backing fields start at their type defaults, so strings are null, flags false, and
        /// DxScale and DxMargins zero until a setter runs.
        /// </summary>
        private string _externalName;
        private string _acroRd32FilePath;
        private int _id;
        private string _acroRd32Parameters;
        private string _printerFilePath;
        private string _printerName;
        private bool _printerNameStartWith;
        private bool _printToMode;
        private bool _sqlThrowExceptionWhenPrinterNotFound;
        private string _printFilesQuery;
        private bool _dxMode;
        private string _dxPageOrientation;
        private string _dxScaleMode;
        private decimal _dxScale;
        private int _dxMargins;
        private string _lastPrinterName;
        private bool _userInteractionMode;
        private bool _isDynamicPrinterSelection;

        /// <summary>
        /// Unikatowy identyfikator konfiguracji drukarki.
        /// </summary>
        public int Id
        {
            get { return _id; }
            // Unlike every other setter here, assigning Id never calls SetEntityState, so a
            // changed identifier is not reported through it.
            set { _id = value; }
        }

        public string ExternalName
        {
            get
            {
                return _externalName;
            }
            set
            {
                // The comparison must come before the assignment because it needs the old value.
                // String != compares contents ordinally, so an equal text held in a different
                // instance does not trigger the call.
                if (_externalName != value) SetEntityState(EntityStateType.Modified, "ExternalName");
                _externalName = value;
            }
        }

        /// <summary>
        /// Ścieżka do pliku.
        /// </summary>
        public string AcroRd32FilePath
        {
            get
            {
                return _acroRd32FilePath;
            }
            set
            {
                // Same compare-then-assign pattern; setting the same path again is a no-op for
                // change tracking.
                if (_acroRd32FilePath != value) SetEntityState(EntityStateType.Modified, "AcroRd32FilePath");
                _acroRd32FilePath = value;
            }
        }

        public string AcroRd32Parameters
        {
            get
            {
                return _acroRd32Parameters;
            }
            set
            {
                // A null and an empty string count as different, so switching between them calls
                // SetEntityState.
                if (_acroRd32Parameters != value) SetEntityState(EntityStateType.Modified, "AcroRd32Parameters");
                _acroRd32Parameters = value;
            }
        }

        public string PrinterFilePath
        {
            get
            {
                return _printerFilePath;
            }
            set
            {
                if (_printerFilePath != value) SetEntityState(EntityStateType.Modified, "PrinterFilePath");
                _printerFilePath = value;
            }
        }
       

        public string PrinterName
        {
            get { return _printerName; }
            set
            {
                // Exact, case-sensitive comparison: a name differing only in letter case still
                // counts as a change.
                if (_printerName != value) SetEntityState(EntityStateType.Modified, "PrinterName");
                _printerName = value;
            }
        }
        /// <summary>
        /// Jeśli nazwa drukarki będzie się zaczynała od nazwy równej z druakrką, ta wtedy zostanie użyta.
        /// </summary>
        public bool PrinterNameStartWith
        {
            get { return _printerNameStartWith; }
            set
            {
                // For booleans only an actual flip, true to false or back, triggers
                // SetEntityState.
                if (_printerNameStartWith != value) SetEntityState(EntityStateType.Modified, "PrinterNameStartWith");
                _printerNameStartWith = value;
            }
        }   

        /// <summary>
        /// Jeśli true to użyj pliku, jeśli false to drukuj wprost w drukarkę
        /// </summary>
        public bool PrintToMode
        {
            get { return _printToMode; }
            set
            {
                // Assigning the current mode again, for example true over true, leaves change
                // tracking untouched.
                if (_printToMode != value) SetEntityState(EntityStateType.Modified, "PrintToMode");
                _printToMode = value;
            }
        }

        /// <summary>
        /// Okresla czy w przypadku nie znalezienia drukarki należy wyrzucić wyjątek
        /// </summary>
        public bool SqlThrowExceptionWhenPrinterNotFound 
        {
            get { return _sqlThrowExceptionWhenPrinterNotFound; }
            set
            {
                if (_sqlThrowExceptionWhenPrinterNotFound != value) SetEntityState(EntityStateType.Modified, "SqlThrowExceptionWhenPrinterNotFound");
                _sqlThrowExceptionWhenPrinterNotFound = value;
            }
        }

    
        /// <summary>
        /// Zapytanie generujące pliki
        /// </summary>
        public string PrintFilesQuery
        {
            get { return _printFilesQuery; }
            set
            {
                // The query text is compared as a whole, so even a whitespace-only edit counts as
                // a change.
                if (_printFilesQuery != value) SetEntityState(EntityStateType.Modified, "PrintFilesQuery");
                _printFilesQuery = value;
            }
        }

        /// <summary>
        /// Drukuje przy użyciu Devexpress.
        /// </summary>
        public bool DxMode
        {
            get { return _dxMode; }
            set
            {
                // Only the flag is kept here; the Dx settings below are stored whatever its value.
                if (_dxMode != value) SetEntityState(EntityStateType.Modified, "DxMode");
                _dxMode = value;
            }
        }

        /// <summary>
        /// Devexpress PrintVerticalOrientation =Pionowa, PrintHorizontalOrientation = Pozioma.
        /// </summary>
        public string DxPageOrientation
        {
            get { return _dxPageOrientation; }
            set
            {
                // Held as free text rather than an enum, so any string is accepted, not just the
                // two names listed above.
                if (_dxPageOrientation != value) SetEntityState(EntityStateType.Modified, "DxPageOrientation");
                _dxPageOrientation = value;
            }
        }

        /// <summary>
        /// PrintScaleFactor = Skalowanie, PrintScaleMode = Wypełnij.
        /// </summary>
        public string DxScaleMode
        {
            get { return _dxScaleMode; }
            set
            {
                // Also free text; the setter does not check the value against the two names above.
                if (_dxScaleMode != value) SetEntityState(EntityStateType.Modified, "DxScaleMode");
                _dxScaleMode = value;
            }
        }

        /// <summary>
        /// Procent Skalowania.
        /// </summary>
        public decimal DxScale
        {
            get { return _dxScale; }
            set
            {
                // Decimal equality ignores trailing zeros, so assigning 100.0 over 100 is equal
                // and does not trigger SetEntityState.
                if (_dxScale != value) SetEntityState(EntityStateType.Modified, "DxScale");
                _dxScale = value;
            }
        }

        /// <summary>
        /// Marginesy 1mm = 100.
        /// </summary>
        public int DxMargins
        {
            get { return _dxMargins; }
            set
            {
                // With the unit above, 5 mm margins are stored as 500, and the default 0 means 0
                // mm.
                if (_dxMargins != value) SetEntityState(EntityStateType.Modified, "DxMargins");
                _dxMargins = value;
            }
        }
        /// <summary>
        /// Ostatnio używana drukarka - tylko do UI
        /// </summary>
        public string LastPrinterName
        {
            get { return _lastPrinterName; }
            set
            {
                // Although this is meant for the UI only, a change still calls SetEntityState like
                // every persisted setting.
                if (_lastPrinterName != value) SetEntityState(EntityStateType.Modified, "LastPrinterName");
                _lastPrinterName = value;
            }
        }

        public bool UserInteractionMode
        {
            get
            {
                return _userInteractionMode;
            }
            set
            {
                // Same compare-then-assign rule as the other boolean settings.
                if (_userInteractionMode != value) SetEntityState(EntityStateType.Modified, "UserInteractionMode");
                _userInteractionMode = value;
            }
        }

        /// <summary>
        /// Drukuje w określonej ścieżce z podfolderem nazwy drukarki
        /// </summary>
        public bool IsDynamicPrinterSelection
        {
            get { return _isDynamicPrinterSelection; }
            set
            {
                // Only a real change of the flag is reported; the printer path it relies on is
                // held in the other string properties.
                if (_isDynamicPrinterSelection != value) SetEntityState(EntityStateType.Modified, "IsDynamicPrinterSelection");
                _isDynamicPrinterSelection = value;
            }
        }
    }
}
