/*
 * Shows a list of document definitions filtered by an Optima type picked in the class dropdown.
 * The chosen type lives in currentOptimaType, and three things read it: the form caption, the
 * numbering-schema column text and the presenter's search. Changing the type through the dropdown,
 * through ActiveOptimaType or through SetActiveOptimaTypes always ends in presenter.Search(). Call
 * SetActiveOptimaTypes before Initialize to limit the dropdown to those types; otherwise
 * Initialize loads the full set. Members that call the presenter need the ViewContext constructor,
 * since only that one creates it.
 */
namespace Optima.Common.View.WinForms.Definicje
{
    using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Definicje;
using Optima.Common.View.Enums;
using Optima.Common.View.Definicje;
using Optima.Common.View.Presenters;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.Data.Filtering;

    /// <summary>
    /// Formularz główny dla <c>DDfListaDataProvider</c>
    /// </summary>    
    [View(ViewId.DDfListView)]
    [Procedure(ProcedureId.NumerSchema)]
    public partial class DDfListaView : OpListForm, IDDfListaView
    {
        // -------------------------------------------------
        #region Pola instancji

        private DDfListaPresenter presenter;

        /// <summary>
        /// Bieząca Optima Class do prezentacji
        /// </summary>        
        private OptimaType currentOptimaType = OptimaType.TimeSheet;

        /// <summary>
        /// Słownik OptimaClass i ich opisów
        /// </summary>        
        private IDictionary<OptimaType, string> optimaClassesWithDescriptions;

        #endregion


        #region Konstruktory

