/*
 * A DevExpress FlyoutPanel whose options, beak options, button options, painter, view info, button
 * panel and beak form are replaced through the base class's Create* factory overrides. The
 * new-typed properties cast the base members back to those Op types. The panel adds a content
 * padding property, a one-shot auto-close timer started whenever it is shown, and a ribbon helper
 * that shows the beak form under a bar item. A WasShown flag is set when the close button is
 * pressed and is stored through IPersistDefaultSettings. Outside design mode, a panel still on the
 * default look and feel gets a fixed skin once its handle is created.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpFlyoutPanel : FlyoutPanel, IFlyoutButtonPanelOwner, IButtonsPanelOwner, IPersistDefaultSettings
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Color defaultBackColor = Color.FromArgb(255, 255, 175);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Color defaultBorderColor = Color.FromArgb(255, 192, 0);
        /// <summary>
        /// Ten pixels on every side; ShouldSerializeContentPadding compares against this.
        /// </summary>
        private static readonly Padding DefContentPadding = new Padding(10);
        private Padding contentPadding;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ControlSettingPersistenceMode controlSettingPersistenceMode;
        /// <summary>
        /// Set when the close button is pressed and saved as the persisted default setting.
        /// </summary>
        private bool wasShown;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and can hide the popup directly.
        /// </summary>
        private readonly Timer autoCloseTimer;
        
        public OpFlyoutPanel()
        {
            contentPadding = DefContentPadding;
            this.wasShown = false;
            this.autoCloseTimer = new Timer();
            // Matches the DefaultValue attribute on PersistenceMode, so the designer does not
            // serialize the default.
            this.PersistenceMode = ControlSettingPersistenceMode.Always;
            autoCloseTimer.Tick += AutoCloseTimer_Tick;
        }
        
        [Description("Contains the FlyoutPanel's view and behavior options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Options")]
        public new OpFlyoutPanelOptions Options
        {
            // The cast holds because CreateFlyoutPanelOptions returns OpFlyoutPanelOptions; the
            // same pattern backs the other new-typed properties below.
            get { return (OpFlyoutPanelOptions) base.Options; }
        }

        protected override FlyoutPanelOptions CreateFlyoutPanelOptions()
        {
            return new OpFlyoutPanelOptions();
        }

        [Description("Provides access to the settings applied to the current FlyoutPanel displayed as a beak form."),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DXCategory("Options")]
        public new OpBeakPanelOptions OptionsBeakPanel
        {
            get { return (OpBeakPanelOptions) base.OptionsBeakPanel; }
        }

        protected override BeakPanelOptions CreateBeakPanelOptions()
        {
            return new OpBeakPanelOptions(this);
        }

        [DXCategory("Options")]
        [Description("Provides access to the set of options applied to the built-in button panel.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpFlyoutPanelButtonOptions OptionsButtonPanel
        {
            get { return (OpFlyoutPanelButtonOptions) base.OptionsButtonPanel; }
        }

        protected override FlyoutPanelButtonOptions CreateButtonPanelOptions()
        {
            return new OpFlyoutPanelButtonOptions(this);
        }

        protected new FlyoutPanelPainter PanelPainter
        {
            get { return (OpFlyoutPanelPainter) base.PanelPainter; }
        }

        protected override FlyoutPanelPainter CreatePanelPainter()
        {
            return new OpFlyoutPanelPainter();
        }

        protected new OpFlyoutPanelViewInfo PanelViewInfo
        {
            get { return (OpFlyoutPanelViewInfo) base.PanelViewInfo; }
        }

        protected override FlyoutPanelViewInfo CreatePanelViewInfo()
        {
            return new OpFlyoutPanelViewInfo(this);
        }

        protected new OpFlyoutButtonPanelControl ButtonPanel
        {
            get { return (OpFlyoutButtonPanelControl) base.ButtonPanel; }
        }

        protected override ButtonsPanelControl CreateButtonsPanel()
        {
            return new OpFlyoutButtonPanelControl(this);
        }

        protected override FlyoutPanelToolForm CreateFlyoutPanelBeakFormInstance(Control owner, FlyoutPanel content,
            BeakFlyoutPanelOptions beakOptions)
        {
            return new OpFlyoutPanelBeakForm(owner, content, beakOptions);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Only panels still on the default look and feel are changed, so an explicitly set
            // skin is kept.
            if (!DesignModeCheck.DesignMode && this.LookAndFeel.UseDefaultLookAndFeel)
            {
                this.LookAndFeel.SkinName = "Office 2016 Colorful";
                this.LookAndFeel.UseDefaultLookAndFeel = false;
            }
        }

        protected override void OnShown(FlyoutPanelEventArgs e)
        {
            // Stopped first, so a countdown left over from an earlier show cannot close this one
            // early.
            this.autoCloseTimer.Stop();
            base.OnShown(e);

            // A timeout of zero or less disables auto-close; otherwise the value is in
            // milliseconds.
            if (Options.AutoCloseTimeout > 0)
            {
                autoCloseTimer.Interval = Options.AutoCloseTimeout;
                autoCloseTimer.Start();
            }
        }

        internal static Color GetDefaultBackColor() => defaultBackColor;

        internal static Color GetAccentColor() => defaultBorderColor;

        protected override AppearanceDefault CreateDefaultAppearance()
        {
            var def = base.CreateDefaultAppearance();
            def.BackColor = GetDefaultBackColor();
            return def;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // At design time, a content panel added with the default border is switched to no
            // border.
            if (DesignModeCheck.DesignMode)
            {
                var controlContentPanel = GetContentPanel();
                if (controlContentPanel == e.Control && controlContentPanel.BorderStyle == BorderStyles.Default)
                {
                    controlContentPanel.BorderStyle = BorderStyles.NoBorder;
                }
            }
        }

        /// <summary>
        /// The button panel reads this through the owner interface to decide whether to show a
        /// close button.
        /// </summary>
        bool IFlyoutButtonPanelOwner.ShowCloseButton
        {
            get { return this.OptionsButtonPanel.ShowCloseButton; }
        }

        internal void RefreshButtonPanel()
        {
            // Lets other code make the button panel pick up a changed ShowCloseButton.
            this.ButtonPanel.UpdateCloseButton();
        }

        protected override void OnButtonClick(FlyoutPanelButtonClickEventArgs e)
        {
            base.OnButtonClick(e);
            if (OpFlyoutPanelButtons.IsCloseButton(e.Button))
            {
                // Marked before hiding, so the saved settings record that the user closed the
                // panel.
                this.wasShown = true;
                base.HidePopup(true);
            }
        }

        /// <summary>
        /// Makes the base method callable from the Op helper types in this assembly.
        /// </summary>
        protected internal new FlyoutPanelButtonPanelLocation GetButtonPanelLocation()
        {
            return base.GetButtonPanelLocation();
        }

        [Category("Layout")]
        [Description("Padding zawartości panelu.")]
        public Padding ContentPadding
        {
            get
            {
                return this.contentPadding;
            }

            set
            {
                // Nothing happens when the same padding is assigned again.
                if (value != this.contentPadding)
                {
                    this.contentPadding = value;
                    // Before the handle exists, or when adjusting is off, the new value is only
                    // stored.
                    if (base.IsHandleCreated && this.AllowAdjustContentPaddings)
                    {
                        this.UpdateContentPaddingsCore();
                    }
                }
            }
        }

        /// <summary>
        /// Found by the designer by name, together with ResetContentPadding.
        /// </summary>
        private bool ShouldSerializeContentPadding()
        {
            return ContentPadding != DefContentPadding;
        }

        private void ResetContentPadding()
        {
            ContentPadding = DefContentPadding;
        }

        /// <summary>
        /// Hidden from the property grid; ContentPadding is the setting meant to be edited.
        /// </summary>
        [Browsable(false)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Always)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get => controlSettingPersistenceMode;
            set => controlSettingPersistenceMode = value;
        }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Stored as the bool's string, "True" or "False".
            settings.Default = this.WasShown.ToString();
        }
        
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Reads the same default slot; a missing or unreadable value gives false.
            this.WasShown = settings.GetBoolean(string.Empty, false);
        }

        /// <summary>
        /// Throws on a null item. It returns without showing anything when the item has no links or
        /// no visible link.
        /// </summary>
        public void ShowBeakFormOnRibbon(BarItem ribbonItem, bool _doNotSelectPage = false)
        {
            if(ribbonItem == null) throw new ArgumentNullException(nameof(ribbonItem));

            if(ribbonItem.Links == null || ribbonItem.Links.Count == 0) return;

            var link = ribbonItem.FirstVisibleLink();
            if(link == null) return;
            
            var ribbon = link.GetRibbon();
            var page = link.GetPage();

            if(ribbon != null && page != null)
            {
                // The item's ribbon page is selected so the item is on screen, unless the caller
                // opts out.
                if(!_doNotSelectPage)
                    ribbon.SelectedPage = page;
            }

            // Example: link bounds at (100, 20) sized 40x30 give the point (120, 50), the centre
            // of the item's bottom edge.
            var rect = link.ScreenBounds;

            Point point = new Point(rect.Location.X, rect.Location.Y);
            point.Offset(rect.Width / 2, rect.Height);

            var oldbeak = this.OptionsBeakPanel.BeakLocation;
            // The beak is forced to the top so it points up at the item. The finally block
            // restores the caller's setting even if showing throws.
            this.OptionsBeakPanel.BeakLocation = BeakPanelBeakLocation.Top;
            try
            {
                base.ShowBeakForm(point);
            }
            finally
            {
                this.OptionsBeakPanel.BeakLocation = oldbeak;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WasShown
        {
            get
            {
                return this.wasShown;
            }
            set
            {
                this.wasShown = value;
            }
        }

        private void AutoCloseTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first, so each show closes at most once.
            this.autoCloseTimer.Stop();

            // The user may already have closed the popup before the timeout.
            if (base.IsPopupOpen)
            {
                base.HidePopup();
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
    }
}
