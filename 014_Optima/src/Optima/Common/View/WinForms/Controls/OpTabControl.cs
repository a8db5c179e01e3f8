/*
 * Extends the DevExpress tab control with page numbering, saving and restoring the last selected
 * page by name, background images taken from resources, and focus handling on page changes. When
 * the selection changes, OnSelectedPageChanging first tells the old and new OpTabPage which items
 * are visible. OnSelectedPageChanged then either pauses visibility notifications of the new page's
 * children or calls the page's before/after hooks. After that it focuses the page's startup field
 * or its first editable child. Between BeginInit and EndInit at runtime, selection assignments and
 * text updates are held back, and EndInit then selects DefaultTabPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Validation;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Design.Designers;
using System.Drawing.Design;
using System.Collections;
using Customization;
using Contracts2;
using OpTabControlDesign;

using ICustomizable = Customization.ICustomizable;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using OpTabControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpTabControlDesigner;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Kontrolka rozszerzająca XtraTabControl, odpowiada za rozszerzoną obsługę tzw. dekoratorów czyli kontrolek
    /// rozszerzających dostępny zestaw funkcji. Klasa implementuje interefejsy dekoratorów po to aby korzystać z takich mozliwości
    /// jak persystencja ostatniego ustawienia reprezentowanego przez tę kontrolkę.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(OpTabControlDesigner))]
    public class OpTabControl : XtraTabControl, IInformAboutFalseVisibility, IGlobalResourceBackgroundImage, IPersistDefaultSettings, ICustomizable, IManagedByRollableControl, ILockable, IContextualTab, ICustomizationPreparable
    {
        /// <summary>
        /// Taken from OpImageFromGlobalResourceManager.Instance in the constructor; it resolves the
        /// local, serialized and cleared background images for this control.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager _resourceManager;
        /// <summary>
        /// While true, OnSelectedPageChanged pauses visibility notifications of the selected page's
        /// children around the base handling; it is a single flag, so one ResumeVisibleChanged
        /// clears any number of suspends.
        /// </summary>
        private bool _visibleChangedSuspended;
        private ControlSettingPersistenceMode _persistenceMode;
        /// <summary>
        /// Flaga czy taby powinny być autonumerowane
        /// </summary>
        private bool _autoNumberTabs;
        /// <summary>
        /// Flaga blokady kontrolki
        /// </summary>
        private bool _locked;
        /// <summary>
        /// Ścieżka obrazka tła z zasobów globalnych
        /// </summary>
        private string _backgroundImageFromGlobalResource;

        /// <summary>
        /// Stays true until OnVisibleChanged first focuses a control; while true, an OpForm parent
        /// with HasActiveControlState prevents that focusing.
        /// </summary>
        private bool _firstTimeVisibleCheck;

        /// <summary>
        /// Domyślny tab page wybierany przy starcie
        /// </summary>
        private XtraTabPage _defaultTabPage;

        /// <summary>
        /// Field initializers, including _isInitializing = false, run before this body, so
        /// UpdateTabsText here is not held back and walks whatever pages the base collection
        /// already has.
        /// </summary>
        public OpTabControl()
        {
            _resourceManager = OpImageFromGlobalResourceManager.Instance;
            _visibleChangedSuspended = false;
            _persistenceMode = ControlSettingPersistenceMode.Never;
            _autoNumberTabs = true;
            _locked = false;
            _backgroundImageFromGlobalResource = null;
            _firstTimeVisibleCheck = true;
            MoveFocusToFirstEditableChild = true;
            UpdateTabsText();
            // Matches the DefaultValue(false) declared on the TabStop property below, so the
            // designer does not serialize it.
            TabStop = false;

            SetStyle(ControlStyles.ContainerControl, true);
        }

        [Description("Provides access to the tab control's page collection.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        public new OpTabPageCollection TabPages
        {
            // The base collection is created by CreateTabCollection as an OpTabPageCollection, so
            // this cast does not yield null for this control.
            get { return base.TabPages as OpTabPageCollection; }
        }
        /// <summary>
        /// Czy przenosić focus do pierwszej editowalnej kontrolki, jezeli nie ustawione jest StartUpField
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool MoveFocusToFirstEditableChild { get; set; }

        /// <summary>
        /// Ustawienie aktywnej kontrolki dla obecnie aktywnego tab paga, null - dostanie pierwsza edytowalna
        /// </summary>
        [Category("Behavior"),
        DefaultValue(null),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Description(@"Ustawienie aktywnej kontrolki dla obecnie aktywnego tab paga, null - dostanie pierwsza edytowalna")]
        public Control StartupFieldForCurrentPage
        {
            // Null when no page is selected or the selected page is not an OpTabPage.
            get { return (SelectedTabPage as OpTabPage)?.StartupField; }
            set
            {
                // The value is dropped silently when the selected page is not an OpTabPage.
                if (SelectedTabPage is OpTabPage tp)
                {
                    tp.StartupField = value;
                }
            }
        }

        /// <summary>
        /// Ustawienie id contextu listy powiązanej z tab page'em dla obecnie aktywnego tab paga
        /// </summary>
        [Category("Behavior"),
        Description(@"Ustawienie id contextu listy powiązanej z tab page'em dla obecnie aktywnego tab paga"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ListContextIdForCurrentPage
        {
            get
            {
                // Returns 1 when no page is selected, the same fallback TabContextId uses.
                return SelectedTabPage != null ? ((OpTabPage)SelectedTabPage).ListContextId : 1;
            }
            set
            {
                if (SelectedTabPage != null) ((OpTabPage)SelectedTabPage).ListContextId = value;
            }
        }

        /// <summary>
        /// Replacing the collection makes TabPages return the OpTabPageCollection that the rest of
        /// this class iterates as OpTabPage items.
        /// </summary>
        protected override XtraTabPageCollection CreateTabCollection()
        {
            return new OpTabPageCollection(this);
        }

        /// <summary>
        /// Runs only if the base did not cancel. The old page is told first, then the new one:
        /// switching from A to B calls A.SetVisibleItems(false, B) and then B.SetVisibleItems(true,
        /// A).
        /// </summary>
        protected override void OnSelectedPageChanging(object sender, ViewInfoTabPageChangingEventArgs e)
        {
            base.OnSelectedPageChanging(sender, e);
            if (!e.Cancel)
            {
                AfterSelectedPageChanged(e.PrevPage, e.Page, false);
                AfterSelectedPageChanged(e.Page, e.PrevPage, true);
            }
        }

        [DefaultValue(false)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// Does nothing when pageBefore is null or not an OpTabPage; pageAfter is passed on as an
        /// OpTabPage or null.
        /// </summary>
        private void AfterSelectedPageChanged(IXtraTabPage pageBefore, IXtraTabPage pageAfter, bool visible)
        {
            var visibleItemsAftertPageChanged = pageBefore as OpTabPage;
            if (visibleItemsAftertPageChanged != null)
            {
                visibleItemsAftertPageChanged.SetVisibleItems(visible, pageAfter as OpTabPage);
            }
        }

        #region IPersistDefaultSettings

        /// <summary>
        /// Czy zapamiętywać ustawienia dla kontrolki
        /// </summary>
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Category("Settings")]
        [Description(@"Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get
            {
                return _persistenceMode;
            }
            set
            {
                _persistenceMode = value;
            }
        }

        /// <summary>
        /// Metoda zwraca nazwę bieżącej zakładki celem zapamiętania jej jako ostatniej aktywnej
        /// </summary>
        /// <param name="settings">Ustawienia konkretnego kontrolera</param>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Stores the page Name; with no selected page nothing is written, so settings.Default
            // keeps its earlier value.
            if (SelectedTabPage != null) settings.Default = SelectedTabPage.Name;
        }

        /// <summary>
        /// Metoda ustawia zapamiętaną zakładkę jako aktywną
        /// </summary>
        /// <param name="settings">Ustawienia konretnego kontrolera</param>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // An empty or null saved name leaves the current selection as it is.
            string tabPageName = settings.Default;
            if (string.IsNullOrEmpty(tabPageName)) return;

            foreach (OpTabPage tabPage in TabPages)
            {
                // Only a visible page with exactly the saved name is selected; a hidden or renamed
                // page leaves the selection unchanged. During runtime initialization the
                // SelectedTabPage setter ignores the assignment.
                if (tabPage.PageVisible && tabPage.Name == tabPageName)
                {
                    SelectedTabPage = tabPage;
                    break;
                }
            }
        }

        #endregion IPersistDefaultSettings

        #region ILocalResourceBackgroundImage

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [DefaultValue((string)null)]
        [Category("Appearance")]
        [Description("Gets or sets the background image from local resources")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                // The getter asks the resource manager rather than returning the stored value.
                return _resourceManager.GetBackgroundImageFromLocalResource(this);
            }

            set
            {
                // Writing a local image clears the global resource path, so BackgroundImage no
                // longer reports a path for an image that did not come from it.
                base.BackgroundImage = value;
                _backgroundImageFromGlobalResource = null;
            }
        }

        #endregion ILocalResourceBackgroundImage

        #region IGlobalResourceBackgroundImage

        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        [Description("Gets or sets the background image from remote resources")]
        public new string BackgroundImage
        {
            get { return _backgroundImageFromGlobalResource; }
            // The path is stored first and the image is resolved from it through
            // ResourceManager.GetImage, so the string property and the displayed image change
            // together.
            set
            {
                _backgroundImageFromGlobalResource = value;
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image BackgroundImageBase
        {
            // Gives direct access to the base image, bypassing the string-typed BackgroundImage
            // that hides it.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Property purely to handle serialization (visual studio designer)
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            // Hidden from the property grid; the designer writes the image through this property,
            // and the setter assigns it to the base image without touching the global path.
            get { return _resourceManager.GetBackgroundImageSerialized(this); }
            set
            {
                base.BackgroundImage = value;
            }
        }
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The path field is passed by reference so the manager can reset it along with, when
            // clearImage is true, the image.
            _resourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _backgroundImageFromGlobalResource);
        }

        #endregion IGlobalResourceBackgroundImage

        #region IInformAboutFalseVisibility

        /// <summary>
        /// Only OnSelectedPageChanged reads this flag.
        /// </summary>
        public void SuspendVisibleChanged()
        {
            _visibleChangedSuspended = true;
        }

        public void ResumeVisibleChanged()
        {
            _visibleChangedSuspended = false;
        }

        #endregion IInformAboutFalseVisibility

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CustomizationInstance
        {
            get
            {
                // Every read creates a new DesignTimeOpTabControl.
                return new DesignTimeOpTabControl();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // The selected page is told its items are visible, with true passed whatever the new
            // Visible value is.
            AfterSelectedPageChanged(SelectedTabPage , null, true);
            base.OnVisibleChanged(e);
            if (Visible && ShouldFocusFirstControl())
            {
                FocusFirstControl(this);
                // The first-time flag is cleared only after an actual focus attempt, so a hidden
                // or blocked first showing keeps it set.
                _firstTimeVisibleCheck = false;
            }
        }

        private bool ShouldFocusFirstControl()
        {
            // FindForm returns null when the control is not on a form, and the cast yields null
            // for forms that are not OpForm.
            var parent = FindForm() as OpForm;

            // True after the first focus, or with no OpForm parent, or when the parent has no
            // active control state; only the first showing on such a form leaves its active
            // control alone.
            return !_firstTimeVisibleCheck || parent is null || !parent.HasActiveControlState;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Sends the same visibility notice to the selected page when the window handle is
            // created.
            AfterSelectedPageChanged(SelectedTabPage, null, true);
            base.OnHandleCreated(e);
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        protected override void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e)
        {
            // Every IInformAboutFalseVisibility control under the selected page is suspended
            // before the base handling, and only those same controls are resumed after it.
            if (_visibleChangedSuspended)
            {
                ControlRecursiveTraverser tabTraverser = new ControlRecursiveTraverser(SelectedTabPage);

                var controls = tabTraverser.GetControls();
                ICollection<IInformAboutFalseVisibility> falseVisibilityControls = new List<IInformAboutFalseVisibility>();
                foreach (Control c in controls)
                {
                    IInformAboutFalseVisibility f = c as IInformAboutFalseVisibility;
                    if (f != null)
                    {
                        falseVisibilityControls.Add(f);
                        f.SuspendVisibleChanged();
                    }
                }

                base.OnSelectedPageChanged(sender, e);

                foreach (IInformAboutFalseVisibility f in falseVisibilityControls)
                {
                    f.ResumeVisibleChanged();
                }
            }
            else
            {
                // Outside suspension an OpTabPage gets its before and after hooks, with the base
                // handling skipped while PageVisibilityCustomizationSettingsAppliedNow is true;
                // any other page type goes straight to the base.
                var tabPage = e.Page as OpTabPage;
                if (tabPage != null)
                {
                    tabPage.OnBeforePageChanged();
                    if (!PageVisibilityCustomizationSettingsAppliedNow)
                    {
                        base.OnSelectedPageChanged(sender, e);
                    }
                    tabPage.OnAfterPageChanged();
                }
                else
                {
                    base.OnSelectedPageChanged(sender, e);
                }
            }
            // Focus is applied after every page change, in the suspended path too.
            FocusFirstControl(this);
        }

        /// <summary>
        /// Czy ustawienia ukrycia/odkrycia tabów zostały zaraportowane przez Engine'a
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool PageVisibilityCustomizationSettingsAppliedNow
        {
            // The getter is private, so only this class reads the flag while outside code sets it.
            private get; set;
        }

        private void FocusFirstControl(OpTabControl tabControl)
        {
            // Nothing is focused while the control is hidden or when no page is selected.
            if (tabControl.Visible)
            {
                OpTabPage selectedTabPage = (OpTabPage)tabControl.SelectedTabPage;
                if (selectedTabPage != null)
                {
                    // A page's StartupField takes priority; otherwise the first editable child is
                    // focused only when MoveFocusToFirstEditableChild is set.
                    if (selectedTabPage.StartupField == null)
                    {
                        if (MoveFocusToFirstEditableChild)
                        {
                            FocusHelper.SetFocusToFirstEditableChild(selectedTabPage);
                        }
                    }
                    else
                    {
                        // SelectSelectingText is called on the startup field of the selected page.
                        selectedTabPage.StartupField.SelectSelectingText();
                    }
                }
            }
        }
        #region IAutoNumeration
        /// <summary>
        /// Czy autonumerować taby
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy Taby powinny byc autonumerowane")]
        public bool AutoNumberTabs
        {
            get
            {
                return _autoNumberTabs;
            }
            set
            {
                // Page texts are recomputed only when the value actually changes.
                if (_autoNumberTabs != value)
                {
                    _autoNumberTabs = value;
                    UpdateTabsText();
                }
            }
        }
        #endregion IAutoNumeration
        protected override void OnTagPagesCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Page texts are refreshed before the base handling of the collection change runs.
            UpdateTabsText();
            base.OnTagPagesCollectionChanged(sender, e);
        }

        protected internal void UpdateTabsText()
        {
            // Skipped between BeginInit and EndInit; EndInit calls this again once the flag is
            // cleared.
            if (!_isInitializing)
            {
                foreach (OpTabPage item in TabPages)
                {
                    item.UpdateText();
                }
            }
        }

        private bool _isInitializing = false;

        /// <summary>
        /// While this flag is set, UpdateTabsText does nothing and runtime assignments to
        /// SelectedTabPage are ignored.
        /// </summary>
        public override void BeginInit()
        {
            _isInitializing = true;
            base.BeginInit();
        }

        public override void EndInit()
        {
            // The flag must be cleared before selecting below, because the SelectedTabPage setter
            // drops values while initializing outside design mode.
            _isInitializing = false;
            UpdateTabsText();

            // With no explicit default page, the first page becomes the default; DefaultTabPage
            // can still be null here only when there are no pages.
            if (DefaultTabPage == null && TabPages.Count > 0)
            {
                DefaultTabPage = TabPages[0];
            }

            if (!DesignModeCheck.DesignMode)
            {
                if (DefaultTabPage != null)
                {
                    SelectedTabPage = DefaultTabPage;
                }
                else
                {
                    // Reached only when DefaultTabPage is still null, that is, when the collection
                    // has no pages.
                    SelectedTabPageIndex = 0;
                }
            }

            base.EndInit();
        }

        public override XtraTabPage SelectedTabPage
        {
            get
            {
                return base.SelectedTabPage;
            }
            set
            {
                // At runtime during initialization, selection values set by designer code are
                // dropped, so EndInit decides the start page from DefaultTabPage.
                if (DesignModeCheck.DesignMode || !_isInitializing)
                    base.SelectedTabPage = value;
            }
        }

        #region Default Tab Page

        /// <summary>
        /// Reuses the DevExpress selected-page converter so the designer offers this control's
        /// pages as choices.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the default tab page to be shown on start.")]
        [TypeConverter("DevExpress.XtraTab.Design.TabSelectedPageConverter, DevExpress.XtraEditors.v24.2.Design")]
        public XtraTabPage DefaultTabPage
        {
            get
            {
                return _defaultTabPage;
            }
            set
            {
                _defaultTabPage = value;
            }
        }

        /// <summary>
        /// The designer writes the default page only when it differs from the first page: with
        /// pages [P1, P2], P2 is serialized and P1 is not, because EndInit falls back to P1 anyway.
        /// </summary>
        private bool ShouldSerializeDefaultTabPage()
        {
            return DefaultTabPage != null && TabPages.Count > 0 && TabPages[0] != DefaultTabPage;
        }

        /// <summary>
        /// Resetting in the designer points the default back to the first page; with no pages the
        /// value is kept.
        /// </summary>
        private void ResetDefaultTabPage()
        {
            if (TabPages.Count > 0)
            {
                DefaultTabPage = TabPages[0];
            }
        }

        #endregion Default Tab Page

        #region ILockable
        /// <summary>
        /// Locking clears the Selectable and UserMouse styles, and unlocking sets them again.
        /// </summary>
        bool ILockable.Locked { get => _locked; set
            {
                _locked = value;
                SetStyle(ControlStyles.Selectable, !_locked);
                SetStyle(ControlStyles.UserMouse, !_locked);
            }
        }
        #endregion

        #region IContextualTab
        /// <summary>
        /// Returns the selected page's context id, or 1 when the selected page is not an OpTabPage.
        /// </summary>
        [Browsable(false)]
        public int TabContextId => SelectedTabPage is OpTabPage ocs ? ocs.TabContextId : 1;

        int IContextualTab.TabContextId
        {
            get => TabContextId;
            set
            {
                // Selects the first OpTabPage with a matching context id; when none matches, the
                // current page is assigned again. The assignment goes through the SelectedTabPage
                // setter, so it is ignored during runtime initialization.
                SelectedTabPage = TabPages.OfType<OpTabPage>().Where(p => p.TabContextId == value).FirstOrDefault() ?? SelectedTabPage;
            }
        }
        #endregion IConctextualTab

        #region ICustomizationPreparable
        /// <summary>
        /// Sizes every page to the view's current page client bounds and returns an empty list.
        /// </summary>
        List<Control> ICustomizationPreparable.BeforeCustomization()
        {
            var pageBounds = ViewInfo.PageClientBounds;
            foreach (OpTabPage tp in TabPages)
            {
                tp.Bounds = pageBounds;
            }
            return new List<Control>();
        }

        /// <summary>
        /// Needs no work after customization.
        /// </summary>
        void ICustomizationPreparable.AfterCustomization(Control clone)
        {
        }
        #endregion
    }
}
