/*
 * Extends the DevExpress panel with a background image and a size lock used on the design surface.
 * The image can come from a named global resource or be set directly. Every image property goes
 * through the shared OpImageFromGlobalResourceManager instance, and the resource name is kept in
 * one field that is cleared whenever an image is assigned directly. SetResizeLocked records the
 * current size, location and parent and hooks LocationChanged and ParentChanged. While the lock
 * holds, OnSizeChanged forces the size back and the two handlers move the panel back under its
 * recorded parent if it is re-parented. Unlocking unhooks the handlers, and OnSizeChanged stops
 * restoring the size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Customization;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Settings.Customization;
using Priteno.Common.View.WinForms.Design.Controls;
using System.Drawing.Design;
using Priteno.Common.View.WinForms.Design.Editors;

// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using ICustomizable = Customization.ICustomizable;
using ICustomizationGuard = CustomizationGuards.ICustomizationGuard;
using IShiftableOnDesignSurface = Optima.Common.View.WinForms.Settings.Customization.IShiftableOnDesignSurface;
using OpPanelInDesign = Optima.Common.View.WinForms.Design.Controls.OpPanelInDesign;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpPanel
        : PanelControl, IGlobalResourceBackgroundImage, IShiftableOnDesignSurface, ICustomizable, IManagedByRollableControl, ICustomizationGuard
    {
        #region Fields

        /// <summary>
        /// Shared singleton that resolves, serializes and clears image state for this panel; it is
        /// taken from Instance, not created per control.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager m_remoteImageManager;

        /// <summary>
        /// Name of the global resource the current image was loaded from, or null when the image
        /// was assigned directly or never set.
        /// </summary>
        private string m_backgroundImageFromGlobalResource;

        /// <summary>
        /// While true, OnSizeChanged puts the size back to m_resizeUnlockSize; only SetResizeLocked
        /// changes it.
        /// </summary>
        private bool m_sizeLocked;

        /// <summary>
        /// Backing field for NotDisableInCustomization; nothing else in this class reads it.
        /// </summary>
        private bool m_notDisableInCustomization;
        
        /// <summary>
        /// Size captured when the lock was taken; the value every resize is undone to while locked.
        /// </summary>
        private Size m_resizeUnlockSize;

        /// <summary>
        /// Armed by unlock_ParentChanged when the panel lands under a different parent; the next
        /// LocationChanged consumes it and restores parent and position.
        /// </summary>
        private bool m_needLocate;
        /// <summary>
        /// Position to restore after a re-parent; refreshed on every ordinary move while locked, so
        /// it follows the last position under the recorded parent.
        /// </summary>
        private Point m_locationBeforeReload;
        private Control m_parentBeforeReload;

        #endregion

        public OpPanel()
        {
            m_sizeLocked = false;
            m_needLocate = false;

            this.m_remoteImageManager = OpImageFromGlobalResourceManager.Instance;
            this.m_backgroundImageFromGlobalResource = null;

            m_notDisableInCustomization = false;
        }

        /// <summary>
        /// Only arms the restore and does not move the panel, because the new parent usually
        /// assigns a location right after; a null parent (removal) does not arm it.
        /// </summary>
        private void unlock_ParentChanged(object sender, EventArgs e)
        {
            if (Parent != null && !ReferenceEquals(Parent, m_parentBeforeReload))
            {
                m_needLocate = true;
            }
        }

        /// <summary>
        /// Example: locked at (10,20) under P, the panel is moved under Q, so the flag is armed;
        /// the location change that follows sets Parent back to P and Location to (10,20), then
        /// disarms. An ordinary move to (30,20) under P just records (30,20).
        /// </summary>
        private void unlock_LocationChanged(object sender, EventArgs e)
        {
            if (m_needLocate)
            {
                Parent = m_parentBeforeReload;
                Location = m_locationBeforeReload;
                m_needLocate = false;
            }
            else
            {
                m_locationBeforeReload = Location;
            }
        }

        /// <summary>
        /// The base call runs first so the change is reported as usual; then a locked panel is set
        /// back, e.g. locked at 200x100 and dragged to 250x100, it returns to 200x100.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_sizeLocked)
            {
                Size = m_resizeUnlockSize;
            }
        }

        /// <summary>
        /// Hides the inherited image from the property grid and from designer serialization, so
        /// designers set it through the background image properties below.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new Image ContentImage
        {
            get
            {
                return base.ContentImage;
            }
            set
            {
                base.ContentImage = value;
            }
        }

        #region IGlobalResourceBackgroundImage Members

        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true), Category("Appearance"), DefaultValue(null)]
        [Description("Gets or sets the background image from local resources")]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                // The manager decides from this panel's state what to report as the locally set
                // image.
                return this.m_remoteImageManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // A direct assignment drops the resource name, so the name and the displayed image
                // never disagree about the image's source.
                base.ContentImage = value;
                this.m_backgroundImageFromGlobalResource = null;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Category("Appearance"), Description("Gets or sets the content image from remote resources"), DefaultValue(null)]
        public string BackgroundImage
        {
            get
            {
                return m_backgroundImageFromGlobalResource;
            }
            set
            {
                m_backgroundImageFromGlobalResource = value;
                // The name is stored before the lookup, so the name is kept even when the resource
                // lookup finds no image.
                base.ContentImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            // Works on Appearance.Image, a different property from the ContentImage that the other
            // image properties write.
            get { return Appearance.Image; }
            set { Appearance.Image = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true), DefaultValue(null), Browsable(false)]
        public Image BackgroundImageSerialized
        {
            get
            {
                // Serialized form of the image, hidden from the grid; the manager decides what is
                // persisted for this panel.
                return this.m_remoteImageManager.GetBackgroundImageSerialized(this);
            }
            set
            {
                base.ContentImage = value;
            }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The field is passed by reference so the manager can reset the stored resource name
            // itself; clearImage is handed on unchanged.
            m_remoteImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref m_backgroundImageFromGlobalResource);
        }

        #endregion

        #region IShiftableOnDesignSurface Members

        #region IShiftableOnDesignSurface Members

        public void SetResizeLocked(bool lockedResize)
        {
            // Does nothing while the parent is an OpGroup, in either direction, so an existing
            // lock or unlock state stays as it is.
            if (!(Parent is OpGroup))
            {
                m_sizeLocked = lockedResize;
                if (m_sizeLocked)
                {
                    // The size, location and parent are recorded before the handlers are hooked,
                    // so the first event already compares against this snapshot.
                    m_resizeUnlockSize = Size;
                    m_locationBeforeReload = Location;
                    m_parentBeforeReload = Parent;
                    LocationChanged += unlock_LocationChanged;
                    ParentChanged += unlock_ParentChanged;
                }
                else
                {
                    // Unlocking only unhooks the handlers; the recorded snapshot stays but is no
                    // longer used, because OnSizeChanged checks m_sizeLocked.
                    LocationChanged -= unlock_LocationChanged;
                    ParentChanged -= unlock_ParentChanged;
                }
            }
        }

        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public object CustomizationInstance
        {
            // Each read builds a new OpPanelInDesign, so callers get a fresh design-time object
            // every time.
            get { return new OpPanelInDesign(); }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NotDisableInCustomization
        {
            get { return m_notDisableInCustomization; }
            set { m_notDisableInCustomization = value; }
        }
        #endregion
    }
}
