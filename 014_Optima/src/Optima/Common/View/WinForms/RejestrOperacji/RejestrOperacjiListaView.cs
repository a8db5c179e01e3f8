/*
 * Shows an operation history log in two tabs, one for the logged-in firm's company database and
 * one for the shared configuration database, and exports it to Excel. The constructor attaches a
 * presenter, registers each tab's grid as a list part and sets the end of the date filter to the
 * system's current date. Editing a row opens a modal detail view for the object the row refers to.
 * The export button asks for a destination in a dialog and picks a file name not yet in use.
 * ExportDataToXls then writes the filtered rows to a workbook, can delete those rows, logs the
 * export itself and reloads the list. The tab selected at that moment decides which database is
 * read, deleted from and logged to.
 */
using System;
using System.Collections.Generic;
using DevExpress.Export.Xl;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.Asp;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.RejestrOperacji;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Properties;
using System.IO;
using System.Data;
using Optima.Common.Helpers;
using Optima.Common.Enums;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.RejestrOperacji
{
    [Procedure(ProcedureId.REJESTR_OPERACJI)]
    [View(ViewId.REJESTR_OPERACJI_LISTA)]
    public class RejestrOperacjiListaView : OpMultiListForm, IRejestrOperacjiListaView
    {
        /// <summary>
        /// Stays null when the parameterless constructor runs, so export, AppendSourceName and
        /// anything else that reaches Context through it need the ViewContext constructor.
        /// </summary>
        readonly RejestrOperacjiListaPresenter _presenter;
        IContainer components = null;

        /// <summary>
        /// Builds the controls only: no presenter is attached, no list part is registered and no
        /// filter default is set.
        /// </summary>
        public RejestrOperacjiListaView()
        {
            this._presenter = null;
            this.components = null;

            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must come first, because every later step reads controls that it
        /// creates.
        /// </summary>
        public RejestrOperacjiListaView(ViewContext context)
            : base(context)
        {
            this._presenter = null;
            this.components = null;

            InitializeComponent();

            this._presenter = new RejestrOperacjiListaPresenter(this);
            AttachPresenter(_presenter);

            // The tab caption from resources is used as a format string, so a {0} in it receives
            // the firm name; a caption without a placeholder is left as it is.
            OpTabPage1.Text = string.Format(OpTabPage1.Text, _presenter.Context.OptimaAccess.LoginInfo.Firm.Name);

            // Part 2 matches ListContextId 2, which InitializeComponent sets on the second tab
            // page.
            RegisterListPart(1, this.uxRejestrOperacji);
            RegisterListPart(2, this.uxRejestrOperacjiKnf);
            RegisterDefaultFilterView(this.uxOFilter);

            // The end date starts at the current date from GlobalVariables and is also registered
            // as the filter panel's default value for that editor.
            uxZakresDat.ToDate.DateTime = _presenter.Context.OptimaAccess.GlobalVariables.Today;
            this.uxOFilter.SetDefaultValue(uxZakresDat.ToDate, uxZakresDat.ToDate.DateTime);

            // CheckedChanged fires only on a change, so a direct call makes the editor's ReadOnly
            // state match the checkbox's initial state.
            this.UxZakresDatCB_CheckedChanged(null, EventArgs.Empty);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// True while the second tab is shown. OnEditItem, AppendSourceName and ExportDataToXls use
        /// the same test to choose the shared data, through TabControl or opTabControl1, which
        /// refer to the same control.
        /// </summary>
        public override bool LogEventsAsCommon
        {
            get { return this.TabControl.SelectedTabPage == OpTabPage2; }
        }

        /// <summary>
        /// The item is taken to be a DataRow. Null or DBNull object type and id both become 0, and
        /// the detail view opens only when both are positive. For example, type 5 with id 0 opens
        /// nothing.
        /// </summary>
        protected override void OnEditItem(EditCause cause, object item)
        {
            int typ = 0;
            int id = 0;
            object Typ = ((DataRow)item)["ROP_ObiektTyp"];
            object ID = ((DataRow)item)["ROP_ObiektId"];

            bool wspolny = this.opTabControl1.SelectedTabPage == OpTabPage2;

            if (Typ != DBNull.Value && Typ != null)
                typ = Convert.ToInt32(Typ);

            if (ID != DBNull.Value && ID != null)
                id = Convert.ToInt32(ID);

            if (typ > 0 && id > 0)
            {
                RejestrOperacjiDokumentListaView rejestrOperacji = new RejestrOperacjiDokumentListaView(Context, wspolny, typ, id);
                Context.ViewManager.ShowModal(this, rejestrOperacji);
            }
        }

        /// <summary>
        /// Returns the editor's date whether or not the range checkbox is ticked; FiltrData reports
        /// the checkbox.
        /// </summary>
        public DateTime DataOd
        {
            get
            {
                return this.uxZakresDat.FromDate.DateTime;
            }
        }

        public DateTime DataDo
        {
            get
            {
                return this.uxZakresDat.ToDate.DateTime;
            }
        }

        public bool FiltrData
        {
            get
            {
                return this.uxZakresDatCB.Checked;
            }
        }

        /// <summary>
        /// The dialog is disposed when the using block ends, so its path, dates and flags are all
        /// read inside it.
        /// </summary>
        void opGridButton1_Click(object sender, EventArgs e)
        {
            using (RejestrOperacjiExportView rejestrOperacji = new RejestrOperacjiExportView(Context))
            {
                if (Context.ViewManager.ShowModalDialog(this, rejestrOperacji) == System.Windows.Forms.DialogResult.OK)
                {
                    string sciezkaPlik = GetExportDirectory(rejestrOperacji);

                    string nazwa = "Historia_zmian_";
                    nazwa = AppendSourceName(nazwa);
                    nazwa = AppendDateRange(rejestrOperacji, nazwa);

                    string nazwaPliku;
                    string part2 = "";
                    int i = 1;
                    string sciezka;
                    bool exists = false;

                    // Created on every export, but only the CIV branches of ExportFileExists and
                    // ExportToFile use it.
                    RemoteFileService remote = new RemoteFileService(new RDPFileLib.RDPFile());
                    // The suffix is set after the name is built, so with base name N the names
                    // tried are N.xlsx, then N(1).xlsx, then N(2).xlsx, until the target in use
                    // reports no such file.
                    do
                    {
                        nazwaPliku = nazwa + part2 + ".xlsx";
                        sciezka = Path.Combine(sciezkaPlik, nazwaPliku);

                        part2 = "(" + i.ToString() + ")";
                        i++;

                        exists = ExportFileExists(rejestrOperacji, nazwaPliku, remote, sciezka);
                    } while (exists);

                    ExportToFile(rejestrOperacji, nazwaPliku, sciezka, remote);
                }
            }
        }

        /// <summary>
        /// For iBard and CIV the workbook is first written to a local temp path and then uploaded
        /// to Sciezka/nazwa. Otherwise it is written directly into the chosen directory. The extra
        /// path arguments only go into the log description.
        /// </summary>
        void ExportToFile(RejestrOperacjiExportView rejestrOperacji, string nazwa, string sciezka, RemoteFileService remote)
        {
            if (rejestrOperacji.Ibard)
            {
                string ibardSciezka = rejestrOperacji.Sciezka + @"/" + nazwa;

                ExportDataToXls(sciezka, rejestrOperacji.DataOd, rejestrOperacji.DataDo, rejestrOperacji.UsunWpisy,
                    ibardSciezka, "");
                rejestrOperacji.SaveToIbard(sciezka, rejestrOperacji.Sciezka + "/" + nazwa, true);
            }
            else if (_presenter.Context.OptimaAccess.CIV)
            {
                string aspPath = Path.Combine(rejestrOperacji.Sciezka, nazwa);

                ExportDataToXls(sciezka, rejestrOperacji.DataOd, rejestrOperacji.DataDo, rejestrOperacji.UsunWpisy,
                    "", aspPath);
                remote.SaveFile(sciezka, aspPath, true);
            }
            else
                ExportDataToXls(sciezka, rejestrOperacji.DataOd, rejestrOperacji.DataDo,
                    rejestrOperacji.UsunWpisy, "", "");
        }

        /// <summary>
        /// Checks existence where the file will finally live: in iBard, on the remote side for CIV,
        /// or on the local disk.
        /// </summary>
        bool ExportFileExists(RejestrOperacjiExportView rejestrOperacji, string nazwa, RemoteFileService remote, string sciezka)
        {
            if (rejestrOperacji.Ibard)
                return rejestrOperacji.uxKatalogExportu.IBard24Support.FileExists(nazwa, rejestrOperacji.Sciezka);
            else if (_presenter.Context.OptimaAccess.CIV)
            {
                string aspPath = Path.Combine(rejestrOperacji.Sciezka, nazwa);
                return remote.FileExists(aspPath);
            }
            else
                return File.Exists(sciezka);
        }

        /// <summary>
        /// Appends only the bounds that HasValue accepts, in dd_MM_yyyy form, so a name can have
        /// neither bound, one bound or both.
        /// </summary>
        string AppendDateRange(RejestrOperacjiExportView rejestrOperacji, string nazwa)
        {
            if (HasValue(rejestrOperacji.DataOd))
                nazwa = nazwa + "_od_" + rejestrOperacji.DataOd.ToString("dd_MM_yyyy");
            if (HasValue(rejestrOperacji.DataDo))
                nazwa = nazwa + "_do_" + rejestrOperacji.DataDo.ToString("dd_MM_yyyy");
            return nazwa;
        }

        /// <summary>
        /// Shared-tab exports get "wspólnych" and company-tab exports get the firm name, right
        /// after the fixed prefix.
        /// </summary>
        string AppendSourceName(string nazwa)
        {
            bool wspolny = this.opTabControl1.SelectedTabPage == OpTabPage2;

            if (wspolny)
                nazwa += "wspólnych";
            else
                nazwa += _presenter.Context.OptimaAccess.LoginInfo.Firm.Name;
            return nazwa;
        }

        string GetExportDirectory(RejestrOperacjiExportView rejestrOperacji)
        {
            // Uploaded exports need a local staging file, so they go to a temp directory, which is
            // created if it is missing.
            string sciezkaPlik = rejestrOperacji.Ibard || _presenter.Context.OptimaAccess.CIV ? PathHelper.GetTempPathWithCreateIfDoesNotExist() : rejestrOperacji.Sciezka;
            return sciezkaPlik;
        }

        /// <summary>
        /// Strictly between the two sentinels, so a date equal to either of them counts as not set.
        /// </summary>
        bool HasValue(DateTime value)
        {
            return value > DateTimeExtensions.DefaultMinValue && value < DateTimeExtensions.ToRangeNullDateTime;
        }

        public void ExportDataToXls(string sciezka, DateTime dataOd, DateTime dataDo, bool usun, string ibardSciezka, string aspRemotePath)
        {
            bool wspolny = this.TabControl.SelectedTabPage == OpTabPage2;
            string arkusz = Properties.Resources.RejestrOperacjiListaView_Historia_zmian;

            // With no usable date the query has no WHERE clause, and the optional delete further
            // down then has no condition either.
            string where = "";
            if (HasValue(dataOd) || HasValue(dataDo))
                where += " WHERE ";

            // The lower bound is inclusive. With dataOd at midnight on 10.03, rows from 10.03
            // 00:00 onward pass.
            if (HasValue(dataOd))
                where += "ROP_Data>=" + dataOd.ToSql(_presenter.Context.Data.ServerType);
            if (HasValue(dataOd) && HasValue(dataDo))
                where += " AND ";
            // The upper bound is exclusive on the following day, so the whole end day is included.
            // A dataDo at midnight on day X keeps rows before midnight of day X+1.
            if (HasValue(dataDo))
                where += "ROP_Data<" + dataDo.AddDays(1).ToSql(_presenter.Context.Data.ServerType);
            
            //pobranie kultury domyślnej
            int kultura = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
            // The UI culture's LCID chooses the language of the operation and object-type names.
            // Join C matches the exact subtype and join D falls back to subtype 0, with ISNULL
            // preferring C. A missing operation name becomes an empty string.
            string cmd = string.Format(@"SELECT ROP_Data, ISNULL(C.ROPTOb_Nazwa, D.ROPTOb_Nazwa) AS ObiektTypNazwa, ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_Operator, ISNULL(ROPTOp_Nazwa, '') AS OperacjaNazwa, ROP_OperacjaTyp, ROP_Opis 
FROM CDN.RejestrOperacji A 
LEFT JOIN CDN.RejestrOperacjiTypyOperacji B ON A.ROP_OperacjaTyp = B.ROPTOp_Typ AND B.ROPTOP_Jezyk= {0}
LEFT JOIN CDN.RejestrOperacjiTypyObiektow C ON A.ROP_ObiektTyp = C.ROPTOb_Typ AND C.ROPTOb_Jezyk={0} AND A.ROP_ObiektSubTyp = C.ROPTOb_SubTyp
LEFT JOIN CDN.RejestrOperacjiTypyObiektow D ON A.ROP_ObiektTyp = D.ROPTOb_Typ AND D.ROPTOb_Jezyk={0} AND D.ROPTOb_SubTyp = 0" + where + " ORDER BY ROP_Data DESC", kultura);

            // Keys must match the column names returned by the SELECT. The same unchanged
            // dictionary is enumerated for widths, headers and every data row, which keeps headers
            // and values in the same column order.
            var columnTitles = new Dictionary<string, string>
            {
                { "ROP_Data", Properties.Resources.RejestrOperacjiListaView_Data_operacji },
                { "ObiektTypNazwa", Properties.Resources.RejestrOperacjiListaView_Typ_slownika_dokumentu },
                { "ROP_ObiektNazwa", Properties.Resources.RejestrOperacjiListaView_Kod_Numer_dokumentu },
                { "OperacjaNazwa", Properties.Resources.RejestrOperacjiListaView_Rodzaj_operacji },
                { "ROP_Operator", Properties.Resources.RejestrOperacjiListaView_Operator },
                { "ROP_Opis", Properties.Resources.RejestrOperacjiListaView_Opis },
                { "ROP_ObiektID", Properties.Resources.RejestrOperacjiListaView_Identyfikator_slownika_dokumentu }
            };

            IXlExporter exporter = DevExpress.Export.Xl.XlExport.CreateExporter(XlDocumentFormat.Xlsx);
            if (!Directory.Exists(Path.GetDirectoryName(sciezka)))
                Directory.CreateDirectory(Path.GetDirectoryName(sciezka));

            // FileMode.Create overwrites a file that already exists at this path.
            using (Stream stream = new FileStream(sciezka, FileMode.Create, FileAccess.ReadWrite))
            {
                using (IXlDocument document = exporter.CreateDocument(stream))
                {
                    using (IXlSheet sheet = document.CreateSheet())
                    {
                        sheet.Name = arkusz;
                        foreach (var pair in columnTitles)
                        {
                            using (IXlColumn column = sheet.CreateColumn())
                            {
                                column.WidthInPixels = 180;
                            }
                        }

                        XlCellFormatting titleFormatting = new XlCellFormatting() { Font = new XlFont() { Bold = true } };
                        using (IXlRow row = sheet.CreateRow())
                        {
                            foreach (var pair in columnTitles)
                            {
                                using (IXlCell cell = row.CreateCell())
                                {
                                    cell.Value = XlVariantValue.FromObject(pair.Value);
                                    cell.Formatting = titleFormatting;
                                }
                            }
                        }
                        // The tab decides between the configuration connection (shared) and the
                        // company connection.
                        IDataContext data = _presenter.Context.Data;
                        using (OpDbConnection con = wspolny ? data.CreateConfigConnection() : data.CreateCompanyConnection())
                        {
                            IDbCommand select = con.CreateCommand();
                            select.CommandText = cmd;
                            // CloseConnection closes the connection when the reader is closed,
                            // which is why the delete below opens it again before executing.
                            using (IDataReader rdr = select.ExecuteReader(CommandBehavior.CloseConnection))
                            {
                                while (rdr.Read())
                                {
                                    using (IXlRow row = sheet.CreateRow())
                                    {
                                        foreach (var pair in columnTitles)
                                        {
                                            using (IXlCell cell = row.CreateCell())
                                            {
                                                cell.Value = XlVariantValue.FromObject(rdr[pair.Key]);
                                                // Date values get an explicit date-time number
                                                // format; other values keep the default formatting.
                                                if (rdr[pair.Key] is DateTime)
                                                {
                                                    cell.Formatting = new XlCellFormatting();
                                                    cell.Formatting.NumberFormat = "yyyy-MM-dd HH:mm:ss";
                                                }
                                            }
                                        }
                                    }
                                }
                                rdr.Close();
                            }

                            // Deletes with the same WHERE clause as the export, so it removes the
                            // rows in the exported range, or every row when neither date was set.
                            // It runs while the workbook is still open.
                            if (usun)
                            {
                                IDbCommand delete = con.CreateCommand();
                                con.Open();
                                delete.CommandText = "DELETE CDN.RejestrOperacji " + where;
                                delete.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }

            // Builds the log description: an optional deletion note, the period if any bound is
            // set, and then the destination, taken from the iBard path first, then the remote
            // path, then the local file.
            string nazwa = "";
            if (usun)
                nazwa += "Usunięto z bazy. ";
            if (HasValue(dataOd) || HasValue(dataDo))
                nazwa += "Okres";
            if (HasValue(dataOd))
                nazwa += " od: " + dataOd.ToShortDateString();
            if (HasValue(dataDo))
                nazwa += " do: " + dataDo.ToShortDateString();
            if (HasValue(dataOd) || HasValue(dataDo))
                nazwa += ". ";
            if (ibardSciezka.Length > 0)
                nazwa += ibardSciezka;
            else if (!string.IsNullOrEmpty(aspRemotePath))
                nazwa += aspRemotePath;
            else
                nazwa += sciezka;

            // Records the export in the log of the same database that was exported, then reloads
            // the list.
            _presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(wspolny, OptimaOperationType.REJESTR_OPERACJI_EKSPORT, nazwa, 4009, 0, "", false);
            RefreshData();
        }

        /// <summary>
        /// The date range can be edited only while its checkbox is ticked.
        /// </summary>
        void UxZakresDatCB_CheckedChanged(object sender, EventArgs e)
        {
            this.uxZakresDat.ReadOnly = !this.uxZakresDatCB.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the filter panel over the tab control, with text filtering on ROP_ObiektNazwa
        /// and ROP_Opis. Both grids run in server mode with six columns bound to the SELECT
        /// aliases. The insert, change and delete buttons are read-only, and the export button's
        /// Click goes to opGridButton1_Click.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RejestrOperacjiListaView));
            this.uxOFilter = new OpFilterPanel();
            this.uxZakresDatCB = new OpCheckBox();
            this.uxZakresDat = new OpDateRangeEdit();
            this.opTabControl1 = new OpTabControl();
            this.OpTabPage1 = new OpTabPage();
            this.uxRejestrOperacji = new OpListGrid();
            this.uxRejestrOperacji_GridView = new OpGridListView();
            this.uxDataOperacji = new OpGridColumn();
            this.uxTypObiektu = new OpGridColumn();
            this.uxNazwaObiektu = new OpGridColumn();
            this.uxRodzajOperacji = new OpGridColumn();
            this.uxOperator = new OpGridColumn();
            this.uxOpis = new OpGridColumn();
            this.OpTabPage2 = new OpTabPage();
            this.uxRejestrOperacjiKnf = new OpListGrid();
            this.uxRejestrOperacjiKnfGridView = new OpGridListView();
            this.opGridColumn1 = new OpGridColumn();
            this.opGridColumn2 = new OpGridColumn();
            this.opGridColumn3 = new OpGridColumn();
            this.opGridColumn4 = new OpGridColumn();
            this.opGridColumn5 = new OpGridColumn();
            this.opGridColumn6 = new OpGridColumn();
            this.uxInsert = new OpButton();
            this.uxChange = new OpButton();
            this.uxDelete = new OpButton();
            this.uxChangeTrackingProvider = new OpChangeTrackingProvider();
            this.uxImageList = new OpImageListFromGlobalResource(this.components);
            this.uxExport = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOFilter.FilterList.Properties)).BeginInit();
            this.uxOFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDatCB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDatCB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.FromDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.FromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.ToDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.ToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).BeginInit();
            this.opTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OpTabPage1)).BeginInit();
            this.OpTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacji_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpTabPage2)).BeginInit();
            this.OpTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiKnf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiKnfGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = ImageLocation.TopCenter;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = ImageLocation.TopCenter;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            // 
            // uxRibbonToolsPage
            // 
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxExport, resources.GetString("uxExport.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 28;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxOFilter
            // 
            resources.ApplyResources(this.uxOFilter.ClearButton, "uxOFilter.ClearButton");
            this.uxOFilter.ClearButton.CausesValidation = false;
            this.uxOFilter.ClearButton.Image = "Czysc18";
            this.uxOFilter.ClearButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOFilter.ClearButton.ImageOptions.Image")));
            this.uxOFilter.ClearButton.ImageOptions.Location = ImageLocation.TopCenter;
            this.uxOFilter.ClearButton.Name = "ClearButton";
            this.uxOFilter.Controls.Add(this.uxZakresDatCB);
            this.uxOFilter.Controls.Add(this.uxZakresDat);
            this.uxOFilter.FilteredFields.Add("ROP_ObiektNazwa");
            this.uxOFilter.FilteredFields.Add("ROP_Opis");
            resources.ApplyResources(this.uxOFilter.FilterList, "uxOFilter.FilterList");
            this.uxOFilter.FilterList.EnterProcess = true;
            this.uxOFilter.FilterList.Name = "FilterList";
            this.uxOFilter.FilterList.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxOFilter.FilterList.Properties.Buttons"))))});
            this.uxOFilter.FilterList.Properties.DropDownRows = 10;
            this.uxOFilter.FilterList.Properties.MaxLength = 255;
            this.uxOFilter.FilterList.Properties.TextEditStyle = TextEditStyles.Standard;
            resources.ApplyResources(this.uxOFilter.FilterPrompt, "uxOFilter.FilterPrompt");
            this.uxOFilter.FilterPrompt.Name = "FilterPrompt";
            resources.ApplyResources(this.uxOFilter.FunnelCheckButton, "uxOFilter.FunnelCheckBox");
            this.uxOFilter.FunnelCheckButton.Image = "Lejek18";
            this.uxOFilter.FunnelCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOFilter.FunnelCheckButton.ImageOptions.Image")));
            this.uxOFilter.FunnelCheckButton.ImageOptions.Location = ImageLocation.TopCenter;
            this.uxOFilter.FunnelCheckButton.Name = "FunnelCheckBox";
            this.uxOFilter.ListControl = this.opTabControl1;
            this.uxOFilter.ListName = "uxListaWysylka";
            resources.ApplyResources(this.uxOFilter, "uxOFilter");
            this.uxOFilter.Name = "uxOFilter";
            resources.ApplyResources(this.uxOFilter.PinCheckButton, "uxOFilter.PinCheckButton");
            this.uxOFilter.PinCheckButton.Checked = true;
            this.uxOFilter.PinCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOFilter.PinCheckButton.ImageOptions.Image")));
            this.uxOFilter.PinCheckButton.ImageOptions.Location = ImageLocation.TopCenter;
            this.uxOFilter.PinCheckButton.Name = "PinCheckButton";
            this.uxOFilter.PinCheckButton.UseDarkCheckedImage = false;
            this.uxOFilter.TableNames = "RejestrOperacji";
            this.uxOFilter.UncollapsibleAreaHeight = 34;
            resources.ApplyResources(this.uxOFilter.WizardButton, "uxOFilter.WizardButton");
            this.uxOFilter.WizardButton.Image = "Konstr18";
            this.uxOFilter.WizardButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOFilter.WizardButton.ImageOptions.Image")));
            this.uxOFilter.WizardButton.ImageOptions.Location = ImageLocation.TopCenter;
            this.uxOFilter.WizardButton.Name = "WizardButton";
            // 
            // uxZakresDatCB
            // 
            resources.ApplyResources(this.uxZakresDatCB, "uxZakresDatCB");
            this.uxZakresDatCB.MenuManager = this.uxRibbon;
            this.uxZakresDatCB.Name = "uxZakresDatCB";
            this.uxZakresDatCB.Properties.Caption = resources.GetString("uxZakresDatCB.Properties.Caption");
            this.uxZakresDatCB.CheckedChanged += new System.EventHandler(this.UxZakresDatCB_CheckedChanged);
            // 
            // uxZakresDat
            // 
            this.uxZakresDat.ContainerControl = this;
            this.uxZakresDat.FromDate.MenuManager = this.uxRibbon;
            this.uxZakresDat.FromDate.Properties.Appearance.Options.UseTextOptions = true;
            this.uxZakresDat.FromDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxZakresDat.FromDate.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxZakresDat.FromDate.Properties.Buttons"))))});
            this.uxZakresDat.FromDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxZakresDat.FromDate.Properties.CalendarTimeProperties.Buttons"))))});
            this.uxZakresDat.FromDate.Properties.ValidateOnEnterKey = true;
            resources.ApplyResources(this.uxZakresDat.FromDate, "uxZakresDat.FromDate");
            resources.ApplyResources(this.uxZakresDat, "uxZakresDat");
            this.uxZakresDat.Name = "uxZakresDat";
            this.uxZakresDat.ToDate.MenuManager = this.uxRibbon;
            this.uxZakresDat.ToDate.Properties.Appearance.Options.UseTextOptions = true;
            this.uxZakresDat.ToDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxZakresDat.ToDate.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxZakresDat.ToDate.Properties.Buttons"))))});
            this.uxZakresDat.ToDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxZakresDat.ToDate.Properties.CalendarTimeProperties.Buttons"))))});
            this.uxZakresDat.ToDate.Properties.ValidateOnEnterKey = true;
            resources.ApplyResources(this.uxZakresDat.ToDate, "uxZakresDat.ToDate");
            // 
            // opTabControl1
            // 
            resources.ApplyResources(this.opTabControl1, "opTabControl1");
            this.opTabControl1.Name = "opTabControl1";
            this.opTabControl1.SelectedTabPage = this.OpTabPage1;
            this.opTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.OpTabPage1,
            this.OpTabPage2});
            // 
            // OpTabPage1
            // 
            this.OpTabPage1.Controls.Add(this.uxRejestrOperacji);
            this.OpTabPage1.Name = "uxFirmaTP";
            resources.ApplyResources(this.OpTabPage1, "uxFirmaTP");
            // 
            // uxRejestrOperacji
            // 
            this.uxRejestrOperacji.ContainerControl = this;
            resources.ApplyResources(this.uxRejestrOperacji, "uxRejestrOperacji");
            this.uxRejestrOperacji.MainView = this.uxRejestrOperacji_GridView;
            this.uxRejestrOperacji.Name = "uxRejestrOperacji";
            this.uxRejestrOperacji.UseServerMode = true;
            this.uxRejestrOperacji.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxRejestrOperacji_GridView});
            // 
            // uxRejestrOperacji_GridView
            // 
            this.uxRejestrOperacji_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxDataOperacji,
            this.uxTypObiektu,
            this.uxNazwaObiektu,
            this.uxRodzajOperacji,
            this.uxOperator,
            this.uxOpis});
            this.uxRejestrOperacji_GridView.GridControl = this.uxRejestrOperacji;
            this.uxRejestrOperacji_GridView.Name = "uxRejestrOperacji_GridView";
            this.uxRejestrOperacji_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxRejestrOperacji_GridView.OptionsBehavior.AllowAddSerial = false;
            this.uxRejestrOperacji_GridView.OptionsBehavior.AllowCloneRows = false;
            this.uxRejestrOperacji_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            // 
            // uxDataOperacji
            // 
            resources.ApplyResources(this.uxDataOperacji, "uxDataOperacji");
            this.uxDataOperacji.DisplayFormat.FormatString = "G";
            this.uxDataOperacji.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxDataOperacji.FieldName = "ROP_Data";
            this.uxDataOperacji.Name = "uxDataOperacji";
            // 
            // uxTypObiektu
            // 
            resources.ApplyResources(this.uxTypObiektu, "uxTypObiektu");
            this.uxTypObiektu.FieldName = "ObiektTypNazwa";
            this.uxTypObiektu.Name = "uxTypObiektu";
            this.uxTypObiektu.OptionsColumn.AllowShowHide = false;
            // 
            // uxNazwaObiektu
            // 
            resources.ApplyResources(this.uxNazwaObiektu, "uxNazwaObiektu");
            this.uxNazwaObiektu.FieldName = "ROP_ObiektNazwa";
            this.uxNazwaObiektu.Name = "uxNazwaObiektu";
            // 
            // uxRodzajOperacji
            // 
            resources.ApplyResources(this.uxRodzajOperacji, "uxRodzajOperacji");
            this.uxRodzajOperacji.FieldName = "OperacjaNazwa";
            this.uxRodzajOperacji.Name = "uxRodzajOperacji";
            // 
            // uxOperator
            // 
            resources.ApplyResources(this.uxOperator, "uxOperator");
            this.uxOperator.FieldName = "ROP_Operator";
            this.uxOperator.Name = "uxOperator";
            // 
            // uxOpis
            // 
            resources.ApplyResources(this.uxOpis, "uxOpis");
            this.uxOpis.FieldName = "ROP_Opis";
            this.uxOpis.Name = "uxOpis";
            // 
            // OpTabPage2
            // 
            this.OpTabPage2.Controls.Add(this.uxRejestrOperacjiKnf);
            this.OpTabPage2.ListContextId = 2;
            this.OpTabPage2.Name = "uxKonfigTP";
            resources.ApplyResources(this.OpTabPage2, "uxKonfigTP");
            // 
            // uxRejestrOperacjiKnf
            // 
            this.uxRejestrOperacjiKnf.ContainerControl = this;
            resources.ApplyResources(this.uxRejestrOperacjiKnf, "uxRejestrOperacjiKnf");
            this.uxRejestrOperacjiKnf.MainView = this.uxRejestrOperacjiKnfGridView;
            this.uxRejestrOperacjiKnf.Name = "uxRejestrOperacjiKnf";
            this.uxRejestrOperacjiKnf.UseServerMode = true;
            this.uxRejestrOperacjiKnf.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxRejestrOperacjiKnfGridView});
            // 
            // uxRejestrOperacjiKnfGridView
            // 
            this.uxRejestrOperacjiKnfGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.opGridColumn1,
            this.opGridColumn2,
            this.opGridColumn3,
            this.opGridColumn4,
            this.opGridColumn5,
            this.opGridColumn6});
            this.uxRejestrOperacjiKnfGridView.GridControl = this.uxRejestrOperacjiKnf;
            this.uxRejestrOperacjiKnfGridView.Name = "uxRejestrOperacjiKnfGridView";
            this.uxRejestrOperacjiKnfGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxRejestrOperacjiKnfGridView.OptionsBehavior.AllowAddSerial = false;
            this.uxRejestrOperacjiKnfGridView.OptionsBehavior.AllowCloneRows = false;
            this.uxRejestrOperacjiKnfGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            // 
            // opGridColumn1
            // 
            resources.ApplyResources(this.opGridColumn1, "opGridColumn1");
            this.opGridColumn1.DisplayFormat.FormatString = "G";
            this.opGridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.opGridColumn1.FieldName = "ROP_Data";
            this.opGridColumn1.Name = "opGridColumn1";
            // 
            // opGridColumn2
            // 
            resources.ApplyResources(this.opGridColumn2, "opGridColumn2");
            this.opGridColumn2.FieldName = "ObiektTypNazwa";
            this.opGridColumn2.Name = "opGridColumn2";
            this.opGridColumn2.OptionsColumn.AllowShowHide = false;
            // 
            // opGridColumn3
            // 
            resources.ApplyResources(this.opGridColumn3, "opGridColumn3");
            this.opGridColumn3.FieldName = "ROP_ObiektNazwa";
            this.opGridColumn3.Name = "opGridColumn3";
            // 
            // opGridColumn4
            // 
            resources.ApplyResources(this.opGridColumn4, "opGridColumn4");
            this.opGridColumn4.FieldName = "OperacjaNazwa";
            this.opGridColumn4.Name = "opGridColumn4";
            // 
            // opGridColumn5
            // 
            resources.ApplyResources(this.opGridColumn5, "opGridColumn5");
            this.opGridColumn5.FieldName = "ROP_Operator";
            this.opGridColumn5.Name = "opGridColumn5";
            // 
            // opGridColumn6
            // 
            resources.ApplyResources(this.opGridColumn6, "opGridColumn6");
            this.opGridColumn6.FieldName = "ROP_Opis";
            this.opGridColumn6.Name = "opGridColumn6";
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.Image = "Dodaj32";
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            this.uxInsert.ReadOnly = true;
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.Image = "Lupa32";
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            this.uxChange.ReadOnly = true;
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.Image = "Usun32";
            this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            this.uxDelete.ReadOnly = true;
            // 
            // uxImageList
            // 
            resources.ApplyResources(this.uxImageList, "uxImageList");
            // 
            // uxExport
            // 
            resources.ApplyResources(this.uxExport, "uxExport");
            this.uxExport.Image = "Export32";
            this.uxExport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExport.ImageOptions.Image")));
            this.uxExport.Name = "uxExport";
            this.uxExport.Click += new System.EventHandler(this.opGridButton1_Click);
            // 
            // RejestrOperacjiListaView
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCloseButton;
            this.ClipboardExportTitle = "Historia zmian";
            this.Controls.Add(this.uxExport);
            this.Controls.Add(this.opTabControl1);
            this.Controls.Add(this.uxOFilter);
            this.Controls.Add(this.uxInsert);
            this.Controls.Add(this.uxChange);
            this.Controls.Add(this.uxDelete);
            this.DeletingEnabledInLookupMode = true;
            this.EditButton = this.uxChange;
            this.MinimumSize = this.Size;
            this.Name = "RejestrOperacjiListaView";
            this.TabControl = this.opTabControl1;
            this.XlsExportName = "Historia zmian";
            this.Controls.SetChildIndex(this.uxDelete, 0);
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxOFilter, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opTabControl1, 0);
            this.Controls.SetChildIndex(this.uxExport, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOFilter.FilterList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOFilter)).EndInit();
            this.uxOFilter.ResumeLayout(false);
            this.uxOFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDatCB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDatCB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.FromDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.FromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.ToDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat.ToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZakresDat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).EndInit();
            this.opTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OpTabPage1)).EndInit();
            this.OpTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacji_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpTabPage2)).EndInit();
            this.OpTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiKnf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiKnfGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        OpButton uxDelete;
        OpButton uxInsert;
        OpButton uxChange;
        OpListGrid uxRejestrOperacji;
        OpGridListView uxRejestrOperacji_GridView;
        OpGridColumn uxTypObiektu;
        OpChangeTrackingProvider uxChangeTrackingProvider;
        OpFilterPanel uxOFilter;
        OpGridColumn uxDataOperacji;
        OpImageListFromGlobalResource uxImageList;
        OpGridColumn uxNazwaObiektu;
        OpGridColumn uxRodzajOperacji;
        OpGridColumn uxOperator;
        OpGridColumn uxOpis;
        /// <summary>
        /// OpTabPage1 holds uxRejestrOperacji for the company data and OpTabPage2 holds
        /// uxRejestrOperacjiKnf for the shared data; the selected page decides which source the
        /// whole class works on.
        /// </summary>
        OpTabControl opTabControl1;
        OpTabPage OpTabPage1;
        OpTabPage OpTabPage2;
        OpListGrid uxRejestrOperacjiKnf;
        OpGridListView uxRejestrOperacjiKnfGridView;
        OpGridColumn opGridColumn1;
        OpGridColumn opGridColumn2;
        OpGridColumn opGridColumn3;
        OpGridColumn opGridColumn4;
        OpGridColumn opGridColumn5;
        OpGridColumn opGridColumn6;
        OpButton uxExport;
        /// <summary>
        /// Its FromDate and ToDate feed DataOd and DataDo, and uxZakresDatCB switches its read-only
        /// state.
        /// </summary>
        OpDateRangeEdit uxZakresDat;
        OpCheckBox uxZakresDatCB;
    }
}
