/*
 * Dock panel that switches between visible and auto-hide on Ctrl+Shift+G and installs its own
 * options and mouse handler. It saves and restores default layout settings through the
 * OpDockManager handed to SetManager; until then, the settings and version members only store
 * values or do nothing. A scale factor received in ScaleControl is recorded and applied to Size
 * only when ApplyLazyScale is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Components.Infrastructure;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.View;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Processes KeyDown
    /// </summary>
    [ToolboxItem(true)]
    public class OpDockPanel : DockPanel, IPersistDefaultSettings, ISettingVersionDependent
    {
        ControlSettingPersistenceMode persistenceMode;
        readonly LayoutHelper layoutHelper;
        OpDockManager opDockManager;
        Version version;

        /// <summary>
        /// Used to save privious scale factor
        /// </summary>
        private SizeF floatingWindowScaleFactors;

        /// <summary>
        /// Ctor
        /// </summary>
        public OpDockPanel()
        {
            // Both constructors set the same field defaults and then call InitOpDockPanel, so a
            // change here belongs in both.
            persistenceMode = ControlSettingPersistenceMode.SameAsParentView;
            layoutHelper = new LayoutHelper();
            version = null;
            floatingWindowScaleFactors = SizeF.Empty;

            InitOpDockPanel();
        }

        public OpDockPanel(bool craeateControlContainer, DockingStyle dock, DockManager dockManager)
            : base(craeateControlContainer, dock, dockManager)
        {
            persistenceMode = ControlSettingPersistenceMode.SameAsParentView;
            layoutHelper = new LayoutHelper();
            version = null;
            floatingWindowScaleFactors = SizeF.Empty;

            InitOpDockPanel();
        }

        public void ProcessKeyDown(KeyEventArgs e)
        {
            // Matches only this exact combination, with no other modifiers. Visible and AutoHide
            // swap; any other visibility is left as it is, but the key is still marked as handled.
            if (e.KeyData == (Keys.G | Keys.Shift | Keys.Control))
            {
                if (Visibility == DockVisibility.AutoHide)
                {
                    Visibility = DockVisibility.Visible;
                }
                else if (Visibility == DockVisibility.Visible)
                {
                    Visibility = DockVisibility.AutoHide;
                }

                e.Handled = true;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        private void InitOpDockPanel()
        {
            Options.Assign(new OpDockPanelOptions(this));
        }

        protected override DockPanelMouseHandler CreateMouseHandler()
        {
            return new OpDockPanelMouseHandler(this);
        }

        #region IPersistDefaultSettings Members

        /// <summary>
        /// The DefaultValue matches the constructor's initial value, so the designer leaves this
        /// property out of generated code unless it is changed.
        /// </summary>
        [System.ComponentModel.DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [System.ComponentModel.Category("Settings")]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return persistenceMode; }
            set { persistenceMode = value; }
        }

        /// <summary>
        /// The panel's default settings are its dock manager's layout (nothing is kept before SetManager).
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            if (opDockManager != null)
                settings.Default = layoutHelper.SaveLayout(opDockManager.SaveLayoutToStream);
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Does nothing before SetManager; otherwise the stored Default layout is restored
            // through the manager's stream method.
            if (opDockManager != null)
                layoutHelper.RestoreLayout(opDockManager.RestoreLayoutFromStream, settings.Default);
        }

        /// <summary>
        /// Opt setter
        /// </summary>
        public void SetManager(OpDockManager manager)
        {
            opDockManager = manager;
        }

        /// <summary>
        /// Write-only. The manager's LayoutVersion is set only while it is empty, so the first
        /// non-null version assigned after SetManager is kept. A null value writes an empty string,
        /// which leaves the version open for the next assignment.
        /// </summary>
        public Version Version
        {
            set
            {
                version = value;
                if (opDockManager != null && string.IsNullOrEmpty(opDockManager.LayoutVersion))
                {
                    opDockManager.LayoutVersion = value?.ToString() ?? string.Empty;
                }
            }
        }

        #endregion

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Keeps the latest factor, replacing any earlier one, for ApplyLazyScale.
            floatingWindowScaleFactors = factor;
        }

        public void ApplyLazyScale()
        {
            // SizeF.Empty means nothing is pending. The factor is cleared after it is applied
            // once, so repeated calls don't scale the panel again.
            if (this.floatingWindowScaleFactors != SizeF.Empty)
            {
                this.Size = this.Size.Scale(this.floatingWindowScaleFactors);
                this.floatingWindowScaleFactors = SizeF.Empty;
            }
        }

        /// <summary>
        /// The custom mouse handler is disposed, if it implements IDisposable, before the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            (this.MouseHandler as IDisposable)?.Dispose();
            base.Dispose(disposing);
        }
    }
}
