using DevExpress.Charts.Native;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Text;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using Priteno.Common.View.WinForms.Settings;
using Priteno.Common.View.WinForms.Settings.Common;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View;
using Presenters = Optima.Common.View.Presenters;
using CallManager = Optima.Common.View.WinForms.CallManager;
using EdycjaZapytaniaAnalizyTestView = Optima.Common.View.WinForms.Analizy.EdycjaZapytaniaAnalizyTestView;
using IViewSettings = Optima.Common.View.WinForms.Settings.IViewSettings;
using LayoutHelper = Optima.Common.View.WinForms.Settings.Common.LayoutHelper;
using InheritanceMode = Optima.Common.View.WinForms.Settings.Common.InheritanceMode;
using OpChartControl = Optima.Common.View.WinForms.Controls.OpChartControl;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
using ParametrPrezentacji = Optima.Common.Logic.Analizy.ParametrPrezentacji;
using Optima.Common.Helpers;
using Optima.Common.Messages;
using Analizy_Resources = Optima.Common.View.WinForms.Properties.Analizy_Resources;
using FontFactory = Optima.Common.View.WinForms.FontFactory;
namespace Priteno.Common.View.WinForms.Analizy
{
    #region ViewAttribute

    [Optima.Common.View.WinForms.View(Optima.Common.View.ViewId.PrezentacjaWynikowAnalizView)]
    [Optima.Common.Procedure(Optima.Common.ProcedureId.PrezentacjaWynikowAnalizy)]
    public partial class PrezentacjaWynikowAnalizView : Optima.Common.View.WinForms.OpRibbonForm, IPrezentacjaWynikowAnalizView
    {
        #region Definicje

        /// <summary>
        /// Null when the parameterless constructor is used; the other constructors create it with
        /// this form and copy the analysis, dynamic variables, selections and test settings into
        /// it. Nearly every handler reaches the current analysis and the graphic settings through
        /// it.
        /// </summary>
        private Presenters.PrezentacjaWynikowAnalizPresenter m_PrezentacjaWynikowAnalizPresenter = null;
        /// <summary>
        /// Read only by the print header, which lists this analysis's dynamic parameters;
        /// everything else uses the presenter's AktualnaAnaliza.
        /// </summary>
        private Optima.Common.Logic.Analizy.Analiza m_AktualnaAnaliza;
        /// <summary>
        /// Stored here and handed to the presenter; the query preview reads the presenter's copy
        /// when it builds the test query.
        /// </summary>
        private IDictionary<string, DynamicVariable> m_ZmienneDynamiczne;
        private IList<object> m_Zaznaczenia;
        /// <summary>
        /// Assigned only in the constructor without a test query; both export handlers call
        /// CheckPermission on it before any dialog opens.
        /// </summary>
        private readonly AuthorizationManager m_AuthorizationManager;
        /// <summary>
        /// True only in the constructor that takes a test query; it and zapTestowe are forwarded to
        /// the presenter as Test and ZapytanieTestowe.
        /// </summary>
        private Boolean test = false;
        private String zapTestowe = null;
        /// <summary>
        /// Set true by the mouse-move handler once the cursor is over a series point, and cleared
        /// by ObjectSelected when it reports no point and after switching to 3D. Right-click shows
        /// the chart menu only when it is true or the chart is 3D; left-click drills down only when
        /// it is true.
        /// </summary>
        private Boolean insideArg = false;
        /// <summary>
        /// Name of the series under the cursor, written by the mouse-move handler alongside sarg.
        /// </summary>
        private String s_name = "";
        /// <summary>
        /// Argument value of the last hovered or selected point; the left click and the chart menu
        /// items hand it to the presenter through WybranoArgumentSerii.
        /// </summary>
        private String sarg = "";
        /// <summary>
        /// Count of series points drawn so far in the current pass; it indexes labelsSkip and wraps
        /// to zero once it reaches the row count.
        /// </summary>
        private int skiplabel = 0;
        /// <summary>
        /// One entry per result row holding the text the X-axis label for that row should show; an
        /// empty or null entry hides that label. Null means "rebuild on the next point draw".
        /// </summary>
        private string[] labelsSkip;
        /// <summary>
        /// Next row index (as a double) whose label is kept; advances by eachX each time a kept row
        /// is drawn.
        /// </summary>
        private double skipstep = 0;
        /// <summary>
        /// Label step: 1 shows every label, 3 keeps every third one. Always truncated to a whole
        /// number by eachlabeliter.
        /// </summary>
        private double eachX = 0;
        /// <summary>
        /// Parameter panel built from the analysis's dynamic parameters; disposed and replaced by
        /// RysujKontrolki and disposed on close. OnShown and the refresh handler read it, so it
        /// must exist before the form is shown.
        /// </summary>
        private PrezentacjaKontrolkiAnaliz ctls;
        /// <summary>
        /// Chart currently on screen. PrzygotujNowyWykres creates a new one each time, and
        /// WyswietlWykres swaps in one from HistoriaWykresow; all chart methods act on whichever is
        /// current.
        /// </summary>
        private OpChartControl AktualnyWykres = null;
        /// <summary>
        /// Charts kept for history navigation. They all stay children of uxPanelWykres; only
        /// Visible and Enabled decide which one the user sees.
        /// </summary>
        private List<OpChartControl> HistoriaWykresow;
        /// <summary>
        /// Custom grid menu items added by DodajElementMenuTabeli, kept so WyczyscMenuTabela can
        /// remove exactly those.
        /// </summary>
        private List<DXMenuItem> men = new List<DXMenuItem>();
        /// <summary>
        /// Saves a chart to a layout string and restores it from one, through the chart's
        /// SaveToStream and LoadFromStream.
        /// </summary>
        private LayoutHelper _layout = new LayoutHelper();
        /// <summary>
        /// Layout store shared with the operator settings. Keys are "ID,std;T;cols" for grid
        /// layouts, "ID,std;W;cols" for chart layouts (both stored either verbatim or as their MD5
        /// hex) and "ID,std;W" for an older chart key. An empty value marks a layout as reset;
        /// every restore path skips it.
        /// </summary>
        private Dictionary<String, String> GridItems = new Dictionary<string, string>();
        /// <summary>
        /// Layout of the freshly created, empty chart captured in PrzygotujNowyWykres; the reset
        /// button restores it before rebuilding.
        /// </summary>
        private String default_char_layout = "";
        /// <summary>
        /// Used only by HashToString to turn long settings keys into fixed-length ones.
        /// </summary>
        private MD5 hash_md5 = new MD5CryptoServiceProvider();
        /// <summary>
        /// Steers zestrojczcionki: while false every font goes through FontFactory.ResizeFont;
        /// while true only fonts whose height is set explicitly do. Set true after applying
        /// presentation parameters, refreshing or showing a chart from history; set false when the
        /// current chart is added to history.
        /// </summary>
        private bool zmieniales = false;
        /// <summary>
        /// Last tooltip text and position; the mouse-move handler re-shows the tooltip only when
        /// one of them changes.
        /// </summary>
        private string tooltipval = "";
        private int xpos = 0;
        private int ypos = 0;
        DateTime Tstart = DateTime.Now;

        /// <summary>
        /// Splitter position with the parameter group expanded, measured in OnShown; the Expanding
        /// handler restores it.
        /// </summary>
        int PanelSettingsSplitterMembers = 0;


        #endregion Definicje

        /// <summary>
        /// Designer constructor: builds the controls and resets fields, but creates no presenter,
        /// chart history or authorization manager.
        /// </summary>
        public PrezentacjaWynikowAnalizView()
        {
            InitializeComponent();

            m_PrezentacjaWynikowAnalizPresenter = null;
            m_ZmienneDynamiczne = null;
            m_Zaznaczenia = null;
            test = false;
            zapTestowe = null;
            insideArg = false;
            s_name = "";
            sarg = "";
            skiplabel = 0;
            skipstep = 0;
            eachX = 0;
            AktualnyWykres = null;
        }

        /// <summary>
        /// Main constructor for a normal (non-test) run. The presenter receives the same analysis,
        /// variables and selections as this form, so both sides start from one state.
        /// </summary>
        public PrezentacjaWynikowAnalizView(ViewContext context, Optima.Common.Logic.Analizy.Analiza analiza, IDictionary<String, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
            : base(context)
        {
            InitializeComponent();

            m_AktualnaAnaliza = analiza;
            m_ZmienneDynamiczne = zmienneDynamiczne;
            m_Zaznaczenia = zaznaczenia;
            test = false;
            zapTestowe = null;
            // The presenter gets this form as its view and calls back into the public methods
            // below.
            m_PrezentacjaWynikowAnalizPresenter = 
                new Presenters.PrezentacjaWynikowAnalizPresenter(this);
            m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza = analiza;
            m_PrezentacjaWynikowAnalizPresenter.m_ZmienneDynamiczne = zmienneDynamiczne;
            m_PrezentacjaWynikowAnalizPresenter.m_Zaznaczenia = zaznaczenia;
            m_PrezentacjaWynikowAnalizPresenter.Test = test;
            m_PrezentacjaWynikowAnalizPresenter.ZapytanieTestowe = zapTestowe;
            // Syncs the export buttons and the printable control to the tab the designer selected
            // (the chart tab); no chart exists yet, so the printable control is null until
            // PrzygotujNowyWykres runs and calls this again.
            ResultTabs_SelectedPageChanged(null,null);
            HistoriaWykresow = new List<OpChartControl>();
            m_AuthorizationManager = new AuthorizationManager(OptimaContext.Instance);
            // Generic export from the base form works on the result grid; the chart has its own
            // export button.
            ExportableComponent = uxTabelaWynikowOp_Control;

            // Places the chart export button in the standard ribbon group: with more than two
            // links it goes in front of the link at index 1, so it becomes the second item;
            // otherwise it is appended at the end.
            if (this.uxStandardRibbonPageGroup.ItemLinks.Count > 2)
            {
                BarItemLink item = this.uxStandardRibbonPageGroup.ItemLinks[1];
                this.uxStandardRibbonPageGroup.ItemLinks.Insert(item , uxWykresExport);
            }
            else
                this.uxStandardRibbonPageGroup.ItemLinks.Add(uxWykresExport);

        }

        public void UstawTytulOkna(String t)
        {
            this.Text = t;
        }

        /// <summary>
        /// Test-query constructor: sets test to true and passes the query text to the presenter.
        /// Unlike the main constructor it does not create the authorization manager, set the export
        /// component, place the chart export button or sync the tab state.
        /// </summary>
        public PrezentacjaWynikowAnalizView(ViewContext context, 
            Optima.Common.Logic.Analizy.Analiza analiza,
            IDictionary<String, DynamicVariable> zmienneDynamiczne, 
            IList<object> zaznaczenia,
            String zapytanieTestowe)
            : base(context)
        {
            InitializeComponent();

            m_AktualnaAnaliza = analiza;
            m_ZmienneDynamiczne = zmienneDynamiczne;
            m_Zaznaczenia = zaznaczenia;
            test = true;
            zapTestowe = zapytanieTestowe;
            m_PrezentacjaWynikowAnalizPresenter = 
                new Presenters.PrezentacjaWynikowAnalizPresenter(this);
            m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza = analiza;
            m_PrezentacjaWynikowAnalizPresenter.m_ZmienneDynamiczne = zmienneDynamiczne;
            m_PrezentacjaWynikowAnalizPresenter.m_Zaznaczenia = zaznaczenia;
            m_PrezentacjaWynikowAnalizPresenter.Test = test;
            m_PrezentacjaWynikowAnalizPresenter.ZapytanieTestowe = zapTestowe;
            HistoriaWykresow = new List<OpChartControl>();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// The grid's layout reset is routed to uxTabelaWynikowOp_Control_BeforeLayoutReset, which
        /// rebuilds the columns itself and cancels the default reset.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            uxTabelaWynikowOp_Control.LayoutResetting += new CancelEventHandler(this.uxTabelaWynikowOp_Control_BeforeLayoutReset);
        }


        /// <summary>
        /// Sizes the form around the parameter panel once it is visible. Example: a panel 100
        /// pixels high gives a splitter position of 135 and a form height of 535.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            MainSplitter.SplitterPosition = ctls.RozmiarPanelu.Height + 35;
            this.Height = 400 + MainSplitter.SplitterPosition;
            // Remembered before collapsing, so expanding the group later returns to this height.
            PanelSettingsSplitterMembers = MainSplitter.SplitterPosition;
            // The collapsed state may come from the operator settings, so the splitter is shrunk
            // right away.
            if (opGroup1.IsCollapsed)
            {
                MainSplitter.SplitterPosition = opGroup1.CollapsedHeight;
            }
            ResultTabs.Focus();
        }

        /// <summary>
        /// The current grid layout is first written into GridItems, so the copy loop below saves it
        /// with all other stored layouts.
        /// </summary>
        public override void SaveViewSettings(IViewSettings viewSettings)
        {
            ZapiszUstawieniaOperatora(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza); ;
            foreach (KeyValuePair<string, string> kv in GridItems)
                viewSettings.Operator[kv.Key] = kv.Value;

            // Stored as "1" or "0"; LoadViewSettings compares against "1", so any other stored
            // value means expanded.
            viewSettings.Operator["opGroup1Collapsed"] = opGroup1.IsCollapsed ? "1" : "0";

            base.SaveViewSettings(viewSettings);
        }

        /// <summary>
        /// Copies every operator setting into GridItems, including the collapse flag. Add throws on
        /// a duplicate key, so this relies on GridItems being empty, that is, on being called once
        /// per form.
        /// </summary>
        public override void LoadViewSettings(IViewSettings viewSettings)
        {
            base.LoadViewSettings(viewSettings);

            foreach (String key in viewSettings.Operator.GetKeys())
            {
                GridItems.Add(key, viewSettings.Operator[key]);
            }

            opGroup1.IsCollapsed = viewSettings.Operator["opGroup1Collapsed"] == "1";
        }

        /// <summary>
        /// Restores the grid layout saved for this analysis and column set. Example: analysis 12,
        /// standard, columns Nazwa and Kwota give the key "12,1;T;Nazwa,Kwota"; the verbatim key is
        /// looked up first, then its MD5 hex form. With no result table nothing happens.
        /// </summary>
        public void WczytajUstawieniaOperatora(Optima.Common.Logic.Analizy.Analiza analiza)
        {
            int KodAnalizy = analiza.ID;
            int StandardowaInt = analiza.Standardowa ? 1 : 0;
            DataTable dt = analiza.Wynik;
            if (dt == null)
                return;
            String gridSettingsKey = String.Format("{0},{1};T;{2}", KodAnalizy, StandardowaInt,
                KolumnyToString(dt));

            
            // The last result column is hidden and kept out of the column chooser every time the
            // layout is loaded, before any stored layout is applied.
            if(uxTabelaOpWynikow.Columns.Count > 0)
            { 
                UkryjKolumneTabeli(uxTabelaOpWynikow.Columns.Count - 1);
                uxTabelaOpWynikow.Columns[uxTabelaOpWynikow.Columns.Count - 1].OptionsColumn.ShowInCustomizationForm = false;
            }

            bool found_hash = false;
            // Local that shadows the field of the same name; here it only records that the layout
            // was found under the hashed key.
            bool zmieniales = false;
            if( GridItems.ContainsKey(gridSettingsKey) )
                found_hash = true;
            if(!found_hash)
            {
                if(GridItems.ContainsKey( HashToString(gridSettingsKey) ) )
                {
                    found_hash = true;
                    zmieniales = true;
                }
            }
            if(found_hash)
            {
                String restore_value = "";
                if(!zmieniales)
                    restore_value = GridItems[gridSettingsKey];
                else
                    restore_value = GridItems[HashToString(gridSettingsKey)];


                // An empty value is the reset marker, so the grid keeps its freshly built columns.
                if (!string.IsNullOrEmpty( restore_value))
                {
                    uxTabelaOpWynikow.GridLayout = restore_value;                    
                }
            }
        }
        
