/*
 * Extends the DevExpress drop-down button with a general read-only state, separate read-only
 * states for the main part and the arrow, and a lock; OnClick, OnArrowClick and ApplyReadOnly all
 * read these flags. A click can run the default item of an attached OpPopupMenu and/or show the
 * menu, and certain keys can open the menu from the keyboard. Optional arrow auto-size widens or
 * narrows the button by the arrow width when the arrow style changes. If the owning IShowableView
 * form is not shown yet, that resize waits for the form's Shown event. Image and background image
 * can be given as global resource names, which are loaded through ResourceManager and remembered
 * alongside the base images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DropDownButtonAccessibility;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Designers;
using Priteno.Common.View.WinForms.Design.Editors;
using Priteno.Common.View.WinForms.Properties;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IDefaultActionPerformer = Optima.Common.View.WinForms.Controls.IDefaultActionPerformer;
using IEnterSensitiveControl = Optima.Common.View.WinForms.Controls.IEnterSensitiveControl;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
using IGlobalResourceImage = Optima.Common.View.WinForms.Controls.IGlobalResourceImage;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using OpDropDownButtonViewInfo = Optima.Common.View.WinForms.Controls.Infrastructure.OpDropDownButtonViewInfo;
using OpPopupMenu = Optima.Common.View.WinForms.Components.OpPopupMenu;
namespace Priteno.Common.View.WinForms.Controls
{
	[ToolboxItem(true)]
	[Designer(typeof(OpDropDownButtonDesigner))]
	public class OpDropDownButton : DropDownButton, IDefaultActionPerformer, IGlobalResourceImageWithBackGround, IGlobalResourceBackgroundImage, IGlobalResourceImage, IReadOnlySupport, IEnterSensitiveControl, ILockable
	{
		public OpDropDownButton()
		{
			// Shared manager that the image getters and clear methods delegate to.
			_ImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
			_readOnly = false;
			_readOnlyButton = false;
			_readOnlyArrow = false;
			_enterProcess = true;
			_invokeDefaultMenuItemOnClick = true;
			_showMenuOnClick = false;
			_invokeDefaultAndShowMenuOnClick = false;
			_suppressClickEventOnOtherAction = false;
			_spacePressed = false;
			_readOnlySuffixBackup = string.Empty;
			// Initial arrow tooltip comes from resources; the DefaultValue attribute on
			// ArrowButtonToolTip repeats it for the designer.
			_tooltipArrowButtonBackup = Optima.Common.View.WinForms.Properties.Resources.OpDropDownButton_ArrowButtonToolTip;
			_locked = false;
			_accessibleObject = null;
			_arrowButtonAutoSize = false;
			// Starting true means the designed width counts as sized for a split-or-default style,
			// so with auto-size on, a first layout under any other style shrinks the width by
			// ArrowButtonWidth.
			_isLastPerformedSiteApplyArrowButtonAutoSize = true;
			_isLastArrowButtonAutoSizeChangeNotPerformed = false;
			_isPerformArrowButtonAutoSizeChangeSuspended = false;
			_showableView = null;
			_isShownEventSubscriptionActive = false;
			_lastImageLocalName = null;
			_lastBackGroundImageName = null;
			// Matches the DefaultValue on the ImageLocation override, so the designer does not
			// serialize the constructor's value.
			ImageLocation = ImageLocation.MiddleCenter;
		}

		#region Base properties

		/// <summary>
		/// The setter writes the base arrow style and ActAsDropDown together: ActAsDropDown becomes
		/// true for every style except Show. The two base properties are hidden, so only this one
		/// is serialized.
		/// </summary>
		[DXCategory("Appearance")]
		[DefaultValue(DropDownArrowStyle.Default)]
		[Description("Określa sposób wyświetlania przycisku rozwijającego menu")]
		public new DropDownArrowStyle DropDownStyle
		{
			get { return DropDownArrowStyle; }
			set
			{
				DropDownArrowStyle = value;
				ActAsDropDown = value != DropDownArrowStyle.Show;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		new public bool ActAsDropDown
		{
			get { return base.ActAsDropDown; }
			set { base.ActAsDropDown = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		new public DropDownArrowStyle DropDownArrowStyle
		{
			get { return base.DropDownArrowStyle; }
			set { base.DropDownArrowStyle = value; }
		}

		[DefaultValue(ImageLocation.MiddleCenter)]
		public override ImageLocation ImageLocation
		{
			get { return base.ImageLocation; }
			set { base.ImageLocation = value; }
		}

		[Description("Gets or sets extra tooltip suffix when button is readonly.")]
		[Localizable(true)]
		[Category("Tooltip")]
		[DefaultValue("")]
		public string ToolTipReadOnlySuffix
		{
			get { return _readOnlySuffixBackup; }
			set { _readOnlySuffixBackup = value; }
		}

		[Category("Tooltip")]
		[Description("Gets or sets extra tooltip for arrow button.")]
		[DefaultValue("Rozwija menu dostępnych opcji")]
		[Localizable(true)]
		public string ArrowButtonToolTip
		{
			get { return _tooltipArrowButtonBackup; }
			set { _tooltipArrowButtonBackup = value; }
		}

		/// <summary>
		/// A null info from the base is returned untouched. Otherwise its text is rebuilt by
		/// TooltipHelper from the read-only state, the area-specific text and the read-only suffix.
		/// </summary>
		protected override ToolTipControlInfo GetToolTipInfo(Point point)
		{
			var info = base.GetToolTipInfo(point);
			if (info != null)
				info.Text = TooltipHelper.GetTooltip(ReadOnly, GetTooltipText(point, info), ToolTipReadOnlySuffix);
			return info;
		}

		/// <summary>
		/// The arrow tooltip is used only when the point lies over the arrow and ArrowButtonToolTip
		/// is non-empty. In every other case the base tooltip text is kept.
		/// </summary>
		private string GetTooltipText(Point point, ToolTipControlInfo info)
		{
			return !ViewInfo.IsArrowButtonContainsPoint(point) || string.IsNullOrEmpty(ArrowButtonToolTip) ? info.Text : ArrowButtonToolTip;
		}

		#endregion Base properties

		#region Actions

		/// <summary>
		/// Null when DropDownControl is not an OpPopupMenu or has no default item.
		/// </summary>
		public BarItem DefaultMenuItem
		{
			get
			{
				var popup = DropDownControl as OpPopupMenu;
				return popup != null ? popup.DefaultItem : null;
			}
		}

		/// <summary>
		/// When read-only, button read-only or locked, nothing happens, and even the base Click
		/// event is not raised. The branches run in a fixed priority: default item plus menu, then
		/// default item alone (only if one exists), then menu alone. With the default settings and
		/// a popup without a default item, every branch fails, handled is false and only Click
		/// fires.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (!ReadOnly && !ReadOnlyButton && !_locked)
			{
				var handled = false;
				var popup = DropDownControl as OpPopupMenu;
				if (popup != null)
				{
					handled = true;
					if (InvokeDefaultAndShowMenuOnClick)
					{
						if (popup.DefaultItem != null)
							popup.DefaultItem.PerformClick();
						ShowDropDown();
					}
					else if (InvokeDefaultMenuItemOnClick && popup.DefaultItem != null)
					{
						popup.DefaultItem.PerformClick();
					}
					else if (ShowMenuOnClick)
					{
						ShowDropDown();
					}
					else
					{
						// No action was taken, so the base Click must still be raised even if
						// suppression is set.
						handled = false;
					}
				}

				// Click is skipped only when a menu action ran and SuppressClickEventOnOtherAction
				// is true.
				if (!handled || !SuppressClickEventOnOtherAction)
					base.OnClick(e);
			}
		}

		[Description("Czy kliknięcie przycisku ma wykonywać domyślną okcję OpPopupMenu")]
		[DefaultValue(true)]
		[Category("Behavior")]
		public bool InvokeDefaultMenuItemOnClick
		{
			get { return _invokeDefaultMenuItemOnClick; }
			set { _invokeDefaultMenuItemOnClick = value; }
		}

		[Description("Czy kliknięcie przycisku ma pokazać menu")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool ShowMenuOnClick
		{
			get { return _showMenuOnClick; }
			set { _showMenuOnClick = value; }
		}

		[Description("Czy kliknięcie przycisku ma pokazać menu")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool InvokeDefaultAndShowMenuOnClick
		{
			get { return _invokeDefaultAndShowMenuOnClick; }
			set { _invokeDefaultAndShowMenuOnClick = value; }
		}

		[Description("Czy po zastosowaniu ShowMenuOnClick i InvokeDefaultMenuItemOnClick bazowy Click ma być zaniechany")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool SuppressClickEventOnOtherAction
		{
			get { return _suppressClickEventOnOtherAction; }
			set { _suppressClickEventOnOtherAction = value; }
		}

		/// <summary>
		/// A non-selectable button, for example one in read-only mode where ApplyReadOnly clears
		/// Selectable, gets OnClick called directly. OnClick still applies its own read-only and
		/// lock checks. The method returns true in both cases.
		/// </summary>
		public bool PerformDefaultAction()
		{
			if (CanSelect)
				PerformClick();
			else
				OnClick(EventArgs.Empty);
			return true;
		}

		#endregion Actions
		#region Maths

		/// <summary>
		/// Default designer size is 52 by 37.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(52, 37); }
		}

		#endregion Maths
		#region Lay-out

		/// <summary>
		/// CreateAccessibleInstance casts ViewInfo to this type, so both must stay in step.
		/// </summary>
		protected override BaseStyleControlViewInfo CreateViewInfo()
		{
			return new OpDropDownButtonViewInfo(this);
		}

		#endregion Lay-out
		#region Buttons' states

		/// <summary>
		/// Marks the IsSpacePressed keys as input keys so they reach OnKeyDown instead of being
		/// consumed as dialog navigation.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return base.IsInputKey(keyData) || IsSpacePressed(keyData);
		}

		/// <summary>
		/// Setting _spacePressed makes DownCore report true, so the button draws pressed while the
		/// key is held. This happens only for split-or-default arrow styles.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && IsSpacePressed(e.KeyData) && DropDownStyle.IsSplitOrDefault())
			{
				_spacePressed = true;
				UpdatePressedState(true);
			}
		}

		/// <summary>
		/// Releasing the key first fires the arrow click, which opens the menu only when the arrow
		/// is not read-only or locked. It then clears the pressed look.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (!e.Handled && IsSpacePressed(e.KeyData) && DropDownStyle.IsSplitOrDefault())
			{
				OnArrowClick();
				_spacePressed = false;
				UpdatePressedState(false);
			}
		}

		/// <summary>
		/// ReadOnlyArrow already includes the general ReadOnly flag.
		/// </summary>
		protected override void OnArrowClick()
		{
			if (!ReadOnly && !ReadOnlyArrow && !_locked)
				base.OnArrowClick();
		}

		/// <summary>
		/// Checks the key data against the two combinations passed to In: Ctrl+Space and Down.
		/// </summary>
		private bool IsSpacePressed(Keys k)
		{
			return k.In(Keys.Space | Keys.Control, Keys.Down);
		}

		/// <summary>
		/// Combines the mouse-driven pressed state with the keyboard one set in OnKeyDown.
		/// </summary>
		protected override bool DownCore
		{
			get { return base.DownCore || _spacePressed; }
		}

		#endregion Buttons' states
		#region Context-sensitive

		/// <summary>
		/// The auto-size check runs before the base layout, so the base layout works with the new
		/// size. The ArrowButtonAutoSize setter also comes through here.
		/// </summary>
		protected override void LayoutChanged()
		{
			PerformArrowButtonAutoSizeChange();
			base.LayoutChanged();
		}

		/// <summary>
		/// A new parent can mean a different owning form, so the Shown subscription is
		/// re-evaluated.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UpdateFormSubscription();
		}

		/// <summary>
		/// Detaches form_Shown so the form's event no longer references this control after
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
				UnsubscribeView();
		}

		/// <summary>
		/// Created once and cached, so every later call returns the same accessible object.
		/// </summary>
		protected override BaseAccessible CreateAccessibleInstance()
		{
			if (_accessibleObject == null) _accessibleObject = new OpDropDownButtonAccessible(this, (OpDropDownButtonViewInfo)ViewInfo);
			return _accessibleObject;
		}

		#endregion Context-sensitive
		#region Arrow button auto size
		[Description("Czy ukrycie strzałki powoduje zmianę wielkości przycisku")]
		[Category("Layout")]
		[DefaultValue(false)]
		public bool ArrowButtonAutoSize
		{
			get { return _arrowButtonAutoSize; }
			set
			{
				if (_arrowButtonAutoSize != value)
				{
					_arrowButtonAutoSize = value;
					LayoutChanged();
				}
			}
		}

		private bool GetIsSplitOrDefaultDropDownArrowStyle()
		{
			return DropDownStyle.IsSplitOrDefault();
		}

		/// <summary>
		/// The guard flag stops re-entry: resizing in ApplyChangeArrowButtonAutoSize raises
		/// LayoutChanged, which calls back here. The finally block clears the flag even if resizing
		/// throws. Work happens only when auto-size is on and the style's split-or-default result
		/// differs from the one the width was last sized for.
		/// </summary>
		private void PerformArrowButtonAutoSizeChange()
		{
			if (_isPerformArrowButtonAutoSizeChangeSuspended)
				return;

			_isPerformArrowButtonAutoSizeChangeSuspended = true;

			try
			{
				if (ArrowButtonAutoSize && _isLastPerformedSiteApplyArrowButtonAutoSize != GetIsSplitOrDefaultDropDownArrowStyle())
				{
					UpdateFormSubscription();
					// The form exists but is not shown yet, so the resize is marked pending for
					// form_Shown.
					if (_showableView != null && !_showableView.IsShown)
					{
						_isLastArrowButtonAutoSizeChangeNotPerformed = true;
					}
					else
					{
						ApplyChangeArrowButtonAutoSize();
					}
				}
				else
				{
					// Nothing differs now, so any pending resize is dropped, for example when the
					// style was switched back before the form was shown.
					_isLastArrowButtonAutoSizeChangeNotPerformed = false;
				}
			}
			finally
			{
				_isPerformArrowButtonAutoSizeChangeSuspended = false;
			}
		}

		/// <summary>
		/// Example with an ArrowButtonWidth of 16: a width of 100 becomes 116 under a
		/// split-or-default style and 84 otherwise. For a right-anchored button at X = 200, X
		/// shifts by 100 − 116 to 184, keeping the right edge at 300.
		/// </summary>
		private void ApplyChangeArrowButtonAutoSize()
		{
			_isLastArrowButtonAutoSizeChangeNotPerformed = false;
			int lastWidth = Width;
			// Record the style the width will fit before resizing, so the LayoutChanged raised by
			// the resize does not resize again.
			_isLastPerformedSiteApplyArrowButtonAutoSize = GetIsSplitOrDefaultDropDownArrowStyle();
			Size = new Size(Width + (_isLastPerformedSiteApplyArrowButtonAutoSize ? ViewInfo.ArrowButtonWidth : -ViewInfo.ArrowButtonWidth), Height);

			if (Anchor.HasFlag(AnchorStyles.Right))
			{
				Location = new Point(Location.X + lastWidth - Width, Location.Y);
			}
		}

		/// <summary>
		/// FindForm may return null or a form that is not an IShowableView, leaving _showableView
		/// null. The handler is swapped only when the form reference actually changes.
		/// </summary>
		private void UpdateFormSubscription()
		{
			var form = FindForm() as IShowableView;
			if (!object.ReferenceEquals(form, _showableView))
			{
				UnsubscribeView();
				_showableView = form;
				SubscribeView();
			}
		}

		/// <summary>
		/// Subscribes only to a form that has not been shown yet, and at most once. A shown form or
		/// a missing one leaves nothing to wait for.
		/// </summary>
		private void SubscribeView()
		{
			if (_showableView != null && !_showableView.IsShown)
			{
				if (!_isShownEventSubscriptionActive)
				{
					_showableView.Shown += form_Shown;
					_isShownEventSubscriptionActive = true;
				}
			}
			else
			{
				_isShownEventSubscriptionActive = false;
			}
		}

		private void UnsubscribeView()
		{
			if (null != _showableView)
			{
				_showableView.Shown -= form_Shown;
			}
			_isShownEventSubscriptionActive = false;
		}

		/// <summary>
		/// One-shot handler: it detaches itself first, then applies any resize that
		/// PerformArrowButtonAutoSizeChange deferred.
		/// </summary>
		private void form_Shown(object sender, EventArgs e)
		{
			UnsubscribeView();
			if (_isLastArrowButtonAutoSizeChangeNotPerformed)
			{
				ApplyChangeArrowButtonAutoSize();
			}
		}

		#endregion Arrow button auto size
		#region ImageFromGlobalResource

		#region Public

		[Description("Gets or sets the image from local resources")]
		[Category("Appearance")]
		[DefaultValue((string)null)]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image ImageFromLocalResources
		{
			get
			{
				return _ImageFromGlobalResourceManager.GetImageFromLocalResources(this);
			}
			// A null value is ignored while a global resource name is recorded, which keeps the
			// image loaded from that name. A non-null value replaces the image and forgets the
			// name.
			set
			{
				if (value != null || _lastImageLocalName == null)
				{
					base.Image = value;
					_lastImageLocalName = null;
				}
			}
		}

		[DefaultValue((string)null)]
		[Description("Gets or sets the image from global resources")]
		[Category("Appearance")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string Image
		{
			get
			{
				return _lastImageLocalName;
			}
			set
			{
				_lastImageLocalName = value;
				base.Image = ResourceManager.GetImage(value);
			}
		}

		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance")]
		[Description("Image shown on control")]
		public Image ImageBase
		{
			get
			{
				return base.Image;
			}
			set
			{
				base.Image = value;
			}
		}

		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[Browsable(false)]
		[DefaultValue((string)null)]
		public Image ImageSerialized
		{
			get
			{
				return _ImageFromGlobalResourceManager.GetImageSerialized(this);
			}
			set
			{
				base.Image = value;
			}
		}

		/// <summary>
		/// The name field is passed by reference so the manager can reset it along with the image.
		/// </summary>
		public void ClearImageFromGlobalResource(bool clearImage)
		{
			_ImageFromGlobalResourceManager.ClearImageRemoteResource(this, clearImage, ref _lastImageLocalName);
		}

		#endregion Public

		#endregion ImageFromGlobalResource
		#region BackgroundImageFromGlobalResource

		#region Public

		[Category("Appearance")]
		[Description("Gets or sets the background image from local resources")]
		[DefaultValue((string)null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		public Image BackgroundImageFromLocalResource
		{
			get { return _ImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this); }
			// Unlike the foreground counterpart, a null value here is not ignored: it always
			// replaces the background and clears the recorded name.
			set
			{
				base.BackgroundImage = value;
				_lastBackGroundImageName = null;
			}
		}

		[Localizable(true)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the background image from remote resources")]
		[DefaultValue((string)null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string BackgroundImage
		{
			get { return _lastBackGroundImageName; }
			set
			{
				_lastBackGroundImageName = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[Description("Background image shown on control")]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public Image BackgroundImageBase
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[DefaultValue((string)null)]
		[Browsable(false)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image BackgroundImageSerialized
		{
			get { return _ImageFromGlobalResourceManager.GetBackgroundImageSerialized(this); }
			set { base.BackgroundImage = value; }
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			_ImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref _lastBackGroundImageName);
		}

		#endregion Public

		#endregion BackgroundImageFromGlobalResource
		#region Read-only

		#region Events

		/// <summary>
		/// Key for this control's entry in the Events handler list.
		/// </summary>
		private static readonly object _eventReadOnlyChanged = new object();

		[Category("Behavior")]
		[Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(_eventReadOnlyChanged, value); }
			remove { Events.RemoveHandler(_eventReadOnlyChanged, value); }
		}

		protected void OnReadOnlyChanged(EventArgs e)
		{
			var handler = Events[_eventReadOnlyChanged] as EventHandler;
			if (handler != null) handler(this, e);
		}

		#endregion Events
		#region Read-only impl

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Tryb tylko do odczytu.")]
		public virtual bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				if (ReadOnly != value)
				{
					_readOnly = value;
					ApplyReadOnly();
					OnReadOnlyChanged(EventArgs.Empty);
					OnPropertiesChanged();
				}
			}
		}

		[Description("Tryb tylko do odczytu głównej części przycisku.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool ReadOnlyButton
		{
			// The getter ORs in the general flag, but the setter stores only its own flag. Setting
			// false while ReadOnly is true still reads back true.
			get { return _readOnlyButton || _readOnly; }
			set { _readOnlyButton = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Browsable(false)]
		[Category("Behavior")]
		[Description("Tryb tylko do odczytu strzałki.")]
		public bool ReadOnlyArrow
		{
			get { return _readOnlyArrow || _readOnly; }
			set { _readOnlyArrow = value; }
		}

		/// <summary>
		/// Selectability depends on both AllowFocus and ReadOnly, so changing focus permission
		/// reapplies the read-only styles.
		/// </summary>
		public override bool AllowFocus
		{
			get
			{
				return base.AllowFocus;
			}
			set
			{
				base.AllowFocus = value;
				ApplyReadOnly();
			}
		}

		/// <summary>
		/// All three settings take the same value: the button takes focus and mouse input only when
		/// it is writable and focus is allowed.
		/// </summary>
		private void ApplyReadOnly()
		{
			FocusOnMouseDown = !ReadOnly && AllowFocus;
			SetStyle(ControlStyles.Selectable, !ReadOnly && AllowFocus);
			SetStyle(ControlStyles.UserMouse, !ReadOnly && AllowFocus);
		}

		#endregion Read-only impl

		#endregion Read-only
		#region Enter-sensitive

		[Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool EnterProcess
		{
			get { return _enterProcess; }
			set { _enterProcess = value; }
		}

		#endregion Enter-sensitive
		#region Locked

		private bool _locked;

		/// <summary>
		/// Sets Selectable and UserMouse from the lock alone, replacing what ApplyReadOnly set; a
		/// later ApplyReadOnly replaces them again. OnClick and OnArrowClick also test _locked
		/// directly.
		/// </summary>
		bool ILockable.Locked
		{
			get { return _locked; }
			set
			{
				_locked = value;
				SetStyle(ControlStyles.Selectable, !_locked);
				SetStyle(ControlStyles.UserMouse, !_locked);
			}
		}

		#endregion Locked

		#region Privates

		#region Actions

		/// <summary>
		/// Click-behaviour switches read by OnClick in priority order.
		/// </summary>
		private bool _invokeDefaultMenuItemOnClick;
		private bool _showMenuOnClick;
		private bool _invokeDefaultAndShowMenuOnClick;
		private bool _suppressClickEventOnOtherAction;

		#endregion Actions
		#region Buttons' states

		private bool _readOnly;         // ogólny stan...
		private bool _readOnlyButton;   // ...oraz osobne dla podłączonych do przycisków
		private bool _readOnlyArrow;

		/// <summary>
		/// True only between the key-down and key-up of an IsSpacePressed key.
		/// </summary>
		private bool _spacePressed;

		#endregion Buttons' states
		#region ImageFromGlobalResource

		private OpImageFromGlobalResourceManager _ImageFromGlobalResourceManager;
		private string _lastImageLocalName;

		#endregion ImageFromGlobalResource
		#region BackgroundImageFromGlobalResource

		private string _lastBackGroundImageName;

		#endregion BackgroundImageFromGlobalResource
		#region Context-sensitive

		private string _readOnlySuffixBackup;
		private string _tooltipArrowButtonBackup;
		private OpDropDownButtonAccessible _accessibleObject;

		#endregion Context-sensitive
		#region Arrow button auto size

		private bool _arrowButtonAutoSize;
		/// <summary>
		/// Split-or-default result that the current width was last sized for.
		/// </summary>
		private bool _isLastPerformedSiteApplyArrowButtonAutoSize;
		/// <summary>
		/// Set when a resize was deferred until the form is shown.
		/// </summary>
		private bool _isLastArrowButtonAutoSizeChangeNotPerformed;
		private IShowableView _showableView;
		/// <summary>
		/// Tracks whether form_Shown is attached, so SubscribeView does not attach it twice.
		/// </summary>
		private bool _isShownEventSubscriptionActive;
		private bool _isPerformArrowButtonAutoSizeChangeSuspended;

		#endregion Arrow button auto size
		#region Enter-sensitive

		/// <summary>
		/// Exposed only through EnterProcess.
		/// </summary>
		private bool _enterProcess;

		#endregion Enter-sensitive
		#endregion Privates
	}
}