        /// <summary>
        /// Tworzy obiekt widoku
        /// </summary>
        public DDfListaView()
        {
            // Builds the controls only; presenter stays null here, so DocumentDefinitionType,
            // ActiveOptimaType and SetActiveOptimaTypes need the other constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Tworzy obiekt widoku
        /// </summary>
        /// <param name="context"></param>
        public DDfListaView(ViewContext context)
            : base(context)
        {
            InitializeComponent();

            // The presenter is created after InitializeComponent, so every control it may touch
            // already exists.
            presenter = new DDfListaPresenter(this);
            AttachPresenter(presenter);
        }

        #endregion


        #region Właściwości Public

        /// <summary>
        /// Defaults to Firm, which also makes uxList_GridView_RowStyle read the DDfV_Nieaktywna
        /// column.
        /// </summary>
        private DocumentDefinitionType definitionType = DocumentDefinitionType.Firm;
        public DocumentDefinitionType DocumentDefinitionType
        {
            get { return definitionType; }
            set
            {
                definitionType = value;
                // Forwarded to the presenter on every set, even when the value is unchanged.
                presenter.SetDocumentDefinitionType(value);
            }
        }

        /// <summary>
        /// Bieząca Optima Class do prezentacji
        /// </summary>
        public OptimaType CurrentOptimaType
        {
            get { return currentOptimaType; }
        }
        
        /// <summary>
        /// Write-only: stores the type, locks the class dropdown and searches again; the dropdown's
        /// EditValue is left as it was.
        /// </summary>
        public OptimaType ActiveOptimaType
        {
            set
            {
                currentOptimaType = value;
                uxSFltKlasa.Lock(true);
                presenter.Search();
            }
        }

        private object selectedDefinitionKey;
        public object SelectedDefinitionKey
        {
            get
            {
                return selectedDefinitionKey;
            }
            set
            {
                selectedDefinitionKey = value;
            }
        }

        /// <summary>
        /// Ustawia aktualną klasę
        /// </summary>
        /// <param name="classes"></param>
        public void SetActiveOptimaTypes(params OptimaType[] classes)
        {
            // Replaces any earlier dictionary; because Initialize only fills it when null, calling
            // this first restricts the dropdown, e.g. two classes give two entries and a
            // read-only-free filter.
            optimaClassesWithDescriptions = new NumerationSchemaUtils().GetClassesWithDescriptions(classes);            

            // With an empty array the current type keeps its earlier value (TimeSheet at start)
            // while the dictionary is built from no classes.
            if (classes.Length > 0)
            {
                currentOptimaType = classes.First();
            }

            presenter.Search();
        }

        /// <summary>
        /// Formularz jako jako okno poszukiwania lub okno główne listy
        /// </summary>
        public override bool LookupMode
        {
            get { return base.LookupMode; }
            set
            {
                // The caption uses the type current at this moment; later type changes refresh it
                // only through the dropdown handler in lookup mode.
                Text = string.Format(NumerationSchemaResource.ListaDefinicjiDokCaption, new NumerationSchemaUtils().GetOptimaTypeDescription(currentOptimaType));
                base.LookupMode = value;
            }
        }

        #endregion



        #region Metody Public
        public override void Initialize()
        {
            base.Initialize();

            // Null means SetActiveOptimaTypes was not called, so the parameterless overload
            // supplies the classes.
            if (optimaClassesWithDescriptions == null)
            {
                optimaClassesWithDescriptions = new NumerationSchemaUtils().GetClassesWithDescriptions();
            }

            // The data source is set first, then the current type becomes both the shown value and
            // the filter panel's default.
            uxSFltKlasa.DataSource = optimaClassesWithDescriptions;
            uxSFltKlasa.EditValue = currentOptimaType;
            opFilterPanel1.SetDefaultValue(uxSFltKlasa, currentOptimaType);
            // With zero or one class there is nothing to choose, so the dropdown is made
            // read-only.
            if (optimaClassesWithDescriptions == null || optimaClassesWithDescriptions.Count < 2)
            {
                uxSFltKlasa.ReadOnly = true;
            }

            // Subscribed only after EditValue is set above, so that initial assignment does not
            // trigger a search.
            uxSFltKlasa.EditValueChanged += filterKlasyOptimaType_EditValueChanged;

            uxList_GridView.CustomColumnDisplayText += UxList_GridView_CustomColumnDisplayText;
        }

        private void filterKlasyOptimaType_EditValueChanged(object sender, EventArgs e)
        {
            // EditValue is expected to hold an OptimaType key from the dictionary bound in
            // Initialize.
            currentOptimaType = (OptimaType)uxSFltKlasa.EditValue;
            // Mirrors the LookupMode setter, which builds the same caption.
            if (LookupMode)
            {
                Text = string.Format(NumerationSchemaResource.ListaDefinicjiDokCaption, new NumerationSchemaUtils().GetOptimaTypeDescription(currentOptimaType));
            }
            presenter.Search();
        }

        /// <summary>
        /// Only the numbering-schema column's display text changes: a sample is built from the raw
        /// schema, the row's DDfV_Symbol and the current type; the bound value stays as is, and
        /// rows with no DataRow show the raw text.
        /// </summary>
        private void UxList_GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (OpGridColumn.ColumnEquals(e.Column, uxList_SchematNumeracji))
            {
                var currentRow = uxList_GridView.GetListSourceDataRow(e.ListSourceRowIndex);
                if (currentRow != null)
                {
                    e.DisplayText = new NumerationSchemaUtils().CreateSample((string) e.Value, (string) currentRow["DDfV_Symbol"], currentOptimaType);
                }
            }
        }

        /// <summary>
        /// Reads and writes the checkbox directly; setting it starts no search here.
        /// </summary>
        public bool ShowInactiveItems
        {
            get
            {
                return ux_Nieaktywny.Checked;
            }
            set
            {
                ux_Nieaktywny.Checked = value;
            }
        }

        /// <summary>
        /// A null item leaves the row style as the grid set it.
        /// </summary>
        private void uxList_GridView_RowStyle(object sender, ListRowStyleEventArgs e)
        {
            var dr = (DataRow)e.Item;
            if (dr == null)
            {
                return;
            }
            // Company (Firm) rows read DDfV_Nieaktywna and all other types read DDf_Nieaktywna. A value of
            // 1 means inactive; any other value means normal.
            var nieaktywna = definitionType == DocumentDefinitionType.Firm ? "DDfV_Nieaktywna" : "DDf_Nieaktywna";
            // The flag goes through ToInteger and only an exact 1 counts as inactive.
            e.Style = dr[nieaktywna].ToInteger() == 1 ? ListRowStyle.Inactive : ListRowStyle.Normal;
        }
        #endregion

        #region Implementacja IView

        /// <summary>
        /// Explicit IView members pass straight to the Form's own Load event, Visible and Close.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }
        bool IView.Visible
        {
            get { return Visible; }
        }
        void IView.Close()
        {
            Close();
        }
        #endregion
    }
}
