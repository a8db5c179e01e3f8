/*
 * Builds on a DevExpress popup container editor and acts as a button that opens its popup. It adds
 * the same two-source background image handling as the other Op controls. It also provides
 * read-only support with its own change event, a lock that stops selection and mouse handling, and
 * pass-through members for the edit-value, naming and error interfaces. The static constructor
 * registers OpPopupButtonRepositoryItem, so Properties can expose the repository item under that
 * type. During validation a nesting counter blocks changes to IsModified: OnValidating raises the
 * counter around the base call, and the IsModified setter applies a value only when the counter is
 * zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Contracts2;
using Optima.Common.Logic;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Controls.Infrastructure.Accessibility;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IDefaultActionPerformer = Optima.Common.View.WinForms.Controls.IDefaultActionPerformer;
using IEditValueControl = Optima.Common.View.WinForms.Controls.IEditValueControl;
using IEnterSensitiveControl = Optima.Common.View.WinForms.Controls.IEnterSensitiveControl;
using IErrorControl = Optima.Common.View.WinForms.Controls.IErrorControl;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
using IReadOnlySupportExtended = Optima.Common.View.WinForms.Controls.IReadOnlySupportExtended;
namespace Priteno.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpPopupButton 
        : PopupContainerEdit, IDefaultActionPerformer, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IEnterSensitiveControl, IEditValueControl, ILockable, IErrorControl
    {
        #region Fields

        /// <summary>
        /// Shared image manager singleton; every background image member delegates resolution,
        /// serialization and clearing to it.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager m_remoteImageManager;
        
        /// <summary>
        /// Backing field for EnterProcess; this class only stores it.
        /// </summary>
        private bool m_enterProcess;
        /// <summary>
        /// Lock state behind ILockable.Locked; its setter also changes the control styles.
        /// </summary>
        private bool m_locked;
        /// <summary>
        /// Name of the global resource shown as the background, or null after a direct image
        /// assignment.
        /// </summary>
        private string m_bgImageFromGlobalResource;

        /// <summary>
        /// Single key shared by all instances; each control keeps its own handler list under this
        /// key in its Events collection.
        /// </summary>
        private static readonly object m_evReadOnlyChanged;

        /// <summary>
        /// Backing field for TabStopWhenEditable; this class only stores it.
        /// </summary>
        private bool m_tabStopWhenEditable = true;

        /// <summary>
        /// Depth of active OnValidating calls; IsModified assignments take effect only while it is
        /// zero.
        /// </summary>
        private int m_unsubscribeCounter = 0;

        #endregion

        /// <summary>
        /// Runs once per type before first use, so the key exists and the repository item is
        /// registered before any instance is built.
        /// </summary>
        static OpPopupButton()
        {
            m_evReadOnlyChanged = new object();
            OpPopupButtonRepositoryItem.Register();
        }

        public OpPopupButton()
        {
            this.m_remoteImageManager = OpImageFromGlobalResourceManager.Instance;
            m_enterProcess = false;
            m_locked = false;
            this.m_bgImageFromGlobalResource = null;
            this.m_tabStopWhenEditable = true;

            // Constructed for its effect on this control; no reference to it is kept here.
            new PasteNativeWindow(this);
        }

        [Category("Properties"),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpPopupButtonRepositoryItem Properties
        {
            // Uses as, so it yields null if the repository item is not an
            // OpPopupButtonRepositoryItem.
            get { return base.Properties as OpPopupButtonRepositoryItem; }
        }

        public override string EditorTypeName
        {
            // The name the editor reports as its type; it matches the class name.
            get { return "OpPopupButton"; }
        }

        #region IDefaultActionPerformer Members

        /// <summary>
        /// Opens the popup when it is closed and reports true; when the popup is already open it
        /// does nothing and returns false.
        /// </summary>
        public bool PerformDefaultAction()
        {
            if (!IsPopupOpen)
            {
                DoShowPopup();
                return true;
            }
            return false;
        }

        #endregion

        #region IGlobalResourceBackgroundImage Members

        [Description("Gets or sets the background image from local resources")]
        [Category("Appearance"), DefaultValue(null), Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                return this.m_remoteImageManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // A direct image clears the resource name, so the name always describes the image
                // actually shown.
                base.BackgroundImage = value;
                this.m_bgImageFromGlobalResource = null;
            }
        }

        [Localizable(true)]
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance"), DefaultValue(null), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string BackgroundImage
        {
            get
            {
                return this.m_bgImageFromGlobalResource;
            }
            set
            {
                this.m_bgImageFromGlobalResource = value;
                // The name is kept even when the resource lookup finds no image.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            // Unlike the panel, this control reads and writes the base BackgroundImage directly.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            get
            {
                // What is persisted for the image is decided by the manager from this control's
                // state.
                return this.m_remoteImageManager.GetBackgroundImageSerialized(this);
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // Passed by reference so the manager can reset the stored name in place.
            this.m_remoteImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this.m_bgImageFromGlobalResource);
        }

        #endregion

        #region IReadOnlySupport Members

        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            // Handlers are kept in the component's Events list rather than in a delegate field.
            add { Events.AddHandler(m_evReadOnlyChanged, value); }
            remove { Events.RemoveHandler(m_evReadOnlyChanged, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // Looks up this instance's handlers under the shared key; when none are attached,
            // nothing is invoked.
            EventHandler eh = Events[m_evReadOnlyChanged] as EventHandler;
            if (eh != null)
                eh(this, e);
        }

        [Description("Tryb tylko do odczytu.")]
        [Category("Behavior"), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get
            {
                // Delegates to the repository item, which holds the actual read-only state.
                return Properties.ReadOnly;
            }
            set
            {
                // The event is raised only on a real change, so assigning the current value again
                // raises nothing.
                if (ReadOnly != value)
                {
                    Properties.ReadOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [Category("Behavior"), DefaultValue(true)]
        public bool TabStopWhenEditable
        {
            get { return m_tabStopWhenEditable; }
            set
            {
                // Only stores the value; nothing in this class applies it to TabStop.
                if (m_tabStopWhenEditable != value)
                {
                    m_tabStopWhenEditable = value;
                }
            }
        }
        #endregion

        #region IEnterSensitiveControl Members

        [Category("Behavior"), DefaultValue(false)]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            get { return m_enterProcess; }
            set { m_enterProcess = value; }
        }

        #endregion

        #region IEditValueControl Members

        bool ILockable.Locked
        {
            get { return m_locked; }
            set
            {
                // The styles follow the flag: locking clears Selectable and UserMouse, and
                // unlocking sets them again.
                m_locked = value;
                SetStyle(ControlStyles.Selectable, !m_locked);
                SetStyle(ControlStyles.UserMouse, !m_locked);
            }
        }
        #endregion

        [Category("Data"), Description("Po zmianie EditValue")]
        public new event EventHandler AfterEditValueChanged
        {
            // Handlers are attached to the repository item's event, not to the control.
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }

        #region Modified
        public override bool IsModified
        {
            get { return base.IsModified; }
            // Assignments made while validation is running are dropped; outside validation the
            // value passes through to the base.
            set { if (IsUnsubscribedModified) base.IsModified = value; }
        }
        #endregion

        #region EditValueChanged issues
        private bool IsUnsubscribedModified
        {
            // True only when no OnValidating call is in progress.
            get { return m_unsubscribeCounter == 0; }
        }

        private void Unsubscribe()
        {
            m_unsubscribeCounter++;
        }

        private void Subscribe()
        {
            m_unsubscribeCounter--;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // Example: the counter goes 0 to 1, any IsModified assignment during the base
            // validation is ignored, and finally brings it back to 0. Because it is a counter,
            // nested calls each add one and only the outermost exit re-enables assignment.
            Unsubscribe();

            try
            {
                base.OnValidating(e);
            }
            finally
            {
                // In finally, so the counter is restored even when a validation handler throws;
                // otherwise IsModified would stay frozen.
                Subscribe();
            }
        }

        event EventHandler IEditValueView.EditValueChanged
        {
            add
            {
                // Forwards to the control's own EditValueChanged, so subscribing through the
                // interface attaches to the same event.
                EditValueChanged += value;
            }
            remove
            {
                EditValueChanged -= value;
            }
        }

		bool IEditValueView.Visible 
        { 
            get
            {
                return Visible;
            }
        }
        #endregion

        #region INamedValue Member
        string INamedValue.Name
        {
            get
            {
                // Reports the control's Name.
                return this.Name;
            }
        }
        #endregion

        #region IErrorControl Members

        string IErrorControl.ErrorText
        {
            get
            {
                // Pass-through to the editor's ErrorText, so validation code can set and clear the
                // error text through the interface.
                return this.ErrorText;
            }
            set
            {
                this.ErrorText = value;
            }
        }

        Image IErrorControl.ErrorIcon
        {
            get
            {
                return this.ErrorIcon;
            }
            set
            {
                this.ErrorIcon = value;
            }
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            // Forwards subscriptions to the editor's InvalidValue event.
            add { this.InvalidValue += value; }
            remove { this.InvalidValue -= value; }
        }

        #endregion
    }
}
