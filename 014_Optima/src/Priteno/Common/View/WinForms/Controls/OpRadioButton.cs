/*
 * A DevExpress CheckEdit subclass that serves as a boolean editor and implements the application's
 * control contracts for default actions, read-only mode, filtering, error display, locking and
 * customization. The static constructor registers the repository item and the type's default
 * values; each instance builds a BindingEnforcer for EditValue. Three background-image routes all
 * write the base BackgroundImage: a remote resource name resolved through ResourceManager, a local
 * image, and a serialized image. Only the remote route remembers a name, which the local setter
 * and ClearBackgroundImageFromGlobalResource can reset. The ReadOnlyChanged and RefreshFiltering
 * handlers live in the control's Events list under static keys. IsModified writes are dropped
 * while OnValidating runs, tracked by a depth counter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Logic.DynamicParametersLanguage;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using RadioButtons;

// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using BindingEnforcer = Optima.Common.View.WinForms.Controls.Infrastructure.BindingEnforcer;
using IFilterElementControl = Optima.Common.View.WinForms.Controls.Infrastructure.IFilterElementControl;
namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem(true)]
	public class OpRadioButton : CheckEdit, IDefaultActionPerformer, IGlobalResourceBackgroundImage, IReadOnlySupport, IEnterSensitiveControl, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, IErrorControl, Contracts2.ILockable, Customization.ICustomizable
	{
		/// <summary>
		/// The event keys are created here, once per type, because Events lookups match keys by
		/// object identity, so every instance must share the same key objects. The type is also
		/// registered with default value 0 and the Boolean dynamic variable type.
		/// </summary>
		static OpRadioButton()
		{
			ReadOnlyChangedEventKey = new object();
			RefreshFilteringEventKey = new object();
			OpRadioButtonRepositoryItem.Register();
			Infrastructure.DefaultRegistrationInfo<Control, object>.Register(typeof(OpRadioButton), 0);
			Infrastructure.DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpRadioButton), DynamicVariableValueType.Boolean);
		}

		public OpRadioButton()
		{
			this._opImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
			this._enterProcess = false;
			this._locked = false;
			this._backgroundImageFromRemoteResource = null;
			this._validatingDepth = 0;
			// The enforcer is given OnPropertyChanged mode and the single property name
			// "EditValue"; what it does with them is defined in that class.
			this._bindingEnforcer = new BindingEnforcer(this, DataSourceUpdateMode.OnPropertyChanged, new string[]
			{
				"EditValue"
			});
		}

		public override string EditorTypeName
		{
			get
			{
				return "OpRadioButton";
			}
		}

		[Category("Properties")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OpRadioButtonRepositoryItem Properties
		{
			get
			{
				return base.Properties as OpRadioButtonRepositoryItem;
			}
		}

		protected override Padding DefaultMargin
		{
			get
			{
				return Optima.Common.View.WinForms.Controls.OptimaLayout.DefaultEditorMargin;
			}
		}

		/// <summary>
		/// Flips Checked and always returns true, so two calls in a row restore the original state.
		/// </summary>
		public bool PerformDefaultAction()
		{
			this.Checked = !this.Checked;
			return true;
		}

		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the background image from local resources")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance")]
		public Image BackgroundImageFromLocalResource
		{
			get
			{
				return this._opImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this);
			}
			// Setting a local image drops the remembered remote name, so the BackgroundImage
			// getter no longer reports a remote source.
			set
			{
				base.BackgroundImage = value;
				this._backgroundImageFromRemoteResource = null;
			}
		}

		[Description("Gets or sets the background image from remote resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		[Localizable(true)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string BackgroundImage
		{
			get
			{
				return this._backgroundImageFromRemoteResource;
			}
			// The name is stored first and then resolved to an image; the getter returns the
			// stored name, not the image.
			set
			{
				this._backgroundImageFromRemoteResource = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance")]
		[Description("Background image shown on control")]
		public Image BackgroundImageBase
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		[Browsable(false)]
		[DefaultValue(null)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image BackgroundImageSerialized
		{
			get
			{
				return this._opImageFromGlobalResourceManager.GetBackgroundImageSerialized(this);
			}
			// Writes only the base image and leaves the remote name as it is, unlike the
			// local-resource setter.
			set
			{
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			// The remote name is passed by reference so the manager can reset this field;
			// clearImage is forwarded unchanged.
			this._opImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this._backgroundImageFromRemoteResource);
		}

		private readonly OpImageFromGlobalResourceManager _opImageFromGlobalResourceManager;

		[Category("Behavior")]
		[Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add
			{
				base.Events.AddHandler(ReadOnlyChangedEventKey, value);
			}
			remove
			{
				base.Events.RemoveHandler(ReadOnlyChangedEventKey, value);
			}
		}

		protected void OnReadOnlyChanged(EventArgs e)
		{
			// The `as` cast makes the lookup yield null for a missing handler, so the event is
			// raised only when someone has subscribed.
			EventHandler eventHandler = base.Events[ReadOnlyChangedEventKey] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Tryb tylko do odczytu.")]
		public bool ReadOnly
		{
			get
			{
				return this.Properties.ReadOnly;
			}
			set
			{
				// Raised only on an actual change, so assigning the same value twice raises
				// ReadOnlyChanged once.
				if (this.ReadOnly != value)
				{
					this.Properties.ReadOnly = value;
					this.OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		private static readonly object ReadOnlyChangedEventKey;

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
		public bool EnterProcess
		{
			get
			{
				return this._enterProcess;
			}
			set
			{
				this._enterProcess = value;
			}
		}

		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
		{
			add
			{
				base.Events.AddHandler(RefreshFilteringEventKey, value);
			}
			remove
			{
				base.Events.RemoveHandler(RefreshFilteringEventKey, value);
			}
		}

		internal void RaiseRefreshFiltering()
		{
			EventHandler<RefreshFilteringEventArgs> eventHandler = (EventHandler<RefreshFilteringEventArgs>)base.Events[RefreshFilteringEventKey];
			if (eventHandler != null)
			{
				eventHandler(this, RefreshFilteringEventArgs.Empty);
			}
		}

		private static readonly object RefreshFilteringEventKey;

		private bool _enterProcess;

		private BindingEnforcer _bindingEnforcer;

		bool Contracts2.ILockable.Locked
		{
			get
			{
				return this._locked;
			}
			// Locking clears the Selectable and UserMouse styles, so the control cannot take
			// focus; unlocking sets both back to true.
			set
			{
				this._locked = value;
				base.SetStyle(ControlStyles.Selectable, !this._locked);
				base.SetStyle(ControlStyles.UserMouse, !this._locked);
			}
		}

		[Category("Data")]
		[Description("Po zmianie EditValue")]
		public new event EventHandler AfterEditValueChanged
		{
			// Handlers are attached to the repository item's event, so they are stored on
			// Properties rather than on the control itself.
			add
			{
				this.Properties.AfterEditValueChanged += value;
			}
			remove
			{
				this.Properties.AfterEditValueChanged -= value;
			}
		}

		public override bool IsModified
		{
			get
			{
				return base.IsModified;
			}
			set
			{
				// While _validatingDepth is above zero, the assignment is ignored. For example,
				// during base.OnValidating the depth is 1, so IsModified = false is skipped and
				// the flag keeps its value.
				if (this.IsNotValidating())
				{
					base.IsModified = value;
				}
			}
		}

		/// <summary>
		/// A counter rather than a bool keeps nested validation correct: two nested calls go 1, 2,
		/// 1, 0, and writes resume only at 0. The finally block brings the counter back down even
		/// if validation throws.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			this.BeginValidating();
			try
			{
				base.OnValidating(e);
			}
			finally
			{
				this.EndValidating();
			}
		}

		private int _validatingDepth;

		private bool IsNotValidating()
		{
			return this._validatingDepth == 0;
		}

		private void EndValidating()
		{
			this._validatingDepth--;
		}

		private void BeginValidating()
		{
			this._validatingDepth++;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CustomizationInstance
		{
			// Each read builds a new HiddenRadioButton, so two reads never return the same
			// instance.
			get
			{
				return new HiddenRadioButton();
			}
		}

		event EventHandler IEditValueView.EditValueChanged
		{
			add
			{
				base.EditValueChanged += value;
			}
			remove
			{
				base.EditValueChanged -= value;
			}
		}

		bool IEditValueView.Visible
		{
			get
			{
				return base.Visible;
			}
		}

		string INamedValue.Name
		{
			get
			{
				return base.Name;
			}
		}

		string IErrorControl.ErrorText
		{
			get
			{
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
			add
			{
				base.InvalidValue += value;
			}
			remove
			{
				base.InvalidValue -= value;
			}
		}

		private bool _locked;

		private string _backgroundImageFromRemoteResource;
	}
}
