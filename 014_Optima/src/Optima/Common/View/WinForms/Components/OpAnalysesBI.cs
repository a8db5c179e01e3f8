/*
 * Connects a ribbon button to a dynamically typed BI analyses object. The button's popup menu gets
 * one ribbon button per context report that the object returns, and a report runs when a menu item
 * or the main button is clicked. SetupAnalyses is the entry point: it checks licensing and the
 * operator flag, stores the object, the procedure id text and the database name, fetches context
 * reports, then rebuilds the menu and refreshes the button. At run time the hosting control
 * supplies context parameters through the GetContextParameters event. Report buttons are
 * registered with the ribbon's manager and removed from it before the list is rebuilt or the
 * ribbon changes.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Services;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using OpAnalysesBIResources = Priteno.Common.View.WinForms.ViewResources.OpAnalysesBIResources;
namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Komponent obsługujący w aplikacjach OptimaHero raporty z Optima BI
    /// </summary>
    [ToolboxItem(true)]
    public class OpAnalysesBI : OpComponentView
    {
        /// <summary>
        /// Static key into the component's Events list; the key object is shared by all instances,
        /// while each instance keeps its own handlers.
        /// </summary>
        private static readonly object GetContextParametersEventKey = new object();
        /// <summary>
        /// Assigned once in the static constructor at the end of the class.
        /// </summary>
        private static ILog Log;
        /// <summary>
        /// Declared dynamic, so GetContextReports and RunReport are bound at run time and a missing
        /// member fails only when called; stays null until SetupAnalyses passes its licence and
        /// operator checks.
        /// </summary>
        protected dynamic biAnalysesObject;
        /// <summary>
        /// Invariant-culture text of the procedure id's integer value (a value of 1234 becomes
        /// "1234"), passed to both GetContextReports and RunReport.
        /// </summary>
        private string procedureIdText;
        private string databaseName;
        private bool hasOperatorDisabledAnalyses;
        private readonly LicenceStateInfo licenceStateInfo;
        private OpRibbon ribbon;
        private OpRibbonButton analysesButtonItem;
        private readonly OpPopupMenu popupMenu;
        /// <summary>
        /// Buttons built by FillReportsMenu, kept apart from the popup menu so they can be removed
        /// from the ribbon manager later.
        /// </summary>
        private readonly List<BarItem> reportItems;
        private bool enabled;
        /// <summary>
        /// Null means the licence check has not produced a cached answer yet; once set, it is never
        /// recomputed.
        /// </summary>
        private bool? isAnalysesLicensed;

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public OpAnalysesBI() : this(null)
        {
        }

        /// <summary>
        /// Konsturktor używany przez formularz dodający komponent.
        /// </summary>
        /// <param name="container">Kontener formularza w którym umieszczany będzie komponent</param>
        public OpAnalysesBI(IContainer container)
        {
            biAnalysesObject = null;
            procedureIdText = string.Empty;
            databaseName = string.Empty;
            hasOperatorDisabledAnalyses = false;
            licenceStateInfo = new LicenceStateInfo();
            ribbon = null;
            popupMenu = new OpPopupMenu();
            reportItems = new List<BarItem>();
            enabled = true;
            isAnalysesLicensed = null;

            // Registering with the designer's container lets the container dispose this component
            // along with the form.
            if (container != null)
            {
                container.Add(this);
            }
        }

        #region Events

        /// <summary>
        /// Zdarzenia wysyłana przez komponent do kontrolki w której jest zawarty, pozwala ona na przekazanie parametrów kontekstowych do OptimaBI
        /// </summary>
        public event EventHandler<AnalysesBIContextParametersEventArgs> GetContextParameters
        {
            add
            {
                // Handlers live in the inherited EventHandlerList under the static key, and
                // GetContextParametersList reads them back from there.
                Events.AddHandler(GetContextParametersEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(GetContextParametersEventKey, value);
            }
        }
        #endregion

        #region Props

        /// <summary>
        /// Przycisk na wstążce odpowiadający za wykresy
        /// </summary>
        [DefaultValue(null), Description("Przycisk na wstążce odpowiadający za wykresy")]
        public OpRibbonButton AnalysesButtonItem
        {
            get
            {
                return analysesButtonItem;
            }
            // The old button is unhooked before the new one is hooked, so a replaced button keeps
            // neither the popup nor the click handler; in design mode no runtime wiring is done.
            set
            {
                if (value != analysesButtonItem)
                {
                    if (analysesButtonItem != null && !DesignModeCheck.DesignMode)
                    {
                        analysesButtonItem.DropDownControl = null;
                        analysesButtonItem.ItemClick -= AnalysesButtonItem_ItemClick;
                    }

                    analysesButtonItem = value;

                    if (analysesButtonItem != null && !DesignModeCheck.DesignMode)
                    {
                        analysesButtonItem.DropDownControl = popupMenu;
                        analysesButtonItem.ItemClick += AnalysesButtonItem_ItemClick;
                    }
                }
            }
        }

        [DefaultValue(null)]
        public OpRibbon Ribbon
        {
            get
            {
                return ribbon;
            }
            set
            {
                if (value != ribbon)
                {
                    // Detaching runs before the field changes so items are removed from the old
                    // ribbon's manager, and attaching then uses the new one.
                    DetachItemsFromRibbon();

                    ribbon = value;
                    popupMenu.Ribbon = value;
                    AttachItemsToRibbon();
                }
            }
        }

        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // UpdateButtonState dereferences AnalysesButtonItem, so the button must be
                // assigned before Enabled changes.
                if (value != enabled)
                {
                    enabled = value;
                    UpdateButtonState();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When analyses are unlicensed or the operator has them disabled, only the button state is
        /// refreshed; the stored object, procedure id, database name and menu keep their earlier
        /// values.
        /// </summary>
        public void SetupAnalyses(ProcedureId procId, object biAnalyses, bool hasOperatorDisabledAnalyses, bool isBiDatabaseConnected, string databaseName)
        {
            this.hasOperatorDisabledAnalyses = hasOperatorDisabledAnalyses;

            if (!IsAnalysesLicensed() || this.hasOperatorDisabledAnalyses)
            {
                UpdateButtonState();
            }
            else
            {
                biAnalysesObject = biAnalyses;
                procedureIdText = ((int)procId).ToString(CultureInfo.InvariantCulture);
                this.databaseName = databaseName;

                // Empty default, so FillReportsMenu clears the menu when the object is null, the
                // BI database is not connected or fetching fails.
                IEnumerable<dynamic> contextReports = new dynamic[0];
                
                if (!ReferenceEquals(biAnalysesObject, null))
                {
                    if (isBiDatabaseConnected)
                    {
                        try
                        {
                            contextReports = biAnalysesObject.GetContextReports(procedureIdText);
                        }
                        catch (Exception exc)
                        {
                            // The exception is logged and swallowed; contextReports stays empty.
                            Log.Warn("Błąd podczas pobierania raportów kontekstowych", exc);
                        }
                    }
                    else
                    {
                        Log.Warn("Nie można pobrać raportów kontekstowych z powodu braku połączenia z bazą BI.");
                    }
                }

                FillReportsMenu(contextReports);
                UpdateButtonState();
            }
        }

        #endregion

        #region Priv Methods

        /// <summary>
        /// Order matters: existing buttons are removed from the ribbon manager before the list is
        /// cleared, since afterwards they could no longer be found to remove. Null report entries
        /// are skipped.
        /// </summary>
        private void FillReportsMenu(IEnumerable<dynamic> analysesReportInfos)
        {
            DetachItemsFromRibbon();
            reportItems.Clear();
            popupMenu.ClearLinksAndItems();

            if (!ReferenceEquals(biAnalysesObject, null))
            {
                foreach (dynamic item in analysesReportInfos)
                {
                    if (!ReferenceEquals(item, null))
                    {
                        // Converting to int into a local here makes each click lambda capture its
                        // own id, and a ReportId that is not an int fails while the menu is built,
                        // not on click.
                        int reportId = item.ReportId;

                        OpRibbonButton button = new OpRibbonButton { Caption = item.ReportName };
                        button.ItemClick += (o, e) => RunReport(reportId);

                        reportItems.Add(button);
                        popupMenu.AddItem(button);
                    }
                }
            }

            AttachItemsToRibbon();
        }

        private void RunReport(int reportId)
        {
            if (!ReferenceEquals(biAnalysesObject, null))
            {
                List<string> lstContextParameters = GetContextParametersList();

                // With no subscriber, or one that leaves the list empty, the object receives
                // ["0"], so the list passed is never empty.
                if (lstContextParameters.Count == 0)
                    lstContextParameters.Add("0");

                biAnalysesObject.RunReport(reportId, procedureIdText, lstContextParameters, databaseName);
            }
        }

        private List<string> GetContextParametersList()
        {
            List<string> contextParameters = null;

            // Returns the combined delegate of all subscribers, or null when there are none.
            EventHandler<AnalysesBIContextParametersEventArgs> eventHandler = (EventHandler<AnalysesBIContextParametersEventArgs>)Events[GetContextParametersEventKey];

            if (eventHandler != null)
            {
                AnalysesBIContextParametersEventArgs eventArgs = new AnalysesBIContextParametersEventArgs();

                eventHandler(this, eventArgs);

                // All subscribers share one args object, so the last one to set ContextParameters
                // decides the value.
                contextParameters = eventArgs.ContextParameters;
            }

            return contextParameters ?? new List<string>();
        }

        private void AnalysesButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicking the main button, as opposed to a menu entry, runs with report id -1.
            RunReport(-1);
        }

        private void UpdateButtonState()
        {
            // Disabled or unlicensed hides the button. Otherwise it is a drop-down only when
            // report buttons exist, and an operator without access sees it read-only with the
            // access-denied hint.
            if (enabled && IsAnalysesLicensed())
            {
                AnalysesButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                if (reportItems.Count > 0)
                {
                    AnalysesButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
                    AnalysesButtonItem.DropDownEnabled = true;
                }
                else
                {
                    AnalysesButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
                    AnalysesButtonItem.DropDownEnabled = false;
                }
                if (hasOperatorDisabledAnalyses)
                {
                    AnalysesButtonItem.ReadOnly = true;
                    AnalysesButtonItem.Hint = OpAnalysesBIResources.OperatorAccessDenied;
                }
                else
                {
                    AnalysesButtonItem.ReadOnly = false;
                    AnalysesButtonItem.Hint = string.Empty;
                }
            }
            else
            {
                AnalysesButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// When neither WspolpracaZXL nor WspolpracaZAltum is set, analyses count as licensed.
        /// Otherwise the licence table must hold a row with lNumerFAS 6001 or 6002 and a positive
        /// lOryginalnaLiczba. A null table returns true without caching, so the table is read again
        /// on the next call.
        /// </summary>
        private bool IsAnalysesLicensed()
        {
            if (isAnalysesLicensed.HasValue)
            {
                return (bool)isAnalysesLicensed;
            }
            else
            {
                ConfigService config = OptimaContext.Instance.ConfigService;
                if (config.WspolpracaZXL || config.WspolpracaZAltum)
                {
                    System.Data.DataTable tmp = licenceStateInfo.GetLicenceTable();
                    if (tmp == null)
                        return true;

                    foreach (System.Data.DataRow row in tmp.Rows)
                    {
                        // Direct casts throw if the column holds DBNull or a non-int value.
                        int lNumerFAS = (int)row["lNumerFAS"];
                        if ((lNumerFAS == 6001 || lNumerFAS == 6002) && (int)row["lOryginalnaLiczba"] > 0)
                        {
                            isAnalysesLicensed = true;
                            return (bool)isAnalysesLicensed;
                        }
                    }
                    isAnalysesLicensed = false;
                    return (bool)isAnalysesLicensed;
                }
                else
                {
                    isAnalysesLicensed = true;
                    return (bool)isAnalysesLicensed;
                }
            }
        }

        private void AttachItemsToRibbon()
        {
            // Skipped without a ribbon; buttons built before Ribbon is set are attached when the
            // Ribbon setter runs.
            if (Ribbon != null && !DesignModeCheck.DesignMode)
            {
                foreach (BarItem item in reportItems)
                {
                    // Assigning the manager is what makes a standalone button usable inside the
                    // ribbon's popup menu.
                    item.Manager = ribbon.Manager;
                }
            }
        }

        private void DetachItemsFromRibbon()
        {
            if (Ribbon != null && !DesignModeCheck.DesignMode)
            {
                foreach (BarItem item in reportItems)
                {
                    // Removal goes through the current ribbon's manager, which is why the Ribbon
                    // setter calls this before replacing the field.
                    Ribbon.Manager.Items.Remove(item);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Unhooking the click handler stops the externally owned button from keeping this
            // component alive or calling into it after disposal.
            if (disposing)
            {
                if (analysesButtonItem != null)
                {
                    analysesButtonItem.ItemClick -= AnalysesButtonItem_ItemClick;
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates the class logger used by SetupAnalyses when fetching context reports fails or
        /// the BI database is not connected.
        /// </summary>
        static OpAnalysesBI()
        {
            Log = LogManager.GetLogger(typeof(OpAnalysesBI));
        }
    }
}
