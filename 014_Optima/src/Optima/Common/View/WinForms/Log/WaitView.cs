/*
 * Borderless, ribbon-less form shown while an IWait operation runs. After it is shown, it sets the
 * wait cursor and uses a one-shot 1 ms timer to call Advise on the current wait. The Wait property
 * displays the operation's text and subscribes to its UnsynchronizedClosed event, whose handler
 * closes this form on the UI thread. Esc cannot close it.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.View.Log;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Log
{
    /// <summary>
    /// Widok oczekiwania na zakończenie operacji
    /// </summary>
    [View(ViewId.WaitView)]
    public class WaitView : OpForm, IWaitView
    {
        private IWait _wait;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Tworzy nowe wystąpienie klasy
        /// </summary>
        public WaitView()
        {
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Tworzy nowe wystąpienie klasy
        /// </summary>
        /// <param name="context">Kontekst widoku</param>
        public WaitView(ViewContext context)
            : base(context)
        {
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Przygotowuje widok
        /// </summary>
        public override void Initialize()
        {
            // Hides the ribbon before base initialization. After that, the image is set to the
            // system asterisk icon as a bitmap.
            Ribbon.Visible = false;
            base.Initialize();
            uxImage.ImageBase = System.Drawing.SystemIcons.Asterisk.ToBitmap();
        }

        /// <summary>
        /// Stops first so the timer fires only once per show. Advise is skipped when no Wait has
        /// been set.
        /// </summary>
        private void uxAdviseTimer_Tick(object sender, EventArgs e)
        {
            uxAdviseTimer.Stop();
            if (_wait != null)
                _wait.Advise();
        }

        /// <summary>
        /// Występuje po załadowaniu okna
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (ViewManager.RootView is IMdiContainer rootView)
                this.CenterMdi(rootView);
            else
                StartPosition = FormStartPosition.CenterParent;

            base.OnLoad(e);
        }

        /// <summary>
        /// Występuje po otwarciu okna
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Runs after the form is visible. The timer has a 1 ms interval, so Advise is called
            // at the first timer message after the window appears.
            base.OnShown(e);
            Cursor = Cursors.WaitCursor;
            uxAdviseTimer.Start();
        }

        /// <summary>
        /// Występuje po zamknięciu okna
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Puts back the cursor that OnShown changed to the wait cursor.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Określa czy okno ma być zamykane po naciśnięciu klawisza Esc
        /// </summary>
        protected override bool CloseOnEscape
        {
            get { return false; }
        }

        /// <summary>
        /// Operacja oczekująca na zakończenie
        /// </summary>
        public IWait Wait
        {
            get { return _wait; }
            set
            {
                // When the old wait is replaced, it is unhooked first so that it can no longer
                // close this form.
                if (_wait != value)
                {
                    if (_wait != null)
                        _wait.UnsynchronizedClosed -= wait_UnSynchronizedClosed;

                    _wait = value;
                    // If value is null, UpdateForm leaves the previous text in the label.
                    UpdateForm();

                    if (_wait != null)
                        _wait.UnsynchronizedClosed += wait_UnSynchronizedClosed;
                }
            }
        }

        private void UpdateForm()
        {
            if (_wait != null)
                uxTextLabel.Text = _wait.Text;
        }

        private void wait_UnSynchronizedClosed(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until Close has run on the UI thread.
            if (InvokeRequired)
                Invoke((Action)Close);
            else
                Close();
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
        private OpImage uxImage;
        private OpLabel uxTextLabel;
        private OpLabel uxWaitLabel;
        private OpPanel uxPanel;
        private OpPanel uxInnerPanel;
        private OpTableLayoutPanel opTableLayoutPanel1;
        private Timer uxAdviseTimer;

        /// <summary>
        /// The image spans three table rows. The text label is in row 0 and the wait label in row 2
        /// of column 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WaitView));
            this.uxImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTextLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWaitLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxInnerPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.opTableLayoutPanel1 = new Optima.Common.View.WinForms.Controls.OpTableLayoutPanel();
            this.uxAdviseTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPanel)).BeginInit();
            this.uxPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxInnerPanel)).BeginInit();
            this.uxInnerPanel.SuspendLayout();
            this.opTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImage
            // 
            resources.ApplyResources(this.uxImage, "uxImage");
            this.uxImage.Name = "uxImage";
            this.opTableLayoutPanel1.SetRowSpan(this.uxImage, 3);
            this.uxImage.TabStop = false;
            // 
            // uxTextLabel
            // 
            resources.ApplyResources(this.uxTextLabel, "uxTextLabel");
            this.uxTextLabel.Name = "uxTextLabel";
            // 
            // uxWaitLabel
            // 
            resources.ApplyResources(this.uxWaitLabel, "uxWaitLabel");
            this.uxWaitLabel.Name = "uxWaitLabel";
            // 
            // uxPanel
            // 
            resources.ApplyResources(this.uxPanel, "uxPanel");
            this.uxPanel.Controls.Add(this.uxInnerPanel);
            this.uxPanel.Name = "uxPanel";
            // 
            // uxInnerPanel
            // 
            resources.ApplyResources(this.uxInnerPanel, "uxInnerPanel");
            this.uxInnerPanel.Controls.Add(this.opTableLayoutPanel1);
            this.uxInnerPanel.Name = "uxInnerPanel";
            // 
            // opTableLayoutPanel1
            // 
            resources.ApplyResources(this.opTableLayoutPanel1, "opTableLayoutPanel1");
            this.opTableLayoutPanel1.Controls.Add(this.uxImage, 0, 0);
            this.opTableLayoutPanel1.Controls.Add(this.uxTextLabel, 1, 0);
            this.opTableLayoutPanel1.Controls.Add(this.uxWaitLabel, 1, 2);
            this.opTableLayoutPanel1.Name = "opTableLayoutPanel1";
            // 
            // uxAdviseTimer
            // 
            this.uxAdviseTimer.Interval = 1;
            this.uxAdviseTimer.Tick += new System.EventHandler(this.uxAdviseTimer_Tick);
            // 
            // WaitView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPanel);
            this.EnableUserCustomizationByDefault = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitView";
            this.Controls.SetChildIndex(this.uxPanel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPanel)).EndInit();
            this.uxPanel.ResumeLayout(false);
            this.uxPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxInnerPanel)).EndInit();
            this.uxInnerPanel.ResumeLayout(false);
            this.uxInnerPanel.PerformLayout();
            this.opTableLayoutPanel1.ResumeLayout(false);
            this.opTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region IWaitView Members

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
