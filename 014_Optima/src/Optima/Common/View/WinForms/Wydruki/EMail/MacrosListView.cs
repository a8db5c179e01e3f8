/*
 * A dialog in which the user picks one macro name from a drop-down filled from a
 * name-to-description dictionary that the caller supplies. The constructor attaches a
 * DodanieOdwolaniaDoFunkcjiLubProceduryPresenter and keeps the dictionary, and binding waits until
 * the form loads. Each dictionary entry becomes one row, with a name column and a description
 * column, and SelectedItem returns the chosen name.
 */
namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    #region Using Directives

    using System;

    using Optima.Common.View.Presenters;

    using Controls;
    using Controls.Ribbon;
    using Optima.Common.View.WinForms.Properties;

    using System.Collections.Generic;

    #endregion (Using Directives)

    [ViewAttribute(ViewId.MacrosListView)]
    [ProcedureAttribute(ProcedureId.MacrosListView)]
    public partial class MacrosListView : OpEditForm, IDodanieOdwolaniaDoFunkcjiLubProceduryView
    {
        private readonly DodanieOdwolaniaDoFunkcjiLubProceduryPresenter presenter;
        private readonly Dictionary<string, string> _dataToDisplay;

        public MacrosListView()
        {
            this.InitializeComponent();
        }

        #region Constructors

        public MacrosListView(ViewContext context, Dictionary<string, string> dataToDisplay) : base(context)
        {
            this.InitializeComponent();
            presenter = new DodanieOdwolaniaDoFunkcjiLubProceduryPresenter(this);
            AttachPresenter(presenter);
            _dataToDisplay = dataToDisplay;
        }

        #endregion Constructors

        #region Methods

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // Columns and data source are set after the base load, not in the constructor.
            base.OnLoad(e);
            FillMacroList();
        }

        private void FillMacroList()
        {
            // The field names Key and Value match the properties of the dictionary's KeyValuePair
            // entries; widths are 100 for the name and 120 for the description.
            this.uxMacroList.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { 
                new OpMultiColumnDropDownColumnInfo("Key", 100, Wydruki_Resources.MacrosListView_Nazwa_makra),
                new OpMultiColumnDropDownColumnInfo("Value", 120, Wydruki_Resources.MacrosListView_Opis)
            });
            this.uxMacroList.Properties.DataSource = _dataToDisplay;
            this.uxMacroList.Properties.DisplayMember = "Key";
            // The editor's value is the macro name. The text shown is the macro name.
            this.uxMacroList.Properties.ValueMember = "Key";
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public string SelectedItem
        {
            get
            {
                var cmb = this.uxMacroList;
                // Text is the displayed Key (the macro name), which the EditValue also holds.
                string result = cmb.Text;
                return result;
            }
        }

        /// <summary>
        /// This view always reports false here, whichever button closed it.
        /// </summary>
        public bool WindowAccepted => false;
        #endregion Properties



    }
}