        /// <summary>
        /// Returns the MD5 of the key as dash-separated hex, 16 bytes giving 47 characters. The
        /// bytes come from Encoding.Default, so keys with non-ASCII column names hash according to
        /// the system code page.
        /// </summary>
        private String HashToString(String a)
        {
            byte[] ss = Encoding.Default.GetBytes(a);
            byte[] hash = hash_md5.ComputeHash(ss);
            return BitConverter.ToString(hash);
        }

        /// <summary>
        /// Tworzenie kluczy do słownika ustawień organizacji widoków itd.
        /// </summary>
        private String KolumnyToString(DataTable a)
        {
            // Joins column names in table order with commas: columns A, B and C give "A,B,C"; a
            // table without columns gives "".
            String val = "";

            foreach (DataColumn dc in a.Columns)
            {
                if (val != "") val += ",";
                val += dc.ColumnName;
            }
            return val;
        }

        /// <summary>
        /// Writes the current grid layout back under whichever key already exists, the verbatim key
        /// first, then the hash. New entries are always added under the hash, so verbatim keys only
        /// ever come from loaded settings.
        /// </summary>
        public void ZapiszUstawieniaOperatora(Optima.Common.Logic.Analizy.Analiza analiza)
        {
            int KodAnalizy = analiza.ID;
            int StandardowaInt = analiza.Standardowa ? 1 : 0;
            // Without a result table there are no columns to build the key from, so nothing is
            // stored.
            if (analiza.Wynik == null)
                return;
            String gridSettingsKey = String.Format("{0},{1};T;{2}", KodAnalizy, StandardowaInt,
                KolumnyToString(analiza.Wynik));

            if( GridItems.ContainsKey(gridSettingsKey))
                GridItems[gridSettingsKey] = uxTabelaOpWynikow.GridLayout;
            else if( GridItems.ContainsKey(HashToString(gridSettingsKey) ) )
                 GridItems[HashToString(gridSettingsKey)] = uxTabelaOpWynikow.GridLayout;
            else
                GridItems.Add(HashToString(gridSettingsKey), uxTabelaOpWynikow.GridLayout);
        }

        /// <summary>
        /// Replaces the current analysis's call manager with one bound to this view; the old one is
        /// disposed before the new one is attached.
        /// </summary>
        public void UstawCallManager()
        {
            Optima.Common.Logic.DynamicParametersLanguage.ICallManager m = new CallManager(this.ViewManager,this);
            m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.DisposeCallManager();
            m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.AttatchManager(m);
        }

        #region Zdarzenia Formularza

        private void PrezentacjaWynikowAnalizView_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Saves the grid layout into GridItems first, while the grid and the analysis are still
        /// intact, then disposes the parameter panel and the call manager and lets the presenter
        /// finish before the base form closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            ZapiszUstawieniaOperatora(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza);
            if (ctls != null)
                ctls.Dispose();
            if (m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza != null)
                m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.DisposeCallManager();
            m_PrezentacjaWynikowAnalizPresenter.ZamykanieOkna();
            base.OnClosed(e);
        }

        #endregion Zdarzenia Formularza

        #region Implementacja interfejsu

        /// <summary>
        /// Rebuilds the parameter panel for the analysis: the old panel is disposed first, and the
        /// new one lays its editors into layoutControl1 inside MainSplitter, scaled by the form's
        /// scale factor and given its own call manager.
        /// </summary>
        public void RysujKontrolki(Optima.Common.Logic.Analizy.Analiza analiza)
        {
            if (ctls != null)
                ctls.Dispose();
            ctls = new Analizy.PrezentacjaKontrolkiAnaliz(analiza.ParametryDynamiczne,
                MainSplitter,
                layoutControl1,
                uxStatusMessageProvider,
                m_PrezentacjaWynikowAnalizPresenter,
                new CallManager(this.ViewManager,this),
                false,
                base.ScaleFactor);
            ctls.ViewManager = this.ViewManager;
        }

        /// <summary>
        /// Needs RysujKontrolki to have run first; ctls is not checked for null here.
        /// </summary>
        public void UsunKontrolki()
        {
            ctls.CzyscPanel();
        }

        /// <summary>
        /// Creates a fresh chart, docks it over the panel and wires the mouse, hover and
        /// custom-draw handlers. Earlier charts stay in the panel as history, so this one is added
        /// on top of them.
        /// </summary>
        public void PrzygotujNowyWykres()
        {
            
            AktualnyWykres = new OpChartControl();
            uxPanelWykres.Controls.Add(AktualnyWykres);
            AktualnyWykres.Dock = DockStyle.Fill;
            AktualnyWykres.MouseClick += new MouseEventHandler(uxWykres_MyszPrawy);
            AktualnyWykres.MouseMove += new MouseEventHandler(uxWykres_MyszRuch);
            AktualnyWykres.ObjectSelected += new HotTrackEventHandler(uxWykres_ObjectSelected);
            AktualnyWykres.CustomDrawAxisLabel += new CustomDrawAxisLabelEventHandler(uxWykres_CustomDrawAxisLabel);
            AktualnyWykres.CustomDrawSeriesPoint += new CustomDrawSeriesPointEventHandler(uxWykres_CustomDrawSeriesPoint);
            AktualnyWykres.CrosshairEnabled = DefaultBoolean.True;
            AktualnyWykres.Series.Clear();
            // Captures the layout of the empty chart as the target for the reset button.
            default_char_layout = _layout.SaveLayout(AktualnyWykres.SaveToStream);
            // Re-syncs export buttons and the printable control, which now points at the new
            // chart.
            ResultTabs_SelectedPageChanged(null, null);
        }

        /// <summary>
        /// Printing follows the visible tab: the current chart on the chart tab, otherwise the
        /// grid.
        /// </summary>
        private void UstawKontrolkeDrukowania()
        {
            if (ResultTabs.SelectedTabPage == uxOp_Wykres)
                PrintableControl = AktualnyWykres;
            else
                PrintableControl = uxTabelaWynikowOp_Control;
        }

