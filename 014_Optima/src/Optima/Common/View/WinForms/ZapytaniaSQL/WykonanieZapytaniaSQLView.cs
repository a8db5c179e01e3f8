/*
 * Lets the user type or load SQL text, run it through WykonanieZapytaniaSQLPresenter against one
 * of two database choices, show the returned DataTable in a read-only grid and export it to XML.
 * Every edit of the query text re-checks whether the execute button is enabled. Running clears the
 * grid, calls WykonajZapytanie, rebinds the grid to the table and unlocks saving only when the
 * table has columns. Saving writes the presenter's result field, not the grid, and adds an entry
 * to the operation register. When LoginData.CIV is set, the file dialogs go through RDPFile and a
 * temporary local file instead of the standard WinForms dialogs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Enums;
using Optima.Common.View.Presenters;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Properties;
using System.IO;
using RDPFileLib;
using System.Text;

namespace Optima.Common.View.WinForms.ZapytaniaSQL
{
	/// <summary>
	/// Form for running ad-hoc SQL. It delegates execution to its presenter and keeps the grid and
	/// button states in step with the last result.
	/// </summary>
	[ View( ( ViewId )1129 ) ]
	[ Optima.Common.Procedure( Optima.Common.ProcedureId.WykonywanieZapytaniaSQL ) ]
    public class WykonanieZapytaniaSQLView : OpRibbonForm, IWykonanieZapytaniaSQLView
	{
        #region Konstruktor, pola, właściwości

        /// <summary>
        /// Assigned only by the ViewContext constructor, and the load and button handlers all read
        /// Context and results through it.
        /// </summary>
        WykonanieZapytaniaSQLPresenter _presenter = null;

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancelButton;
        private Optima.Common.View.WinForms.Controls.OpLabel uxQueryLabel;
        private Optima.Common.View.WinForms.Controls.OpTabControl opTabControl1;
        private Optima.Common.View.WinForms.Controls.OpTabPage opTabPage1;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxQueryTextArea;
        private Optima.Common.View.WinForms.Controls.OpButton uxReadQueryFromFileButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxExecuteButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxSaveResultsToFileButton;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxResultsListGrid;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxResultsListGridView;
        private Optima.Common.View.WinForms.Controls.OpGroup uxDBGroup;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxDBType;
        /// <summary>
        /// Radio item with Value 1. It is the only selection that makes the database flag passed to
        /// WykonajZapytanie and RejestrOperacjiDodaj true.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxDBTypeRadioConf;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxDBTypeRadioFirm;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public WykonanieZapytaniaSQLView()
		{
			// Builds the controls only. No presenter is created here.
			InitializeComponent();
		}

        public WykonanieZapytaniaSQLView( ViewContext context )
            : base( context )
        {
            InitializeComponent();
            // The presenter is created after InitializeComponent so that it receives a view whose
            // controls already exist.
            _presenter = new WykonanieZapytaniaSQLPresenter( this );
        }

		#endregion Konstruktor, pola, właściwości

        #region Obsługa zdarzeń okna

        /// <summary>
        /// Obsługa zdarzenia powstającego podczas ładowania okna
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // When CIV is set, a message is shown and loading then continues. The same flag later
            // switches both file handlers to RDPFile.
            if ( _presenter.Context.LoginData.CIV ) Context.ViewManager.ShowMessage( Optima.Common.OptimaMessageId.AplikacjaZablokowana );

            base.OnLoad( e );

            // Selects the item with Value 2 (uxDBTypeRadioFirm), so the flag sent with the query
            // starts as false.
            uxDBType.EditValue = 2;
            uxRun_CheckRights();
            // Export stays locked until a query returns a table with at least one column.
            uxSaveResultsToFileButton.ReadOnly = true;
            // Exposes the results grid to the base form's export support, which
            // InitializeComponent turns on with SupportExport.
            ExportableComponent = uxResultsListGrid;
        }

		/// <summary>
		/// Wczytywanie zapytań z pliku.
		/// </summary>
		private void uxReadQueryFromFileButton_Click( object sender, EventArgs e )
		{
            if ( _presenter.Context.LoginData.CIV ) 
            {
                string fileName = "";
                RDPFile rdp = new RDPFile();
                // An empty file name is passed as the initial value. The filter string lists SQL
                // files, text files and all files, in that order.
                DialogResult result = rdp.ShowOpenFileDialog( out fileName, Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Pliki_SQL + " (*.sql)|*.sql|" + Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Pliki_tekstowe + " (*.txt)|*.txt|" + Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Wszystkie_pliki + " (*.*)|*.*", "" );
                if ( result.IsPositive() )
                {
                    string tmpFile = FileHelper.GetSafeTempFileName();
                    // The chosen file is copied into a fresh local temp file, so the text is read
                    // from that copy and not from fileName.
                    rdp.UploadFileFromRemoteClient( fileName, tmpFile );

                    // The text is always decoded as code page 1250, whatever the file's actual
                    // encoding is.
                    uxQueryTextArea.Text = File.ReadAllText( tmpFile, Encoding.GetEncoding( 1250 ) );

                    FileInfo fi = new FileInfo( tmpFile );
                    // Removes the temp copy once its text is in the text area.
                    fi.Delete();
                }
            }
            else
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Title = Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Wybierz_plik_z_zapytaniem_SQL;
                openFileDialog.Filter = Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Pliki_SQL + " (*.sql)|*.sql|" + Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Pliki_tekstowe + " (*.txt)|*.txt|" + Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Wszystkie_pliki + " (*.*)|*.*";
                if ( openFileDialog.ShowDialog() == DialogResult.OK )
                {
                    uxQueryTextArea.Text = File.ReadAllText( openFileDialog.FileName, Encoding.GetEncoding( 1250 ) );
                }
            }
		}

        /// <summary>
        /// Aktualizacja indyaktora w przyciskach.
        /// </summary>
        private void uxQueryTextArea_AfterEditValueChanged( object sender, EventArgs e )
        {
            // Runs on each change, so clearing the text immediately locks the execute button
            // again.
            uxRun_CheckRights();
        }

        /// <summary>
        /// Zdarzenie kiedy naciśnięty zostaje przycisk uruchomienia zapytania.
        /// </summary>
        private void uxRunButton_Click( object sender, EventArgs e )
        {
            // Clears the old selection, binding and display first, so a null or empty result never
            // leaves the previous rows on screen.
            uxResultsListGridView.CheckboxUnselectAllRows();
            uxResultsListGrid.DataSource = null;
            uxResultsListGridView.RefreshData();

            // The boolean is true only when the radio value is 1. For example, the default value 2
            // gives false.
            object result = _presenter.WykonajZapytanie( uxQueryTextArea.Text, Convert.ToInt32( uxDBType.EditValue ) == 1 );

            if ( result == null )
            {
                // A null result leaves the grid empty and export locked.
                uxSaveResultsToFileButton.ReadOnly = true;
            }
            else if ( ( result as DataTable ).Columns.Count > 0 )
            {
                DataTable resultDT = result as DataTable;
                uxResultsListGridView.BeginUpdate();
                try
                {
                    // Drops the previous query's columns. With AutoPopulateColumns on, binding
                    // resultDT then creates one column per DataColumn.
                    uxResultsListGridView.Columns.Clear();

                    uxResultsListGrid.DataSource = resultDT;

                    foreach ( DataColumn column in resultDT.Columns )
                    {
                        // The lookup by ColumnName relies on the auto-populated columns already
                        // existing after the DataSource assignment above.
                        DevExpress.XtraGrid.Columns.GridColumn col = ( uxResultsListGridView.Columns[column.ColumnName] );
                        // Shows the raw field name as the header instead of any generated caption.
                        col.Caption = col.FieldName;
                        if ( column.DataType.Name == "DateTime" )
                        {
                            col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                            // "G" is the standard general date/long time pattern, for example a
                            // date followed by hours, minutes and seconds.
                            col.DisplayFormat.FormatString = "G";
                        }
                    }

                    uxResultsListGridView.RefreshData();
                }
                finally
                {
                    // In finally, so the view is unlocked even if a column setup step throws.
                    uxResultsListGridView.EndUpdate();
                }
                uxSaveResultsToFileButton.ReadOnly = false;
            }
            else
            {
                // A table without columns counts as no data, so a message is shown and export
                // stays locked.
                _presenter.Context.MessageShower.ShowMessage( Optima.Common.OptimaMessageId.BrakDanychDoWyswietlenia );
                uxSaveResultsToFileButton.ReadOnly = true;
            }            
		}

        /// <summary>
        /// Hotkey obsługa.
        /// </summary>
        private void uxRunButton_KeyDown( object sender, KeyEventArgs e )
        {
            // Wired to the grid's KeyDown, so F5 in the results re-runs the query. The button's
            // own hotkey is F8.
            if ( e.KeyCode == Keys.F5 )
            {
                uxExecuteButton.PerformClick();
            }
        }

        private void uxSaveResultsToFileButton_Click( object sender, EventArgs e )
        {
            if ( _presenter.Context.LoginData.CIV ) 
            {
                string fileName = "";
                RDPFile rdp = new RDPFile();
                // Only XML is offered, and the file name starts empty and is filled by the dialog
                // through ref.
                DialogResult result = rdp.ShowSaveFileDialog( ref fileName, Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Pliki_XML + " (*.XML)|*.XML" );
                if ( result.IsPositive() )
                {
                    string tmpFile = FileHelper.GetSafeTempFileName();
                    // Writes to the temp file first, then copies it to the client's chosen path
                    // and deletes it.
                    zapisPlikuDoTransformaty( _presenter.result, tmpFile );
                    rdp.SaveFileToRemoteClient( fileName, tmpFile );

                    FileInfo fi = new FileInfo( tmpFile );
                    fi.Delete();
                }
            }
            else
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Title = Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Wybierz_plik_docelowy_XML;
                saveFileDialog.Filter = Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Plik_XML + " (*.XML)|*.XML";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    zapisPlikuDoTransformaty(_presenter.result, saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Does nothing, not even the register entry, unless obj is a DataTable with at least one
        /// column.
        /// </summary>
        private void zapisPlikuDoTransformaty(Object obj, string nazwaPliku)
        {
            if (obj is DataTable && (obj as DataTable).Columns.Count > 0)
            {
                DataTable dt = obj as DataTable;
                // DataTable.WriteXml needs a table name, so "Wiersz" is used when none is set.
                if (String.IsNullOrEmpty(dt.TableName)) dt.TableName = "Wiersz";
                dt.WriteXml(nazwaPliku);
                // The register flag comes from the radio selection at save time, so it reflects
                // the current choice rather than the one used to run the query.
                _presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(Convert.ToInt32(uxDBType.EditValue) == 1, OptimaOperationType.ImportLubExport, String.Format(Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL_Resources.Eksport_do_pliku, nazwaPliku), 4009, 0, "", false);
            }
        }

        /// <summary>
        /// Obsługa zdarzenia - kliknięcia w przycisk anuluj.
        /// </summary>
        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Obsługa zdarzeń okna

        #region Metody prywatne

        /// <summary>
        /// Metoda pomagająca przy sprawdzaniu aktualnej zawartości pola tekstowego i ustawiająca dostępność potrzebnych przycisków.
        /// </summary>
        private void uxRun_CheckRights()
        {
            // Only an empty string locks the button. For example, text holding just spaces still
            // enables it.
            uxExecuteButton.ReadOnly = String.IsNullOrEmpty( uxQueryTextArea.Text );
        }

        /// <summary>
        /// Zdarzenie pobierające style do komórek siatki.
        /// </summary>
        private void uxResultsListGridView_RowCellStyle( object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e )
        {
            // Negative row handles are not data rows, so only real cells holding DBNull are
            // italicised. Existing style bits are kept, so a bold null cell becomes bold italic.
            if ( e.RowHandle >= 0 && e.CellValue == DBNull.Value )
                e.Appearance.Font = new Font( e.Appearance.Font, FontStyle.Italic | e.Appearance.Font.Style );
            else
                e.Appearance.Font = new Font( e.Appearance.Font, FontStyle.Regular | e.Appearance.Font.Style );
        }

        /// <summary>
        /// Zdarzenie sterujące wyświetlanaiem wartości NUL dla kolumn
        /// </summary>
        private void uxResultsListGridView_CustomColumnDisplayText( object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e )
        {
            // Replaces the empty display of DBNull with the literal text NULL, but only for rows
            // that exist in the data source.
            if ( e.ListSourceRowIndex >= 0 && e.Value == DBNull.Value )
                e.DisplayText = "NULL";
        }

        #endregion Metody prywatne

        /// <summary>
        /// Disposes the designer container, which holds uxImageList, before the base form's own
        /// cleanup.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds and lays out the controls. It gives the radio items Values 1 and 2, makes the
        /// grid read-only with auto-populated columns, and wires the click, key, style and
        /// display-text handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager( typeof( WykonanieZapytaniaSQLView ) );
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource( this.components );
            this.uxCancelButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxQueryLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opTabControl1 = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.opTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxDBGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxDBType = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxDBTypeRadioConf = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxDBTypeRadioFirm = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxSaveResultsToFileButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxResultsListGrid = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxResultsListGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxExecuteButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxReadQueryFromFileButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxQueryTextArea = new Optima.Common.View.WinForms.Controls.OpTextArea();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxStatusMessageProvider ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxHotKeyProvider ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxRibbon ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxImageList ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.opTabControl1 ) ).BeginInit();
            this.opTabControl1.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.opTabPage1 ) ).BeginInit();
            this.opTabPage1.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxDBGroup ) ).BeginInit();
            this.uxDBGroup.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxDBType.Properties ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxResultsListGrid ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxResultsListGridView ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxQueryTextArea.Properties ) ).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage( this, resources.GetString( "StatusMessage" ) );
            this.uxStatusMessageProvider.SetStatusMessage( this.uxCancelButton, resources.GetString( "uxCancelButton.StatusMessage" ) );
            this.uxStatusMessageProvider.SetStatusMessage( this.uxSaveResultsToFileButton, resources.GetString( "uxSaveResultsToFileButton.StatusMessage" ) );
            this.uxStatusMessageProvider.SetStatusMessage( this.uxExecuteButton, resources.GetString( "uxExecuteButton.StatusMessage" ) );
            this.uxStatusMessageProvider.SetStatusMessage( this.uxReadQueryFromFileButton, resources.GetString( "uxReadQueryFromFileButton.StatusMessage" ) );
            this.uxStatusMessageProvider.SetStatusMessage( this.uxQueryTextArea, resources.GetString( "uxQueryTextArea.StatusMessage" ) );
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources( this.uxRibbon, "uxRibbon" );
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxCancelButton
            // 
            resources.ApplyResources( this.uxCancelButton, "uxCancelButton" );
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Image = "Anuluj32";
            this.uxCancelButton.ImageOptions.Image = ( ( System.Drawing.Image )( resources.GetObject( "uxCancelButton.ImageOptions.Image" ) ) );
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Click += new System.EventHandler( this.uxCancelButton_Click );
            // 
            // uxQueryLabel
            // 
            resources.ApplyResources( this.uxQueryLabel, "uxQueryLabel" );
            this.uxQueryLabel.Name = "uxQueryLabel";
            // 
            // opTabControl1
            // 
            resources.ApplyResources( this.opTabControl1, "opTabControl1" );
            this.opTabControl1.Name = "opTabControl1";
            this.opTabControl1.SelectedTabPage = this.opTabPage1;
            this.opTabControl1.TabPages.AddRange( new DevExpress.XtraTab.XtraTabPage[] {
            this.opTabPage1} );
            // 
            // opTabPage1
            // 
            this.opTabPage1.Controls.Add( this.uxDBGroup );
            this.opTabPage1.Controls.Add( this.uxSaveResultsToFileButton );
            this.opTabPage1.Controls.Add( this.uxCancelButton );
            this.opTabPage1.Controls.Add( this.uxResultsListGrid );
            this.opTabPage1.Controls.Add( this.uxExecuteButton );
            this.opTabPage1.Controls.Add( this.uxReadQueryFromFileButton );
            this.opTabPage1.Controls.Add( this.uxQueryTextArea );
            this.opTabPage1.Controls.Add( this.uxQueryLabel );
            this.opTabPage1.Name = "opTabPage1";
            resources.ApplyResources( this.opTabPage1, "opTabPage1" );
            // 
            // uxDBGroup
            // 
            resources.ApplyResources( this.uxDBGroup, "uxDBGroup" );
            this.uxDBGroup.CollapsingEnabled = false;
            this.uxDBGroup.Controls.Add( this.uxDBType );
            this.uxDBGroup.Name = "uxDBGroup";
            // 
            // uxDBType
            // 
            resources.ApplyResources( this.uxDBType, "uxDBType" );
            this.uxDBType.Name = "uxDBType";
            this.uxDBType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxDBType.Properties.Appearance.Options.UseBackColor = true;
            this.uxDBType.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxDBTypeRadioConf,
            this.uxDBTypeRadioFirm} );
            // 
            // uxDBTypeRadioConf
            // 
            resources.ApplyResources( this.uxDBTypeRadioConf, "uxDBTypeRadioConf" );
            this.uxDBTypeRadioConf.Value = 1;
            // 
            // uxDBTypeRadioFirm
            // 
            resources.ApplyResources( this.uxDBTypeRadioFirm, "uxDBTypeRadioFirm" );
            this.uxDBTypeRadioFirm.Value = 2;
            // 
            // uxSaveResultsToFileButton
            // 
            resources.ApplyResources( this.uxSaveResultsToFileButton, "uxSaveResultsToFileButton" );
            this.uxSaveResultsToFileButton.Image = "Export32";
            this.uxSaveResultsToFileButton.ImageOptions.Image = ( ( System.Drawing.Image )( resources.GetObject( "uxSaveResultsToFileButton.ImageOptions.Image" ) ) );
            this.uxSaveResultsToFileButton.Name = "uxSaveResultsToFileButton";
            this.uxSaveResultsToFileButton.Click += new System.EventHandler( this.uxSaveResultsToFileButton_Click );
            // 
            // uxResultsListGrid
            // 
            resources.ApplyResources( this.uxResultsListGrid, "uxResultsListGrid" );
            this.uxResultsListGrid.ContainerControl = this;
            this.uxResultsListGrid.MainView = this.uxResultsListGridView;
            this.uxResultsListGrid.MenuManager = this.uxRibbon;
            this.uxResultsListGrid.Name = "uxResultsListGrid";
            this.uxResultsListGrid.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxResultsListGridView} );
            this.uxResultsListGrid.KeyDown += new System.Windows.Forms.KeyEventHandler( this.uxRunButton_KeyDown );
            // 
            // uxResultsListGridView
            // 
            this.uxResultsListGridView.GridControl = this.uxResultsListGrid;
            this.uxResultsListGridView.Name = "uxResultsListGridView";
            this.uxResultsListGridView.OptionsBehavior.AllowAcceptRows = false;
            this.uxResultsListGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxResultsListGridView.OptionsBehavior.AllowAddSerial = false;
            this.uxResultsListGridView.OptionsBehavior.AllowAutoMoveToLastRow = false;
            this.uxResultsListGridView.OptionsBehavior.AllowCloneRows = false;
            this.uxResultsListGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxResultsListGridView.OptionsBehavior.AllowEditRows = false;
            this.uxResultsListGridView.OptionsBehavior.AutoPopulateColumns = true;
            this.uxResultsListGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler( this.uxResultsListGridView_RowCellStyle );
            this.uxResultsListGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler( this.uxResultsListGridView_CustomColumnDisplayText );
            // 
            // uxExecuteButton
            // 
            resources.ApplyResources( this.uxExecuteButton, "uxExecuteButton" );
            this.uxHotKeyProvider.SetHotKey( this.uxExecuteButton, System.Windows.Forms.Keys.F8 );
            this.uxExecuteButton.Image = "Policz32";
            this.uxExecuteButton.ImageOptions.Image = ( ( System.Drawing.Image )( resources.GetObject( "uxExecuteButton.ImageOptions.Image" ) ) );
            this.uxExecuteButton.Name = "uxExecuteButton";
            this.uxExecuteButton.Click += new System.EventHandler( this.uxRunButton_Click );
            // 
            // uxReadQueryFromFileButton
            // 
            this.uxReadQueryFromFileButton.Image = "Import32";
            this.uxReadQueryFromFileButton.ImageOptions.Image = ( ( System.Drawing.Image )( resources.GetObject( "uxReadQueryFromFileButton.ImageOptions.Image" ) ) );
            resources.ApplyResources( this.uxReadQueryFromFileButton, "uxReadQueryFromFileButton" );
            this.uxReadQueryFromFileButton.Name = "uxReadQueryFromFileButton";
            this.uxReadQueryFromFileButton.Click += new System.EventHandler( this.uxReadQueryFromFileButton_Click );
            // 
            // uxQueryTextArea
            // 
            resources.ApplyResources( this.uxQueryTextArea, "uxQueryTextArea" );
            this.uxQueryTextArea.MenuManager = this.uxRibbon;
            this.uxQueryTextArea.Name = "uxQueryTextArea";
            this.uxQueryTextArea.AfterEditValueChanged += new System.EventHandler( this.uxQueryTextArea_AfterEditValueChanged );
            // 
            // WykonanieZapytaniaSQLView
            // 
            resources.ApplyResources( this, "$this" );
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add( this.opTabControl1 );
            this.MinimumSize = this.Size;
            this.Name = "WykonanieZapytaniaSQLView";
            this.SupportAnalyses = false;
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.None;
            this.Controls.SetChildIndex( this.opTabControl1, 0 );
            this.Controls.SetChildIndex( this.uxRibbon, 0 );
            ( ( System.ComponentModel.ISupportInitialize )( this.uxStatusMessageProvider ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxHotKeyProvider ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxRibbon ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxImageList ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.opTabControl1 ) ).EndInit();
            this.opTabControl1.ResumeLayout( false );
            ( ( System.ComponentModel.ISupportInitialize )( this.opTabPage1 ) ).EndInit();
            this.opTabPage1.ResumeLayout( false );
            this.opTabPage1.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxDBGroup ) ).EndInit();
            this.uxDBGroup.ResumeLayout( false );
            ( ( System.ComponentModel.ISupportInitialize )( this.uxDBType.Properties ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxResultsListGrid ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxResultsListGridView ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.uxQueryTextArea.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
	}
}
