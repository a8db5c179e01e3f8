/*
 * A DevExpress SpinEdit subclass for decimal input that adds a calculator popup, read-only and
 * lock handling, background images from local or global resources, default-settings persistence
 * and filter-refresh notifications. The calculator and the editor sync both ways: popup changes
 * write EditValue, and EditValue changes push Value back into the popup. The
 * preventCalculatorChangeEvents flag stops that round trip from looping. A Return key press marks
 * _validationHandled, so filter listeners can tell Enter-triggered validation apart. IsModified
 * writes are ignored while OnValidating runs, using a counter.
 */
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Globalization;
	using System.Windows.Forms;

	using CDNBase;

	using Contracts2;

	using DevExpress.Utils;
	using DevExpress.Utils.Menu;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Popup;
	using DevExpress.XtraEditors.Repository;

	using EmptyValues;

	using Optima.Common.Helpers;
	using Optima.Common.Logic;
	using Optima.Common.Logic.DynamicParametersLanguage;
	using Optima.Common.View.WinForms.Controls.Infrastructure;
	using Optima.Common.View.WinForms.Design.Editors;
	using Optima.Common.View.WinForms.Settings.View;
	using Optima.Common.View.WinForms.ViewResources;

	using HorzAlignment = DevExpress.Utils.HorzAlignment;

	#endregion

	[ToolboxItem(true)]
	public class OpSpin :
		SpinEdit,
		IGlobalResourceBackgroundImage,
		IReadOnlySupportExtended,
		IReadOnlySupport,
		IEnterValidateControl,
		IEnterSensitiveControl,
		IFilterElementControl,
		IEditValueControl,
		IEditValueView,
		INamedValue,
		IErrorControl,
		ILockable,
		IPersistDefaultSettings,
		IEmptyValueProvider,
		ICalcPopupEdit,
		IEscapeSensitiveControl
	{
		#region Fields

		/// <summary>
		/// Shared manager taken from OpImageFromGlobalResourceManager.Instance; it supplies the
		/// local and serialized images and clears the remote path.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager _backgroundImageManager;

		private bool _enterProcess;

		/// <summary>
		/// Lock state; the setter also mirrors it into the Selectable and UserMouse control styles.
		/// </summary>
		private bool _locked;

		/// <summary>
		/// True only while base.OnEditorKeyDown handles Return with ValidateOnEnterKey on, so a
		/// Validated raised inside that call reports true to RefreshFiltering listeners.
		/// </summary>
		private bool _validationHandled;

		/// <summary>
		/// Global resource path of the background image; null after a local image is assigned.
		/// </summary>
		private string _imageRemotePath;

		/// <summary>
		/// Key into the control's Events list, shared by all instances, for ReadOnlyChanged.
		/// </summary>
		private static readonly object EventReadOnlyChangedKey = new object();

		/// <summary>
		/// Key into the Events list for the explicit IFilterElementControl.RefreshFiltering event.
		/// </summary>
		private static readonly object RefreshFilteringKey = new object();

		/// <summary>
		/// Backing field of TabStopWhenEditable; within this class it is only stored and read back.
		/// </summary>
		private bool _useControlStateRefresh = true;

		/// <summary>
		/// Set while RefreshCalculatorValue pushes Value into the popup, so popupForm_ValueChanged
		/// ignores the echo instead of writing EditValue again.
		/// </summary>
		private bool preventCalculatorChangeEvents;

		#endregion

		#region Public.Methods and Constructors

		/// <summary>
		/// Runs once per type, before the first OpSpin is created or any static member is used.
		/// </summary>
		static OpSpin()
		{
			OpSpinRepositoryItem.Register();

			// Registers 0.0M as the default value for OpSpin and DecimalNumber as its dynamic
			// variable type.
			DefaultRegistrationInfo<Control, object>.Register(typeof(OpSpin), 0.0M);
			DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(
				typeof(OpSpin), DynamicVariableValueType.DecimalNumber);
		}

		public OpSpin()
		{
			_backgroundImageManager = OpImageFromGlobalResourceManager.Instance;

			_enterProcess = false;
			_locked = false;
			_validationHandled = false;

			_imageRemotePath = null;

			_useControlStateRefresh = true;

			preventCalculatorChangeEvents = false;
			_suspendModifiedChange = 0;

			// Matches the DefaultValue attribute on PersistenceMode, so the designer does not
			// serialize the default.
			PersistenceMode = ControlSettingPersistenceMode.Never;

			PasteNativeWindow pasteNativeWindow = new PasteNativeWindow(this);
		}

		#endregion

		#region Properties

		public override string EditorTypeName
		{
			get { return "OpSpin"; }
		}

		/// <summary>
		///     Ustawiona wartość jako liczba całkowita.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Ustawiona wartość jako liczba całkowita.")]
		[Category("Appearance")]
		public int IntegerValue
		{
			// Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 gives 2 and
			// 3.5 gives 4. Values outside the int range throw OverflowException.
			get { return Convert.ToInt32(Value); }
			set { Value = Convert.ToDecimal(value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Properties")]
		public new OpSpinRepositoryItem Properties
		{
			// Cast with as, so this is null if the repository item is not an OpSpinRepositoryItem;
			// the static constructor registers that item type.
			get { return base.Properties as OpSpinRepositoryItem; }
		}

		protected override Padding DefaultMargin
		{
			get { return OptimaLayout.DefaultEditorMargin; }
		}

		#endregion

		#region Background image from local or remote resource

		/// <summary>
		///     Background image value from local resources.
		/// </summary>
		[Description("Gets or sets the background image from local resources")]
		[Category("Appearance")]
		[DefaultValue(null)]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image BackgroundImageFromLocalResource
		{
			get { return _backgroundImageManager.GetBackgroundImageFromLocalResource(this); }
			set
			{
				base.BackgroundImage = value;
				// Clearing the path makes the string BackgroundImage property report that no
				// global resource is in use.
				_imageRemotePath = null;
			}
		}

		/// <summary>
		///     Background image value from global resources.
		/// </summary>
		[Description("Gets or sets the background image from remote resources")]
		[Category("Appearance")]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Localizable(true)]
		public string BackgroundImage
		{
			get { return _imageRemotePath; }
			set
			{
				_imageRemotePath = value;
				// Stores the path first, then loads the image shown through
				// ResourceManager.GetImage.
				base.BackgroundImage = ResourceManager.GetImage(_imageRemotePath);
			}
		}

		/// <summary>
		///     Background image value shown in UI
		/// </summary>
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance")]
		[Description("Background image shown on control")]
		public Image BackgroundImageBase
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(false)]
		[Localizable(true)]
		public Image BackgroundImageSerialized
		{
			get { return _backgroundImageManager.GetBackgroundImageSerialized(this); }
			set { base.BackgroundImage = value; }
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			// The field is passed by reference so the manager can reset the stored path along with
			// the image.
			_backgroundImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _imageRemotePath);
		}

		#endregion

		[Category("Behavior")]
		[Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(EventReadOnlyChangedKey, value); }
			remove { Events.RemoveHandler(EventReadOnlyChangedKey, value); }
		}

		protected void OnReadOnlyChanged(EventArgs e)
		{
			var handler = Events[EventReadOnlyChangedKey] as EventHandler;

			if (handler != null)
			{
				handler(this, e);
			}
		}


		[Description("Tryb tylko do odczytu.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool ReadOnly
		{
			get { return Properties.ReadOnly; }
			set
			{
				// ReadOnlyChanged is raised only on a real change; setting the same value again
				// does nothing.
				if (ReadOnly != value)
				{
					Properties.ReadOnly = value;
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool TabStopWhenEditable
		{
			get { return _useControlStateRefresh; }
			set
			{
				if (_useControlStateRefresh != value)
				{
					_useControlStateRefresh = value;
				}
			}
		}

		/// <summary>
		///     Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki
		/// </summary>
		[Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool EnterProcess
		{
			get { return _enterProcess; }
			set { _enterProcess = value; }
		}

		/// <summary>
		/// Forwards to the repository item, where OnEditorKeyDown also reads the setting.
		/// </summary>
		bool IEnterValidateControl.ValidateOnEnterKey
		{
			get { return Properties.ValidateOnEnterKey; }
			set { Properties.ValidateOnEnterKey = value; }
		}

		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
		{
			add { Events.AddHandler(RefreshFilteringKey, value); }
			remove { Events.RemoveHandler(RefreshFilteringKey, value); }
		}

		#region Public methods

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			// Passes the flag set by OnEditorKeyDown, which is true only if validation ran inside
			// an Enter key press.
			OnRefreshFiltering(_validationHandled);
		}

		protected override void OnEditorKeyDown(KeyEventArgs e)
		{
			// KeyData must equal Keys.Return exactly, so Enter with a modifier such as Shift does
			// not set the flag.
			if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
			{
				_validationHandled = true;
			}

			base.OnEditorKeyDown(e);
			// Reset after the base call, so the flag covers only validation triggered during this
			// key press.
			_validationHandled = false;
		}

		private void OnRefreshFiltering(bool onValidationHandled)
		{
			var handler = Events[RefreshFilteringKey] as EventHandler<RefreshFilteringEventArgs>;

			if (handler != null)
			{
				handler(this, new RefreshFilteringEventArgs(onValidationHandled));
			}
		}

		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			// Keeps an open calculator showing the new value; the guard flag stops the popup from
			// writing it back.
			RefreshCalculatorValue();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// An operator key opens the calculator when it is closed and the operator setting
			// allows it. The same key then falls through below and, being neither an arrow nor
			// Escape, still reaches base.OnKeyDown.
			if (!IsPopupOpen && e.KeyData.In(
					Keys.Add, Keys.Subtract, Keys.Multiply, Keys.Divide) && IsAutoOpenCalculator)
			{
				ShowPopup();
			}

			if (IsPopupOpen && e.KeyData.In(
					Keys.Left, Keys.Right))
			{
				// Left and Right are swallowed while the popup is open, so they do not move the
				// caret in the editor.
				e.Handled = true;
			}
			else if (IsPopupOpen && e.KeyData == Keys.Escape)
			{
				// Escape cancels the popup and is marked handled, so it does not reach base
				// handling.
				ClosePopup(
					PopupCloseMode.Cancel);
				e.Handled = true;
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		protected override void OnMinMaxChanged()
		{
			// After the limits change, a non-empty value is passed through CorrectValue; an empty
			// value is left empty.
			if (!Properties.IsEmptyEditValue(EditValue))
			{
				Value = Properties.CorrectValue(Value);
			}
		}

		protected override DXPopupMenu CreateMenu()
		{
			DXPopupMenu result = base.CreateMenu();

			// Adds a calculator entry in a new group, with the Alt+Down shortcut, that opens the
			// popup.
			var menuItem = new DXMenuItemTextEdit(
				StringId.None,
				new EventHandler(OpenCalculator),
				null) {
				Caption = OpSpinResources.CalculatorMenuItem,
				BeginGroup = true,
				Shortcut = Shortcut.AltDownArrow
			};
			// The update handler runs to refresh the item's state before the menu is shown.
			menuItem.UpdateElement = new MenuItemUpdateElement(menuItem, new MenuItemUpdateHandler(UpdateCalculatorMenuItem));

			result.Items.Add(menuItem);

			return result;
		}

		private void UpdateCalculatorMenuItem(DXMenuItem item, EventArgs e)
		{
			// The calculator entry is disabled while the editor is read-only.
			item.Enabled = !Properties.ReadOnly;
		}

		private void OpenCalculator(object sender, EventArgs e)
		{
			ShowPopup();
		}

		protected override PopupBaseForm CreatePopupForm()
		{
			// The popup starts from the current Value, and its changes flow back through
			// popupForm_ValueChanged.
			var popupForm = new OpPopupCalcEditForm(this);
			popupForm.ApplyValue(Value);
			popupForm.ValueChanged += popupForm_ValueChanged;

			return popupForm;
		}

		private void popupForm_ValueChanged(object sender, EventArgs e)
		{
			if (preventCalculatorChangeEvents)
				return;

			var form = PopupForm as OpPopupCalcEditForm;
			if (form != null)
			{
				decimal newValue = form.DisplayValue;

				// Setting EditValue calls OnEditValueChanged and then RefreshCalculatorValue. That
				// raises the guard flag, so any ValueChanged raised by ApplyValue is ignored here.
				EditValue = newValue;
				SetCursorPositionAfterUpdateValue(newValue);
			}
		}

		private void SetCursorPositionAfterUpdateValue(decimal newValue)
		{
			// A currency mask uses the culture's currency separator; otherwise the number
			// separator is used.
			string decimalSeparator = Properties.HasCurrencyMask()
						? CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator
						: CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			int decimalSeparatorPosition = Text.IndexOf(decimalSeparator, StringComparison.CurrentCulture);

			// A separator at index 0 or absent falls to the else branch. For example, Text "12,50"
			// gives index 2, and 12.5 % 1 is 0.5, written "0,5" with length 3. The caret goes to
			// 2+3-1 = 4, right after the 5. A whole value such as 12 puts the caret at 2, before
			// the separator.
			if (decimalSeparatorPosition > 0)
			{
				decimal decimalValue = newValue % 1;

				SelectionStart = decimalValue == 0
					? decimalSeparatorPosition
					: decimalSeparatorPosition + decimalValue.ToString(CultureInfo.CurrentCulture).Length - 1;
			}
			else
			{
				// Without a separator the caret goes just after the last digit in the text.
				SelectionStart = Text.GetLastDigitIndex() + 1;
			}
		}

		private void RefreshCalculatorValue()
		{
			var popupForm = PopupForm as OpPopupCalcEditForm;
			if (popupForm != null)
			{
				preventCalculatorChangeEvents = true;
				// The finally clears the flag even if ApplyValue throws, so later popup changes
				// are not ignored.
				try
				{
					popupForm.ApplyValue(Value);
				}
				finally
				{
					preventCalculatorChangeEvents = false;
				}
			}
		}

		private bool IsAutoOpenCalculator
		{
			get
			{
				ILogin login = OptimaContext.Instance.OptimaAccess.LoginInfo;

				// With no logged-in operator this is false, and operator keys never open the
				// calculator.
				return login != null && login.OperatorParam.AutoUruchamianieKalkulatora.Condition();
			}
		}

		void ICalcPopupEdit.ProcessPopupTabKey(KeyEventArgs e)
		{
			ProcessPopupTabKey(e);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EscProcess
		{
			get
			{
				// True only while the popup is open, which is when OnKeyDown consumes Escape to
				// cancel it.
				return IsPopupOpen;
			}
		}

		#endregion

		bool ILockable.Locked
		{
			get { return _locked; }
			set
			{
				_locked = value;
				// Both styles are turned off while locked and back on when unlocked.
				SetStyle(ControlStyles.Selectable, !_locked);
				SetStyle(ControlStyles.UserMouse, !_locked);
			}
		}

		#region IPersistDefaultSettings Members

		/// <summary>
		///     Czy zapamiętywać ustawienia dla kontrolki
		/// </summary>
		[DefaultValue(ControlSettingPersistenceMode.Never)]
		[Description("Czy zapamiętywać ustawienia dla kontrolki")]
		[Category("Settings")]
		public ControlSettingPersistenceMode PersistenceMode { get; set; }

		public void SaveDefaultSettings(IControlSettings settings)
		{
			// Invariant culture keeps the stored text independent of the UI culture, so 1234.5 is
			// saved as "1234.5".
			settings.Default = Convert.ToString(EditValue, CultureInfo.InvariantCulture);
		}

		public void LoadDefaultSettings(IControlSettings settings)
		{
			// The current value is the fallback. It is read through Value, so an empty EditValue
			// is converted rather than unboxed.
			EditValue = settings.GetDecimal(String.Empty, Value);
		}

		#endregion

		[Description("Po zmianie EditValue")]
		[Category("Data")]
		public event EventHandler AfterEditValueChanged
		{
			// Handlers are attached to the repository item's event, not to the control itself.
			add { Properties.AfterEditValueChanged += value; }
			remove { Properties.AfterEditValueChanged -= value; }
		}

		/// <summary>
		/// Nesting counter for SuspendModifiedChange and ResumeModifiedChange; IsModified can be
		/// set only at zero.
		/// </summary>
		private int _suspendModifiedChange;

		/// <summary>
		///     Indicates whether the value of the edit has been modified in Edit mode.
		/// </summary>
		public override bool IsModified
		{
			get { return base.IsModified; }
			set
			{
				// While suspended, writes are dropped without any notice and the previous state
				// stays.
				if (CanSetIsModified())
				{
					base.IsModified = value;
				}
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Any IsModified writes made by the base validation are ignored; the finally restores
			// the counter even if validation throws.
			SuspendModifiedChange();
			try
			{
				base.OnValidating(e);
			}
			finally
			{
				ResumeModifiedChange();
			}
		}

		private bool CanSetIsModified()
		{
			return _suspendModifiedChange == 0;
		}

		private void ResumeModifiedChange()
		{
			--_suspendModifiedChange;
		}

		private void SuspendModifiedChange()
		{
			++_suspendModifiedChange;
		}

		#region IEditValueView Members

		object IEmptyValueProvider.EmptyValue
		{
			// Reports the repository item's CustomEmptyValue as the value treated as empty.
			get { return Properties.CustomEmptyValue; }
		}

		event EventHandler IEditValueView.EditValueChanged
		{
			// Forwards to the base event, so interface subscribers receive the same notifications
			// as direct ones.
			add { base.EditValueChanged += value; }
			remove { base.EditValueChanged -= value; }
		}

		bool IEditValueView.Visible
		{
			get { return Visible; }
		}

		#endregion

		#region INamedValue Members

		string INamedValue.Name
		{
			get { return Name; }
		}

		#endregion

		#region IErrorControl Members

		string IErrorControl.ErrorText
		{
			get { return base.ErrorText; }
			set { base.ErrorText = value; }
		}

		Image IErrorControl.ErrorIcon
		{
			get { return base.ErrorIcon; }
			set { base.ErrorIcon = value; }
		}

		event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
		{
			add { base.InvalidValue += value; }
			remove { base.InvalidValue -= value; }
		}

		#endregion

	}
}