        /// <summary>
        /// Decides, per drawn point, whether its row keeps an X label. Example with eachX = 3:
        /// point 0 is kept (skipstep becomes 3), points 1 and 2 are blanked, point 3 is kept
        /// (skipstep becomes 6), so rows 0, 3 and 6 keep their labels. Kept rows get the argument
        /// text, replacing what eachlabeliter stored.
        /// </summary>
        void uxWykres_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            // SeriesXYZ set to "1" leaves labels untouched.
            if( m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.SeriesXYZ=="1")
                return;
            // Pie, funnel and other simple diagrams have no X axis, so no thinning happens there.
            if (!((sender as OpChartControl).Diagram is SimpleDiagram)
                && !((sender as OpChartControl).Diagram is SimpleDiagram3D))
            {
                // Null after ResetLabelsSkip or UkryjWykres, so the first point of the next draw
                // rebuilds the array.
                if (labelsSkip == null)
                    eachlabeliter();
                // An empty result table gives an empty array and nothing to do.
                if (labelsSkip.Length < 1 )
                    return;
                // The counter reaching the row count means a new drawing pass has started, so
                // counter and step restart at row 0.
                if (!(skiplabel < (AktualnyWykres.DataSource as DataTable).Rows.Count))
                {
                    skipstep = 0;
                    skiplabel = 0;
                }
                if (skipstep <= skiplabel)
                {
                    skipstep += eachX;
                    // The length check keeps the write inside the array when more points are drawn
                    // than rows exist.
                    if (labelsSkip.Length > skiplabel)
                        labelsSkip[skiplabel] = ((DataRowView)e.SeriesPoint.Tag)[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu].ToString();
                }
                else
                {
                    labelsSkip[skiplabel] = "";
                }
                skiplabel++;
            }
        }

        /// <summary>
        /// X-axis labels show the text labelsSkip holds for their row (found by the row's argument text):
        /// a row the label step skips shows none.
        /// </summary>
        void uxWykres_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            DataTable dane = AktualnyWykres == null ? null : AktualnyWykres.DataSource as DataTable;
            if (!(e.Axis is AxisX) || labelsSkip == null || dane == null)
                return;
            // Finds the first row whose argument text equals the label text and shows that row's
            // entry instead; with duplicate texts the first matching row wins. Rows past the end
            // of labelsSkip are not searched.
            for (int k = 0; k < dane.Rows.Count && k < labelsSkip.Length; k++)
                if (Convert.ToString(dane.Rows[k][m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu]) == e.Text)
                {
                    e.Text = labelsSkip[k] ?? "";
                    return;
                }
        }

        /// <summary>
        /// The label step state is dropped, so the next draw of the current chart rebuilds labelsSkip.
        /// </summary>
        private void ResetLabelsSkip()
        {
            labelsSkip = null;
            skiplabel = 0;
            skipstep = 0;
            // Refresh redraws the chart, which rebuilds the array through the point-draw handler.
            if (AktualnyWykres != null)
                AktualnyWykres.Refresh();
        }

        /// <summary>
        /// Shows or hides the chart tab, then re-syncs export buttons and the printing target.
        /// </summary>
        public void PrezentacjaZWykresem(Boolean tryb)
        {
            uxOp_Wykres.PageVisible = tryb;
            ResultTabs_SelectedPageChanged(null, null);
        }

        /// <summary>
        /// Restores the chart's look in a fixed order: a layout under the hashed "ID,std;W;cols"
        /// key, else one under the older "ID,std;W" key, else the presentation wizard XML merged
        /// with the current series. With CzyscSerie true the series and data source are cleared
        /// first, so the table read below is null.
        /// </summary>
        public void WczytajUstawieniaWykresuXML(Boolean CzyscSerie)
        {
            try
            {
                if (CzyscSerie)
                {
                    AktualnyWykres.Series.Clear();
                    AktualnyWykres.DataSource = null;
                }
                // The table bound before any restore; each path re-binds it because loading a
                // layout replaces the chart's settings.
                DataTable dane = (DataTable)AktualnyWykres.DataSource;
                bool sl = false;
                int ak = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ID;
                int st = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Standardowa ? 1 : 0;
                String gtkk = String.Format("{0},{1};W;{2}", ak, st, KolumnyToString(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik));
                // A stored chart layout for exactly this column set; an empty value skips the
                // restore but still re-binds the data.
                if (GridItems.ContainsKey(HashToString(gtkk)))
                {
                    String restore_value = GridItems[HashToString(gtkk)];
                    if (!string.IsNullOrEmpty(restore_value))
                    {
                        _layout.RestoreLayout(AktualnyWykres.LoadFromStream, restore_value);
                        sl = true;
                    }
                    AktualnyWykres.DataSource = dane;
                }
                else if(GridItems.ContainsKey(String.Format("{0},{1};W", ak, st)))
                {
                    String restore_value = GridItems[String.Format("{0},{1};W", ak, st)];
                    if (!string.IsNullOrEmpty(restore_value))
                    {                        
                        if (dane != null)
                        {
                            _layout.RestoreLayout(AktualnyWykres.LoadFromStream, restore_value);
                            sl = true;
                        }
                    }

                    bool czysc = false;
                    if (dane != null)
                    {
                        foreach (Series s in AktualnyWykres.Series)
                        {
                            if (!dane.Columns.Contains(s.Name))
                                czysc = true;
                        }
                    }
                    // A series naming a missing column makes the old layout unusable: the series
                    // are dropped and the older key is emptied so it is not tried again.
                    if (czysc)
                    {
                        AktualnyWykres.Series.Clear();
                        AktualnyWykres.DataSource = null;
                        GridItems[String.Format("{0},{1};W", ak, st)] = "";
                    }
                    AktualnyWykres.DataSource = dane;
                    // A layout that fits is copied to the hashed key for this column set, so the
                    // next load takes the first branch.
                    if ( dane != null && !czysc && !string.IsNullOrEmpty(restore_value))
                    {
                        if (GridItems.ContainsKey(HashToString(gtkk)))
                            GridItems[HashToString(gtkk)] = _layout.SaveLayout(AktualnyWykres.SaveToStream);
                        else
                            GridItems.Add(HashToString(gtkk), _layout.SaveLayout(AktualnyWykres.SaveToStream));
                    }
                }                           
                // The wizard definition is used only when no stored layout was restored and the
                // analysis has one.
                if (!sl && !string.IsNullOrEmpty(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.DefinicjaPrezentacjiWizard))
                {
                    String elems = 
                        mergeXML(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.DefinicjaPrezentacjiWizard);
                    // The merged XML is written into a memory stream, rewound and loaded into the
                    // chart; AutoFlush makes sure all text is in the stream before it is read.
                    System.IO.MemoryStream stream1 = new System.IO.MemoryStream();
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(stream1);
                    writer.AutoFlush = true;
                    writer.Write(elems);
                    stream1.Position = 0;
                    AktualnyWykres.LoadFromStream(stream1);
                    AktualnyWykres.DataSource = dane;
                    // Próba bezpośredniego przepisania układu serii
                    ViewType vt = GetSimpleView(AktualnyWykres.SeriesTemplate);

                    // Series whose string form names a result column get their argument and value
                    // members bound the same way as series built in code, using the template's
                    // view type.
                    foreach (Series s in AktualnyWykres.Series)
                    {
                        String column = s.ToString();
                        if (dane != null && dane.Columns.Contains(column) )
                        {
                            Zintegruj_Series(vt, s,m_PrezentacjaWynikowAnalizPresenter.KolumnaArgumentow, column);
                        }
                    }
                }
            }
            catch
            {
                // Any failure while restoring or merging is reported as a wrong chart XML
                // definition and the chart keeps whatever state it reached.
                ViewManager.ShowMessage(MessageType.Error, Analizy_Resources.Błędna_definicja_XML_wyglądu_wykresu);
            }
            // With CzyscSerie true the series are cleared again at the end, so only diagram and
            // template settings from the restore remain.
            if (CzyscSerie)
                AktualnyWykres.Series.Clear();
        }

        /// <summary>
        /// Scal XML z definicji serii, a elementami z tabeli z definicji prezentacji.
        /// </summary>
        private String mergeXML(String oldxml)
        {
            // The current chart is serialized to XML so its series list can be compared with the
            // wizard's.
            System.IO.MemoryStream stream1 = new System.IO.MemoryStream();
            AktualnyWykres.SaveToStream(stream1);
            stream1.Position = 0;
            StreamReader sr = new StreamReader(stream1);
            String s2 = sr.ReadToEnd();
            XmlDocument doc1 = new XmlDocument();
            doc1.PreserveWhitespace = true;
            doc1.LoadXml(s2);
            
            XmlNodeList lst1 = doc1.GetElementsByTagName("SeriesSerializable");
            // Either document without a SeriesSerializable element returns the wizard XML
            // unchanged.
            if (lst1.Count < 1)
                return oldxml;
            
            XmlDocument doc2 = new XmlDocument();
            doc2.PreserveWhitespace = true;
            doc2.LoadXml(oldxml);
            XmlNodeList lst2 = doc2.GetElementsByTagName("SeriesSerializable");
            if (lst2.Count < 1)
                return oldxml;

            List<String> names = new List<String>();
            List<String> names2 = new List<String>();
            int cnt = 0;

            // Names come from direct children of the first series collection that carry a Name
            // attribute; cnt counts the wizard's named series.
            foreach(XmlNode n in lst1[0].ChildNodes)
            {
                if( n.Attributes != null && n.Attributes["Name"] != null)
                    names.Add(n.Attributes["Name"].Value);
            }
            foreach (XmlNode n in lst2[0].ChildNodes)
            {
                if (n.Attributes != null && n.Attributes["Name"] != null)
                {
                    names2.Add(n.Attributes["Name"].Value);
                    cnt++;
                }
            }

            // New element names continue the wizard's numbering: with wizard items Item1 to Item3,
            // cnt is 3 here, becomes 4, and added series are named Item4, Item5 and so on.
            cnt++;
            foreach (String n in names)
            {
                if (!names2.Contains(n))
                {
                    // Each chart series missing from the wizard is copied with all its attributes
                    // and inner XML into the wizard document.
                    foreach (XmlNode n2 in lst1[0].ChildNodes)
                    {
                        if (n2.Attributes != null && n2.Attributes["Name"] != null && n2.Attributes["Name"].Value == n)
                        {
                            XmlNode nn = doc2.CreateNode(XmlNodeType.Element, "Item" + cnt, "");
                            cnt++;
                            foreach (XmlAttribute xa in n2.Attributes)
                            {
                                XmlAttribute nna = doc2.CreateAttribute(xa.Name);
                                nna.Value = xa.Value;
                                nn.Attributes.Append(nna);
                            }
                            nn.InnerXml = n2.InnerXml;                            
                            // Appended under the wizard's series collection, reached through its
                            // first child, so that collection needs at least one child node.
                            lst2[0].ChildNodes[0].ParentNode.AppendChild(nn);
                        }
                    }
                }
            }     
            return doc2.OuterXml;
        }

        /// <summary>
        /// Applies the graphic settings held by the presenter to the current chart: argument scale,
        /// title, Y range, axis titles, fonts, grid lines and legend. XY and 3D XY diagrams are
        /// handled in separate blocks; other diagrams get only the scale, title and legend steps.
        /// </summary>
        public void ZastosujParametryPrezentacji()
        {
            // Default is qualitative, or the first series' scale when series exist.
            ScaleType wykType = ScaleType.Qualitative;
            DataTable dane = AktualnyWykres.DataSource as DataTable;
            if (AktualnyWykres.Series.Count > 0)
                wykType = AktualnyWykres.Series[0].ArgumentScaleType;
            Font zf1;
            Color zf2;
            #region User arguments and labels
            // With XProp set to "1" the scale is inferred from the first row's argument under the
            // current culture: text parsing as a date gives a date-time axis, otherwise text such
            // as "15" parsing as an integer or decimal gives a numerical axis, anything else keeps
            // the previous scale.
            if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XProp == "1")
            {                
                if (dane != null && dane.Rows.Count > 0)
                {
                    DateTime dt;
                    if (DateTime.TryParse(dane.Rows[0][m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu].ToString(), out dt))
                    {
                        wykType = ScaleType.DateTime;
                    }
                    else
                    {
                        int temp1; decimal temp2;
                        if (int.TryParse(dane.Rows[0][m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu].ToString(), out temp1) ||
                            decimal.TryParse(dane.Rows[0][m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu].ToString(), out temp2))
                        {
                            wykType = ScaleType.Numerical;
                        }
                    }
                }
            }

            // Every series gets the same argument scale.
            foreach (Series d in AktualnyWykres.Series)
            {
                d.ArgumentScaleType = wykType;
            }

            if (wykType == ScaleType.DateTime)
            {
                // Date-time axes get grid spacing 4 on both 2D and 3D XY diagrams.
                if (AktualnyWykres.Diagram is XYDiagram)
                    ((XYDiagram)AktualnyWykres.Diagram).AxisX.DateTimeScaleOptions.GridSpacing = 4;
                if (AktualnyWykres.Diagram is XYDiagram3D)
                    ((XYDiagram3D)AktualnyWykres.Diagram).AxisX.DateTimeScaleOptions.GridSpacing = 4;
            }
            #endregion User arguments and labels
            if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderName != null && 
                m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderName != "")
            {
                // A non-empty header replaces the chart's first title, or becomes the only one;
                // other titles are kept.
                ChartTitle ct = new ChartTitle();
                zf1 = ct.Font;
                zf2 = ct.TextColor;
                zestrojczcionki(ref zf1, ref zf2, 
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderFontHeight,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderFont,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderFontColor);
                ct.Text = m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HeaderName;
                ct.TextColor = zf2;
                ct.Font = zf1;
                ct.EnableAntialiasing = DefaultBoolean.True;
                if (AktualnyWykres.Titles.Count > 0)
                {
                    AktualnyWykres.Titles.RemoveAt(0);
                    AktualnyWykres.Titles.Insert(0, ct);
                }
                else AktualnyWykres.Titles.Add(ct);

            }

            XYDiagram xydiag = AktualnyWykres.Diagram as XYDiagram;
            if (xydiag != null)
            {
                xydiag.AxisX.Label.EnableAntialiasing = DefaultBoolean.True;
                xydiag.AxisY.Label.EnableAntialiasing = DefaultBoolean.True;
                #region Skala Y

                // AutoScale "0" fixes both visual and whole Y range. Maximum and minimum must
                // parse as integers; otherwise they fall back to 100 and 0. Any other AutoScale
                // value turns automatic ranges back on.
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.AutoScale == "0")
                {
                    xydiag.AxisY.VisualRange.Auto = false;
                    xydiag.AxisY.WholeRange.Auto = false;
                    int temp;
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMax, out temp))
                    {
                        xydiag.AxisY.VisualRange.MaxValue = temp;
                        xydiag.AxisY.WholeRange.MaxValue = temp;
                    }
                    else
                    {
                        xydiag.AxisY.VisualRange.MaxValue = 100;
                        xydiag.AxisY.WholeRange.MaxValue = 100;
                    }
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMin, out temp))
                    {
                        xydiag.AxisY.VisualRange.MinValue = temp;
                        xydiag.AxisY.WholeRange.MinValue = temp;
                    }
                    else
                    {
                        xydiag.AxisY.VisualRange.MinValue = 0;
                        xydiag.AxisY.WholeRange.MinValue = 0;
                    }
                }
                else
                {
                    xydiag.AxisY.VisualRange.Auto = true;
                    xydiag.AxisY.WholeRange.Auto = true;
                }

                #endregion Skala Y
                // Axis titles are shown only when a name is given; an empty or null name hides the
                // title.
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XAxisName != null &&
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XAxisName != "")
                {
                    zf1 = xydiag.AxisX.Title.Font;
                    zf2 = xydiag.AxisX.Title.TextColor;
                    zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XNameFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XNameFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XNameFontColor);
                    xydiag.AxisX.Title.Text = m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XAxisName;
                    xydiag.AxisX.Title.TextColor = zf2;
                    xydiag.AxisX.Title.Font = zf1;
                    xydiag.AxisX.Title.Visibility = DefaultBoolean.True;
                }
                else
                    xydiag.AxisX.Title.Visibility = DefaultBoolean.False;
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisName != null &&
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisName != "")
                {
                    zf1 = xydiag.AxisY.Title.Font;
                    zf2 = xydiag.AxisY.Title.TextColor;
                    zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YNameFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YNameFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YNameFontColor);
                    xydiag.AxisY.Title.Text = m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisName;
                    xydiag.AxisY.Title.TextColor = zf2;
                    xydiag.AxisY.Title.Font = zf1;
                    xydiag.AxisY.Title.Visibility = DefaultBoolean.True;
                }
                else
                    xydiag.AxisY.Title.Visibility = DefaultBoolean.False;
                zf1 = xydiag.AxisX.Label.Font;
                zf2 = xydiag.AxisX.Label.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFontColor);
                xydiag.AxisX.Label.Font = zf1;
                xydiag.AxisX.Label.TextColor = zf2;
                zf1 = xydiag.AxisY.Label.Font;
                zf2 = xydiag.AxisY.Label.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFontColor);
                xydiag.AxisY.Label.Font = zf1;
                xydiag.AxisY.Label.TextColor = zf2;
                // "0" hides the axis; any other value, including none, shows it.
                xydiag.AxisX.Visibility = m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.ShowXLabels == "0" ? DefaultBoolean.False : DefaultBoolean.True;
                xydiag.AxisY.Visibility = m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.ShowYLabels == "0" ? DefaultBoolean.False : DefaultBoolean.True;
                #region Siatka
                int temp1;
                // Colors are integers read as ARGB, then forced opaque: 255 gives blue with alpha
                // 0, which becomes opaque blue. Any valid color or width also switches those grid
                // lines on; missing values leave them as they are.
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HGridColor, out temp1))
                {
                    zf2 = Color.FromArgb(temp1);
                    zf2 = Color.FromArgb(255, zf2);
                    xydiag.AxisX.GridLines.Color = zf2;
                    xydiag.AxisX.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HGridLineWidth, out temp1))
                {
                    xydiag.AxisX.GridLines.LineStyle.Thickness = temp1;
                    xydiag.AxisX.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.VGridColor, out temp1))
                {
                    zf2 = Color.FromArgb(temp1);
                    zf2 = Color.FromArgb(255, zf2);
                    xydiag.AxisY.GridLines.Color = zf2;
                    xydiag.AxisY.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.VGridLineWidth, out temp1))
                {
                    xydiag.AxisY.GridLines.LineStyle.Thickness = temp1;
                    xydiag.AxisY.GridLines.Visible = true;
                }
                #endregion Siatka
                // Rebuilds the label array for the new settings.
                eachlabeliter();
            }
            if (AktualnyWykres.Diagram is XYDiagram3D)
            {
                int temp = 0;
                XYDiagram3D xydiag3d = AktualnyWykres.Diagram as XYDiagram3D;
                xydiag3d.AxisX.Label.EnableAntialiasing = DefaultBoolean.True;
                xydiag3d.AxisY.Label.EnableAntialiasing = DefaultBoolean.True;
                #region Skala Y

                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.AutoScale == "0")
                {
                    xydiag3d.AxisY.VisualRange.Auto = false;
                    xydiag3d.AxisY.WholeRange.Auto = false;
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMax, out temp))
                    {
                        xydiag3d.AxisY.VisualRange.MaxValue = temp;
                        xydiag3d.AxisY.WholeRange.MaxValue = temp;
                    }
                    else
                    {
                        xydiag3d.AxisY.VisualRange.MaxValue = 100;
                        xydiag3d.AxisY.WholeRange.MaxValue = 100;
                    }
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMin, out temp))
                    {
                        xydiag3d.AxisY.VisualRange.MinValue = temp;
                        xydiag3d.AxisY.WholeRange.MinValue = temp;
                    }
                    else
                    {
                        xydiag3d.AxisY.VisualRange.MinValue = 0;
                        xydiag3d.AxisY.WholeRange.MinValue = 0;
                    }
                }
                else
                {
                    xydiag3d.AxisY.VisualRange.Auto = true;
                    xydiag3d.AxisY.WholeRange.Auto = true;
                }

                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.AutoScale == "0")
                {
                    xydiag3d.AxisY.VisualRange.Auto = false;
                    xydiag3d.AxisY.WholeRange.Auto = false;
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMax, out temp))
                    {
                        xydiag3d.AxisY.VisualRange.MaxValue = temp;
                        xydiag3d.AxisY.WholeRange.MaxValue = temp;
                    }
                    else
                    {
                        xydiag3d.AxisY.VisualRange.MaxValue = 100;
                        xydiag3d.AxisY.WholeRange.MaxValue = 100;
                    }
                    if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YAxisMin, out temp))
                    {
                        xydiag3d.AxisY.VisualRange.MinValue = temp;
                        xydiag3d.AxisY.WholeRange.MinValue = temp;
                    }
                    else
                    {
                        xydiag3d.AxisY.VisualRange.MinValue = 0;
                        xydiag3d.AxisY.WholeRange.MinValue = 0;
                    }
                }
                else
                {
                    xydiag3d.AxisY.VisualRange.Auto = true;
                    xydiag3d.AxisY.WholeRange.Auto = true;
                }

                #endregion Skala Y
                
                zf1 = xydiag3d.AxisX.Label.Font;
                zf2 = xydiag3d.AxisX.Label.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.XFontColor);
                xydiag3d.AxisX.Label.Font = zf1;
                xydiag3d.AxisX.Label.TextColor = zf2;
                zf1 = xydiag3d.AxisY.Label.Font;
                zf2 = xydiag3d.AxisY.Label.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFontHeight,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFont,
                        m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.YFontColor);
                xydiag3d.AxisY.Label.Font = zf1;
                xydiag3d.AxisY.Label.TextColor = zf2;
                eachlabeliter();
                #region Siatka
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HGridColor, out temp))
                {
                    zf2 = Color.FromArgb(temp);
                    zf2 = Color.FromArgb(255, zf2);
                    xydiag3d.AxisX.GridLines.Color = zf2;
                    xydiag3d.AxisX.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.HGridLineWidth, out temp))
                {
                    xydiag3d.AxisX.GridLines.LineStyle.Thickness = temp;
                    xydiag3d.AxisX.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.VGridColor, out temp))
                {
                    zf2 = Color.FromArgb(temp);
                    zf2 = Color.FromArgb(255, zf2);
                    xydiag3d.AxisY.GridLines.Color = zf2;
                    xydiag3d.AxisY.GridLines.Visible = true;
                }
                if (int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.VGridLineWidth, out temp))
                {
                    xydiag3d.AxisY.GridLines.LineStyle.Thickness = temp;
                    xydiag3d.AxisY.GridLines.Visible = true;
                }
                #endregion Siatka
            }
            // Legend codes: "2" below the chart, centered and horizontal; "8" above it, centered
            // and horizontal; "4" and "6" outside on the left and right, vertical; "0", "1", "3",
            // "5" and "7" hide it; any other value leaves the legend as it was.
            switch (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LegendPosition)
            {
                case "0":
                case "1":
                case "3":
                case "5":
                case "7":
                    AktualnyWykres.Legend.Visibility = DefaultBoolean.False;
                    break;
                case "2":
                    AktualnyWykres.Legend.Visibility = DefaultBoolean.True;
                    AktualnyWykres.Legend.Direction = LegendDirection.LeftToRight;
                    AktualnyWykres.Legend.AlignmentVertical = LegendAlignmentVertical.BottomOutside;
                    AktualnyWykres.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
                    break;
                case "4":
                    AktualnyWykres.Legend.Visibility = DefaultBoolean.True;
                    AktualnyWykres.Legend.AlignmentVertical = LegendAlignmentVertical.Top;
                    AktualnyWykres.Legend.Direction = LegendDirection.TopToBottom;
                    AktualnyWykres.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.LeftOutside;
                    break;
                case "6":
                    AktualnyWykres.Legend.Visibility = DefaultBoolean.True;
                    AktualnyWykres.Legend.AlignmentVertical = LegendAlignmentVertical.Top;
                    AktualnyWykres.Legend.Direction = LegendDirection.TopToBottom;
                    AktualnyWykres.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.RightOutside;
                    break;
                case "8":
                    AktualnyWykres.Legend.Visibility = DefaultBoolean.True;
                    AktualnyWykres.Legend.Direction = LegendDirection.LeftToRight;
                    AktualnyWykres.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
                    AktualnyWykres.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
                    break;
            }
            {
                // The legend font is applied whatever position was chosen.
                zf1 = AktualnyWykres.Legend.Font;
                zf2 = AktualnyWykres.Legend.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LegendFontHeight,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LegendFont,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LegendFontColor);
                AktualnyWykres.Legend.Font = zf1;
                AktualnyWykres.Legend.TextColor = zf2;
                AktualnyWykres.Legend.EnableAntialiasing = DefaultBoolean.True;
            }



            // Drops the label arrays built above; the next draw rebuilds them from the settings
            // just applied.
            ResetLabelsSkip();

            // From here on fonts are resized only when a height is set explicitly.
            zmieniales = true;
        }

        /// <summary>
        /// Fills labelsSkip for the current table. With ShowXLabelsEvery "3" and seven rows,
        /// entries 0, 3 and 6 are filled and the rest stay null; AutoXLabels "1" fills them with
        /// row numbers "1", "4", "7", otherwise with the rows' argument text. Without a table
        /// nothing changes.
        /// </summary>
        private void eachlabeliter()
        {
            DataTable dane = AktualnyWykres.DataSource as DataTable;
            if (dane == null) return;
            int idxt = dane.Columns.Count -1;
            labelsSkip = new string[dane.Rows.Count];
            skiplabel = 0;
            skipstep = 0;
            eachX = 1;
            double newStep = 0.0;
            // The step is used only when it parses and is greater than 1; "2.7" is truncated to 2,
            // while values of 1 or less, or unparsable text, give every row a label.
            if (double.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.ShowXLabelsEvery, out newStep)
                && newStep > 1.0)
            {
                eachX = newStep;
                eachX = Math.Truncate(eachX);
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.AutoXLabels == "1")
                {
                    for (double j = 0.0; j < dane.Rows.Count; j += eachX)
                    {
                        int k = Convert.ToInt32(j);
                        labelsSkip[k] = (k + 1).ToString();
                    }
                }
                else
                {
                    for (double j = 0.0; j < dane.Rows.Count; j += eachX)
                    {
                        int k = Convert.ToInt32(j);
                        DataRow dr = dane.Rows[k];
                        labelsSkip[k] = dr[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu].ToString();
                    }
                }
            }
            else
            {
                eachX = 1.0;
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.AutoXLabels == "1")
                {
                    for (int j = 0; j < dane.Rows.Count; j++)
                    {
                        labelsSkip[j] = (j + 1).ToString();
                    }
                }
                else
                {
                    for (int j = 0; j < dane.Rows.Count; j++)
                    {
                        DataRow dr = dane.Rows[j];
                        labelsSkip[j] = dr[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu].ToString();
                    }
                }
            }

        }

        public void WyczyscSerie()
        {
            AktualnyWykres.Series.Clear();
        }

        /// <summary>
        /// Builds series from the template: one series per distinct value of the nazwySerii column,
        /// each taking arguments and values from the given columns. ManhattanBar is the starting
        /// view, which other settings may change later.
        /// </summary>
        public void UstawSerieWykresu(string nazwySerii,
            string kolumnaArgumentow, string kolumnaWartosci)
        {
            AktualnyWykres.SeriesDataMember = nazwySerii;
            AktualnyWykres.SeriesTemplate.ArgumentDataMember = kolumnaArgumentow;
            AktualnyWykres.SeriesTemplate.ValueDataMembers.AddRange(new string[] { kolumnaWartosci });
            // To jest ustawienie domyślne. Inne ustawienia dostosowują się
            // do zaznaczonego wariantu prezentacji danych
            AktualnyWykres.SeriesTemplate.ChangeView(ViewType.ManhattanBar);
        }

        /// <summary>
        /// Builds one series for a value column from the graphic settings. A Depth above zero picks
        /// the 3D variant; Type picks the family: "1" bar (stacked when Zcluster is "1"), "2" and
        /// "3" line (area when Fill is "1", stacked area when Zcluster is also "1"), "4" pie or
        /// doughnut, "5" radar, "6" polar. Any other type keeps the template's current view.
        /// </summary>
        public void UstawSerieWykresu(string KolumnaArgumentow, string KolumnaWartosci)
        {

            bool a = false, b = false, c = false;
            double plusminus = 0;

            ViewType Wykres = GetSimpleView(AktualnyWykres.SeriesTemplate);
            int temp = 0;
            // A Depth that does not parse leaves 0, which means 2D.
            int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Depth, out temp);
            switch (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Type)
            {
                case "1":
                    Wykres = ViewType.Bar;
                    if (temp > 0)
                        Wykres = ViewType.Bar3D;
                    if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Zcluster == "1")
                    {
                        Wykres = ViewType.StackedBar;
                        if (temp > 0)
                            Wykres = ViewType.StackedBar3D;
                    }
                    break;
                case "2":
                case "3":
                    Wykres = ViewType.Line;
                    if (temp > 0)
                        Wykres = ViewType.Line3D;
                    if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Fill == "1")
                    {
                        Wykres = ViewType.Area;
                        if (temp > 0)
                            Wykres = ViewType.Area3D;
                        if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Zcluster == "1")
                        {
                            Wykres = ViewType.StackedArea;
                            if (temp > 0)
                                Wykres = ViewType.StackedSplineArea3D;
                        }
                    }
                    break;
                case "4":
                    Wykres = ViewType.Pie;
                    if (temp > 0)
                        Wykres = ViewType.Pie3D;
                    Single it = 0;
                    // Any inner radius above zero turns the pie into a doughnut.
                    Single.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.InnerRadius, out it);
                    if (it > 0)
                    {
                        Wykres = ViewType.Doughnut;
                        if (temp > 0)
                            Wykres = ViewType.Doughnut3D;
                    }
                    break;
                case "5":
                    Wykres = ViewType.RadarLine;
                    if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Fill == "1")
                    {
                        Wykres = ViewType.RadarArea;
                    }
                    break;
                case "6":
                    Wykres = ViewType.PolarLine;
                    if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Fill == "1")
                    {
                        Wykres = ViewType.PolarArea;
                    }
                    break;
            }
            // Pie-like charts set the first flag, funnels the second.
            if (Wykres == ViewType.Pie || Wykres == ViewType.Pie3D || Wykres == ViewType.Doughnut3D || Wykres == ViewType.Doughnut)
                a = true;
            if (Wykres == ViewType.Funnel || Wykres == ViewType.Funnel3D)
                b = true;

            // Pie and funnel need non-negative values: the first negative value switches the
            // series to a bar view and sets the third flag. While scanning, the sum of values is
            // collected until it becomes non-zero, so values 0, 0, 5 leave it at 5.
            if (a | b)
            {
                DataTable temp1 = (DataTable)AktualnyWykres.DataSource;
                if (temp1 != null)
                {
                    for (int i = 0; i < temp1.Rows.Count; i++)
                    {
                        if (temp1.Rows[i][KolumnaWartosci] != System.DBNull.Value && Convert.ToDouble(temp1.Rows[i][KolumnaWartosci]) < 0)
                        {
                            Wykres = ViewType.Bar;
                            AktualnyWykres.SeriesTemplate.ChangeView(ViewType.Bar);
                            a = false;
                            b = false;
                            c = true;
                            break;
                        }

                        if (plusminus == 0)
                        {
                            if (temp1.Rows[i][KolumnaWartosci] != System.DBNull.Value)
                                plusminus += Convert.ToDouble(temp1.Rows[i][KolumnaWartosci]);
                        }
                    }
                }
            }

            // A pie or funnel whose values are all zero or null, or which has no table bound, adds
            // no series at all.
            if ((a | b) && !c)
            {
                if (plusminus == 0)
                    return;
            }


            Series wykszereg = new Series(KolumnaWartosci, Wykres);
            // Funnel labels show both values with their percentage.
            if (b)
                wykszereg.Label.TextPattern = DevExpress.Charts.Native.PointOptionsHelper.ConvertToPattern(PointViewKind.TwoValuesWithPercents);
            // Reads as (Type "4" or pie-like) and no fallback to bars, so pie label options apply
            // only while the series is still a pie or doughnut.
            if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Type == "4" | a && !c)
            {
                PiePointOptions po = (PiePointOptions)wykszereg.Label.PointOptions;
                po.PointView = PointView.ArgumentAndValues;
                // ShowDataLabelsPercent "1" shows values as percentages of the whole; otherwise
                // plain numbers.
                if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.ShowDataLabelsPercent == "1")
                {
                    po.ValueNumericOptions.Format = NumericFormat.Percent;
                    po.PercentOptions.ValueAsPercent = true;
                }
                else
                {
                    po.ValueNumericOptions.Format = NumericFormat.Number;
                    po.PercentOptions.ValueAsPercent = false;
                }
                int temp1 = 0;
                int.TryParse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.InnerRadius, out temp1);
                // The inner radius is capped at 100 percent; Depth decides whether the 3D or 2D
                // doughnut view receives it.
                if (temp1 > 0)
                {
                    if (temp1 > 100)
                        temp1 = 100;
                    if (temp > 0)
                    {
                        ((Doughnut3DSeriesView)wykszereg.View).HoleRadiusPercent = temp1;
                    }
                    else
                    {
                        ((DoughnutSeriesView)wykszereg.View).HoleRadiusPercent = temp1;
                    }
                }
            }


            // Line types set the line thickness; LineWidth must parse as an integer, since
            // int.Parse throws otherwise.
            if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Type == "2" || m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.Type == "3")
            {
                if (temp > 0)
                {
                    ((Line3DSeriesView)wykszereg.View).LineThickness =
                    int.Parse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LineWidth);
                }
                else
                {
                    ((LineSeriesView)wykszereg.View).LineStyle.Thickness =
                    int.Parse(m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.LineWidth);
                }
            }

            // Starts qualitative; ZastosujParametryPrezentacji may change it to date-time or
            // numerical later.
            wykszereg.ArgumentScaleType = ScaleType.Qualitative;
            AktualnyWykres.Series.Add(wykszereg);
            // ShowDataLabels "0" hides point labels; any other value shows them with the data font
            // settings.
            if (m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.ShowDataLabels == "0")
            {
                wykszereg.LabelsVisibility = DefaultBoolean.False;
            }
            else
            {
                Font zf1 = wykszereg.Label.Font;
                Color zf2 = wykszereg.Label.TextColor;
                zestrojczcionki(ref zf1, ref zf2,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.DataFontHeight,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.DataFont,
                    m_PrezentacjaWynikowAnalizPresenter.m_UstawieniaGraficzne.DataFontColor);
                wykszereg.Label.Font = zf1;
                wykszereg.Label.TextColor = zf2;
                wykszereg.LabelsVisibility = DefaultBoolean.True;
            }
            // Binding happens after the series is added, so the series picks up the chart's
            // current table.
            Zintegruj_Series(Wykres, wykszereg, KolumnaArgumentow, KolumnaWartosci);
        }

        /// <summary>
        /// Binds a series to the chart's table. Pie, doughnut and funnel take their argument from
        /// the argument-text column, all other views from the argument column. Views that need
        /// several values get the same column repeated: two for bubble, range bar and Gantt, four
        /// for candlestick and stock, one otherwise.
        /// </summary>
        private void Zintegruj_Series(ViewType Wykres, Series wykszereg, String KolumnaArgumentow, String KolumnaWartosci)
        {
            bool a = false, b = false;
            switch (Wykres)
            {
                case ViewType.Doughnut:
                case ViewType.Doughnut3D:
                case ViewType.Pie:
                case ViewType.Pie3D:
                    a = true;
                    break;
            }
            if (Wykres == ViewType.Funnel || Wykres == ViewType.Funnel3D) b = true;

            // With no table bound the series is left unbound.
            if (AktualnyWykres.DataSource == null)
                return;
            if (a | b)
                wykszereg.ArgumentDataMember = (AktualnyWykres.DataSource as DataTable).Columns[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu].ColumnName;
            else
                wykszereg.ArgumentDataMember = (AktualnyWykres.DataSource as DataTable).Columns[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu].ColumnName;
            if (Wykres == ViewType.Bubble)
                wykszereg.ValueDataMembers.AddRange(new string[] { KolumnaWartosci, KolumnaWartosci });
            else
                if (Wykres == ViewType.CandleStick)
                    wykszereg.ValueDataMembers.AddRange(new string[] { KolumnaWartosci, KolumnaWartosci, KolumnaWartosci, KolumnaWartosci });
                else if (Wykres == ViewType.SideBySideRangeBar || Wykres == ViewType.OverlappedGantt || Wykres == ViewType.SideBySideGantt || Wykres == ViewType.OverlappedRangeBar)
                    wykszereg.ValueDataMembers.AddRange(new string[] { KolumnaWartosci, KolumnaWartosci });
                else if (Wykres == ViewType.Stock)
                    wykszereg.ValueDataMembers.AddRange(new string[] { KolumnaWartosci, KolumnaWartosci, KolumnaWartosci, KolumnaWartosci });
                else
                    wykszereg.ValueDataMembers.AddRange(new string[] { KolumnaWartosci });
        }

        /// <summary>
        /// Builds a font and color from optional text settings, starting from the current ones.
        /// Example: height "10", empty font name and empty color give the same face at size 10 with
        /// the color unchanged. A color integer is read as ARGB and made opaque.
        /// </summary>
        private void zestrojczcionki(ref Font _func, ref Color _col, string height, string font, string col)
        {
            float size = _func.Size;
            String fontname = _func.Name;
            Color fontcol = _col;
            bool zmiania = false;

            float temp2;
            if (float.TryParse(height, out temp2))
            {
                size = temp2;
                zmiania = true;
            }
            int temp;
            if (int.TryParse(col, out temp))
            {
                Color zf2 = Color.FromArgb(temp);
                zf2 = Color.FromArgb(255, zf2);
                fontcol = zf2;
            }
            if (font != "")
                fontname = font;

            // The font goes through FontFactory.ResizeFont unless fonts were already adjusted
            // (zmieniales) and no explicit height was given.
            if (!zmieniales || zmiania)
                _func = FontFactory.ResizeFont(new Font(fontname, size));
            else
                _func = new Font(fontname, size);

            _col = fontcol;
        }

        /// <summary>
        /// True for 3D XY and 3D simple diagrams; hover tracking and the right-click gate depend on
        /// it.
        /// </summary>
        public bool WykresTypu3D
        {
            get
            {
                if (AktualnyWykres.Diagram is XYDiagram3D || AktualnyWykres.Diagram is SimpleDiagram3D)
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// The second argument is a count, not an end index: start 2 and koniec 3 hide and dispose
        /// charts 2, 3 and 4, then remove them from the list.
        /// </summary>
        public void UsunWykresyZHistorii(int start, int koniec)
        {
            for (int i = start; i < start + koniec; i++)
            {
                ((OpChartControl)HistoriaWykresow[i]).Visible = false;
                ((OpChartControl)HistoriaWykresow[i]).Dispose();
            }
            HistoriaWykresow.RemoveRange(start, koniec);
        }

        /// <summary>
        /// Adds the current chart to history and makes the next font adjustment resize fonts again.
        /// </summary>
        public void DodajDoHistoriiWykresow()
        {
            zmieniales = false;
            HistoriaWykresow.Add(AktualnyWykres);
        }

        /// <summary>
        /// Hides a history chart and its tooltip, and clears the label state so the next chart
        /// starts its labels from scratch.
        /// </summary>
        public void UkryjWykres(int id)
        {
            ((OpChartControl)HistoriaWykresow[id]).Visible = false;
            ((OpChartControl)HistoriaWykresow[id]).Enabled = false;
            Tooltip.Hide(this.Parent);

            labelsSkip = null;
            skiplabel = 0;
            eachX=1.0;
        }

        /// <summary>
        /// Makes a history chart current and visible, re-binds the grid to the analysis's current
        /// result, aligns string columns left and all others right, and points printing at the
        /// visible tab.
        /// </summary>
        public void WyswietlWykres(int id)
        {
            zmieniales = true;
            AktualnyWykres = HistoriaWykresow[id];
            ((OpChartControl)HistoriaWykresow[id]).Visible = true;
            ((OpChartControl)HistoriaWykresow[id]).Enabled = true;
            uxTabelaOpWynikow.OptionsBehavior.AutoPopulateColumns = true;
            uxTabelaWynikowOp_Control.DataSource = (DataTable)(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik);
            foreach (GridColumn gc in uxTabelaOpWynikow.Columns)
            {
                if (gc.ColumnType == typeof(String))
                {
                    gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Near;
                    gc.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
                }
                else
                {
                    gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                    gc.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                }
            }
            UstawKontrolkeDrukowania();
        }

        /// <summary>
        /// Remembers the argument of a selected point; selecting anything that is not a point of a
        /// series clears insideArg. It never sets insideArg itself.
        /// </summary>
        void uxWykres_ObjectSelected(object sender, HotTrackEventArgs e)
        {
            Series s = e.Object as Series;
            if (s != null)
            {
                SeriesPoint sp = e.AdditionalObject as SeriesPoint;
                if (sp != null)
                {
                    sarg = sp.Argument;
                }
                else
                    insideArg = false;
            }
            else
                insideArg = false;
        }

        /// <summary>
        /// Right-click asks the presenter to fill the chart menu, then shows it only over a point
        /// or on a 3D chart, where no hover tracking happens. Left-click over a point opens the
        /// default sub-analysis for that point's argument.
        /// </summary>
        void uxWykres_MyszPrawy(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                m_PrezentacjaWynikowAnalizPresenter.UtworzMenuWykres();
                if (insideArg || WykresTypu3D)
                {
                    OpChartControl a = sender as OpChartControl;
                    Tooltip.Hide(this.Parent);
                    uxMenuKontekstoweWykres.Show(a, e.Location);
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                if (insideArg)
                {
                    m_PrezentacjaWynikowAnalizPresenter.WybranoArgumentSerii(sarg);
                    m_PrezentacjaWynikowAnalizPresenter.WykresPodanalizaDomyslna();
                }
            }

        }

        /// <summary>
        /// Tracks the point under the cursor on 2D charts: shows "argument text: value" as a
        /// tooltip 15 pixels right of and above the cursor, and records the series name and the
        /// point's argument for the click handlers.
        /// </summary>
        void uxWykres_MyszRuch(object sender, MouseEventArgs e)
        {
            if (WykresTypu3D) return;
            ChartHitInfo hi = AktualnyWykres.CalcHitInfo(e.X, e.Y);
            if (hi.InSeries)
            {
                if (hi.Series != null)
                {
                    SeriesPoint hitpoint = hi.SeriesPoint;
                    if (hitpoint != null)
                    {
                        DataRowView drw = (DataRowView)hitpoint.Tag;
                        String tips = drw.Row[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu] + ": " + drw.Row[((Series)hi.Series).Name];
                        int ok = this.Parent.PointToClient(Control.MousePosition).X + 15;
                        int ok1 = this.Parent.PointToClient(Control.MousePosition).Y - 15;
                        // Skips re-showing only when text, X and Y are all unchanged, so the
                        // tooltip does not flicker while the mouse rests.
                        if (!(tips == tooltipval && ok == xpos) || !(ok1 == ypos))
                        {
                            Tooltip.Show(tips, this.Parent, ok, ok1);
                        }
                        tooltipval = tips;
                        xpos = ok;
                        ypos = ok1;
                        s_name = ((Series)hi.Series).Name;
                        // The drill-down argument comes from the argument column, while the
                        // tooltip shows the argument-text column.
                        sarg = Convert.ToString(drw.Row[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu]);
                        insideArg = true;
                    }
                    else
                        Tooltip.Hide(this.Parent);
                }
                else
                    Tooltip.Hide(this.Parent);
            }
            else
                Tooltip.Hide(this.Parent);
        }

        void uxWykres_MouseMove(object sender, HotTrackEventArgs e)
        {
            insideArg = false;
            Series s = e.Object as Series;
            if (s != null)
            {
                SeriesPoint sp = e.AdditionalObject as SeriesPoint;
                if (sp != null)
                {
                    DataRowView drw = (DataRowView)sp.Tag;
                    String tips = drw.Row[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexTekstArgumentu] + ": " + drw.Row[s.Name];
                    int ok = this.Parent.PointToClient(Control.MousePosition).X + 15;
                    int ok1 = this.Parent.PointToClient(Control.MousePosition).Y - 15;
                    if (!(tips == tooltipval && ok == xpos) || !(ok1 == ypos))
                    {                        
                        Tooltip.Show(tips, this.Parent, ok, ok1);
                    }
                    tooltipval = tips;
                    xpos = ok;
                    ypos = ok1;
                    s_name = s.Name;
                    sarg = Convert.ToString(drw.Row[m_PrezentacjaWynikowAnalizPresenter.TabelaIndexArgumentu]);
                    insideArg = true;
                }
                else
                    Tooltip.Hide(this.Parent);
            }
            else
                Tooltip.Hide(this.Parent);
        }

        /// <summary>
        /// Binds a new result table to the grid and the chart. The grid keeps its columns, and with
        /// them its layout, only when the new table has the same number of columns and contains
        /// every old column name; otherwise the columns are cleared and rebuilt. Example: old
        /// columns A, B with new A, B are kept; new A, C forces a rebuild.
        /// </summary>
        public void UstawZrodloDanych(DataTable dane)
        {
            uxTabelaOpWynikow.OptionsBehavior.AutoPopulateColumns = true;
            #region Kolumny
            bool c_ile_zmieniony = true;
            if(uxTabelaWynikowOp_Control.DataSource != null)
            {
                DataTable a = (DataTable)uxTabelaWynikowOp_Control.DataSource;
                c_ile_zmieniony = false;
                // A table must be passed here once the grid is bound, because its columns are read
                // without a null check.
                if (!( dane.Columns.Count == a.Columns.Count))
                    c_ile_zmieniony = true;
                for (int i = 0; i < a.Columns.Count && !c_ile_zmieniony; i++)
                {
                    if (!dane.Columns.Contains(a.Columns[i].ColumnName))
                    {
                        c_ile_zmieniony = true;
                        break;
                    }
                }
                
                if( c_ile_zmieniony)
                { 
                    uxTabelaWynikowOp_Control.DataSource = null;
                    uxTabelaOpWynikow.Columns.Clear();
                    uxTabelaOpWynikow.OptionsBehavior.AutoPopulateColumns = true;
                }
            }
            #endregion Kolumny
            uxTabelaWynikowOp_Control.DataSource = dane;
            Formatowaniekolumn(dane);
            // The chart is bound last, after the grid columns are formatted.
            AktualnyWykres.DataSource = dane;
        }

        /// <summary>
        /// Sets formats, footer summaries and alignment for each grid column. The NoHeadOnCols
        /// presentation parameter lists 1-based column positions without a summary: "1,3" turns off
        /// the summaries of the first and third grid columns. Each entry must be a number, as
        /// Convert.ToInt32 throws otherwise.
        /// </summary>
        private void Formatowaniekolumn(DataTable dt)
        {
            int[] ss = null;
            Optima.Common.Logic.Analizy.ParametrPrezentacji pp;
            if (m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ParametryPrezentacji.TryGetValue("NoHeadOnCols".ToUpper(), out pp))
            {
                String skcols = pp.Wartosc.ToString();
                if (!String.IsNullOrEmpty(skcols))
                {
                    String[] s = skcols.Split(new char[] { ',' });
                    ss = new int[s.Length];
                    for (int it = 0; it < s.Length; it++)
                    {
                        ss[it] = Convert.ToInt32(s[it]) - 1;
                    }
                }
            }

            int temp = 0;
            foreach (GridColumn gc in uxTabelaOpWynikow.Columns)
            {
                // Float, double and decimal columns are summed; every other type is counted.
                if (gc.ColumnType == typeof(float) || gc.ColumnType == typeof(double) || gc.ColumnType == typeof(Decimal))
                {
                    gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gc.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    // Decimal columns take their number of decimal places from the first row, and
                    // only when that row holds a value.
                    if (gc.ColumnType == typeof(Decimal) && dt.Rows.Count >0 &&  !dt.Rows[0][gc.FieldName].IsNullOrDBNull())
                    {
                        int k = PoliczMiejscaDziesietne(gc, dt);
                        gc.DisplayFormat.FormatString = "n"+k.ToString();
                        gc.SummaryItem.DisplayFormat = "{0:n" + k.ToString() + "}";
                    }
                }
                else
                {
                    gc.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
                }

                if (ss != null && ss.Contains(temp))
                    gc.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.None;

                // String columns are left-aligned, everything else right-aligned.
                if (gc.ColumnType == typeof(String))
                {
                    gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Near;
                    gc.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
                }
                else
                {
                    gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                    gc.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                }
                temp++;
            }
        }

        /// <summary>
        /// Counts decimal places of the first row's value, written with "." and no grouping.
        /// Example: 12.340m gives "12.340", the separator at index 2 and length 6, so 3 places; 5m
        /// has no separator and gives 0. Trailing zeros count because a decimal keeps its scale.
        /// </summary>
        private int PoliczMiejscaDziesietne(GridColumn gc, DataTable dt)
        {
            Decimal c = (Decimal)dt.Rows[0][gc.FieldName];

            System.Globalization.NumberFormatInfo formatInfo = new System.Globalization.NumberFormatInfo();
            formatInfo.CurrencyDecimalSeparator = ".";
            formatInfo.CurrencyGroupSeparator = "";
            formatInfo.NumberDecimalSeparator = ".";
            formatInfo.NumberGroupSeparator = "";
            string et = c.ToString(formatInfo);

            int separator = et.IndexOf(".");
            if (separator < 0)
                return 0;
            return et.Length - 1 - separator;
        }

        public void WyczyscTabele()
        {
            (uxTabelaWynikowOp_Control.MainView as GridView).Columns.Clear();
        }

        public void UkryjKolumneTabeli(int KolID)
        {
            (uxTabelaWynikowOp_Control.MainView as GridView).Columns[KolID].Visible = false;
        }

        public void UstawSzerokoscKolumny(int KolID, int szerokosc)
        {
            (uxTabelaWynikowOp_Control.MainView as GridView).Columns[KolID].Width = szerokosc;
        }

        /// <summary>
        /// Removes only the items recorded in men, then forgets them.
        /// </summary>
        public void WyczyscMenuTabela()
        {
            foreach (DXMenuItem s in men)
            {
                uxTabelaOpWynikow.RemoveCustomMenuItem(s);
            }
            men.Clear();
        }

        /// <summary>
        /// Each item carries its analysis in Tag; the default analysis gets a marker image. A click
        /// opens that analysis for the current row.
        /// </summary>
        public void DodajElementMenuTabeli(Optima.Common.Logic.Analizy.Analiza analiza, bool analizaDomyslna)
        {
            DXMenuItem men1 = new DXMenuItem();
            men.Add(men1);
            men1.Caption = analiza.Nazwa;
            men1.Tag = analiza;
            if( analizaDomyslna )
                men1.Image = global::Optima.Common.View.WinForms.Properties.Resources.Wybor16;
            men1.Click += new EventHandler(this.menTabela_Click);
            uxTabelaOpWynikow.AddCustomMenuItem(men1);
        }

        /// <summary>
        /// Shows the table context menu only when the right-click lands on a row.
        /// </summary>
        void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            GridView gv1 = sender as GridView;
            if (gv1 != null)
            {
                GridHitInfo h = gv1.CalcHitInfo(e.Point);
                if (h.InRow)
                {
                    uxMenuKontekstoweTabela.Show(gv1.GridControl, e.Point);
                }
            }
        }

        /// <summary>
        /// Passes the focused row and the analysis stored on the clicked item to the presenter to
        /// open that sub-analysis.
        /// </summary>
        void menTabela_Click(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            Optima.Common.Logic.Analizy.Analiza a = menuItem.Tag as Optima.Common.Logic.Analizy.Analiza;
            m_PrezentacjaWynikowAnalizPresenter.WybranoWierszTabeli((DataRow)uxTabelaOpWynikow.CurrentItem);
            m_PrezentacjaWynikowAnalizPresenter.WykresPodanaliza(a);
        }

        public void WyczyscMenuWykres()
        {
            uxMenuKontekstoweWykres.Items.Clear();
        }

        /// <summary>
        /// Chart menu entry for a sub-analysis; the default one is checked. Clicks go to
        /// menus_Click.
        /// </summary>
        public void DodajElementMenuWykresu(Optima.Common.Logic.Analizy.Analiza analiza, bool analizaDomyslna)
        {
            ToolStripMenuItem men1 = new ToolStripMenuItem();
            men1.Name = analiza.Nazwa + "ToolStripMenuItem";
            men1.Text = analiza.Nazwa;
            men1.Tag = analiza;
            if( analizaDomyslna )
                men1.Checked = true;
            men1.Click += new EventHandler(this.menus_Click);
            uxMenuKontekstoweWykres.Items.Add(men1);
        }

        /// <summary>
        /// Adds a separator and the switch-to-3D entry, handled by men2_Click.
        /// </summary>
        public void DodajMenuWykresu2D()
        {
            ToolStripMenuItem men1 = new ToolStripMenuItem();
            men1.Name = "Przełącz na wykres 3DToolStripMenuItem";
            men1.Text = Analizy_Resources.Przełącz_na_wykres_3D;
            men1.Click += new EventHandler(this.men2_Click);
            uxMenuKontekstoweWykres.Items.Add(new ToolStripSeparator());
            uxMenuKontekstoweWykres.Items.Add(men1);
        }

        /// <summary>
        /// Adds the switch-to-2D entry, checked and without a separator, handled by men1_Click.
        /// </summary>
        public void DodajMenuWykresu3D()
        {
            ToolStripMenuItem men1 = new ToolStripMenuItem();
            men1.Name = "Przełącz na wykres 2DToolStripMenuItem";
            men1.Text = Analizy_Resources.Przełącz_na_wykres_2D;
            men1.Checked = true;
            men1.Click += new EventHandler(this.men1_Click);
            uxMenuKontekstoweWykres.Items.Add(men1);
        }

        /// <summary>
        /// Opens the chosen sub-analysis for the argument of the point last hovered or selected.
        /// </summary>
        private void menus_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem a = sender as ToolStripMenuItem;
            Optima.Common.Logic.Analizy.Analiza b = a.Tag as Optima.Common.Logic.Analizy.Analiza;
            m_PrezentacjaWynikowAnalizPresenter.WybranoArgumentSerii(sarg);
            m_PrezentacjaWynikowAnalizPresenter.WykresPodanaliza(b);
        }

        /// <summary>
        /// Maps a series view's serialized type name to its ViewType; any name not listed gives
        /// Bar.
        /// </summary>
        private ViewType GetSimpleView(SeriesBase ser)
        {
            ViewType ss = ViewType.Bar;
            String s = ser.View.TypeNameSerializable;
            switch (s)
            {
                case "SideBySideBarSeriesView":
                    ss = ViewType.Bar;
                    break;
                case "SideBySideBar3DSeriesView":
                    ss = ViewType.Bar3D;
                    break;
                case "ManhattanBarSeriesView":
                    ss = ViewType.ManhattanBar;
                    break;
                case "StackedBarSeriesView":
                    ss = ViewType.StackedBar;
                    break;
                case "StackedBar3DSeriesView":
                    ss = ViewType.StackedBar3D;
                    break;
                case "FullStackedBarSeriesView":
                    ss = ViewType.FullStackedBar;
                    break;
                case "FullStackedBar3DSeriesView":
                    ss = ViewType.FullStackedBar3D;
                    break;
                case "LineSeriesView":
                    ss = ViewType.Line;
                    break;
                case "Line3DSeriesView":
                    ss = ViewType.Line3D;
                    break;
                case "ScatterLineSeriesView":
                    ss = ViewType.ScatterLine;
                    break;
                case "SplineSeriesView":
                    ss = ViewType.Spline;
                    break;
                case "Spline3DSeriesView":
                    ss = ViewType.Spline3D;
                    break;
                case "StepLineSeriesView":
                    ss = ViewType.StepLine;
                    break;
                case "StepLine3DSeriesView":
                    ss = ViewType.StepLine3D;
                    break;
                case "AreaSeriesView":
                    ss = ViewType.Area;
                    break;
                case "Area3DSeriesView":
                    ss = ViewType.Area3D;
                    break;
                case "StackedAreaSeriesView":
                    ss = ViewType.StackedArea;
                    break;
                case "StackedArea3DSeriesView":
                    ss = ViewType.StackedArea3D;
                    break;
                case "FullStackedAreaSeriesView":
                    ss = ViewType.FullStackedArea;
                    break;
                case "FullStackedArea3DSeriesView":
                    ss = ViewType.FullStackedArea3D;
                    break;
                case "SplineAreaSeriesView":
                    ss = ViewType.SplineArea;
                    break;
                case "SplineArea3DSeriesView":
                    ss = ViewType.SplineArea3D;
                    break;
                case "StackedSplineAreaSeriesView":
                    ss = ViewType.StackedSplineArea;
                    break;
                case "StackedSplineArea3DSeriesView":
                    ss = ViewType.StackedSplineArea3D;
                    break;
                case "FullStackedSplineAreaSeriesView":
                    ss = ViewType.FullStackedSplineArea;
                    break;
                case "FullStackedSplineArea3DSeriesView":
                    ss = ViewType.FullStackedSplineArea3D;
                    break;
                case "PieSeriesView":
                    ss = ViewType.Pie;
                    break;
                case "Pie3DSeriesView":
                    ss = ViewType.Pie3D;
                    break;
                case "DoughnutSeriesView":
                    ss = ViewType.Doughnut;
                    break;
                case "Doughnut3DSeriesView":
                    ss = ViewType.Doughnut3D;
                    break;
                case "FunnelSeriesView":
                    ss = ViewType.Funnel;
                    break;
                case "Funnel3DSeriesView":
                    ss = ViewType.Funnel3D;
                    break;
                case "PointSeriesView":
                    ss = ViewType.Point;
                    break;
                case "BubbleSeriesView":
                    ss = ViewType.Bubble;
                    break;
                case "CandleStickSeriesView":
                    ss = ViewType.CandleStick;
                    break;
                case "StockSeriesView":
                    ss = ViewType.Stock;
                    break;
                case "SideBySideRangeBarSeriesView":
                    ss = ViewType.SideBySideRangeBar;
                    break;
                case "OverlappedRangeBarSeriesView":
                    ss = ViewType.OverlappedRangeBar;
                    break;
                case "SideBySideGanttSeriesView":
                    ss = ViewType.SideBySideGantt;
                    break;
                case "OverlappedGanttSeriesView":
                    ss = ViewType.OverlappedGantt;
                    break;
                case "RadarPointSeriesView":
                    ss = ViewType.RadarPoint;
                    break;
                case "RadarLineSeriesView":
                    ss = ViewType.RadarLine;
                    break;
                case "RadarAreaSeriesView":
                    ss = ViewType.RadarArea;
                    break;
                case "PolarPointSeriesView":
                    ss = ViewType.PolarPoint;
                    break;
                case "PolarLineSeriesView":
                    ss = ViewType.PolarLine;
                    break;
                case "PolarAreaSeriesView":
                    ss = ViewType.PolarArea;
                    break;
            }
            return ss;
        }

        /// <summary>
        /// Switches 3D series to their 2D counterparts, with Manhattan bars becoming plain bars. A
        /// series whose view has no entry ends the handler at once, leaving earlier series changed
        /// and the template untouched. Single series change only when no series data member is set;
        /// the template changes whenever the member is not the empty string.
        /// </summary>
        private void men1_Click(object sender, EventArgs e)
        {
            ViewType o = ViewType.Bar;
            foreach (Series s in AktualnyWykres.Series)
            {
                o = ViewType.Bar;
                String fullname = s.View.TypeNameSerializable;
                switch (fullname)
                {
                    case "ManhattanBarSeriesView":
                        o = ViewType.Bar;
                        break;
                    case "SideBySideBar3DSeriesView":
                        o = ViewType.Bar;
                        break;
                    case "Area3DSeriesView":
                        o = ViewType.Area;
                        break;
                    case "Doughnut3DSeriesView":
                        o = ViewType.Doughnut;
                        break;
                    case "FullStackedArea3DSeriesView":
                        o = ViewType.FullStackedArea;
                        break;
                    case "Funnel3DSeriesView":
                        o = ViewType.Funnel;
                        break;
                    case "FullStackedBar3DSeriesView":
                        o = ViewType.FullStackedBar;
                        break;
                    case "Line3DSeriesView":
                        o = ViewType.Line;
                        break;
                    case "FullStackedSplineArea3DSeriesView":
                        o = ViewType.FullStackedSplineArea;
                        break;
                    case "Pie3DSeriesView":
                        o = ViewType.Pie;
                        break;
                    case "Spline3DSeriesView":
                        o = ViewType.Spline;
                        break;
                    case "SplineArea3DSeriesView":
                        o = ViewType.SplineArea;
                        break;
                    case "StackedArea3DSeriesView":
                        o = ViewType.StackedArea;
                        break;
                    case "StackedBar3DSeriesView":
                        o = ViewType.StackedBar;
                        break;
                    case "StackedSplineArea3DSeriesView":
                        o = ViewType.StackedSplineArea;
                        break;
                    case "StepLine3DSeriesView":
                        o = ViewType.StepLine;
                        break;
                    default:
                        return;
                }
                if (AktualnyWykres.SeriesDataMember == null || AktualnyWykres.SeriesDataMember == "")
                    s.ChangeView(o);
            }
            if (AktualnyWykres.SeriesDataMember != "")
                AktualnyWykres.SeriesTemplate.ChangeView(o);
        }

        /// <summary>
        /// Switches 2D series to their 3D counterparts under the same rules as the 2D switch, then
        /// hides the tooltip, rebuilds labels and clears insideArg, because 3D charts have no hover
        /// tracking.
        /// </summary>
        private void men2_Click(object sender, EventArgs e)
        {
            ViewType o = ViewType.Bar;
            foreach (Series s in AktualnyWykres.Series)
            {
                o = ViewType.Bar3D;
                String fullname = s.View.TypeNameSerializable;
                switch (fullname)
                {
                    case "SideBySideBarSeriesView"://SideBySideBarSeriesView
                        o = ViewType.Bar3D;
                        break;
                    case "AreaSeriesView"://AreaSeriesView
                        o = ViewType.Area3D;
                        break;
                    case "DoughnutSeriesView"://DoughnutSeriesView
                        o = ViewType.Doughnut3D;
                        break;
                    case "FullStackedAreaSeriesView"://FullStackedAreaSeriesView
                        o = ViewType.FullStackedArea3D;
                        break;
                    case "FunnelSeriesView"://FunnelSeriesView
                        o = ViewType.Funnel3D;
                        break;
                    case "FullStackedBarSeriesView"://FullStackedBarSeriesView
                        o = ViewType.FullStackedBar3D;
                        break;
                    case "LineSeriesView"://LineSeriesView
                        o = ViewType.Line3D;
                        break;
                    case "FullStackedSplineAreaSeriesView"://FullStackedSplineAreaSeriesView
                        o = ViewType.FullStackedSplineArea3D;
                        break;
                    case "PieSeriesView"://PieSeriesView
                        o = ViewType.Pie3D;
                        break;
                    case "SplineSeriesView"://SplineSeriesView
                        o = ViewType.Spline3D;
                        break;
                    case "SplineAreaSeriesView"://SplineAreaSeriesView
                        o = ViewType.SplineArea3D;
                        break;
                    case "StackedAreaSeriesView"://StackedAreaSeriesView
                        o = ViewType.StackedArea3D;
                        break;
                    case "StackedBarSeriesView"://StackedBarSeriesView
                        o = ViewType.StackedBar3D;
                        break;
                    case "StackedSplineAreaSeriesView"://StackedSplineAreaSeriesView
                        o = ViewType.StackedSplineArea3D;
                        break;
                    case "StepLineSeriesView"://StepLineSeriesView
                        o = ViewType.StepLine3D;
                        break;
                    default:
                        return;
                }
                if (AktualnyWykres.SeriesDataMember == null || AktualnyWykres.SeriesDataMember == "")
                    s.ChangeView(o);
            }
            if (AktualnyWykres.SeriesDataMember != "")
                AktualnyWykres.SeriesTemplate.ChangeView(o);
            Tooltip.Hide(this.Parent);
            ResetLabelsSkip();
            insideArg = false;
        }

        /// <summary>
        /// Disables the first, previous, next and last buttons on both tabs.
        /// </summary>
        public void WylaczPrzyciskiHistorii()
        {
            TableLastButton.Enabled = false;
            TableFirstButton.Enabled = false;
            TableNextButton.Enabled = false;
            TablePreviousButton.Enabled = false;
            ChartLastButton.Enabled = false;
            ChartFirstButton.Enabled = false;
            ChartNextButton.Enabled = false;
            ChartPreviousButton.Enabled = false;
        }

        /// <summary>
        /// Each setter below enables or disables a table button together with its chart-tab twin.
        /// </summary>
        public void UstawPrzyciskPoczatek(Boolean val)
        {
            TableFirstButton.Enabled = val;
            ChartFirstButton.Enabled = val;

        }

        public void UstawPrzyciskKoniec(Boolean val)
        {
            TableLastButton.Enabled = val;
            ChartLastButton.Enabled = val;

        }

        public void UstawPrzyciskPoprzedni(Boolean val)
        {
            TablePreviousButton.Enabled = val;
            ChartPreviousButton.Enabled = val;

        }

        public void UstawPrzyciskNastepny(Boolean val)
        {
            TableNextButton.Enabled = val;
            ChartNextButton.Enabled = val;

        }

        /// <summary>
        /// The history buttons only forward to the presenter; both tabs share these handlers.
        /// </summary>
        private void uxPrzyciskKoniec_Click(object sender, EventArgs e)
        {
            m_PrezentacjaWynikowAnalizPresenter.HistoriaPokazOstatni();
        }

        private void uxPrzyciskPoczatek_Click(object sender, EventArgs e)
        {
            m_PrezentacjaWynikowAnalizPresenter.HistoriaPokazPierwszy();
        }

        private void uxPrzyciskPoprzedni_Click(object sender, EventArgs e)
        {
            m_PrezentacjaWynikowAnalizPresenter.HistoriaPokazPoprzedni();
        }

        private void uxPrzyciskNastepny_Click(object sender, EventArgs e)
        {
            m_PrezentacjaWynikowAnalizPresenter.HistoriaPokazNastepny();
        }

        /// <summary>
        /// Opens the chart designer on the current chart, computing the result first when the
        /// analysis has none. On OK or Yes the layout is stored under the hashed "ID,std;W;cols"
        /// key and the older key is emptied, so later loads use the new layout. Labels are rebuilt
        /// in every case.
        /// </summary>
        private void uxPrzyciskUstawieniaGraficzneWykresu_Click(object sender, EventArgs e)
        {
            if (AktualnyWykres == null) return;
            if (m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik == null)
                uxOdswiezAnalize_Click(null, null);
            ChartDesigner designer = new ChartDesigner(AktualnyWykres);
            DialogResult designerResult = designer.ShowDialog(this.LookAndFeel.ActiveLookAndFeel);
            int KodAnalizy = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ID;
            int StandardowaInt = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Standardowa ? 1 : 0;
            if (designerResult == DialogResult.OK || designerResult == DialogResult.Yes)
            {
                String gtkk = String.Format("{0},{1};W;{2}", KodAnalizy, StandardowaInt,KolumnyToString(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik)            );
                if (GridItems.ContainsKey(String.Format("{0},{1};W", KodAnalizy, StandardowaInt)))
                    GridItems[String.Format("{0},{1};W", KodAnalizy, StandardowaInt)] = "";
                if (GridItems.ContainsKey(HashToString(gtkk)))
                    GridItems[HashToString(gtkk)] = _layout.SaveLayout(AktualnyWykres.SaveToStream);
                else
                    GridItems.Add(HashToString(gtkk), _layout.SaveLayout(AktualnyWykres.SaveToStream));
                
            }
            ResetLabelsSkip();
        }

        private void EditParameterProperty(String v, object val, IDictionary<string, ParametrPrezentacji> prop)
        {
            ParametrPrezentacji pa1;
            if (!prop.TryGetValue(v, out pa1))
            {
                pa1 = new ParametrPrezentacji(v, val, (IDictionary<string, DynamicParameter>)null);
                prop.Add(v, pa1);
            }
            else
                prop[v].Wartosc = val;
        }

        public void UstawPrzyciskOdswiez(Boolean val)
        {
            if (val)
            {
                uxPrzyciskOdswiez.Image = "Policz2x32";
                uxPrzyciskOdswiez2.Image = "Policz2x32";
            }
            else
            {
                uxPrzyciskOdswiez.Image = "Policz32";
                uxPrzyciskOdswiez2.Image = "Policz32";
            }
        }

        /// <summary>
        /// Runs the analysis again only when the parameter panel reports no validation messages;
        /// otherwise the messages are shown as an error.
        /// </summary>
        private void uxOdswiezAnalize_Click(object sender, EventArgs e)
        {
            string msg = ctls.SetErrorMessages();
            if (!String.IsNullOrEmpty(msg))
            {
                this.ViewManager.ShowMessage(MessageType.Error, msg);
            }
            else
            {
                m_PrezentacjaWynikowAnalizPresenter.OdswiezAnalize();
                zmieniales = true;
            }
        }

        /// <summary>
        /// The refresh key re-runs the analysis. Focus moves to the cancel button and back to the
        /// control that had it (inside the layout control, its active editor) before the refresh.
        /// No parameter validation runs here.
        /// </summary>
        private void PrezentacjaWynikowAnalizView_KeyUp(object sender, KeyEventArgs e)
        {
            if (Optima.Common.View.WinForms.Common.KeysActionsExtensions.IsListRefresh(e.KeyCode))
            {
                Control c;
                LayoutControl lc = this.ActiveControl as LayoutControl;
                if (lc != null)
                {
                    c = lc.ActiveControl;
                }
                else
                    c = this.ActiveControl;

                if (ResultTabs.SelectedTabPage == uxOp_Tabela)
                    uxCancel.Focus();
                else
                    uxCancel.Focus();
                c.Focus();
                m_PrezentacjaWynikowAnalizPresenter.OdswiezAnalize();
                zmieniales = true;
            }
        }

        private void uxCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Mirrors the grid's first sort column into the result table's default view, for example
        /// Kwota descending gives "Kwota DESC"; a column without sort order gets no suffix. Labels
        /// are rebuilt afterwards to follow the new row order.
        /// </summary>
        private void uxTabelaOpWynikow_StartSorting(object sender, EventArgs e)
        {
            GridView gv = (GridView)sender;
            DataTable tabela = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik as DataTable;

            GridColumnSortInfo dd = gv.SortInfo.Count == 0 ? null : gv.SortInfo[0];
            if (dd != null)
            {
                String s = "";
                if (dd.SortOrder == ColumnSortOrder.Ascending) s = " ASC";
                if (dd.SortOrder == ColumnSortOrder.Descending) s = " DESC";
                if(tabela.Columns.Contains(dd.Column.FieldName))
                    tabela.DefaultView.Sort = dd.Column.FieldName + s;
            }
            
            eachlabeliter();
        }

        /// <summary>
        /// Chart export: the permission check runs first. The filter has ten entries whose order
        /// matches the FilterIndex cases in uxSaveExportDialog_FileOk.
        /// </summary>
        private void uxWykresExportBMP_Click(object sender, EventArgs e)
        {
            m_AuthorizationManager.CheckPermission(Optima.Common.ProcedureId.DrukowanieWydrukow);
            if (AktualnyWykres == null) return;
            this.uxSaveExportDialog.Filter = "bmp (*.bmp)|*.bmp|emf (*.emf)|*.emf|gif (*.gif)|*.gif|jpeg (*.jpeg)|*.jpeg|png (*.png)|*.png|tiff (*.tiff)|*.tiff|wmf (*.wmf)|*.wmf|pdf (*.pdf)|*.pdf|xls (*.xls)|*.xls|mht (*.mht)|*.mht";
            // When data comes from the terminal client, the file is picked by the remote dialog
            // and written through zapiszNaSerwerze; otherwise the local dialog opens and the
            // export happens in its FileOk handler.
            if (this.m_PrezentacjaWynikowAnalizPresenter.Context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();
                String sciezkaPliku = "";
                rdp.ShowSaveFileDialog(ref sciezkaPliku, this.uxSaveExportDialog.Filter);
                if (sciezkaPliku.Length > 0)
                {
                    zapiszNaSerwerze(rdp, sciezkaPliku);
                }
            }
            else
            {
                this.uxSaveExportDialog.AddExtension = true;
                this.uxSaveExportDialog.SupportMultiDottedExtensions = true;
                this.uxSaveExportDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Exports the chart to a temporary file, copies it to the path chosen on the client and
        /// deletes the temporary file. The format follows the chosen extension in any case:
        /// "wykres.PNG" gives "png"; an unknown or missing extension gives JPEG.
        /// </summary>
        private void zapiszNaSerwerze(RDPFile rdp, String s)
        {
            String plikTymczasowy = Optima.Common.Helpers.FileHelper.GetSafeTempFileName(null);
            String ext = Path.GetExtension(s);
            int i = ext.IndexOf(".");
            if (i >= 0) ext = ext.Substring(i + 1);
            switch(ext.ToLower())
            {
                case "bmp":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Bmp);
                    break;
                case "emf":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Emf);
                    break;
                case "gif":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Gif);
                    break;
                case "jpeg":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Jpeg);
                    break;
                case "png":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Png);
                    break;
                case "tiff":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Tiff);
                    break;
                case "wmf":
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Wmf);
                    break;
                case "pdf":
                    AktualnyWykres.ExportToPdf(plikTymczasowy,null);
                    break;
                case "xls":
                    AktualnyWykres.ExportToXls(plikTymczasowy, null);
                    break;
                case "mht":
                    AktualnyWykres.ExportToMht(plikTymczasowy, null);
                    break;
                default:
                    AktualnyWykres.ExportToImage(plikTymczasowy, DevExpress.Drawing.DXImageFormat.Jpeg);
                    break ;
            }
            rdp.SaveFileToRemoteClient(s, plikTymczasowy);
            FileInfo fi = new FileInfo(plikTymczasowy);
            fi.Delete();
        }

        /// <summary>
        /// FilterIndex is 1-based and follows the filter order set in the export handler: 1 to 7
        /// are image formats, 8 PDF, 9 XLS, 10 MHT; anything else exports JPEG.
        /// </summary>
        private void uxSaveExportDialog_FileOk(object sender, CancelEventArgs e)
        {
            SaveFileDialog sfd = (SaveFileDialog)sender;
            String str = sfd.FileName;
            String suf = Path.GetExtension(str);
            switch (sfd.FilterIndex)
            {
                case 1: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Bmp);
                    break;
                case 2: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Emf);
                    break;
                case 3: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Gif);
                    break;
                case 4: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Jpeg);
                    break;
                case 5: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Png);
                    break;
                case 6: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Tiff);
                    break;
                case 7: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Wmf);
                    break;
                case 8: AktualnyWykres.ExportToPdf(str, null);
                    break;
                case 9: AktualnyWykres.ExportToXls(str, null);
                    break;
                case 10: AktualnyWykres.ExportToMht(str, null);
                    break;
                default: AktualnyWykres.ExportToImage(str, DevExpress.Drawing.DXImageFormat.Jpeg);
                    break ;
            }
        }

        /// <summary>
        /// Grid export: the permission check runs first; the eight filter entries match the
        /// FilterIndex cases in uxSaveGridDialog_FileOk.
        /// </summary>
        private void uxTabelaOpWynikowExportCSV_Click(object sender, EventArgs e)
        {
            m_AuthorizationManager.CheckPermission(Optima.Common.ProcedureId.DrukowanieWydrukow);
            uxSaveGridDialog.Filter = Analizy_Resources.Plik_CSV + " (*.csv)|*.csv|" +
                Analizy_Resources.Skoroszyt_programu_Excel + " (*.xlsx)|*.xlsx|" +
                Analizy_Resources.Skoroszyt_programu_Excel_972003 + " (*.xls)|*.xls|" +
                Analizy_Resources.Plik_tekstowy + " (*.txt)|*.txt|" +
                Analizy_Resources.Plik_html + " (*.html)|*.html|" +
                Analizy_Resources.Plik_pdf + " (*.pdf)|*.pdf|" +
                Analizy_Resources.Plik_rtf + " (*.rtf)|*.rtf|" +
                Analizy_Resources.Plik_mht + " (*.mht)|*.mht";
            uxSaveGridDialog.AddExtension = true;
            uxSaveGridDialog.SupportMultiDottedExtensions = true;
            uxSaveGridDialog.ShowDialog();
        }

        /// <summary>
        /// CSV writes raw cell values rather than display text; indexes 2 to 8 follow the filter
        /// order, and any other index writes plain text.
        /// </summary>
        private void uxSaveGridDialog_FileOk(object sender, CancelEventArgs e)
        {
            SaveFileDialog sfd = (SaveFileDialog)sender;
            String str = sfd.FileName;

            switch (sfd.FilterIndex)
            {
                case 1: CsvExportOptions cso = new CsvExportOptions();
                    cso.TextExportMode = TextExportMode.Value;
                    uxTabelaOpWynikow.Export(ExportTarget.Csv, str, cso);
                    break;
                case 2: uxTabelaOpWynikow.Export(ExportTarget.Xlsx, str);
                    break;
                case 3: uxTabelaOpWynikow.Export(ExportTarget.Xls, str);
                    break;
                case 4: uxTabelaOpWynikow.Export(ExportTarget.Text, str);
                    break;
                case 5: uxTabelaOpWynikow.Export(ExportTarget.Html, str);
                    break;
                case 6: uxTabelaOpWynikow.Export(ExportTarget.Pdf, str);
                    break;
                case 7: uxTabelaOpWynikow.Export(ExportTarget.Rtf, str);
                    break;
                case 8: uxTabelaOpWynikow.Export(ExportTarget.Mht, str);
                    break;
                default: uxTabelaOpWynikow.Export(ExportTarget.Text, str);
                    break;
            }
        }

        /// <summary>
        /// Double-clicking a data row opens the default sub-analysis for that row; negative row
        /// handles, such as group rows, are skipped.
        /// </summary>
        private void uxTabelaOpWynikow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridHitInfo aaaa = uxTabelaOpWynikow.CalcHitInfo(new Point(e.X, e.Y));
            if (aaaa.InRow || aaaa.InRowCell)
            {
                if (!(uxTabelaOpWynikow.FocusedRowHandle < 0))
                {
                    m_PrezentacjaWynikowAnalizPresenter.WybranoWierszTabeli((DataRow)uxTabelaOpWynikow.CurrentItem);
                    m_PrezentacjaWynikowAnalizPresenter.WykresPodanalizaDomyslna();
                }
            }
        }

        /// <summary>
        /// Lets the user review and edit the test query before running. A new call manager is
        /// attached, the presenter's variables, selections and parent parameters and row prepare
        /// the query text, and the editor opens modally. Cancel returns false; accepting
        /// re-attaches the manager and stores the edited text as the analysis's test query.
        /// </summary>
        public bool WyswietlOknoPodgladZapytania(IDictionary<string, DynamicParameter> parametryNadAnalizy, DataRow wierszNadanalizy)
        {
            Optima.Common.Logic.DynamicParametersLanguage.ICallManager m = new CallManager(this.ViewManager, this);
            using(EdycjaZapytaniaAnalizyTestView a = new EdycjaZapytaniaAnalizyTestView(this.Context))
            {
                m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.DisposeCallManager();
                m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.AttatchManager(m);
                a.Zapytanie = m_PrezentacjaWynikowAnalizPresenter .AktualnaAnaliza.PrzygotujTest(
                    m_PrezentacjaWynikowAnalizPresenter.m_ZmienneDynamiczne,
                    m_PrezentacjaWynikowAnalizPresenter.m_Zaznaczenia,
                    parametryNadAnalizy,
                    wierszNadanalizy);
                a.ShowDialog(this);
                if (!a.WindowAccepted)
                    return false;               
                m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.AttatchManager(m);
                m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ZapytanieTestowe = a.Zapytanie;
            }
            return true;
        }

        public void WyswietlKomunikat(String komunikat)
        {
            this.ViewManager.ShowMessage(MessageType.Information,komunikat);
        }

        private void wykresExportCSVButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            uxTabelaOpWynikowExportCSV_Click(null, null);
        }

        /// <summary>
        /// The ribbon's chart export button reuses the chart export handler.
        /// </summary>
        private void wykresExportBMPButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            uxWykresExportBMP_Click(null, null);
        }

        #endregion Implementacja interfejsu

        /// <summary>
        /// Keeps export buttons in step with the tab: the chart tab enables chart export and
        /// disables Excel export, the table tab does the opposite. Code also calls it with null
        /// arguments to resync after changes.
        /// </summary>
        private void ResultTabs_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (ResultTabs.SelectedTabPage == uxOp_Wykres)
            {
                uxExportToExcelButtonItem.Enabled = false;
                uxWykresExport.Enabled = true;                
            }
            if (ResultTabs.SelectedTabPage == uxOp_Tabela)
            {
                uxWykresExport.Enabled = false;
                uxExportToExcelButtonItem.Enabled = true;
            }
            
            UstawKontrolkeDrukowania();
        }

        /// <summary>
        /// Discards the saved chart look: both chart keys are emptied (with no table bound only the
        /// older one is), the empty default layout is restored with errors ignored, the table is
        /// re-bound, the XML settings are reloaded with series cleared, the presenter rebuilds the
        /// series, the presentation parameters are applied again and the analysis is refreshed.
        /// </summary>
        private void uxPrzyciskSkasujUstawieniaWykresu_Click(object sender, EventArgs e)
        {
            DataTable dane = (DataTable)AktualnyWykres.DataSource;
            int StandardowaInt = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Standardowa ? 1 : 0;
            int KodAnalizy = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ID;
            if (GridItems.ContainsKey(String.Format("{0},{1};W", KodAnalizy, StandardowaInt)))
            {
                GridItems[String.Format("{0},{1};W", KodAnalizy, StandardowaInt)] = "";
            }
            if (dane == null)
                return;
            String gtkk = String.Format("{0},{1};W;{2}", KodAnalizy, StandardowaInt, KolumnyToString(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik));
            if (GridItems.ContainsKey(HashToString(gtkk)))
            {
                GridItems[HashToString(gtkk)] = "";
            }
            try
            {
                if (!string.IsNullOrEmpty(default_char_layout))
                    _layout.RestoreLayout(AktualnyWykres.LoadFromStream, default_char_layout);
            }
            catch
            {
            }
            AktualnyWykres.DataSource = dane;
            WczytajUstawieniaWykresuXML(true);
            m_PrezentacjaWynikowAnalizPresenter.UstawParametr_Series();
            ZastosujParametryPrezentacji();
            uxOdswiezAnalize_Click(sender, e);
        }

        /// <summary>
        /// Replaces the grid's default layout reset for an executed analysis with a result: the
        /// stored grid layouts are emptied, the columns are rebuilt from the same table and
        /// formatted, the last column is hidden again, the footer is shown, the presenter reapplies
        /// its table settings, and the default reset is cancelled.
        /// </summary>
        private void uxTabelaWynikowOp_Control_BeforeLayoutReset(object sender, CancelEventArgs e)
        {
            int KodAnalizy = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.ID;
            int StandardowaInt = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Standardowa ? 1 : 0;
            if (m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza != null && m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wykonana && m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik != null)
            {

                String gridSettingsKey = String.Format("{0},{1};T;{2}", KodAnalizy, StandardowaInt, KolumnyToString(m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Wynik));
                if (GridItems.ContainsKey(gridSettingsKey))
                {
                    GridItems[gridSettingsKey] = "";
                }
                if (GridItems.ContainsKey(HashToString(gridSettingsKey)))
                {
                    GridItems[HashToString(gridSettingsKey)] = "";
                }


                DataTable dane = (DataTable)uxTabelaWynikowOp_Control.DataSource;
                uxTabelaWynikowOp_Control.DataSource = null;
                uxTabelaOpWynikow.Columns.Clear();
                uxTabelaOpWynikow.OptionsBehavior.AutoPopulateColumns = true;
                uxTabelaWynikowOp_Control.DataSource = dane;
                Formatowaniekolumn(dane);
                if (uxTabelaOpWynikow.Columns.Count > 0)
                {
                    UkryjKolumneTabeli(uxTabelaOpWynikow.Columns.Count - 1);
                    uxTabelaOpWynikow.Columns[uxTabelaOpWynikow.Columns.Count - 1].OptionsColumn.ShowInCustomizationForm = false;
                }
                uxTabelaOpWynikow.OptionsView.ShowFooter = true;


                m_PrezentacjaWynikowAnalizPresenter.UstawieniaTabeli();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Collapsing hides and undocks the parameter layout and shrinks the splitter to the
        /// group's collapsed height; expanding restores the splitter position saved in OnShown,
        /// then docks and shows the layout again.
        /// </summary>
        private void opGroup1_Collapsed(object sender, EventArgs e)
        {
            MainSplitter.SplitterPosition = opGroup1.CollapsedHeight;
        }

        private void opGroup1_Collapsing(object sender, CancelEventArgs e)
        {
            layoutControl1.Visible = false;
            layoutControl1.Dock = DockStyle.None;
        }

        private void opGroup1_Expanded(object sender, EventArgs e)
        {
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Visible = true;
        }

        private void opGroup1_Expanding(object sender, CancelEventArgs e)
        {
            MainSplitter.SplitterPosition = PanelSettingsSplitterMembers;
        }

        /// <summary>
        /// The print header is the analysis name, followed on a second line by "Prompt: Value"
        /// pairs joined with commas when the analysis has dynamic parameters.
        /// </summary>
        protected override void OnCurrentViewPrintCustomHeader(object sender, global::Optima.Common.View.WinForms.Components.CustomHeaderPrintEventArgs e)
        {
            String info = "";
            foreach (KeyValuePair<String, DynamicParameter> kv in m_AktualnaAnaliza.ParametryDynamiczne)
            {
                DynamicParameter dp = kv.Value;
                info = info + (String.IsNullOrEmpty(info) ? String.Empty : ", ") + dp.DisplayPrompt + ": " + dp.DisplayValue;
            }
            if (String.IsNullOrEmpty(info))
                e.CustomHeaderText = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Nazwa;
            else
                e.CustomHeaderText = m_PrezentacjaWynikowAnalizPresenter.AktualnaAnaliza.Nazwa + Environment.NewLine + info;
            base.OnCurrentViewPrintCustomHeader(sender, e);
        }

        #region Designer

        /// <summary>
        /// Container for the non-visual components (menus, tooltip, image list) disposed with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: the chart tab is selected at start, both tabs carry their own
        /// copies of the history, refresh and close buttons wired to the same handlers, and the
        /// bottom splitter panel stays fixed in size around the parameter group.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(PrezentacjaWynikowAnalizView));
            this.MainSplitter = new Optima.Common.View.WinForms.Controls.OpSplitContainerControl();
            this.ResultTabs = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxOp_Wykres = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.ChartLastButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxCancel2 = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPrzyciskOdswiez2 = new Optima.Common.View.WinForms.Controls.OpButton();
            this.ChartNextButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.ChartFirstButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.ChartPreviousButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPanelWykres = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxResetWykres = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPrzyciskUstawieniaGraficzneWykresu = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOp_Tabela = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.TableLastButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPrzyciskOdswiez = new Optima.Common.View.WinForms.Controls.OpButton();
            this.TableNextButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTabelaWynikowOp_Control = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxTabelaOpWynikow = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.TableFirstButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.TablePreviousButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opGroup1 = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.opImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxMenuKontekstoweTabela = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uxMenuKontekstoweWykres = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uxSaveExportDialog = new System.Windows.Forms.SaveFileDialog();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.uxSaveGridDialog = new System.Windows.Forms.SaveFileDialog();
            this.uxWykresExport = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainSplitter)).BeginInit();
            this.MainSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultTabs)).BeginInit();
            this.ResultTabs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxOp_Wykres)).BeginInit();
            this.uxOp_Wykres.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPanelWykres)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOp_Tabela)).BeginInit();
            this.uxOp_Tabela.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaWynikowOp_Control)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaOpWynikow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).BeginInit();
            this.opGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ChartLastButton, resources.GetString("uxPrzyciskKoniec2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel2, resources.GetString("uxCancel2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrzyciskOdswiez2, resources.GetString("uxPrzyciskOdswiez2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ChartNextButton, resources.GetString("uxPrzyciskNastepny2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ChartFirstButton, resources.GetString("uxPrzyciskPoczatek2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ChartPreviousButton, resources.GetString("uxPrzyciskPoprzedni2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrzyciskUstawieniaGraficzneWykresu, resources.GetString("uxPrzyciskUstawieniaGraficzneWykresu.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.TableLastButton, resources.GetString("uxPrzyciskKoniec.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPrzyciskOdswiez, resources.GetString("uxPrzyciskOdswiez.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.TableNextButton, resources.GetString("uxPrzyciskNastepny.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.TableFirstButton, resources.GetString("uxPrzyciskPoczatek.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.TablePreviousButton, resources.GetString("uxPrzyciskPoprzedni.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uxWykresExport});
            this.uxRibbon.MaxItemId = 16;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.ShowInDesignMode = true;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // MainSplitter
            // 
            resources.ApplyResources(this.MainSplitter, "splitContainerControl1");
            this.MainSplitter.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.MainSplitter.Horizontal = false;
            this.MainSplitter.Name = "splitContainerControl1";
            this.MainSplitter.Panel1.Controls.Add(this.ResultTabs);
            resources.ApplyResources(this.MainSplitter.Panel1, "splitContainerControl1.Panel1");
            this.MainSplitter.Panel2.Controls.Add(this.opGroup1);
            resources.ApplyResources(this.MainSplitter.Panel2, "splitContainerControl1.Panel2");
            this.MainSplitter.SplitterPosition = 116;
            // 
            // ResultTabs
            // 
            resources.ApplyResources(this.ResultTabs, "uxTabControl1");
            this.ResultTabs.Name = "uxTabControl1";
            this.ResultTabs.SelectedTabPage = this.uxOp_Wykres;
            this.ResultTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxOp_Wykres,
            this.uxOp_Tabela});
            this.ResultTabs.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.ResultTabs_SelectedPageChanged);
            // 
            // uxOp_Wykres
            // 
            this.uxOp_Wykres.Controls.Add(this.ChartLastButton);
            this.uxOp_Wykres.Controls.Add(this.uxCancel2);
            this.uxOp_Wykres.Controls.Add(this.uxPrzyciskOdswiez2);
            this.uxOp_Wykres.Controls.Add(this.ChartNextButton);
            this.uxOp_Wykres.Controls.Add(this.ChartFirstButton);
            this.uxOp_Wykres.Controls.Add(this.ChartPreviousButton);
            this.uxOp_Wykres.Controls.Add(this.uxPanelWykres);
            this.uxOp_Wykres.Controls.Add(this.uxResetWykres);
            this.uxOp_Wykres.Controls.Add(this.uxPrzyciskUstawieniaGraficzneWykresu);
            this.uxOp_Wykres.Name = "uxTabPage1";
            resources.ApplyResources(this.uxOp_Wykres, "uxTabPage1");
            // 
            // ChartLastButton
            // 
            resources.ApplyResources(this.ChartLastButton, "uxPrzyciskKoniec2");
            this.ChartLastButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskKoniec2.ImageOptions.Image")));
            this.ChartLastButton.Name = "uxPrzyciskKoniec2";
            this.ChartLastButton.Click += new System.EventHandler(this.uxPrzyciskKoniec_Click);
            // 
            // uxCancel2
            // 
            resources.ApplyResources(this.uxCancel2, "uxCancel2");
            this.uxCancel2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel2.ImageOptions.Image")));
            this.uxCancel2.Name = "uxCancel2";
            this.uxCancel2.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxPrzyciskOdswiez2
            // 
            resources.ApplyResources(this.uxPrzyciskOdswiez2, "uxPrzyciskOdswiez2");
            this.uxPrzyciskOdswiez2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskOdswiez2.ImageOptions.Image")));
            this.uxPrzyciskOdswiez2.Name = "uxPrzyciskOdswiez2";
            this.uxPrzyciskOdswiez2.Click += new System.EventHandler(this.uxOdswiezAnalize_Click);
            // 
            // ChartNextButton
            // 
            resources.ApplyResources(this.ChartNextButton, "uxPrzyciskNastepny2");
            this.ChartNextButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskNastepny2.ImageOptions.Image")));
            this.ChartNextButton.Name = "uxPrzyciskNastepny2";
            this.ChartNextButton.Click += new System.EventHandler(this.uxPrzyciskNastepny_Click);
            // 
            // ChartFirstButton
            // 
            resources.ApplyResources(this.ChartFirstButton, "uxPrzyciskPoczatek2");
            this.ChartFirstButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskPoczatek2.ImageOptions.Image")));
            this.ChartFirstButton.Name = "uxPrzyciskPoczatek2";
            this.ChartFirstButton.Click += new System.EventHandler(this.uxPrzyciskPoczatek_Click);
            // 
            // ChartPreviousButton
            // 
            resources.ApplyResources(this.ChartPreviousButton, "uxPrzyciskPoprzedni2");
            this.ChartPreviousButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskPoprzedni2.ImageOptions.Image")));
            this.ChartPreviousButton.Name = "uxPrzyciskPoprzedni2";
            this.ChartPreviousButton.Click += new System.EventHandler(this.uxPrzyciskPoprzedni_Click);
            // 
            // uxPanelWykres
            // 
            resources.ApplyResources(this.uxPanelWykres, "uxPanelWykres");
            this.uxPanelWykres.Name = "uxPanelWykres";
            // 
            // uxResetWykres
            // 
            resources.ApplyResources(this.uxResetWykres, "uxResetWykres");
            this.uxResetWykres.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxResetWykres.ImageOptions.Image")));
            this.uxResetWykres.Name = "uxResetWykres";
            this.uxResetWykres.Click += new System.EventHandler(this.uxPrzyciskSkasujUstawieniaWykresu_Click);
            // 
            // uxPrzyciskUstawieniaGraficzneWykresu
            // 
            resources.ApplyResources(this.uxPrzyciskUstawieniaGraficzneWykresu, "uxPrzyciskUstawieniaGraficzneWykresu");
            this.uxPrzyciskUstawieniaGraficzneWykresu.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskUstawieniaGraficzneWykresu.ImageOptions.Image")));
            this.uxPrzyciskUstawieniaGraficzneWykresu.Name = "uxPrzyciskUstawieniaGraficzneWykresu";
            this.uxPrzyciskUstawieniaGraficzneWykresu.Click += new System.EventHandler(this.uxPrzyciskUstawieniaGraficzneWykresu_Click);
            // 
            // uxOp_Tabela
            // 
            this.uxOp_Tabela.Controls.Add(this.TableLastButton);
            this.uxOp_Tabela.Controls.Add(this.uxCancel);
            this.uxOp_Tabela.Controls.Add(this.uxPrzyciskOdswiez);
            this.uxOp_Tabela.Controls.Add(this.TableNextButton);
            this.uxOp_Tabela.Controls.Add(this.uxTabelaWynikowOp_Control);
            this.uxOp_Tabela.Controls.Add(this.TableFirstButton);
            this.uxOp_Tabela.Controls.Add(this.TablePreviousButton);
            this.uxOp_Tabela.Name = "uxTabPage2";
            resources.ApplyResources(this.uxOp_Tabela, "uxTabPage2");
            this.uxOp_Tabela.TabContextId = 3;
            // 
            // TableLastButton
            // 
            resources.ApplyResources(this.TableLastButton, "uxPrzyciskKoniec");
            this.TableLastButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskKoniec.ImageOptions.Image")));
            this.TableLastButton.Name = "uxPrzyciskKoniec";
            this.TableLastButton.Click += new System.EventHandler(this.uxPrzyciskKoniec_Click);
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxPrzyciskOdswiez
            // 
            resources.ApplyResources(this.uxPrzyciskOdswiez, "uxPrzyciskOdswiez");
            this.uxPrzyciskOdswiez.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskOdswiez.ImageOptions.Image")));
            this.uxPrzyciskOdswiez.Name = "uxPrzyciskOdswiez";
            this.uxPrzyciskOdswiez.Click += new System.EventHandler(this.uxOdswiezAnalize_Click);
            // 
            // TableNextButton
            // 
            resources.ApplyResources(this.TableNextButton, "uxPrzyciskNastepny");
            this.TableNextButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskNastepny.ImageOptions.Image")));
            this.uxOp_Tabela.SetInnerTabVisible(this.TableNextButton, true);
            this.TableNextButton.Name = "uxPrzyciskNastepny";
            this.TableNextButton.Click += new System.EventHandler(this.uxPrzyciskNastepny_Click);
            // 
            // uxTabelaWynikowOp_Control
            // 
            resources.ApplyResources(this.uxTabelaWynikowOp_Control, "uxTabelaWynikowOp_Control");
            this.uxTabelaWynikowOp_Control.ContainerControl = this;
            this.uxTabelaWynikowOp_Control.MainView = this.uxTabelaOpWynikow;
            this.uxTabelaWynikowOp_Control.MenuManager = this.uxRibbon;
            this.uxTabelaWynikowOp_Control.Name = "uxTabelaWynikowOp_Control";
            this.uxTabelaWynikowOp_Control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxTabelaOpWynikow});
            this.uxTabelaWynikowOp_Control.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxTabelaOpWynikow_MouseDoubleClick);
            // 
            // uxTabelaOpWynikow
            // 
            this.uxTabelaOpWynikow.GridControl = this.uxTabelaWynikowOp_Control;
            this.uxTabelaOpWynikow.Name = "uxTabelaOpWynikow";
            this.uxTabelaOpWynikow.OptionsBehavior.AllowAcceptRows = false;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowAddSerial = false;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowCloneRows = false;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowEditRows = false;
            this.uxTabelaOpWynikow.OptionsBehavior.AllowSelectRows = false;
            this.uxTabelaOpWynikow.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxTabelaOpWynikow.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxTabelaOpWynikow.OptionsView.ColumnAutoWidth = true;
            this.uxTabelaOpWynikow.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.uxTabelaOpWynikow.StartSorting += new System.EventHandler(this.uxTabelaOpWynikow_StartSorting);
            // 
            // TableFirstButton
            // 
            resources.ApplyResources(this.TableFirstButton, "uxPrzyciskPoczatek");
            this.TableFirstButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskPoczatek.ImageOptions.Image")));
            this.TableFirstButton.Name = "uxPrzyciskPoczatek";
            this.TableFirstButton.Click += new System.EventHandler(this.uxPrzyciskPoczatek_Click);
            // 
            // TablePreviousButton
            // 
            resources.ApplyResources(this.TablePreviousButton, "uxPrzyciskPoprzedni");
            this.TablePreviousButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrzyciskPoprzedni.ImageOptions.Image")));
            this.TablePreviousButton.Name = "uxPrzyciskPoprzedni";
            this.TablePreviousButton.Click += new System.EventHandler(this.uxPrzyciskPoprzedni_Click);
            // 
            // opGroup1
            // 
            this.opGroup1.Controls.Add(this.layoutControl1);
            resources.ApplyResources(this.opGroup1, "opGroup1");
            this.opGroup1.Name = "opGroup1";
            this.opGroup1.ShowAnimation = false;
            this.opGroup1.TopDownCollapse = false;
            this.uxUserCustomizationModeProvider.SetUserCustomizationMode(this.opGroup1, InheritanceMode.Never);
            this.opGroup1.Collapsing += new System.ComponentModel.CancelEventHandler(this.opGroup1_Collapsing);
            this.opGroup1.Collapsed += new System.EventHandler(this.opGroup1_Collapsed);
            this.opGroup1.Expanding += new System.ComponentModel.CancelEventHandler(this.opGroup1_Expanding);
            this.opGroup1.Expanded += new System.EventHandler(this.opGroup1_Expanded);
            // 
            // layoutControl1
            // 
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AllowCustomizeChildren = false;
            this.layoutControlGroup1.AllowHide = false;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.ShowInCustomizationForm = false;
            this.layoutControlGroup1.Size = new System.Drawing.Size(838, 94);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // opImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.opImageListFromGlobalResource1, "opImageListFromGlobalResource1");
            // 
            // uxMenuKontekstoweTabela
            // 
            this.uxMenuKontekstoweTabela.Name = "contextMenuStrip1";
            resources.ApplyResources(this.uxMenuKontekstoweTabela, "uxMenuKontekstoweTabela");
            // 
            // uxMenuKontekstoweWykres
            // 
            this.uxMenuKontekstoweWykres.Name = "Wykres_contextMenuStrip";
            resources.ApplyResources(this.uxMenuKontekstoweWykres, "uxMenuKontekstoweWykres");
            // 
            // uxSaveExportDialog
            // 
            resources.ApplyResources(this.uxSaveExportDialog, "saveFileDialog1");
            this.uxSaveExportDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.uxSaveExportDialog_FileOk);
            // 
            // Tooltip
            // 
            this.Tooltip.UseAnimation = false;
            this.Tooltip.UseFading = false;
            // 
            // uxSaveGridDialog
            // 
            resources.ApplyResources(this.uxSaveGridDialog, "saveFileDialog2");
            this.uxSaveGridDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.uxSaveGridDialog_FileOk);
            // 
            // uxWykresExport
            // 
            resources.ApplyResources(this.uxWykresExport, "uxWykresExport");
            this.uxWykresExport.Id = 15;
            this.uxWykresExport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykresExport.ImageOptions.Image")));
            this.uxWykresExport.Name = "uxWykresExport";
            this.uxWykresExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uxWykresExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.wykresExportBMPButtonItem_ItemClick);
            // 
            // PrezentacjaWynikowAnalizView
            // 
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.MainSplitter);
            this.Name = "PrezentacjaWynikowAnalizView";
            this.ShowRibbonInDesignMode = true;
            this.SupportAnalyses = false;
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.Standard | PrintingModes.CurrentView;
            this.TabControl = this.ResultTabs;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrezentacjaWynikowAnalizView_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PrezentacjaWynikowAnalizView_KeyUp);
            this.Controls.SetChildIndex(this.MainSplitter, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainSplitter)).EndInit();
            this.MainSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ResultTabs)).EndInit();
            this.ResultTabs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxOp_Wykres)).EndInit();
            this.uxOp_Wykres.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxPanelWykres)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOp_Tabela)).EndInit();
            this.uxOp_Tabela.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaWynikowOp_Control)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaOpWynikow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).EndInit();
            this.opGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource opImageListFromGlobalResource1;
        /// <summary>
        /// Chart and table pages; the selected page decides export buttons and the printing target.
        /// </summary>
        internal Optima.Common.View.WinForms.Controls.OpTabControl ResultTabs;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxOp_Wykres;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxOp_Tabela;
        private System.Windows.Forms.ContextMenuStrip uxMenuKontekstoweTabela;
        private System.Windows.Forms.ContextMenuStrip uxMenuKontekstoweWykres;
        internal Optima.Common.View.WinForms.Controls.OpButton TableFirstButton;
        internal Optima.Common.View.WinForms.Controls.OpButton TableNextButton;
        internal Optima.Common.View.WinForms.Controls.OpButton TablePreviousButton;
        internal Optima.Common.View.WinForms.Controls.OpButton TableLastButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxPrzyciskUstawieniaGraficzneWykresu;
        private Optima.Common.View.WinForms.Controls.OpButton uxPrzyciskOdswiez;
        /// <summary>
        /// Upper panel holds the result tabs, the fixed lower panel the parameter group; its
        /// position is derived from the parameter panel height.
        /// </summary>
        internal Optima.Common.View.WinForms.Controls.OpSplitContainerControl MainSplitter;
        private System.Windows.Forms.SaveFileDialog uxSaveExportDialog;
        private System.Windows.Forms.ToolTip Tooltip;
        /// <summary>
        /// Result grid control and its view; the view receives the layouts stored in GridItems.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpListGrid uxTabelaWynikowOp_Control;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxTabelaOpWynikow;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.Windows.Forms.SaveFileDialog uxSaveGridDialog;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton uxWykresExport;
        private Optima.Common.View.WinForms.Controls.OpButton uxResetWykres;
        private Optima.Common.View.WinForms.Controls.OpGroup opGroup1;
        private Optima.Common.View.WinForms.Controls.OpPanel uxPanelWykres;
        /// <summary>
        /// Chart-tab twins of the table navigation buttons, switched together by the setters above.
        /// </summary>
        internal Optima.Common.View.WinForms.Controls.OpButton ChartLastButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel2;
        private Optima.Common.View.WinForms.Controls.OpButton uxPrzyciskOdswiez2;
        internal Optima.Common.View.WinForms.Controls.OpButton ChartNextButton;
        internal Optima.Common.View.WinForms.Controls.OpButton ChartFirstButton;
        internal Optima.Common.View.WinForms.Controls.OpButton ChartPreviousButton;

        #endregion Designer

    }
    #endregion ViewAttribute
}
