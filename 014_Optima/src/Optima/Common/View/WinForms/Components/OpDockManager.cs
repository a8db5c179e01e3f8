/*
 * Extends the DevExpress DockManager so that one static switch, AllowAnimation, turns docking
 * animations off or on for every manager that has run Init and not yet been disposed. Changing the
 * switch raises a static event that each such manager subscribed to. Its ApplyAnimation then
 * either saves the current fade frame count and auto-hide speed into instance fields and overrides
 * them with 0 and 100000, or writes the saved values back. Panels are created as OpDockPanel and
 * layout options as OpDockLayoutSerializationOptions. After EndInit the panels receive the
 * manager, and after loading they apply their lazy scale.
 */
using System;
using DevExpress.XtraBars.Docking;
using Optima.Common.View.WinForms.Components.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components {
    public class OpDockManager : DockManager {
        static bool allowAnimation = true;

        /// <summary>
        /// Shared by all instances. A manager stays subscribed from Init until Dispose, and the
        /// static delegate keeps it reachable in the meantime.
        /// </summary>
        static event EventHandler AllowAnimationChanged;

        public static bool AllowAnimation {
            get { return allowAnimation; }
            set {
                // Setting the current value again raises nothing. Without this, a second disable
                // would save the already overridden values over the original ones.
                if (AllowAnimation == value)
                    return;
                allowAnimation = value;
                if (AllowAnimationChanged != null)
                    AllowAnimationChanged(null, EventArgs.Empty);
            }
        }

        public OpDockManager() {
            Init();
        }

        public OpDockManager(System.ComponentModel.IContainer container)
            : base(container) {
            Init();
        }

        public OpDockManager(System.Windows.Forms.ContainerControl containerControl)
            : base(containerControl) {
            Init();
        }

        void Init() {
            AllowAnimationChanged += OnAllowAnimationChanged;
            // A manager created while animation is off needs the override at once. While animation
            // is on, its current settings are left untouched and nothing is saved yet.
            if (!AllowAnimation)
                ApplyAnimation();
        }

        void OnAllowAnimationChanged(object sender, EventArgs e) {
            ApplyAnimation();
        }

        /// <summary>
        /// Values are saved only on disable. With AutoHideSpeed 5, turning animation off stores 5
        /// in hideAnimation and sets 100000, and turning it on writes 5 back. A restore therefore
        /// follows a disable that filled the fields.
        /// </summary>
        void ApplyAnimation() {
            if (!AllowAnimation) {
                hideAnimation = AutoHideSpeed;
                frames = DockModeVS2005FadeFramesCount;
            }
            DockModeVS2005FadeFramesCount = AllowAnimation ? frames : 0;
            AutoHideSpeed = AllowAnimation ? hideAnimation : 100000;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Removes the instance from the static event so that later switches no longer
                // reach a disposed manager.
                AllowAnimationChanged -= OnAllowAnimationChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hold the auto-hide speed and fade frame count as they were before the last disable.
        /// </summary>
        int hideAnimation;
        int frames;

        protected override DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer) {
            return new OpDockPanel(createControlContainer, dock, this);
        }

        protected override LayoutSerializationOptions CreateSerializationOptions() {
            return new OpDockLayoutSerializationOptions();
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [DevExpress.XtraEditors.DXCategory("Behavior")]
        public new OpDockLayoutSerializationOptions SerializationOptions {
            get { return (OpDockLayoutSerializationOptions)base.SerializationOptions; }
        }

        public override void EndInit() {
            base.EndInit();
            // The foreach casts every entry to OpDockPanel, so all panels here are expected to be
            // of the type CreateDockPanel produces.
            foreach (OpDockPanel panel in Panels)
                panel.SetManager(this);
            foreach (OpDockPanel panel in RootPanels)
                panel.SetManager(this);
        }

        protected override void UnsafeOnLoaded() {
            base.UnsafeOnLoaded();
            // Unlike EndInit, entries that are not OpDockPanel are skipped rather than cast.
            foreach (var panel in Panels) {
                var opPanel = panel as OpDockPanel;
                if (opPanel != null)
                    opPanel.ApplyLazyScale();
            }
        }
    }
}
