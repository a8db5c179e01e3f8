/*
 * Carries a view's printing context: which printout kinds to offer, the application and forced
 * filters, the sort order, key columns, GenRap report and security settings, the copy-save manager
 * and the script runner. The constructor picks the printout kind from the view. InitManager fills
 * in the rest from a ManagerWydrukow, so anything read before that call returns its default: empty
 * strings, an empty key array, WindowType Inne or SmsTemplateId 0. Most setters are private, so
 * only InitManager changes those values. KeyColumns, KeysSQLExpresion, KeysInConfigDB,
 * SmsTemplateId and two GenRap collections can also be set from outside.
 */
using Optima.Common.Logic.Wydruki;
using System.Collections.Generic;

namespace Optima.Common.View.Wydruki
{
    public class PrintoutsContextEventArgs : AnalysesAndPrintoutsContextEventArgs
    {
        private string applicationFilter = string.Empty;
        private string forcedFilter = string.Empty;
        private string mainKeyColumnName = string.Empty;
        private string keysSQLExpresion = string.Empty;
        private string addInfo = string.Empty;
        /// <summary>
        /// A zero-length array rather than null, so KeyColumns can be read before InitManager.
        /// </summary>
        private string[] keyColumns = new string[0];
        private string genRapNewReportInitObjects = string.Empty;
        private string genRapContextAttribute = string.Empty;
        private WydrukTypOkna windowType = WydrukTypOkna.Inne;
        /// <summary>
        /// These three collections start as null. Their getters replace null with an empty
        /// collection on first read and keep it.
        /// </summary>
        private IList<string> genRapSecurityAccessibleAttributes;
        private IList<string> genRapSecurityForbiddenObjects;
        private IDictionary<string, string> genRapSecurityObligatoryFilters;
        private bool keysInConfigDB;
        private int genRapReportType;
        private IList<PoleSortowaniaWydruku> applicationSortOrder;
        private RodzajeWydrukow printoutsKinds;
        private DBSavePrintoutManager savePrintoutCopyManager;
        private IScriptRunnerInitializer scriptRunnerInitializer;
        private int smsTemplateId;

        public PrintoutsContextEventArgs(IPrintingView view)
          : base(view)
        {
            // Only a view set to the additional functions selects that kind. Every other printout type falls
            // back to Wydruki.
            this.printoutsKinds = view.SelectedPrintoutType == RodzajWydruku.FunkcjaDodatkowa ? RodzajeWydrukow.TylkoFunkcjeDodatkowe : RodzajeWydrukow.Wydruki;
            // 0 stays the template id until a caller sets SmsTemplateId.
            this.smsTemplateId = 0;
        }

        public RodzajeWydrukow PrintoutsKinds
        {
            get => this.printoutsKinds;
            private set => this.printoutsKinds = value;
        }

        public string ApplicationFilter
        {
            get => this.applicationFilter;
            private set => this.applicationFilter = value;
        }

        public string ForcedFilter
        {
            get => this.forcedFilter;
            private set => this.forcedFilter = value;
        }

        public IList<PoleSortowaniaWydruku> ApplicationSortOrder
        {
            get => this.applicationSortOrder;
            private set => this.applicationSortOrder = value;
        }

        public int GenRapReportType
        {
            get => this.genRapReportType;
            private set => this.genRapReportType = value;
        }

        public string GenRapNewReportInitObjects
        {
            get => this.genRapNewReportInitObjects;
            private set => this.genRapNewReportInitObjects = value;
        }

        public string GenRapContextAttribute
        {
            get => this.genRapContextAttribute;
            private set => this.genRapContextAttribute = value;
        }

        public IList<string> GenRapSecurityAccessibleAttributes
        {
            // Reading this property never yields null. If InitManager assigns null from the
            // manager, the next read creates a fresh empty list.
            get => this.genRapSecurityAccessibleAttributes ?? (this.genRapSecurityAccessibleAttributes = new List<string>());
            set => this.genRapSecurityAccessibleAttributes = value;
        }

