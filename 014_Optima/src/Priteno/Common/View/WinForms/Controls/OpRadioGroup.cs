/*
 * A DevExpress RadioGroup subclass that adds per-item tooltips, enter and leave notifications for
 * items, extender-based management of other controls' state, and saving and restoring of the
 * selected item as a default setting. The constructor subscribes to the shared default
 * ToolTipController, to SelectedIndexChanged and to the item collection. Dispose removes the
 * tooltip handler and disposes the state extender. Selection changes are compared with the last
 * index seen, so the old item gets RaiseLeave and the new one RaiseEnter. The EditValue setter and
 * OnEditValueChanged share a flag that decides whether the view info's SkipNextEditValueChanged is
 * cleared. Background image, read-only, filtering, locking and validation handling mirror
 * OpRadioButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using BooleanEditing;
using ControlStateBinding;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Logic.DynamicParametersLanguage;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Designers;
using Priteno.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;

// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using BindingEnforcer = Optima.Common.View.WinForms.Controls.Infrastructure.BindingEnforcer;
using ControlSettingPersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode;
using IControlSettings = Optima.Common.View.WinForms.Settings.View.IControlSettings;
using IFilterElementControl = Optima.Common.View.WinForms.Controls.Infrastructure.IFilterElementControl;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
using OpRadioGroupViewInfo = Optima.Common.View.WinForms.Controls.Infrastructure.OpRadioGroupViewInfo;
using StateOnChecked = Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked;
namespace Optima.Common.View.WinForms.Controls
{
	[Designer(typeof(OpRadioGroupDesigner))]
	[ProvideProperty("StateOnChecked", typeof(Control))]
	[ToolboxItem(true)]
	public class OpRadioGroup : RadioGroup, IGlobalResourceBackgroundImage, IReadOnlySupport, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, IBooleanValueEditor, IExtenderProvider, IErrorControl, Contracts2.ILockable, IPersistDefaultSettings
	{
		/// <summary>
		/// The event keys must exist before any instance adds a handler, since Events lookups match
		/// them by identity. The type is registered with default value 0 and the Boolean dynamic
		/// variable type.
		/// </summary>
		static OpRadioGroup()
		{
			ReadOnlyChangedEventKey = new object();
			RefreshFilteringEventKey = new object();
			OpRadioGroupRepositoryItem.Register();
			Infrastructure.DefaultRegistrationInfo<Control, object>.Register(typeof(OpRadioGroup), 0);
			Infrastructure.DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpRadioGroup), DynamicVariableValueType.Boolean);
		}

		public OpRadioGroup()
		{
			this._opImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
			// -1 stands for "no previous selection", so the first selection change raises
			// RaiseLeave on no item.
			this._selectedIndex = -1;
			this._locked = false;
			this._backgroundImageFromRemoteResource = null;
			this._isEditValueChangedInternalyInEditValueController = false;
			this._validatingDepth = 0;
			// Transparent matches the DefaultValue attribute on BackColor, so the designer does
			// not serialize the default.
			base.BackColor = Color.Transparent;
			// The default ToolTipController is shared across controls, so Dispose must undo this
			// subscription; otherwise the controller keeps referencing this group and calling the
			// handler.
			ToolTipController.DefaultController.GetActiveObjectInfo += this.OnToolTipGetActiveObjectInfo;
			base.SelectedIndexChanged += this.OnSelectedIndexChangedInternal;
			this._resolver = new ControlStateExtender(this);
			this._bindingEnforcer = new BindingEnforcer(this, DataSourceUpdateMode.OnPropertyChanged, new string[]
			{
				"EditValue"
			});
			// Never matches the DefaultValue attribute on PersistenceMode.
			this.PersistenceMode = ControlSettingPersistenceMode.Never;
			// Through OnItemsCollectionChanged, every item that is added or refreshed gets a
			// callback that repaints this group.
			this.Properties.Items.CollectionChanged += this.OnItemsCollectionChanged;
		}

		public override string EditorTypeName
		{
			get
			{
				return "OpRadioGroup";
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Properties")]
		public OpRadioGroupRepositoryItem Properties
		{
			get
			{
				return base.Properties as OpRadioGroupRepositoryItem;
			}
		}

		/// <summary>
		/// Acts only when the tooltip request targets this control. It finds the item under the
		/// mouse through ViewInfo, where -1 means no item at that point, and lets that item supply
		/// the tooltip info for the mouse position.
		/// </summary>
		private void OnToolTipGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl == this)
			{
				int itemIndexByPoint = this.ViewInfo.GetItemIndexByPoint(e.ControlMousePosition);
				if (itemIndexByPoint > -1)
				{
					OpRadioGroupItem opRadioGroupItem = this.Properties.Items[itemIndexByPoint];
					if (opRadioGroupItem != null)
					{
						e.Info = opRadioGroupItem.GetObjectInfo(e.ControlMousePosition);
					}
				}
			}
		}

		/// <summary>
		/// Example: moving from item 1 to item 2 raises RaiseLeave on item 1, raises RaiseEnter on
		/// item 2, and stores 2. The range checks skip -1 and any index that is outside the current
		/// item count.
		/// </summary>
		private void OnSelectedIndexChangedInternal(object sender, EventArgs e)
		{
			if (this._selectedIndex >= 0 && this._selectedIndex < this.Properties.Items.Count)
			{
				this.Properties.Items[this._selectedIndex].RaiseLeave();
			}
			if (base.SelectedIndex >= 0 && base.SelectedIndex < this.Properties.Items.Count)
			{
				this.Properties.Items[base.SelectedIndex].RaiseEnter();
			}
			this._selectedIndex = base.SelectedIndex;
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[DefaultValue(null)]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the background image from local resources")]
		[Category("Appearance")]
		public Image BackgroundImageFromLocalResource
		{
			get
			{
				return this._opImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this);
			}
			set
			{
				base.BackgroundImage = value;
				this._backgroundImageFromRemoteResource = null;
			}
		}

		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Localizable(true)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the background image from remote resources")]
		public string BackgroundImage
		{
			get
			{
				return this._backgroundImageFromRemoteResource;
			}
			set
			{
				this._backgroundImageFromRemoteResource = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[ReadOnly(true)]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Browsable(false)]
		[Localizable(true)]
		public Image BackgroundImageSerialized
		{
			get
			{
				return this._opImageFromGlobalResourceManager.GetBackgroundImageSerialized(this);
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			this._opImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this._backgroundImageFromRemoteResource);
		}

		private readonly OpImageFromGlobalResourceManager _opImageFromGlobalResourceManager;

		private string _backgroundImageFromRemoteResource;

		[Description("Tryb tylko do odczytu został zmieniony.")]
		[Category("Behavior")]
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
			EventHandler eventHandler = base.Events[ReadOnlyChangedEventKey] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		private static readonly object ReadOnlyChangedEventKey;

		[Description("Tryb tylko do odczytu.")]
		[DefaultValue(false)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ReadOnly
		{
			get
			{
				return this.Properties.ReadOnly;
			}
			set
			{
				if (this.ReadOnly != value)
				{
					this.Properties.ReadOnly = value;
					this.OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		bool IBooleanValueEditor.BooleanValue
		{
			get
			{
				// True only when the first item (index 0) is selected; no selection (-1) or any
				// other index gives false.
				return base.SelectedIndex == 0;
			}
		}

		/// <summary>
		/// The boolean view of this editor changes with the selection, so its change event is wired
		/// to SelectedIndexChanged rather than to EditValueChanged.
		/// </summary>
		event EventHandler IBooleanValueEditor.EditValueChanged
		{
			add
			{
				base.SelectedIndexChanged += value;
			}
			remove
			{
				base.SelectedIndexChanged -= value;
			}
		}

		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Behavior")]
		[Description("Włącza zarządzanie stanem innych kontrolek przez RadioGroup")]
		public bool AllowManageOtherControlsState
		{
			// Only toggles whether the ControlStateExtender is active; the extender does the state
			// handling of the other controls.
			get
			{
				return this._resolver.IsActive;
			}
			set
			{
				this._resolver.IsActive = value;
			}
		}

		[Category("Stan dla RadioGroup")]
		[Description("Stan w zależności od zaznaczenia pierwszego elementu RadioGroup")]
		public void SetStateOnChecked(Control control, StateOnChecked state)
		{
			this._resolver.SetValue(control, state);
		}

		[Description("Stan w zależności od zaznaczenia pierwszego elementu RadioGroup")]
		[Category("Stan dla RadioGroup")]
		public StateOnChecked GetStateOnChecked(Control control)
		{
			return this._resolver.GetValue(control);
		}

		private bool ShouldSerializeStateOnChecked(Control control)
		{
			return this._resolver.ShouldSerializeValue(control);
		}

		private void ResetStateOnChecked(Control control)
		{
			this._resolver.ResetValue(control);
		}

		/// <summary>
		/// Decides which controls on the form receive the StateOnChecked property; the extender
		/// makes that decision.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			return this._resolver.IsOtherControl(extendee);
		}

		/// <summary>
		/// BeginInit and EndInit only forward to the extender, so it can defer work until designer
		/// initialization ends.
		/// </summary>
		public void BeginInit()
		{
			this._resolver.BeginInit();
		}

		public void EndInit()
		{
			this._resolver.EndInit();
		}

		/// <summary>
		/// The extender and the tooltip subscription are released only when disposing is true; the
		/// base always runs afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._resolver != null)
				{
					this._resolver.Dispose();
				}
				ToolTipController.DefaultController.GetActiveObjectInfo -= this.OnToolTipGetActiveObjectInfo;
			}
			base.Dispose(disposing);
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

		private readonly ControlStateExtender _resolver;

		private readonly BindingEnforcer _bindingEnforcer;

		bool Contracts2.ILockable.Locked
		{
			get
			{
				return this._locked;
			}
			set
			{
				this._locked = value;
				base.SetStyle(ControlStyles.Selectable, !this._locked);
				base.SetStyle(ControlStyles.UserMouse, !this._locked);
			}
		}

		[Category("Settings")]
		[DefaultValue(ControlSettingPersistenceMode.Never)]
		[Description("Czy zapamiętywać ustawienia dla kontrolki")]
		public ControlSettingPersistenceMode PersistenceMode { get; set; }

		/// <summary>
		/// Stores the selected item's Value as a string. With no valid selection it stores an empty
		/// string, which LoadDefaultSettings treats as "leave the selection as it is".
		/// </summary>
		public void SaveDefaultSettings(IControlSettings settings)
		{
			if (base.SelectedIndex >= 0 && base.SelectedIndex < this.Properties.Items.Count)
			{
				settings.Default = this.Properties.Items[base.SelectedIndex].Value.ToString();
				return;
			}
			settings.Default = string.Empty;
		}

		/// <summary>
		/// Selects the first item whose Value string equals the stored text. For example, stored
		/// "2" with item values 1, 2, 2 selects index 1. An empty text or no match leaves the
		/// selection unchanged.
		/// </summary>
		public void LoadDefaultSettings(IControlSettings settings)
		{
			string defaultValue = settings.Default;
			if (!string.IsNullOrEmpty(defaultValue))
			{
				OpRadioGroupItemCollection items = this.Properties.Items;
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i].Value.ToString() == defaultValue)
					{
						base.SelectedIndex = i;
						return;
					}
				}
			}
		}

		private bool _locked;

		private int _selectedIndex;

		private bool _isEditValueChangedInternalyInEditValueController;

		[Category("Data")]
		[Description("Po zmianie EditValue")]
		public new event EventHandler AfterEditValueChanged
		{
			add
			{
				this.Properties.AfterEditValueChanged += value;
			}
			remove
			{
				this.Properties.AfterEditValueChanged -= value;
			}
		}

		public override object EditValue
		{
			get
			{
				return base.EditValue;
			}
			set
			{
				// The flag is cleared, and then the base setter runs. If that reaches
				// OnEditValueChanged, the flag comes back true and SkipNextEditValueChanged is
				// left alone. Otherwise, for example when the same value is assigned again, the
				// skip flag is cleared.
				this._isEditValueChangedInternalyInEditValueController = false;
				base.EditValue = value;
				if (!this._isEditValueChangedInternalyInEditValueController)
				{
					this.ViewInfo.SkipNextEditValueChanged = false;
				}
			}
		}

		protected override void OnEditValueChanged()
		{
			// Set before the base call, so the EditValue setter sees it even if base handlers run
			// further code.
			this._isEditValueChangedInternalyInEditValueController = true;
			base.OnEditValueChanged();
		}

		[Browsable(false)]
		public OpRadioGroupViewInfo ViewInfo
		{
			get
			{
				// The `as` cast yields null if the base view info is of another type, and the
				// callers here then throw.
				return base.ViewInfo as OpRadioGroupViewInfo;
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
				// While OnValidating runs (_validatingDepth above zero), assignments are ignored,
				// so validation cannot change the modified flag.
				if (this.IsNotValidating())
				{
					base.IsModified = value;
				}
			}
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// The depth counter lets nested validation calls work; the finally block decrements it
			// even when validation throws.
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

		private void OnItemsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// A Refresh with a null Element means the whole collection was reset, so every item is
			// given the callback. Add wires only the new item. Other actions, such as Remove,
			// leave the callbacks as they are.
			if (e.Action == CollectionChangeAction.Refresh && e.Element == null)
			{
				foreach (OpRadioGroupItem item in this.Properties.Items)
				{
					// The callback points at this group's Refresh, so the item can make its parent
					// repaint.
					item.RefreshParentRadioGroup = new Action(this.Refresh);
				}
				return;
			}
			if (e.Action == CollectionChangeAction.Add)
			{
				OpRadioGroupItem opRadioGroupItem = e.Element as OpRadioGroupItem;
				if (opRadioGroupItem != null)
				{
					opRadioGroupItem.RefreshParentRadioGroup = new Action(this.Refresh);
				}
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
	}
}
