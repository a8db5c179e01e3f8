// Stands in for DevExpress.XtraWizard: a wizard that shows one page at a time under a header (title, description), with
// Back/Next/Finish/Cancel/Help buttons that step through its pages and raise the wizard events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// Mimics the DevExpress wizard: the pages sit in Pages, which stays in step with the control's
    /// Controls, and only the selected page is visible. Selecting a page raises
    /// SelectedPageChanging, which may cancel or redirect the move; the wizard then hides the other
    /// pages, lays out and shows the new one, raises its PageInit, updates the buttons and raises
    /// SelectedPageChanged. The Changing and Changed events fire only after the wizard has loaded,
    /// which happens once its window exists and initialisation has ended. Next validates and
    /// commits the current page before moving on, and Back rolls it back. UpdateButtons enables and
    /// places the command buttons, raises CustomizeCommandButtons and sets the form's accept and
    /// cancel buttons. WizardViewInfo's model supplies the page and button bounds and paints the
    /// header.
    /// </summary>
    public enum Direction { Forward, Backward }
    public enum WizardStyle { Wizard97, WizardAero }
    public enum NavigationMode { Sequential, Stacked }

    public partial class WizardAppearanceCollection : BaseAppearanceCollection
    {
        public AppearanceObject PageTitle => GetAppearance("PageTitle");
        public AppearanceObject Page => GetAppearance("Page");
        public AppearanceObject ExteriorPage => GetAppearance("ExteriorPage");
        public AppearanceObject ExteriorPageTitle => GetAppearance("ExteriorPageTitle");
        public AppearanceObject AeroWizardTitle => GetAppearance("AeroWizardTitle");
    }

    public partial class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public partial class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public partial class WizardButtonClickEventArgs : EventArgs
    {
        public WizardButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get; set; }
    }
    public delegate void WizardButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);

    public partial class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get; set; }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>One command button as CustomizeCommandButtons handlers see it.</summary>
    public partial class WizardCommandButtonInfo
    {
        internal WizardCommandButtonInfo(BaseButton button) { Button = button; }
        public BaseButton Button { get; }
        public bool Visible { get => Button.Visible; set => Button.Visible = value; }
        public bool Enabled { get => Button.Enabled; set => Button.Enabled = value; }
        public string Text { get => Button.Text; set => Button.Text = value; }
        public Point Location { get => Button.Location; set => Button.Location = value; }
        public Size Size { get => Button.Size; set => Button.Size = value; }
    }

    public partial class CustomizeCommandButtonsEventArgs : EventArgs
    {
        internal CustomizeCommandButtonsEventArgs(WizardControl wizard, BaseWizardPage page)
        {
            Page = page;
            PrevButton = new WizardCommandButtonInfo(wizard.PrevButton);
            NextButton = new WizardCommandButtonInfo(wizard.NextButton);
            FinishButton = new WizardCommandButtonInfo(wizard.FinishButton);
            CancelButton = new WizardCommandButtonInfo(wizard.CancelButtonControl);
            HelpButton = new WizardCommandButtonInfo(wizard.HelpButton);
        }
        public BaseWizardPage Page { get; }
        public WizardCommandButtonInfo PrevButton { get; }
        public WizardCommandButtonInfo NextButton { get; }
        public WizardCommandButtonInfo FinishButton { get; }
        public WizardCommandButtonInfo CancelButton { get; }
        public WizardCommandButtonInfo HelpButton { get; }
        public IList<WizardCommandButtonInfo> CustomButtons { get; } = new List<WizardCommandButtonInfo>();
    }
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    /// <summary>A button shown beside the wizard's command buttons.</summary>
    public partial class WizardButton : SimpleButton
    {
        public WizardButton(WizardControl wizard) { Wizard = wizard; wizard?.Controls.Add(this); BringToFront(); }
        public WizardControl Wizard { get; }
        public void SetText(string text) => Text = text;
    }

    /// <summary>A page of the wizard: a panel; AllowNext/Back/Finish/Cancel enable the wizard's buttons while it shows.</summary>
    [ToolboxItem(false)]
    public partial class BaseWizardPage : Panel
    {
        private bool allowNext = true, allowBack = true, allowFinish = true, allowCancel = true;

        public BaseWizardPage() { Visible = false; }

        [Browsable(false)] public WizardControl Owner => Parent as WizardControl;
        public bool AllowNext { get => allowNext; set { allowNext = value; Owner?.UpdateButtons(); } }
        public bool AllowBack { get => allowBack; set { allowBack = value; Owner?.UpdateButtons(); } }
        public bool AllowFinish { get => allowFinish; set { allowFinish = value; Owner?.UpdateButtons(); } }
        public bool AllowCancel { get => allowCancel; set { allowCancel = value; Owner?.UpdateButtons(); } }
        [Localizable(true)]
        public override string Text { get => base.Text; set { base.Text = value; Owner?.Invalidate(); } }
        public Color ForeColorTitle { get; set; }

        public event WizardPageValidatingEventHandler PageValidating;
        public event EventHandler PageCommit;
        public event EventHandler PageInit;
        public event EventHandler PageRollback;

        protected internal virtual void RaisePageValidating(WizardPageValidatingEventArgs e) => PageValidating?.Invoke(this, e);
        protected internal virtual void RaisePageCommit() => PageCommit?.Invoke(this, EventArgs.Empty);
        protected internal virtual void RaisePageInit() => PageInit?.Invoke(this, EventArgs.Empty);
        protected internal virtual void RaisePageRollback() => PageRollback?.Invoke(this, EventArgs.Empty);
    }

    public partial class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }
        public Direction Direction { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
        public ToolTipIconType ErrorIconType { get; set; }
    }
    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    /// <summary>An interior page: a title and a description above the content.</summary>
    public partial class WizardPage : BaseWizardPage
    {
        private string descriptionText = string.Empty;
        [Localizable(true)] public string DescriptionText { get => descriptionText; set { descriptionText = value ?? string.Empty; Owner?.Invalidate(); } }
    }

    /// <summary>The first page: a title and an introduction across the whole wizard.</summary>
    public partial class WelcomeWizardPage : BaseWizardPage
    {
        [Localizable(true)] public string IntroductionText { get; set; } = string.Empty;
        [Localizable(true)] public string ProceedText { get; set; } = string.Empty;
    }

    /// <summary>The last page.</summary>
    public partial class CompletionWizardPage : BaseWizardPage
    {
        [Localizable(true)] public string FinishText { get; set; } = string.Empty;
        [Localizable(true)] public string ProceedText { get; set; } = string.Empty;
    }

    public partial class WizardPageCollection : CollectionBase
    {
        private readonly WizardControl owner;
        public WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public BaseWizardPage this[int index] => (BaseWizardPage)List[index];
        /// <summary>Adds the page at the end. The designer adds the pages to the wizard's Controls first (which lists them here)
        /// and then names them in Pages order: a page already listed moves to the end, so Pages keeps the designer's order.</summary>
        public int Add(BaseWizardPage page) { if (List.Contains(page)) List.Remove(page); return List.Add(page); }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, BaseWizardPage page) => List.Insert(index, page);
        public void Remove(BaseWizardPage page) { if (List.Contains(page)) List.Remove(page); }
        public bool Contains(BaseWizardPage page) => List.Contains(page);
        public int IndexOf(BaseWizardPage page) => List.IndexOf(page);
        protected override void OnInsertComplete(int index, object value)
        {
            var page = (BaseWizardPage)value;
            if (page.Parent != owner) owner.Controls.Add(page);
            owner.OnPagesChanged();
        }
        protected override void OnRemoveComplete(int index, object value) => owner.OnPagesChanged();
    }

    /// <summary>The wizard: pages in one area, the header painted above, command buttons at the bottom.</summary>
    public partial class WizardControl : Control, ISupportInitialize
    {
        private readonly SimpleButton btnPrev, btnNext, btnFinish, btnCancel, btnHelp;
        private BaseWizardPage selectedPage;
        private WizardViewInfo viewInfo;
        private int initCount;
        private bool loaded;

        /// <summary>How the wizard's background image is laid out.</summary>
        public WizardImageOptions ImageOptions { get; } = new WizardImageOptions();
        public WizardControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ContainerControl, true);
            Pages = new WizardPageCollection(this);
            Appearance = new WizardAppearanceCollection();
            Appearance.Changed += (s, e) => { viewInfo = null; LayoutPages(); Invalidate(); };
            LookAndFeel = new UserLookAndFeel(this);
            btnPrev = CreateButton("< &Back", (s, e) => OnPrevClick());
            btnNext = CreateButton("&Next >", (s, e) => OnNextClick());
            btnFinish = CreateButton("&Finish", (s, e) => OnFinishClick());
            btnCancel = CreateButton("Cancel", (s, e) => OnCancelClick());
            btnHelp = CreateButton("&Help", (s, e) => HelpClick?.Invoke(this, new WizardButtonClickEventArgs(selectedPage)));
            btnHelp.Visible = false;
            Dock = DockStyle.Fill;
        }

        private SimpleButton CreateButton(string text, EventHandler click)
        {
            var b = new SimpleButton { Text = text, Size = new Size(75, 23) };
            b.Click += click;
            Controls.Add(b);
            return b;
        }

        protected override Size DefaultSize => new Size(500, 350);
        public WizardPageCollection Pages { get; }
        public WizardAppearanceCollection Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; }
        internal SimpleButton PrevButton => btnPrev;
        internal SimpleButton NextButton => btnNext;
        internal SimpleButton FinishButton => btnFinish;
        internal SimpleButton CancelButtonControl => btnCancel;
        internal SimpleButton HelpButton => btnHelp;

        public WizardStyle WizardStyle { get; set; } = WizardStyle.Wizard97;
        public NavigationMode NavigationMode { get; set; }
        public bool HelpVisible { get => btnHelp.Visible; set { btnHelp.Visible = value; LayoutButtons(); } }
        public bool UseCancelButton { get => btnCancel.Visible; set { btnCancel.Visible = value; LayoutButtons(); } }
        public bool UseAcceptButton { get; set; } = true;
        public bool UseCancelButton2 => UseCancelButton;
        public bool AllowHtmlText { get; set; }
        public bool AllowPagePadding { get; set; } = true;
        public bool AllowAutoScaling { get; set; }
        /// <summary>
        /// This stub only stores the value and always switches pages at once, unlike DevExpress,
        /// which animates the page change when this is true.
        /// </summary>
        public bool AllowTransitionAnimation { get; set; }
        public int ImageWidth { get; set; } = 164;
        public Image Image { get; set; }
        /// <summary>
        /// This stub stores the image but its Draw never paints it, unlike DevExpress, which shows
        /// it in the header of interior pages.
        /// </summary>
        public Image HeaderImage { get; set; }
        public ImageLayout ImageLayout { get; set; }
        public string PreviousText { get => btnPrev.Text; set => btnPrev.Text = value; }
        public string NextText { get => btnNext.Text; set => btnNext.Text = value; }
        public string FinishText { get => btnFinish.Text; set => btnFinish.Text = value; }
        public string CancelText { get => btnCancel.Text; set => btnCancel.Text = value; }
        public string HelpText { get => btnHelp.Text; set => btnHelp.Text = value; }
        public string TitleImage { get; set; }
        public bool IsLoading => initCount > 0;

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardButtonClickEventHandler HelpClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        public WizardViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        protected virtual WizardViewInfo CreateViewInfo() => new WizardViewInfo(this);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseWizardPage SelectedPage
        {
            get => selectedPage;
            set
            {
                if (value == selectedPage || value != null && !Pages.Contains(value)) return;
                int oldIndex = selectedPage == null ? -1 : Pages.IndexOf(selectedPage);
                int newIndex = value == null ? -1 : Pages.IndexOf(value);
                ChangePage(value, newIndex >= oldIndex ? Direction.Forward : Direction.Backward);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedPageIndex { get => selectedPage == null ? -1 : Pages.IndexOf(selectedPage); set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; } }

        /// <summary>Moves to another page: Changing handlers may cancel or redirect, the page is shown, Changed handlers run.</summary>
        private bool ChangePage(BaseWizardPage page, Direction direction)
        {
            var prev = selectedPage;
            if (!IsLoading && loaded)
            {
                var changing = new WizardPageChangingEventArgs(prev, page, direction);
                OnSelectedPageChanging(changing);
                if (changing.Cancel) return false;
                page = changing.Page;
                if (page == prev) return false;
            }
            selectedPage = page;
            foreach (BaseWizardPage p in Pages) if (p != page) p.Visible = false;
            if (page != null)
            {
                LayoutPages();
                page.Visible = true;
                page.BringToFront();
                page.RaisePageInit();
            }
            UpdateButtons();
            Invalidate();
            if (!IsLoading && loaded) OnSelectedPageChanged(new WizardPageChangedEventArgs(prev, page, direction));
            return true;
        }

        protected virtual void OnSelectedPageChanging(WizardPageChangingEventArgs e) => SelectedPageChanging?.Invoke(this, e);
        protected virtual void OnSelectedPageChanged(WizardPageChangedEventArgs e) => SelectedPageChanged?.Invoke(this, e);

        /// <summary>Goes to the next page (when the current one validates).</summary>
        public bool SetNextPage()
        {
            int i = SelectedPageIndex;
            if (i < 0 || i + 1 >= Pages.Count) return false;
            var validating = new WizardPageValidatingEventArgs(Direction.Forward);
            selectedPage?.RaisePageValidating(validating);
            if (!validating.Valid) { if (!string.IsNullOrEmpty(validating.ErrorText)) MessageBox.Show(FindForm(), validating.ErrorText); return false; }
            selectedPage?.RaisePageCommit();
            return ChangePage(NextVisiblePage(i, 1), Direction.Forward);
        }

        public bool SetPreviousPage()
        {
            int i = SelectedPageIndex;
            if (i <= 0) return false;
            selectedPage?.RaisePageRollback();
            return ChangePage(NextVisiblePage(i, -1), Direction.Backward);
        }

        private BaseWizardPage NextVisiblePage(int from, int step)
        {
            for (int i = from + step; i >= 0 && i < Pages.Count; i += step) return Pages[i];
            return null;
        }

        protected virtual void OnNextClick()
        {
            var e = new WizardCommandButtonClickEventArgs(selectedPage);
            NextClick?.Invoke(this, e);
            if (!e.Handled) SetNextPage();
        }
        protected virtual void OnPrevClick()
        {
            var e = new WizardCommandButtonClickEventArgs(selectedPage);
            PrevClick?.Invoke(this, e);
            if (!e.Handled) SetPreviousPage();
        }
        protected virtual void OnFinishClick()
        {
            var validating = new WizardPageValidatingEventArgs(Direction.Forward);
            selectedPage?.RaisePageValidating(validating);
            if (!validating.Valid) return;
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            if (e.Cancel) return;
            selectedPage?.RaisePageCommit();
            var form = FindForm();
            if (form != null && form.Modal) form.DialogResult = DialogResult.OK;
        }
        protected virtual void OnCancelClick()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            if (e.Cancel) return;
            var form = FindForm();
            if (form != null && form.Modal) form.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Enables and shows the buttons for the current page, then lets CustomizeCommandButtons handlers change them.</summary>
        private bool customizing;
        protected internal void UpdateButtons()
        {
            var page = selectedPage;
            int i = SelectedPageIndex;
            bool last = i == Pages.Count - 1;
            btnPrev.Enabled = page != null && page.AllowBack && i > 0;
            btnNext.Enabled = page != null && page.AllowNext && !last;
            btnNext.Visible = !last || !(page is CompletionWizardPage);
            btnFinish.Visible = last || page is CompletionWizardPage;
            btnFinish.Enabled = page == null || page.AllowFinish;
            btnCancel.Enabled = page == null || page.AllowCancel;
            LayoutButtons();
            // Handlers customise the buttons of a loaded wizard (its first layout), not while the designer builds it; a page's
            // Allow* set by a handler updates the buttons without raising the event again.
            if (!IsLoading && loaded && !customizing)
            {
                customizing = true;
                try { CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(this, page)); }
                finally { customizing = false; }
            }
            var form = FindForm();
            if (form != null && UseAcceptButton) form.AcceptButton = btnNext.Visible && btnNext.Enabled ? btnNext : btnFinish.Visible ? btnFinish : null;
            if (form != null && UseCancelButton) form.CancelButton = btnCancel;
        }

        private void LayoutButtons()
        {
            if (btnPrev == null || btnNext == null || btnFinish == null || btnCancel == null || btnHelp == null) return;
            var r = ViewInfo.GetButtonsBounds();
            int x = r.Right - 8, y = r.Top + (r.Height - 23) / 2;
            foreach (var b in new[] { btnHelp, btnCancel, btnFinish, btnNext, btnPrev })
            {
                if (!b.Visible) continue;
                x -= b.Width;
                b.Location = new Point(x, y);
                x -= b == btnNext || b == btnFinish && btnNext.Visible ? 0 : 8;
            }
        }

        private void LayoutPages()
        {
            if (selectedPage == null) return;
            selectedPage.Bounds = ViewInfo.Model.GetInteriorPageBounds(selectedPage);
        }

        internal void OnPagesChanged()
        {
            if (selectedPage == null && Pages.Count > 0 && !IsLoading) ChangePage(Pages[0], Direction.Forward);
            else UpdateButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page)
            {
                if (!Pages.Contains(page)) Pages.Add(page);
                page.Visible = page == selectedPage;
            }
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is BaseWizardPage page && Pages.Contains(page)) Pages.Remove(page);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutPages();
            LayoutButtons();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ViewInfo.Model.Draw(e.Graphics, selectedPage);
        }

        public void BeginInit() => initCount++;
        /// <summary>Ends the designer's initialisation: the first page is selected; the wizard is loaded (OnLoaded) once its
        /// window exists, here when it already does, else when it is created.</summary>
        public void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            if (selectedPage == null && Pages.Count > 0) ChangePage(Pages[0], Direction.Forward);
            else UpdateButtons();
            if (IsHandleCreated && !loaded) LoadOnceShown();
        }
        protected virtual void OnLoaded()
        {
            loaded = true;
            if (selectedPage == null && Pages.Count > 0) ChangePage(Pages[0], Direction.Forward);
            else UpdateButtons();
        }
        /// <summary>The wizard loads (first page, CustomizeCommandButtons) once the message loop runs after its window was
        /// created: after the form's Load, as the wizard's first layout comes after it.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!loaded && !IsLoading) LoadOnceShown();
        }
        private void LoadOnceShown() => BeginInvoke(new MethodInvoker(() => { if (!loaded && !IsLoading && !IsDisposed) OnLoaded(); }));
    }

    /// <summary>Where the wizard's header, pages and buttons lie; the model of the wizard style computes the page area.</summary>
    public partial class WizardViewInfo
    {
        private WizardModelBase model;

        public WizardViewInfo(WizardControl wizard) { Wizard = wizard; }
        public WizardControl Wizard { get; }
        public WizardModelBase Model => model ?? (model = CreateWizardModelCore(Wizard.WizardStyle));
        protected WizardAppearanceCollection PaintAppearance => Wizard.Appearance;
        /// <summary>
        /// Every style gets the Wizard97 layout in this stub, so WizardAero looks the same as
        /// Wizard97, unlike DevExpress, which lays out and paints Aero wizards differently. The
        /// model is also cached in ViewInfo and the WizardStyle setter never clears it, so changing
        /// the style afterwards has no effect.
        /// </summary>
        protected virtual WizardModelBase CreateWizardModelCore(WizardStyle style) => new Wizard97Model(this);
        protected internal virtual int GetDividerSize() => 2;
        public Rectangle GetButtonsBounds() => new Rectangle(0, Wizard.Height - 46, Wizard.Width, 46);
        public Rectangle GetContentBounds() => new Rectangle(0, 0, Wizard.Width, Math.Max(0, Wizard.Height - 46 - GetDividerSize()));

        public abstract partial class WizardModelBase
        {
            protected WizardModelBase(WizardViewInfo viewInfo) { ViewInfo = viewInfo; }
            public WizardViewInfo ViewInfo { get; }
            public WizardControl Wizard => ViewInfo.Wizard;
            public Rectangle GetContentBounds() => ViewInfo.GetContentBounds();
            public virtual Rectangle GetInteriorHeaderBounds() => new Rectangle(0, 0, Wizard.Width, 64);
            public abstract Rectangle GetInteriorPageBounds(BaseWizardPage page);
            public virtual Rectangle GetExteriorPageBounds(BaseWizardPage page)
            {
                var r = GetContentBounds();
                return new Rectangle(r.X + Wizard.ImageWidth + 8, r.Y + 48, Math.Max(0, r.Width - Wizard.ImageWidth - 16), Math.Max(0, r.Height - 56));
            }
            public Size CalcTextSize(string text, AppearanceObject appearance, int width)
            {
                using (var g = Wizard.CreateGraphics())
                    return Size.Ceiling(g.MeasureString(text ?? string.Empty, appearance.GetFont(), Math.Max(1, width)));
            }

            /// <summary>Paints the header (title, description) of interior pages and the divider above the buttons.</summary>
            public virtual void Draw(Graphics g, BaseWizardPage page)
            {
                var content = GetContentBounds();
                using (var pen = new Pen(SystemColors.ControlDark)) g.DrawLine(pen, 0, content.Bottom, Wizard.Width, content.Bottom);
                if (page == null) return;
                var appearance = ViewInfo.PaintAppearance;
                if (page is WizardPage wp)
                {
                    var header = GetInteriorHeaderBounds();
                    using (var b = new SolidBrush(SystemColors.Window)) g.FillRectangle(b, header);
                    var titleFont = appearance.PageTitle.Options.UseFont ? appearance.PageTitle.Font : new Font(Wizard.Font, FontStyle.Bold);
                    TextRenderer.DrawText(g, page.Text, titleFont, new Rectangle(header.X + 16, header.Y + 8, header.Width - 32, titleFont.Height + 4), SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                    TextRenderer.DrawText(g, wp.DescriptionText, appearance.Page.GetFont(), new Rectangle(header.X + 32, header.Y + 12 + titleFont.Height, header.Width - 64, header.Height - 16 - titleFont.Height), SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.WordBreak);
                    using (var pen = new Pen(SystemColors.ControlDark)) g.DrawLine(pen, 0, header.Bottom, Wizard.Width, header.Bottom);
                }
                else
                {
                    // This stub paints only the title and Image on welcome and completion pages.
                    // IntroductionText, FinishText and ProceedText are never drawn, unlike
                    // DevExpress, which shows them on those pages.
                    var titleFont = appearance.ExteriorPageTitle.Options.UseFont ? appearance.ExteriorPageTitle.Font : new Font(Wizard.Font.FontFamily, 12, FontStyle.Bold);
                    TextRenderer.DrawText(g, page.Text, titleFont, new Rectangle(Wizard.ImageWidth + 8, 12, Math.Max(0, Wizard.Width - Wizard.ImageWidth - 16), 32), SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                    if (Wizard.Image != null) g.DrawImage(Wizard.Image, new Rectangle(0, 0, Wizard.ImageWidth, content.Height));
                }
            }
        }

        public partial class Wizard97Model : WizardModelBase
        {
            public Wizard97Model(WizardViewInfo viewInfo) : base(viewInfo) { }
            public override Rectangle GetInteriorPageBounds(BaseWizardPage page)
            {
                if (!(page is WizardPage)) return GetExteriorPageBounds(page);
                var r = GetContentBounds();
                var header = GetInteriorHeaderBounds();
                int top = header.Bottom + ViewInfo.GetDividerSize();
                r = new Rectangle(r.X, top, r.Width, Math.Max(0, r.Bottom - top));
                if (Wizard.AllowPagePadding) r.Inflate(-16, -8);
                return r;
            }
        }
    }

    public partial class WizardImageOptions
    {
        public System.Windows.Forms.ImageLayout Layout { get; set; } = System.Windows.Forms.ImageLayout.Tile;
    }
}