        public IList<string> GenRapSecurityForbiddenObjects
        {
            get => this.genRapSecurityForbiddenObjects ?? (this.genRapSecurityForbiddenObjects = new List<string>());
            private set => this.genRapSecurityForbiddenObjects = value;
        }

        public IDictionary<string, string> GenRapSecurityObligatoryFilters
        {
            get => this.genRapSecurityObligatoryFilters ?? (this.genRapSecurityObligatoryFilters = new Dictionary<string, string>());
            set => this.genRapSecurityObligatoryFilters = value;
        }

        public bool KeysInConfigDB
        {
            get => this.keysInConfigDB;
            set => this.keysInConfigDB = value;
        }

        public string[] KeyColumns
        {
            get => this.keyColumns;
            set => this.keyColumns = value;
        }

        public string MainKeyColumnName
        {
            get => this.mainKeyColumnName;
            private set => this.mainKeyColumnName = value;
        }

        public string KeysSQLExpresion
        {
            get => this.keysSQLExpresion;
            set => this.keysSQLExpresion = value;
        }

        public WydrukTypOkna WindowType
        {
            get => this.windowType;
            private set => this.windowType = value;
        }

        public string AddInfo
        {
            get => this.addInfo;
            private set => this.addInfo = value;
        }

        public DBSavePrintoutManager SavePrintoutCopyManager
        {
            get => this.savePrintoutCopyManager;
            private set => this.savePrintoutCopyManager = value;
        }

        public IScriptRunnerInitializer ScriptRunnerInitializer
        {
            get => this.scriptRunnerInitializer;
            private set => this.scriptRunnerInitializer = value;
        }

        public int SmsTemplateId
        {
            get => this.smsTemplateId;
            set => this.smsTemplateId = value;
        }

        /// <summary>
        /// Runs the one-argument InitManager overload first, then stores the script runner and
        /// copies the manager's settings.
        /// </summary>
        public virtual void InitManager(ManagerWydrukow manager, IScriptRunnerInitializer scriptRunnerInitializer)
        {
            this.InitManager(manager);
            this.ScriptRunnerInitializer = scriptRunnerInitializer;
            this.ApplicationFilter = manager.FiltrAplikacji;
            this.ForcedFilter = manager.FiltrWymuszany;
            this.ApplicationSortOrder = manager.SortowanieAplikacji;
            // The key fields are copied only when the manager has at least one key column.
            // Otherwise they keep their previous values, which start as false or empty.
            if (manager.KolumnyKlucza.Length != 0)
            {
                this.KeysInConfigDB = manager.KluczeWBazieKonfig;
                this.KeyColumns = manager.KolumnyKlucza;
                // The first key column becomes the main key. For example, key columns {"A", "B"}
                // give the main key column "A".
                this.MainKeyColumnName = manager.KolumnyKlucza[0];
                // Writes the field directly, which has the same effect as the public setter.
                this.keysSQLExpresion = manager.ZapytanieOKlucze;
            }
            // The remaining values are copied every time, overwriting earlier values even when the
            // manager's value is null.
            this.WindowType = manager.TypOkna;
            this.AddInfo = manager.InfoDod;
            this.GenRapReportType = manager.GenRapReportType;
            this.GenRapNewReportInitObjects = manager.GenRapNewReportInitObjects;
            this.GenRapContextAttribute = manager.GenRapContextAttribute;
            this.GenRapSecurityAccessibleAttributes = manager.GenRapSecurityAccessibleAttributes;
            this.GenRapSecurityForbiddenObjects = manager.GenRapSecurityForbiddenObjects;
            this.GenRapSecurityObligatoryFilters = manager.GenRapSecurityObligatoryFilters;
            this.SavePrintoutCopyManager = manager.SavePrintoutCopyManager;
        }
    }
}
