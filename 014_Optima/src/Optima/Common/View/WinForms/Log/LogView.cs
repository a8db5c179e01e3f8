/*
 * Windows form that shows a code-execution log. Setting the Log property forces the window handle
 * to exist and raises LogChanged, which is where subscribers react to a new log. Callers then use
 * RefreshTitle, RefreshLabels and RefreshTime to copy the log's title, per-type event counts and
 * elapsed-time text into the ribbon page and status labels. Subclasses supply the event tree
 * through Tree and the Events setter. InitFilter needs Log set and a non-null Tree; it hooks
 * FilterNode to the tree once, so that only error-level events, and warnings below a log-level
 * threshold, stay visible.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.View.Log;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Log
{
    /// <summary>
    /// Warstwa prezentacji dla okna dziennika
    /// </summary>
    public class LogView : OpRibbonForm, ILogView
    {
        private ILog _log;

        /// <summary>
        /// Określa czy filtrowanie zostało już ustawione
        /// </summary>
        protected bool filterInitialized;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Tworzy nowe wystąpienie klasy
        /// </summary>
        public LogView()
        {
            _log = null;
            filterInitialized = false;

            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Tworzy nowe wystąpienie klasy
        /// </summary>
        /// <param name="context">Kontekst widoku</param>
        public LogView(ViewContext context)
            : base(context)
        {
            _log = null;
            filterInitialized = false;

            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Drzewo z kolekcją zdarzeń wykonania kodu
        /// </summary>
        protected virtual OpTreeListBase Tree
        {
            // Returns null here, so InitFilter does nothing unless a subclass overrides this with
            // its tree.
            get { return null; }
        }

        /// <summary>
        /// Określa czy ma być włączone filtrowanie zdarzeń
        /// </summary>
        protected virtual bool EnableNodeFiltering
        {
            // Lets a subclass force filtering on even when the log level is Normal.
            get { return false; }
        }

        /// <summary>
        /// Wykonuje filtrowanie
        /// </summary>
        protected virtual void FilterNode(object sender, FilterNodeEventArgs e)
        {
            // Reads the node's value from the "Type" column that InitFilter stored before
            // attaching this handler.
            var value = (Optima.Common.Logic.Log.EventType)e.Node.GetValue(_filterColumn);
            // Hides the node unless In finds its type among AssertionFailure and HardError. A
            // Warning also stays visible while LogLevel is below NollWarnings in enum order. Any
            // other type, such as Information, is always hidden once filtering is on.
            if (!value.In(EventType.AssertionFailure, EventType.HardError) && (value != EventType.Warning || Log.LogLevel >= LogLevel.NollWarnings))
            {
                e.Node.Visible = false;
                // Marks the node as decided so the tree does not apply its own filter to it.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Type column captured in InitFilter and read for every node in FilterNode.
        /// </summary>
        private TreeListColumn _filterColumn;

        /// <summary>
        /// Ustawia filtrowanie
        /// </summary>
        public void InitFilter()
        {
            // The checks short-circuit left to right, so Log is only read after Tree is known to
            // be non-null. With LogLevel Normal and EnableNodeFiltering false, no filter is
            // attached and every event is shown.
            if (!filterInitialized && Tree != null && (Log.LogLevel != LogLevel.Normal || EnableNodeFiltering)) //wyświetlanie drzewa ze wszystkimi zdarzeniami w przypadku poziomu logowania na normalnym 
            {
                filterInitialized = true;
                Tree.OptionsBehavior.EnableFiltering = true;
                _filterColumn = Tree.Columns["Type"];
                Tree.FilterNode += FilterNode;
            }
        }

        /// <summary>
        /// Dziennik zdarzeń wykonania kodu
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ILog Log
        {
            get { return _log; }
            set
            {
                if (_log != value)
                {
                    _log = value;

                    // Creates the handle before raising LogChanged, so handlers can touch controls
                    // or marshal calls to this form.
                    if (!IsHandleCreated)
                        CreateControl();

                    OnLogChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Ustawia zdarzenia wykonania kodu do wyświetlenia
        /// </summary>
        public virtual System.Collections.Generic.IList<Optima.Common.Logic.Log.Event> Events
        {
            // Does nothing here; subclasses that own the tree override it to load events.
            set { }
        }

        /// <summary>
        /// Odświeża tytuł widoku
        /// </summary>
        public void RefreshTitle()
        {
            // The same log title is used for the window caption, the Excel export name and the
            // ribbon page.
            Text = Log.Title;
            XlsExportName = Log.Title;
            uxRibbonToolsPage.Text = Log.Title;
        }

        /// <summary>
        /// Odświeża liczniki zliczające liczbę zdarzeń zaistniałych podczas wykonania kodu
        /// </summary>
        public virtual void RefreshLabels()
        {
            // RefreshTime switches to the UI thread by itself when needed.
            RefreshTime();
            // Format "D" writes a plain decimal integer, so a count of 12 shows as "12".
            uxE_tpl_SL_TypInfo.Text = Log.EventCount(EventType.Information).ToString("D");
            uxE_tpl_SL_TypOstrzezenie.Text = Log.EventCount(EventType.Warning).ToString("D");
            uxE_tpl_SL_TypBlad.Text = Log.EventCount(EventType.HardError).ToString("D");
        }

        /// <summary>
        /// Odświeża etykietę z wyświetlaniem czasu wykonania kodu
        /// </summary>
        public void RefreshTime()
        {
            // Off the UI thread, BeginInvoke queues this same method and returns at once. The
            // queued call then runs on the UI thread and takes the else branch.
            if (uxE_tpl_SL_Czas.InvokeRequired)
                uxE_tpl_SL_Czas.BeginInvoke((Action)RefreshTime);
            else
                uxE_tpl_SL_Czas.Text = Log.LogTimeText;
        }

        /// <summary>
        /// Key for this event in the handler list. It is static, but each form has its own list.
        /// </summary>
        private static readonly object _logChanged = new object();

        /// <summary>
        /// Występuje po zmianie dziennika zdarzeń (zmiana wartości właściwości <see cref="LogView.Log"/>)
        /// </summary>
        public event EventHandler<EventArgs> LogChanged
        {
            // The base. prefix is needed because this class declares its own Events property,
            // which hides the component's handler list.
            add { base.Events.AddHandler(_logChanged, value); }
            remove { base.Events.RemoveHandler(_logChanged, value); }
        }

        /// <summary>
        /// Wywołuje zdarzenie <see cref="LogView.LogChanged"/>
        /// </summary>
        /// <param name="e">Argumenty zdarzenia</param>
        protected virtual void OnLogChanged(EventArgs e)
        {
            var handler = (EventHandler<EventArgs>)base.Events[_logChanged];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Występuje po załadowaniu okna
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!DesignModeCheck.DesignMode)
            {
                // Centers over the MDI root window when there is one; otherwise the form is
                // centered over its parent.
                if (ViewManager.RootView is IMdiContainer rootView)
                    this.CenterMdi(rootView);
                else
                    StartPosition = FormStartPosition.CenterParent;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Niszczy widok
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }
        private OpLabel uxCzasOperacji;
        /// <summary>
        /// Etykieta z wyświetlaniem czasu wykonania kodu
        /// </summary>
        protected OpLabel uxE_tpl_SL_Czas;
        private OpLabel uxInformacje;
        private OpLabel uxE_tpl_SL_TypInfo;
        private OpLabel uxOstrzezenia;
        private OpLabel uxE_tpl_SL_TypOstrzezenie;
        private OpLabel uxBledy;
        private OpLabel uxE_tpl_SL_TypBlad;

        private void InitializeComponent()
        {
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LogView));
            this.uxCzasOperacji = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxE_tpl_SL_Czas = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxInformacje = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxE_tpl_SL_TypInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOstrzezenia = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxE_tpl_SL_TypOstrzezenie = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxBledy = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxE_tpl_SL_TypBlad = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Far;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxCzasOperacji
            // 
            resources.ApplyResources(this.uxCzasOperacji, "uxCzasOperacji");
            this.uxCzasOperacji.Name = "uxCzasOperacji";
            // 
            // uxE_tpl_SL_Czas
            // 
            resources.ApplyResources(this.uxE_tpl_SL_Czas, "uxE_tpl_SL_Czas");
            this.uxE_tpl_SL_Czas.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxE_tpl_SL_Czas.Appearance.Font")));
            this.uxE_tpl_SL_Czas.Appearance.Options.UseFont = true;
            this.uxE_tpl_SL_Czas.Appearance.Options.UseTextOptions = true;
            this.uxE_tpl_SL_Czas.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxE_tpl_SL_Czas.Name = "uxE_tpl_SL_Czas";
            // 
            // uxInformacje
            // 
            resources.ApplyResources(this.uxInformacje, "uxInformacje");
            this.uxInformacje.Name = "uxInformacje";
            // 
            // uxE_tpl_SL_TypInfo
            // 
            resources.ApplyResources(this.uxE_tpl_SL_TypInfo, "uxE_tpl_SL_TypInfo");
            this.uxE_tpl_SL_TypInfo.Appearance.Options.UseTextOptions = true;
            this.uxE_tpl_SL_TypInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxE_tpl_SL_TypInfo.Name = "uxE_tpl_SL_TypInfo";
            // 
            // uxOstrzezenia
            // 
            resources.ApplyResources(this.uxOstrzezenia, "uxOstrzezenia");
            this.uxOstrzezenia.Name = "uxOstrzezenia";
            // 
            // uxE_tpl_SL_TypOstrzezenie
            // 
            resources.ApplyResources(this.uxE_tpl_SL_TypOstrzezenie, "uxE_tpl_SL_TypOstrzezenie");
            this.uxE_tpl_SL_TypOstrzezenie.Appearance.Options.UseTextOptions = true;
            this.uxE_tpl_SL_TypOstrzezenie.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxE_tpl_SL_TypOstrzezenie.Name = "uxE_tpl_SL_TypOstrzezenie";
            // 
            // uxBledy
            // 
            resources.ApplyResources(this.uxBledy, "uxBledy");
            this.uxBledy.Name = "uxBledy";
            // 
            // uxE_tpl_SL_TypBlad
            // 
            resources.ApplyResources(this.uxE_tpl_SL_TypBlad, "uxE_tpl_SL_TypBlad");
            this.uxE_tpl_SL_TypBlad.Appearance.Options.UseTextOptions = true;
            this.uxE_tpl_SL_TypBlad.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxE_tpl_SL_TypBlad.Name = "uxE_tpl_SL_TypBlad";
            // 
            // LogView
            // 
            this.AutoPersistSettings = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxCzasOperacji);
            this.Controls.Add(this.uxE_tpl_SL_Czas);
            this.Controls.Add(this.uxInformacje);
            this.Controls.Add(this.uxE_tpl_SL_TypInfo);
            this.Controls.Add(this.uxOstrzezenia);
            this.Controls.Add(this.uxE_tpl_SL_TypOstrzezenie);
            this.Controls.Add(this.uxBledy);
            this.Controls.Add(this.uxE_tpl_SL_TypBlad);
            this.IconOptions.Image = global::Optima.Common.View.WinForms.Properties.Resources._000optima32;
            this.Name = "LogView";
            this.SupportAnalyses = false;
            this.SupportPrinting = Optima.Common.View.PrintingModes.None;
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxE_tpl_SL_TypBlad, 0);
            this.Controls.SetChildIndex(this.uxBledy, 0);
            this.Controls.SetChildIndex(this.uxE_tpl_SL_TypOstrzezenie, 0);
            this.Controls.SetChildIndex(this.uxOstrzezenia, 0);
            this.Controls.SetChildIndex(this.uxE_tpl_SL_TypInfo, 0);
            this.Controls.SetChildIndex(this.uxInformacje, 0);
            this.Controls.SetChildIndex(this.uxE_tpl_SL_Czas, 0);
            this.Controls.SetChildIndex(this.uxCzasOperacji, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region ILogView Members

        /// <summary>
        /// Forwards the interface's Load event to the form's own Load event.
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
