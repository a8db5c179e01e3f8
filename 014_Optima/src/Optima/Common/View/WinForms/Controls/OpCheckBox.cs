/*
 * A DevExpress check editor that keeps its value in EditValue as 0 or 1 (0 unchecked, 1 checked)
 * and pushes it to its data binding on every property change. Through an extender it can set the
 * state of other controls on the form depending on whether it is checked; those states are
 * re-applied when the box becomes editable again or is enabled. Read-only changes made in code are
 * remembered apart from those made by customization, so the earlier value can be read back. It
 * also resolves background images from resources, forwards many interface members to the base
 * editor, and blocks IsModified writes while validation runs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.View;
using BooleanEditing;
using Customization;
using Contracts2;
using ControlStateBinding;
using OpCheckBoxDesign;

using ICheckBoxView = CheckBoxes.ICheckBoxView;
using ICustomizable = Customization.ICustomizable;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem(true)]
	[DebuggerDisplay("OpCheckBox = {Name} {Checked}")]
	[ProvideProperty("StateOnChecked", typeof(System.Windows.Forms.Control))]
	public class OpCheckBox: DevExpress.XtraEditors.CheckEdit, IDefaultActionPerformer, IGlobalResourceBackgroundImage, ICustomizationReadOnlySupport, IReadOnlySupport, ICustomizable, IExtenderProvider, ISupportInitialize, Infrastructure.IFilterElementControl,
        IEditValueControl, IEditValueView, INamedValue, IBooleanValueEditor, ICheckBoxView, IErrorControl, ILockable,
        Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings
	{
		/// <summary>
		/// Shared resolver instance that every background-image property below delegates to.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager opImageFromGlobalResourceManager;
		/// <summary>
		/// Keeps the binding on EditValue written back on each property change; created after
		/// EditValue is set to 0 and disposed in Dispose.
		/// </summary>
		private readonly BindingEnforcer _bindingEnforcer;

		/// <summary>
		/// Backing value for ILockable.Locked; the setter also switches the control styles.
		/// </summary>
		private bool _isLocked;
		/// <summary>
		/// Resource key of the image set through BackgroundImage; set to null when an image is
		/// assigned through BackgroundImageFromLocalResource.
		/// </summary>
		private string _backgroundImage;
	    
		/// <summary>
		/// Key under which ReadOnlyChanged handlers are stored in the control's Events list.
		/// </summary>
		private static readonly object EventReadOnlyChanged         = new object();

		/// <summary>
		/// Last read-only value set through the ReadOnly property; SetReadOnlyByCustomization never
		/// overwrites it.
		/// </summary>
		private bool _readonlyBeforeCustomization;

		/// <summary>
		/// Holds the per-control StateOnChecked values and applies them to the other controls.
		/// </summary>
		private readonly ControlStateExtender checkBoxStateManager;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ControlSettingPersistenceMode _persistenceMode;
		/// <summary>
		/// Runs once, before the first instance is created, and registers the repository item and
		/// the default value types for this control.
		/// </summary>
		static OpCheckBox()
		{
			OpCheckBoxRepositoryItem.Register();
			DefaultRegistrationInfo<System.Windows.Forms.Control, object>.Register(typeof(OpCheckBox), 0);
                    DefaultRegistrationInfo<System.Windows.Forms.Control, Logic.DynamicParametersLanguage.DynamicVariableValueType>.Register(typeof(OpCheckBox), Logic.DynamicParametersLanguage.DynamicVariableValueType.Boolean);
		}

        /// <summary>
        /// Nesting counter for validation: while it is above zero, writes to IsModified are
        /// ignored.
        /// </summary>
        int BuylockCount;
		/// <summary>
		/// The order matters: EditValue gets its 0 default before the binding enforcer attaches to
		/// it.
		/// </summary>
		public OpCheckBox()
		{
			opImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;

			_isLocked = false;
			_backgroundImage = null;
			_readonlyBeforeCustomization = false;
	        
			// Matches the DefaultValue(0) attribute on EditValue, so the designer does not
			// serialize the initial value.
			EditValue = 0; // 0 - unchaked, 1 - checked
			_bindingEnforcer = new BindingEnforcer(this, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, "EditValue");

			checkBoxStateManager = new ControlStateExtender(this);
            // Matches the DefaultValue(Never) attribute on PersistenceMode.
            PersistenceMode = ControlSettingPersistenceMode.Never;
		}
	    
		public override string EditorTypeName { get { return "OpCheckBox"; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category(@"Properties")]
		public OpCheckBoxRepositoryItem Properties { get { return base.Properties as OpCheckBoxRepositoryItem; } }

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		public override object EditValue { get { return base.EditValue; } set { base.EditValue = value; } }

		protected override System.Windows.Forms.Padding DefaultMargin { get { return OptimaLayout.DefaultEditorMargin; } }

		/// <summary>
		/// AutoSize follows Properties.AutoWidth only when the control is not anchored to the
		/// bottom; a bottom-anchored box keeps its current AutoSize.
		/// </summary>
		protected override void OnLoaded()
		{
			if ((Anchor & System.Windows.Forms.AnchorStyles.Bottom) == 0)
			{
				AutoSize = Properties.AutoWidth;
			}
			base.OnLoaded();
		}

		#region IDefaultActionPerformer Members

		/// <summary>
		/// Toggles the check mark and always reports the action as handled.
		/// </summary>
		public bool PerformDefaultAction()
		{
			Checked = !Checked;
			return true;
		}
		#endregion

		#region IGlobalResourceBackgroundImage

		/// <summary>
		/// Local image resource support: image kind of 'Resources.Bitmaps48x48+myImage', path to a resource file + image name including subdirectory paths
		/// </summary>
		[Description(@"Gets or sets the background image from local resources")]
		[Category(@"Appearance")]
		[DefaultValue(null)]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public System.Drawing.Image BackgroundImageFromLocalResource { get { return opImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this); } set { base.BackgroundImage = value; _backgroundImage = null; } }

		/// <summary>
		/// Remote image resource support: image kind of 'Resources.Bitmaps48x48.myImage', remote saved and managed image path
		/// </summary>
		[Description(@"Gets or sets the background image from remote resources")]
		[Category(@"Appearance")]
		[DefaultValue(null)]
		[Localizable(true)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string BackgroundImage { get { return _backgroundImage; } set { _backgroundImage = value; base.BackgroundImage = ResourceManager.GetImage(value); } }

        /// <summary>
        /// Exposes the raw base image read-only in the property grid; it is hidden from
        /// serialization because the other image properties carry it.
        /// </summary>
        [Description(@"Background image shown on control")]
		[Category(@"Appearance")]
        [ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Image BackgroundImageBase { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

		/// <summary>
		/// Serializable image resource support: remote saved image kind of 'Resources.Bitmaps48x48.myImage' is loaded from repository, else is copy of the original image enhanced with resource support
		/// </summary>
		[DefaultValue(null)]
		[Localizable(true)]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public System.Drawing.Image BackgroundImageSerialized { get { return opImageFromGlobalResourceManager.GetBackgroundImageSerialized(this); } set { base.BackgroundImage = value; } }

		/// <summary>
		/// _backgroundImage is passed by ref so the manager can reset the stored resource key
		/// together with the image.
		/// </summary>
		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			opImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _backgroundImage);
		}

		#endregion

		#region IReadonOnlySupport Members

		/// <summary>
		/// Handlers are kept in the shared Events list rather than in a field of their own.
		/// </summary>
		[Category( "Behavior" )]
		[Description( @"Tryb tylko do odczytu został zmieniony." )]
		public event EventHandler ReadOnlyChanged {
			add { this.Events.AddHandler( EventReadOnlyChanged, value ); }
			remove { this.Events.RemoveHandler( EventReadOnlyChanged, value ); }
		}
		/// <summary>
		/// Raises the event only when at least one handler is registered.
		/// </summary>
		protected void OnReadOnlyChanged( EventArgs e )
		{
			EventHandler handler = this.Events[ EventReadOnlyChanged ] as EventHandler;
			if( handler != null )
				handler( this, e );
		}

        /// <summary>
        /// Returns value indicating whether the control is in readonly mode.
        /// </summary>
		[DefaultValue(false)]
        [Category("Behavior")]
        [Description(@"Tryb tylko do odczytu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
		public bool ReadOnly {
			get { return this.Properties.ReadOnly; }
			set { ReadOnlyBoleanValue( value, false ); }
		}
		
		/// <summary>
		/// The flag tells the caller apart. The ReadOnly setter passes false, which records the
		/// value in _readonlyBeforeCustomization. Customization passes true, which leaves the
		/// recorded value alone. For example, ReadOnly = true followed by
		/// SetReadOnlyByCustomization(false) leaves the control editable while
		/// ReadOnlyBeforeCustomization stays true.
		/// </summary>
		private void ReadOnlyBoleanValue( bool value, bool assignReadOnlyBeforeCustomization ) {
			if( !assignReadOnlyBeforeCustomization ) {
				_readonlyBeforeCustomization = value;
			}

			// No work and no event when the value does not change, so repeated sets do not raise
			// ReadOnlyChanged.
			if( this.Properties.ReadOnly != value ) {
				this.Properties.ReadOnly = value;
				
                // States are re-applied only when the box becomes editable, so the controlled
                // controls follow its current check state again.
                if (!value)
                {
                    checkBoxStateManager.ApplyStates(); 
                }

				OnReadOnlyChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// When the box becomes enabled, it pushes its states to the controlled controls again;
		/// disabling it changes nothing here.
		/// </summary>
		protected override void OnEnabledChanged( EventArgs e )
		{
			base.OnEnabledChanged( e );
			if( Enabled ) {
				checkBoxStateManager.ApplyStates();
			}
		}

		#endregion
		#region ICustomizationReadOnlySupport Members
		/// <summary>
		/// Lets customization code read the value last set through ReadOnly.
		/// </summary>
		[Browsable( false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool ReadOnlyBeforeCustomization { get { return _readonlyBeforeCustomization; } }

		/// <summary>
		/// Sets the read only by customization.
		/// </summary>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void SetReadOnlyByCustomization( bool value ) {

			// Passing true keeps _readonlyBeforeCustomization unchanged.
			ReadOnlyBoleanValue( value, true );
		}
		/// <summary>
		/// Each read returns a new DesignTimeOpCheckBox instance.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object CustomizationInstance { get { return new DesignTimeOpCheckBox(); } }

		#endregion

		/// <summary>
		/// Wyklucza ustawienie dla sterowanych kontrolek trybu Editable jeżeli sama jest w trybie Readonly
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Wyklucza ustawienie dla sterowanych kontrolek trybu Editable jeżeli sama jest w trybie Readonly")]
		[RefreshProperties(RefreshProperties.All)]
		public bool DoNotEnableIfParentIsReadOnly { get { return checkBoxStateManager.ManageStates; } set { checkBoxStateManager.ManageStates = value; } }

        #region StateOnChecked

        /// <summary>
        /// Włącza zarządzanie stanem innych kontrolek przez CheckBoxa
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Włącza zarządzanie stanem innych kontrolek przez CheckBoxa")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowManageOtherControlsState { get { return checkBoxStateManager.IsActive; } set { checkBoxStateManager.IsActive = value; } }

        /// <summary>
		/// Ustawia stan w zależności od zaznaczenia CheckBox'a
		/// </summary>
		[Category("Stan dla CheckBox'ów")]
		[Description("Stan w zależności od zaznaczenia CheckBox'a")]
		public void SetStateOnChecked(System.Windows.Forms.Control control, StateOnChecked state)
		{
			// Together with GetStateOnChecked this forms the Get/Set pair for the StateOnChecked
			// property named in ProvideProperty.
			checkBoxStateManager.SetValue(control, state);
		}

		/// <summary>
		/// Stan w zależności od zaznaczenia CheckBox'a
		/// </summary>
		[Category("Stan dla CheckBox'ów")]
		[Description("Stan w zależności od zaznaczenia CheckBox'a")]
		public StateOnChecked GetStateOnChecked(System.Windows.Forms.Control control)
		{
			return checkBoxStateManager.GetValue(control);
		}

		/// <summary>
		/// The designer finds ShouldSerializeStateOnChecked and ResetStateOnChecked by name for the
		/// extended StateOnChecked property.
		/// </summary>
		private bool ShouldSerializeStateOnChecked(System.Windows.Forms.Control control)
		{
			return checkBoxStateManager.ShouldSerializeValue(control);
		}

		private void ResetStateOnChecked(System.Windows.Forms.Control control)
		{
			checkBoxStateManager.ResetValue(control);
		}

		#endregion

		/// <summary>
		/// The state manager decides which objects receive the StateOnChecked property.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			return checkBoxStateManager.IsOtherControl(extendee);
		}

		/// <summary>
		/// BeginInit and EndInit are forwarded so the state manager can tell when form
		/// initialization ends.
		/// </summary>
		public void BeginInit()
		{
			checkBoxStateManager.BeginInit();
		}

		public void EndInit()
		{
			checkBoxStateManager.EndInit();
		}

		#region IBooleanControl Members

		/// <summary>
		/// Reports Checked, not the 0/1 EditValue.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		bool IBooleanValueEditor.BooleanValue { get { return this.Checked; } }

		/// <summary>
		/// Through this interface, EditValueChanged subscribes to the base CheckedChanged event,
		/// not to the base EditValueChanged.
		/// </summary>
		[Browsable(false)]
        event System.EventHandler IBooleanValueEditor.EditValueChanged
        {
			add { base.CheckedChanged += value; }
			remove { base.CheckedChanged -= value; }
		}

		#endregion

		#region IFilterElementControl Members

	    /// <summary>
	    /// Key under which RefreshFiltering handlers are stored in the Events list.
	    /// </summary>
	    private static readonly object EventRefreshFiltering = new object();

		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
			add { this.Events.AddHandler( EventRefreshFiltering, value ); }
			remove { this.Events.RemoveHandler( EventRefreshFiltering, value ); }
		}

		/// <summary>
		/// Raises RefreshFiltering with RefreshFilteringEventArgs.Empty, and only when handlers
		/// exist.
		/// </summary>
		internal void RaiseRefreshFiltering()
        {
			EventHandler<RefreshFilteringEventArgs> handler = this.Events[ EventRefreshFiltering ] as EventHandler<RefreshFilteringEventArgs>;
			if( handler != null )
            {
				handler( this, RefreshFilteringEventArgs.Empty );
			}
		}

	    #endregion

	    /// <summary>
	    /// Releases the binding enforcer and the state manager before the base editor is disposed.
	    /// </summary>
	    protected override void Dispose( bool disposing )
		{
			_bindingEnforcer.Dispose();
			checkBoxStateManager.Dispose();
			base.Dispose( disposing );
		}

		#region ICommonCheckControl Members

		/// <summary>
		/// A locked box cannot take focus, and the UserMouse style is turned off as well; unlocking
		/// turns both styles back on.
		/// </summary>
		bool ILockable.Locked
        {
			get { return _isLocked; }
			set
            {
				_isLocked = value;
				base.SetStyle( System.Windows.Forms.ControlStyles.Selectable, !_isLocked );
				base.SetStyle( System.Windows.Forms.ControlStyles.UserMouse, !_isLocked );
			}
		}

        #endregion

        #region IPersistDefaultSettings members

        /// <summary>
        /// Czy zapamiętywać ustawienia dla kontrolki
        /// </summary>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode PersistenceMode { get => _persistenceMode; set => _persistenceMode = value; }

        /// <summary>
        /// Stores the current EditValue as text, for example "1" when checked.
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            settings.Default = this.EditValue.ToString();
        }

        /// <summary>
        /// Reads an Int32 under the empty key and falls back to the current EditValue cast to int.
        /// </summary>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            this.EditValue = settings.GetInt32(string.Empty, (int)this.EditValue);
        }        

        #endregion

        #region IPersist members

        /// <summary>
        /// Po zmianie EditValue
        /// </summary>
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event EventHandler AfterEditValueChanged
        {
            // Subscription goes directly to the repository item's event.
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }

        #endregion
        
        #region internal

        /// <summary>
        /// Makes the protected ProcessMnemonic callable from within the assembly.
        /// </summary>
        internal bool ProcessMnemonicKey( char mnemonic )
        {
            return ProcessMnemonic( mnemonic );
        }

        #endregion

        #region IControlModified

        /// <summary>
        /// Reads always pass through; writes are dropped while BuylockCount is above zero.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                return base.IsModified;
            }
            set
            {
                if (ControlModifiedChangingEnabled)
                    base.IsModified = value;
            }
        }
        /// <summary>
        /// The increment and the decrement wrap base validation, and the decrement sits in finally
        /// so that a throwing validator does not leave IsModified blocked.
        /// </summary>
        protected override void OnValidating( CancelEventArgs e ) {
            DisableControlModifiedChanging();

            try {
                base.OnValidating( e );
            }
            finally {
                EnableControlModifiedChanging();
            }
        }

        /// <summary>
        /// True only when no validation is currently running on this control.
        /// </summary>
        bool ControlModifiedChangingEnabled { get { return BuylockCount == 0; } }

        private void EnableControlModifiedChanging()
        {
            BuylockCount--;
        }

        private void DisableControlModifiedChanging()
        {
            BuylockCount++;
        }

        #endregion

        /// <summary>
        /// These explicit interface members forward to the matching base editor members.
        /// </summary>
        event EventHandler               IEditValueView.      EditValueChanged        { add { base.EditValueChanged += value;    } remove { base.EditValueChanged -= value; } }
        bool                             IEditValueView.      Visible                              { get { return Visible;   } }
        string                           INamedValue.         Name                                 { get { return Name;      } }
        event EventHandler               ICheckBoxView.       CheckedChanged               { add { base.CheckedChanged += value; } remove { base.CheckedChanged -= value; } }
        event EventHandler               ICheckBoxView.       CheckStateChanged        { add { base.CheckStateChanged += value; } remove { base.CheckStateChanged -= value; } }

        #region IErrorControl

        /// <summary>
        /// The error members forward to the base editor, so the error text, icon and InvalidValue
        /// event stay those of the base editor.
        /// </summary>
        string IErrorControl.                   ErrorText       { get { return base.ErrorText; } set { base.ErrorText = value; } }
        System.Drawing.Image IErrorControl.     ErrorIcon       { get { return base.ErrorIcon; } set { base.ErrorIcon = value; } }
        event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue { add { base.InvalidValue += value; } remove { base.InvalidValue -= value; } }
        #endregion
    }
}
