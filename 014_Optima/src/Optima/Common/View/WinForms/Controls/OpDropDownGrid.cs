/*
 * Extends the DevExpress grid lookup editor with delayed auto search in server mode, typed values
 * that match no row, an item-accepted notification and a popup size kept in settings. Key handling
 * in ProcessAutoSearchChar, ProcessCmdKey, ProcessDialogKey and OnEditorKeyDown feeds a 500 ms
 * timer that holds back the real find in server mode. FlushDelayedSearch, CompleteDelayedSearch
 * and StopDelayedSearch run or drop that pending find before Enter, Tab, Escape, leaving the
 * control or closing the popup. While a find waits, ImmediatePopup is switched off or the popup's
 * display filter is locked, and RestoreImmediatePopup and UnlockDisplayFilter undo this.
 * Acceptance goes through AcceptItem, which is gated by modification state and re-entrancy flags,
 * and most data work is passed to the OpDropDownGridRepositoryItem held in Properties.
 */
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Optima.Common.Helpers;
	using Optima.Common.View.WinForms.Controls.Infrastructure;
	using Optima.Common.View.WinForms.Controls.GridViews;
	using Optima.Common.View.WinForms.Settings.Additional;
	using Optima.Common.View.WinForms.Common;
	using Optima.Common.View.WinForms.Settings.View;
	using Optima.Common.View.WinForms.Design.Editors;
	using Contracts2;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Popup;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using System.Drawing;
	using System.Drawing.Design;

	[ToolboxItem(true)]
	public class OpDropDownGrid :
		GridLookUpEdit,
		IGlobalResourceBackgroundImage,
		IReadOnlySupportExtended,
		IReadOnlySupport,
		IServerModeListControl,
		IFilterElementControl,
		IEditValueControl,
		IEditValueView,
		INamedValue,
		IEnterValidateControl,
		IEnterSensitiveControl,
		Optima.Common.View.WinForms.Settings.Global.IApplyGlobalSettings,
		IErrorControl,
		ILockable,
		IForceValidateAware,
		IPersistDefaultSettings
	{
		#region Constructor

		/// <summary>
		/// A static constructor runs once, before the first instance is created or any static
		/// member is used, so the repository item type is registered before any instance builds its
		/// Properties.
		/// </summary>
		static OpDropDownGrid()
		{

			OpDropDownGridRepositoryItem.Register();
		}

		public OpDropDownGrid()
		{
			new PasteNativeWindow(this);
			// Field initializers run before this body, so the flag is true here and the tick
			// handler is attached at construction; later changes go through the
			// UseDelayedAutoSearchInServerMode setter.
			if (useDelayedAutoSearchInServerMode)
			{
				// ProcessFindItem restarts the timer on each keystroke, so the deferred server
				// find runs only after typing pauses for half a second.
				autoSearchTimer.Interval = 500;
				autoSearchTimer.Tick += new EventHandler(OnAutoSearchTimerTick);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is created by this control's field initializer, so the control
				// disposes it, and only on explicit disposal.
				autoSearchTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		protected override Padding DefaultMargin => OptimaLayout.DefaultEditorMargin;

		/// <summary>
		/// Does nothing; global settings leave this editor unchanged.
		/// </summary>
		public void ApplyGlobalSettings(Optima.Common.View.WinForms.Settings.Global.GlobalSettings globalViewSettings)
		{
		}

		#region GlobalResourceBackgroundImageSupport

		private readonly OpImageFromGlobalResourceManager imageManager = OpImageFromGlobalResourceManager.Instance;
		private string backgroundImageResourceName;

		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets the background image from local resources")]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image BackgroundImageFromLocalResource
		{
			get => imageManager.GetBackgroundImageFromLocalResource(this);
			// Setting an image directly drops the global resource name, so the BackgroundImage
			// string property no longer names where the image came from.
			set {
				base.BackgroundImage = value;
				backgroundImageResourceName = null;
			}
		}

		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Localizable(true)]
		[Description("Gets or sets the background image from global resources")]
		[DefaultValue(null)]
		public string BackgroundImage
		{
			get => backgroundImageResourceName;
			set
			{
				backgroundImageResourceName = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Background image shown on control")]
		[Category("Appearance")]
		public Image BackgroundImageBase
		{
			get => base.BackgroundImage;
			set => base.BackgroundImage = value;
		}

		[Localizable(true)]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image BackgroundImageSerialized
		{
			get => imageManager.GetBackgroundImageSerialized(this);
			set => base.BackgroundImage = value;
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			// The resource name is passed by ref so the image manager can reset the field this
			// control reads in the BackgroundImage getter.
			imageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageResourceName);
		}

		#endregion

		#region Events

		/// <summary>
		/// Each event below stores its handlers in the component's Events list under its own static
		/// key object, so an event with no subscribers needs no field per instance.
		/// </summary>
		private static readonly object AutoSearchCharProcessedEvent = new object();

		public event EventHandler AutoSearchCharProcessed
		{
			add => Events.AddHandler(AutoSearchCharProcessedEvent, value);
			remove => Events.RemoveHandler(AutoSearchCharProcessedEvent, value);
		}

		private static readonly object ItemAcceptingEvent = new object();

		public event EventHandler ItemAccepting
		{
			add => Events.AddHandler(ItemAcceptingEvent, value);
			remove => Events.RemoveHandler(ItemAcceptingEvent, value);
		}

		private static readonly object ItemAcceptedEvent = new object();

		public event EventHandler<DropDownGridItemAcceptedEventArgs> ItemAccepted
		{
			add => Events.AddHandler(ItemAcceptedEvent, value);
			remove => Events.RemoveHandler(ItemAcceptedEvent, value);
		}

		private static readonly object ControlCreatedEvent = new object();

		public event EventHandler ControlCreated
		{
			add => Events.AddHandler(ControlCreatedEvent, value);
			remove => Events.RemoveHandler(ControlCreatedEvent, value);
		}
		
		private static readonly object BeforeCalculatePopupFormSizeEvent = new object();

		public event EventHandler BeforeCalculatePopupFormSize
		{
			add => Events.AddHandler(BeforeCalculatePopupFormSizeEvent, value);
			remove => Events.RemoveHandler(BeforeCalculatePopupFormSizeEvent, value);
		}

		private static readonly object PopupClosedEvent = new object();

		public event EventHandler PopupClosed
		{
			add => Events.AddHandler(PopupClosedEvent, value);
			remove => Events.RemoveHandler(PopupClosedEvent, value);
		}

		private static readonly object PopupFormKeyDownEvent = new object();

		public event KeyEventHandler PopupFormKeyDown
		{
			add => Events.AddHandler(PopupFormKeyDownEvent, value);
			remove => Events.RemoveHandler(PopupFormKeyDownEvent, value);
		}

		private static readonly object EnterKeyProcessedEvent = new object();

		public event EventHandler EnterKeyProcessed
		{
			add => Events.AddHandler(EnterKeyProcessedEvent, value);
			remove => Events.RemoveHandler(EnterKeyProcessedEvent, value);
		}

		private static readonly object TabKeyProcessedEvent = new object();
		public event EventHandler TabKeyProcessed
		{
			add => Events.AddHandler(TabKeyProcessedEvent, value);
			remove => Events.RemoveHandler(TabKeyProcessedEvent, value);
		}
		
		#endregion
		
		#region Properties

		/// <summary>
		/// Delete doubles as the cancel key: in ProcessCmdKey it first runs a pending delayed
		/// search, then clears or trims the text.
		/// </summary>
		public static readonly Keys CancelAutoCompleteKey = Keys.Delete;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource
		{
			get => Properties.DataSource;
			set => Properties.DataSource = value;
		}

		[DefaultValue("")]
		[Category("Data")]
		[Description("Aktualnie wyświetlana wartość")]
		[Bindable(true)]
		public string DisplayValue
		{
			get => Text;
			// Writing goes through Properties.SetDisplayValue rather than Text, while reading
			// returns whatever Text currently shows.
			set => Properties.SetDisplayValue(value);
		}

		public override string EditorTypeName => "OpDropDownGrid";

		public override object EditValue
		{
			get => base.EditValue;
			set
			{
				base.EditValue = value;
				// Text.Equals(object) is true only when the new value is a string with the same
				// characters as the text, e.g. typed "AB" and EditValue "AB"; then the display
				// text is synced. Any other non-null value clears stored non-existing text, and
				// null leaves it in place.
				if (!string.IsNullOrEmpty(Text) && Text.Equals(EditValue))
				{
					Properties.SyncDisplayText();
				}
				else if (EditValue != null)
				{
					Properties.ClearNonExistingText();
				}
			}
		}

		/// <summary>
		/// isClosingPopup is set only inside ClosePopup(mode, bool), so this stays true while the
		/// base close and AfterClosePopup are running.
		/// </summary>
		public bool IsPopupOpenOrClosing => IsPopupOpen || isClosingPopup;

		public bool IsTabKeyProcessing => isTabKeyProcessing;

		[Browsable(false)]
		public bool IsValidatingOnEnterKey => isValidatingOnEnterKey;

		[Category("Properties")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual OpDropDownGridRepositoryItem Properties => base.Properties as OpDropDownGridRepositoryItem;

		[DefaultValue(false)]
		public bool UpdateMaskBoxOnVisibleChanged
		{
			get => updateMaskBoxOnVisibleChanged;
			set => updateMaskBoxOnVisibleChanged = value;
		}

		private bool suppressEditValueEvents;

		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal bool SuppressEditValueEvents
		{
			get => suppressEditValueEvents;
			set => suppressEditValueEvents = value;
		}

		internal bool IsEditValueFiringDisabled()
		{
			// True when the base editor currently blocks EditValueChanged from firing.
			return !AllowFireEditValueChanged;
		}

		private bool useDelayedAutoSearchInServerMode = true;

		[DefaultValue(true)]
		public bool UseDelayedAutoSearchInServerMode
		{
			get => useDelayedAutoSearchInServerMode;
			set
			{
				// Acts only on a real change. Enabling attaches the tick handler again; disabling
				// stops the timer first, so no pending tick runs, then detaches it. Detaching with
				// a new delegate works because delegate equality compares target and method.
				if (value != useDelayedAutoSearchInServerMode)
				{
					useDelayedAutoSearchInServerMode = value;
					if (useDelayedAutoSearchInServerMode)
					{
						autoSearchTimer.Tick += new EventHandler(OnAutoSearchTimerTick);
					}
					else
					{
						StopAutoSearchTimer();
						autoSearchTimer.Tick -= new EventHandler(OnAutoSearchTimerTick);
					}
				}
			}
		}

		[DefaultValue(false)]
		public bool UseServerMode
		{
			get => Properties.UseServerMode;
			set => Properties.UseServerMode = value;
		}

		#endregion

		#region Methods

		public bool SetCurrentItemByKey(object key)
		{
			return Properties.SetCurrentItemByKey(key);
		}
		
		public void RefreshData()
		{
			Properties.RefreshData();
		}

		public void RefreshData(bool keepFocus)
		{
			Properties.RefreshData(keepFocus);
		}

		internal void ClearEditValue()
		{
			// Writes the base property directly, skipping this class's EditValue setter and its
			// display-text sync or clearing.
			base.EditValue = null;
		}
		
		public void UpdateNonExistingValue()
		{
			// Only acts when no non-existing text is stored and the value is a string that is not
			// yet shown; e.g. EditValue "X12" with empty Text makes "X12" the display value.
			if (!Properties.HasNonExistingText())
			{
				string s = EditValue as string;
				if (!string.IsNullOrEmpty(s) && s != Text)
				{
					Properties.SetDisplayValue(s);
				}
			}
		}

		internal void ClearValue()
		{
			// IsModified is worked out before anything is wiped, so the AcceptItem call at the end
			// fires only when something typed or shown was really removed. During Validating the
			// IsModified setter ignores this assignment.
			IsModified = !string.IsNullOrEmpty(AutoSearchText) || !string.IsNullOrEmpty(MaskBox.MaskBoxText) || !string.IsNullOrEmpty(Text);

			if (Properties.AcceptNonExistingValues)
			{
				Properties.SetNonExistingText(string.Empty);
			}
			// A string value means typed text rather than a row key, so the auto-search text and
			// mask box are emptied too; otherwise the old typed text would stay in the box.
			if (EditValue is string)
			{
				AutoSearchText = string.Empty;
				MaskBox.SetEditValue(null, string.Empty, false);
			}
			EditValue = null;
			if (IsPopupOpen)
			{
				// Dropping the focused row and OldEditValue before closing means the popup no
				// longer holds the previous row or value when it closes.
				Properties.View.FocusedRowHandle = GridControl.InvalidRowHandle;
				PopupForm.OldEditValue = null;
				ClosePopup(PopupCloseMode.CloseUpKey);
			}
			AcceptItem(DropDownGridItemAcceptationCause.Other);
		}

		internal void AcceptItem(DropDownGridItemAcceptationCause a)
		{
			// Fires ItemAccepting then ItemAccepted only when the editor is modified, or was at
			// Validated time, and no acceptance or mouse-down close is already running.
			// isAccepting is true only while ItemAccepted handlers run, so an AcceptItem call from
			// inside them does nothing.
			if (((modifiedOnValidated || IsModified) && (!isAccepting && !isClosingOnMouseDown)))
			{
				RaiseItemAccepting();
				isAccepting = true;
				RaiseItemAccepted(a);
				isAccepting = false;
			}
		}

		internal void DeleteSelectedText()
		{
			if (IsMaskBoxAvailable)
			{
				string s = AutoSearchText ?? string.Empty;

				// After a backspace, one character is dropped from the auto-search text, e.g.
				// "abc" becomes "ab". A single-character search text is trimmed only when the
				// whole text is selected. Otherwise the selection is cut from Text, e.g. "abcdef"
				// with start 2 and length 3 gives "abf".
				if (!string.IsNullOrEmpty(s) &&
					lastKeyChar.HasValue && lastKeyChar.Value == '\b' &&
					(
						(s.Length > 1) ||
						(s.Length == 1 && SelectionLength == Text.Length)
					))
				{
					s = s.Substring(0, s.Length - 1);
				}
				else
				{
					s = Text.Remove(SelectionStart, SelectionLength);
				}

				s = ApplyCharacterCasing(s);

				if (IsPopupOpen)
				{
					// Closes without AfterClosePopup; it is called explicitly after
					// SetDisplayValue, so acceptance sees the shortened text.
					ClosePopup(PopupCloseMode.Normal, false);
				}

				Properties.SetDisplayValue(s);

				AfterClosePopup(PopupCloseMode.Normal);

				SelectionLength = 0;
				// The caret goes to the end of the new text with nothing selected.
				SelectionStart = Text.Length;

			}
			else
			{
				// Without a mask box there is no text to trim, so the value is cleared and the
				// popup closed normally, which runs AfterClosePopup.
				EditValue = null;
				ClosePopup(PopupCloseMode.Normal);
			}
		}

		internal void FinishAutoSearch()
		{
			CompleteDelayedSearch();
		}
		
		internal void RaiseEditorKeyDown(KeyEventArgs a)
		{
			OnEditorKeyDown(a);
		}

		internal void ProcessKeyPress(KeyPressEventArgs a)
		{
			ProcessChar(a);
		}

		internal void SetAutoSearchText(string a)
		{
			if (IsMaskBoxAvailable)
			{
				// With a mask box the text goes through it; otherwise it is stored as
				// AutoSearchText. In both cases the caret is then moved to the start with no
				// selection.
				MaskBox.SetEditValue(null, a, true);
			}
			else
			{
				AutoSearchText = a;
			}
			SelectionStart = 0;
			SelectionLength = 0;
		}

		protected internal bool IsMaskBoxAvailable => base.IsMaskBoxAvailable;

		protected override TextBoxMaskBox CreateMaskBoxInstance()
		{
			return new OpDropDownGridMaskBox(this);
		}
		
		protected override PopupBaseForm CreatePopupForm()
		{
			// Unsubscribing from the previous popup keeps a replaced form from raising
			// PopupFormKeyDown through this control.
			if (PopupForm != null)
			{
				PopupForm.KeyDown -= OnPopupFormKeyDown;
			}

			OpDropDownGridForm popupForm = new OpDropDownGridForm(this);

			popupForm.KeyDown += OnPopupFormKeyDown;

			// If a delayed search locked the display filter before this popup existed, the new
			// popup starts locked too.
			if(displayFilterLocked)
			{
				popupForm.LockUpdateDisplayFilter();
			}

			return popupForm;
		}
		
		protected internal bool IsDisplayTextValid => base.IsDisplayTextValid;

		protected override void OnValidated(EventArgs e)
		{
			// IsModified is captured before base.OnValidated so AcceptItem can fire with cause
			// Validation through modifiedOnValidated. The flag is cleared afterwards so later
			// AcceptItem calls depend on IsModified alone. RefreshFiltering reports whether the
			// validation came from the Enter key.
			modifiedOnValidated = IsModified;
			base.OnValidated(e);
			AcceptItem(DropDownGridItemAcceptationCause.Validation);
			modifiedOnValidated = false;
			RaiseRefreshFiltering(isValidatingOnEnterKey);

		}

		protected override void ClosePopup(PopupCloseMode closeMode)
		{
			ClosePopup(closeMode, true);
		}

		protected void ClosePopup(PopupCloseMode closeMode, bool doAfterClosePopup)
		{
			// A closed popup returns at once, so PopupClosed is raised only for real closes.
			if (!IsPopupOpen)
			{
				return;
			}

			isClosingPopup = true;

			// An Immediate close first completes the pending search and unlocks the filter, so the
			// close works on the rows that search finds.
			if (closeMode == PopupCloseMode.Immediate)
			{
				CompleteDelayedSearch();
			}

			base.ClosePopup(closeMode);
			// False only from DeleteSelectedText, which calls AfterClosePopup itself after
			// updating the display value.
			if (doAfterClosePopup)
			{
				AfterClosePopup(closeMode);
			}

			isClosingPopup = false;

			RaisePopupClosed();
		}

		protected override void DoShowPopup()
		{
			string autoSearchText = string.Empty;
			// When non-existing text is stored and the popup is not opened by typing, the typed
			// text is taken out while the base opens the popup and put back afterwards.
			if (!isProcessingAutoSearch && Properties.HasNonExistingText())
			{
				autoSearchText = AutoSearchText;
				AutoSearchText = string.Empty;
			}

			base.DoShowPopup();

			if (!string.IsNullOrEmpty(autoSearchText))
			{
				AutoSearchText = autoSearchText;
			}
		}

		protected override bool IsAcceptCloseMode(PopupCloseMode closeMode)
		{
			// Immediate closes, used when a mouse-down closes the popup, accept the selected value
			// in addition to the modes the base accepts.
			return
				closeMode == PopupCloseMode.Immediate
				||
				base.IsAcceptCloseMode(closeMode)
			;
		}

		protected override void OnMouseDownClosePopup()
		{
			// The flag makes AcceptItem skip this close; finally resets it even if closing throws.
			isClosingOnMouseDown = true;
			try
			{
				ClosePopup(PopupCloseMode.Immediate);
			}
			finally
			{
				isClosingOnMouseDown = false;
			}
		}

		protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
		{
			// Properties.PopupClosing is true just while the base writes the value chosen in the
			// popup.
			Properties.PopupClosing = true;
			base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
			Properties.PopupClosing = false;
		}

		protected override void OnEditorKeyDown(KeyEventArgs e)
		{
			// Enter with ValidateOnEnterKey first runs any pending search and closes the popup;
			// the flag marks the base key handling, including any validation it starts, as
			// Enter-driven.
			if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
			{
				FlushDelayedSearch(true);
				isValidatingOnEnterKey = true;
			}

			base.OnEditorKeyDown(e);

			isValidatingOnEnterKey = false;

			if (!e.Handled)
			{
				// An unhandled Down arrow opens the popup and is marked handled even when the
				// popup was already open.
				if (e.KeyData == Keys.Down)
				{
					if (!IsPopupOpen)
					{
						ShowPopup();
					}
					e.Handled = true;
				}
			}
		}

		protected override void OnEditorEnter(EventArgs e)
		{
			// With non-existing values allowed, a shown text with no EditValue is typed text.
			// Display updates are suppressed during the base enter so that text survives, then it
			// becomes AutoSearchText and the current item is cleared by key null.
			if (Properties.AcceptNonExistingValues && EditValue == null && !string.IsNullOrEmpty(Text))
			{
				string autoSearchText = Text;
				suppressDisplayTextUpdate = true;
				base.OnEditorEnter(e);
				suppressDisplayTextUpdate = false;
				AutoSearchText = autoSearchText;
				SetCurrentItemByKey(null);
			}
			else
			{
				base.OnEditorEnter(e);
			}
		}

		protected override void OnMaskBox_ValueChanged(object sender, EventArgs e)
		{
			base.OnMaskBox_ValueChanged(sender, e);
			// With AllowNullInput set to True an emptied box gives null instead of an empty
			// string.
			if (Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.True && EditValue as string == string.Empty)
			{
				EditValue = null;
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			// Leaving the control runs any pending search and closes the popup before the base
			// leave logic.
			FlushDelayedSearch(true);

			base.OnLeave(e);
		}

		protected override void ProcessAutoSearchChar(KeyPressEventArgs e)
		{
			// The flag stays set for the whole char, so DoShowPopup keeps the typed text when the
			// popup opens from typing.
			isProcessingAutoSearch = true;

			// Backspace drops any pending delayed search. It clears the whole value when all text
			// is selected or when a one-character text has the caret after it, e.g. Text "a" with
			// SelectionStart 1.
			if (e.KeyChar == '\b')
			{
				StopDelayedSearch();

				if (SelectedText.Length == Text.Length || (Text.Length == 1 && SelectionStart == 1))
				{
					ClearValue();
				}
				else
				{
					// The previous search text is kept so that, if the base backspace empties it,
					// stored non-existing text and the value are cleared and acceptance is forced
					// by setting IsModified.
					var autoSearchText = AutoSearchText;
					
					base.ProcessAutoSearchChar(e);
					if (!string.IsNullOrEmpty(Text) && !IsPopupOpen)
					{
						ShowPopup();
					}

					if (Properties.AcceptNonExistingValues && string.IsNullOrEmpty(AutoSearchText) && autoSearchText != AutoSearchText)
					{
						Properties.SetNonExistingText(string.Empty);
						EditValue = null;
						IsModified = true;
						AcceptItem(DropDownGridItemAcceptationCause.Other);
					}
				}
			}
			else
			{

				// In delayed server mode the char marks a pending search. With the popup closed,
				// ImmediatePopup is switched off so the base does not open it per key, and
				// foundByTextOnly makes FindItem return -1. With it open, the filter is locked
				// instead until the timer fires.
				if (UseServerMode && useDelayedAutoSearchInServerMode)
				{
					pendingServerSearch = true;
					if (!IsPopupOpen)
					{
						foundByTextOnly = true;
						savedImmediatePopup = Properties.ImmediatePopup;
						Properties.ImmediatePopup = false;

						immediatePopupSuppressed = true;
					}
					else
					{
						if (immediatePopupSuppressed)
						{
							RestoreImmediatePopup();
						}

						LockDisplayFilter();
					}
				}
				base.ProcessAutoSearchChar(e);
				// Restoring right after the base call limits the suppression to this one keystroke
				// and also clears foundByTextOnly.
				if (immediatePopupSuppressed)
				{
					RestoreImmediatePopup();
				}
			}

			EnsureFocusedRow();

			isProcessingAutoSearch = false;

			// DeleteSelectedText reads this to tell a preceding backspace; navigation keys clear
			// it.
			lastKeyChar = e.KeyChar;
			RaiseAutoSearchCharProcessed();
		}

		private char lastPressedKey;

		protected override void ProcessFindItem(KeyPressHelper helper, char pressedKey)
		{
			// Every find restarts the timer; the helper and key are kept so RunDelayedSearch can
			// repeat the same base find once typing pauses. The timer is started only in delayed
			// server mode.
			StopAutoSearchTimer();
			lastKeyPressHelper = helper;
			lastPressedKey = pressedKey;
			base.ProcessFindItem(helper, pressedKey);
			StartAutoSearchTimer();
		}

		protected override int FindItem(string text, int startIndex)
		{
			// Returning -1 skips the base lookup while a text-only search or a locked filter is
			// active or the popup is closed; RunDelayedSearch clears the first two flags before
			// repeating the find.
			if (foundByTextOnly || displayFilterLocked || !IsPopupOpen)
			{
				return -1;//Znalezienie rekordu ściąga wszystkie rekordy, więc uniemożliwienie szukania rekordu jest bezpieczne
			}

			return base.FindItem(text, startIndex);
		}

		protected override void FindUpdatePopupSelectedItem(int itemIndex)
		{
			if (foundByTextOnly)//Jeżeli znaleziono wartość na podstawie samego tekstu to nie ustawiać jej jako zaznaczonej w popup.
			{
				return;
			}
			base.FindUpdatePopupSelectedItem(itemIndex);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// A running timer means a server search is waiting; it is run now, with the popup left
			// open.
			if (keyData == CancelAutoCompleteKey)
			{
				if (IsAutoSearchTimerRunning)//Jeżeli włączony jest timer szukania pozycji na serwerze to wyłączamy go.
				{
					FlushDelayedSearch(false);//Powoduje wykonanie akcji z włączonym timerem autoSearchTimer
				}
			}

			bool handled;
			// True when all text is selected or a one-character text has the caret at 0, e.g. Text
			// "a" with SelectionStart 0.
			bool checkSelectedText = SelectedText.Length == Text.Length || (SelectionStart == 0 && Text.Length == 1);

			// Delete on all the text clears the value unless read-only, and is reported handled in
			// both cases so the base never processes it.
			if (keyData == Keys.Delete && checkSelectedText)
			{
				if (!ReadOnly)
				{
					ClearValue();
				}
				handled = true;
			}
			else
			{
				handled = base.ProcessCmdKey(ref msg, keyData);
			}

			// A partial selection is removed after the base has processed Delete, through
			// DeleteSelectedText.
			if (keyData == CancelAutoCompleteKey &&
				!checkSelectedText &&
				SelectionLength > 0 &&
				!ReadOnly)
			{
				DeleteSelectedText();
			}

			return handled;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData.In(Keys.Tab, Keys.Tab | Keys.Shift))
			{
				// Marks Tab handling for IsTabKeyProcessing; the finally block below clears it
				// even if base processing throws.
				isTabKeyProcessing = true;
			}

			bool result;
			if (keyData.In(Keys.Tab, Keys.Tab | Keys.Shift, Keys.Enter, Keys.Escape))
			{
				// Tab, Enter and Escape run any pending search and close the popup; processed is
				// true only if a search was waiting.
				bool processed = FlushDelayedSearch(true);
				if (keyData == Keys.Enter)
				{
					// With the drop-down disabled, Enter on typed text validates directly and then
					// selects all of the text.
					if (!Properties.AllowDropDown && !string.IsNullOrEmpty(AutoSearchText))
					{
						DoValidate();
						SelectionStart = 0;
						SelectionLength = Text.Length;
						processed = true;
					}

					if (processed)
					{
						// While set, EnterProcess returns true, so the base handling of this key
						// sees the control as taking Enter.
						enterOrTabProcessing = true;
					}
				}
			}

			try
			{
				result = base.ProcessDialogKey(keyData);
			}
			finally
			{
				enterOrTabProcessing = false;
				if (keyData.In(Keys.Tab, Keys.Tab | Keys.Shift))
				{
					isTabKeyProcessing = false;
				}
			}

			if (keyData.In(Keys.Tab, Keys.Tab | Keys.Shift))
			{
				// The processed events are raised after base handling and after the flags are
				// reset.
				RaiseTabKeyProcessed();
			}
			else if (keyData == Keys.Enter)
			{
				RaiseEnterKeyProcessed();
			}

			return result;
		}

		protected override void ProcessPopupTabKey(KeyEventArgs e)
		{
			isTabKeyProcessing = true;
			try
			{
				// Runs a pending search without closing, since the base popup Tab handling closes
				// the popup itself.
				FlushDelayedSearch(false);
				base.ProcessPopupTabKey(e);
			}
			finally
			{
				isTabKeyProcessing = false;
			}
			RaiseTabKeyProcessed();
		}
		
		protected override void ProcessAutoSearchNavKey(KeyEventArgs e)
		{
			// With non-existing values allowed and typed text present, Left and Right only move
			// the caret inside that text instead of base row navigation. Left moves only when
			// nothing is selected. Right, e.g. text "abc", start 1, length 2: 1+2-1=2 is below 3,
			// so the caret moves to 3.
			if (Properties.AcceptNonExistingValues && 
				!string.IsNullOrEmpty(AutoSearchText) &&
				(EditValue == null || EditValue is string) && 
				(e.KeyData == Keys.Left || e.KeyData == Keys.Right) &&
				ContainsFocus
				)
			{
				if (e.KeyData == Keys.Left)
				{
					if (SelectionStart > 0 && SelectionLength == 0)
					{
						SelectionStart--;
					}
				}
				else
				{
					if (SelectionStart + SelectionLength - 1 < AutoSearchText.Length)
					{
						SelectionStart = SelectionStart + (SelectionLength > 0 ? SelectionLength : 1);
					}
				}
				SelectionLength = 0;
				e.Handled = true;
			}
			else
			{
				base.ProcessAutoSearchNavKey(e);
			}

			// Clearing the last char means a later DeleteSelectedText does not treat this as a
			// backspace.
			lastKeyChar = default(char?);
		}

		protected override void ScrollEditValue(int delta)
		{
			// The data source is set up before the base steps through rows with the mouse wheel or
			// keys.
			Properties.AssureDataSourceInitialized();
			base.ScrollEditValue(delta);
		}

		protected override void UpdateDisplayText()
		{
			// The update is skipped only when non-existing values are allowed and OnEditorEnter
			// has set the suppress flag.
			if (!Properties.AcceptNonExistingValues || !suppressDisplayTextUpdate)
			{
				base.UpdateDisplayText();
			}
		}

		private bool IsAutoSearchTimerRunning => autoSearchTimer.Enabled;

		/// <summary>
		/// Cancels the timer and pending flag, restores ImmediatePopup if it was switched off and
		/// unlocks the filter; used before any deferred find runs or is dropped.
		/// </summary>
		private void StopDelayedSearch()
		{
			StopAutoSearchTimer();
			pendingServerSearch = false;
			if (immediatePopupSuppressed)
			{
				RestoreImmediatePopup();
			}
			UnlockDisplayFilter();
		}

		private void RunDelayedSearch()
		{
			// Captured before StopDelayedSearch clears it, so isProcessingAutoSearch is set around
			// the find only when a keystroke was really waiting.
			bool wasPending = pendingServerSearch;
			StopDelayedSearch();
			if (wasPending)
			{
				isProcessingAutoSearch = true;
			}
			// Calls the base directly so the timer is not restarted, using the helper and key
			// saved by the last ProcessFindItem.
			base.ProcessFindItem(lastKeyPressHelper, lastPressedKey);
			if (wasPending)
			{
				isProcessingAutoSearch = false;
			}
			EnsureFocusedRow();
		}

		/// <summary>
		/// Returns true only if the timer was running and the search was run here; the pending flag
		/// is cleared in every case.
		/// </summary>
		private bool FlushDelayedSearch(bool closePopup)
		{
			bool processed = false;
			if (IsAutoSearchTimerRunning)
			{
				RunDelayedSearch();
				if (closePopup)
				{
					ClosePopup();
				}
				processed = true;
			}
			pendingServerSearch = false;
			return processed;
		}

		private void CompleteDelayedSearch()
		{
			FlushDelayedSearch(false);
			// Unlike FlushDelayedSearch, this unlocks the filter even when no timer was running.
			if (displayFilterLocked)
			{
				UnlockDisplayFilter();
			}
		}

		private void StartAutoSearchTimer()
		{
			// Stop then Start restarts the full interval; keys at 0, 300 and 700 ms lead to one
			// find at about 1200 ms.
			if (UseServerMode && useDelayedAutoSearchInServerMode)
			{
				StopAutoSearchTimer();
				autoSearchTimer.Start();
			}
		}

		private void StopAutoSearchTimer()
		{
			autoSearchTimer.Stop();
		}

		/// <summary>
		/// The flag is kept even with no popup, so CreatePopupForm locks a popup made later.
		/// </summary>
		private void LockDisplayFilter()
		{
			var popupForm = PopupForm as OpDropDownGridForm;
			if (popupForm != null)
			{
				popupForm.LockUpdateDisplayFilter();
			}
			displayFilterLocked = true;
		}

		private void UnlockDisplayFilter()
		{
			var popupForm = PopupForm as OpDropDownGridForm;
			if (popupForm != null)
			{
				popupForm.UnLockUpdateDisplayFilter();
			}
			displayFilterLocked = false;
		}

		private void AfterClosePopup(PopupCloseMode closeMode)
		{
			// Closing always drops a pending search; only a Normal close leads to acceptance.
			StopDelayedSearch();
			if (closeMode == PopupCloseMode.Normal)
			{
				bool accept = true;
				// With non-existing values allowed, the input is checked first and the item is
				// accepted only if HasNonExistingText then reports none.
				if (Properties.AcceptNonExistingValues)
				{
					CheckInputNewValue(false);
					accept = !Properties.HasNonExistingText();
				}
				if (accept)
				{
					AcceptItem(DropDownGridItemAcceptationCause.Other);
				}
			}
		}

		private string ApplyCharacterCasing(string text)
		{
			// Null and empty text are returned as they are; ToLower and ToUpper use the current
			// culture.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			switch (Properties.CharacterCasing)
			{
				case CharacterCasing.Lower:
					return text.ToLower();
				case CharacterCasing.Upper:
					return text.ToUpper();
				default:
					return text;
			}
		}

		private void OnAutoSearchTimerTick(object sender, EventArgs e)
		{
			RunDelayedSearch();
		}

		private void OnPopupFormKeyDown(object sender, KeyEventArgs e)
		{
			// Forwards the popup form's KeyDown to subscribers with this control as sender.
			var handler = Events[PopupFormKeyDownEvent] as KeyEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void RaiseAutoSearchCharProcessed()
		{
			var handler = Events[AutoSearchCharProcessedEvent] as EventHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void RaiseItemAccepting()
		{
			var handler = Events[ItemAcceptingEvent] as EventHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void RaiseItemAccepted(DropDownGridItemAcceptationCause cause)
		{
			var handler = Events[ItemAcceptedEvent] as EventHandler<DropDownGridItemAcceptedEventArgs>;
			if (handler != null)
			{
				handler(this, new DropDownGridItemAcceptedEventArgs(cause));
			}
		}

		private void RestoreImmediatePopup()
		{
			// The saved value is restored once and then cleared, so later calls leave
			// ImmediatePopup alone; both flags are always reset.
			if (savedImmediatePopup.HasValue)
			{
				Properties.ImmediatePopup = savedImmediatePopup.Value;
				savedImmediatePopup = null;
			}
			foundByTextOnly = false;
			immediatePopupSuppressed = false;
		}

		private void RaisePopupClosed()
		{
			var handler = (EventHandler)Events[PopupClosedEvent];
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void RaiseEnterKeyProcessed()
		{
			var handler = (EventHandler)Events[EnterKeyProcessedEvent];
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void RaiseTabKeyProcessed()
		{
			var handler = (EventHandler)Events[TabKeyProcessedEvent];
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void EnsureFocusedRow()
		{
			var view = Properties.View;
			// When the popup is open with rows but no valid focused row, the first row is focused,
			// e.g. after a filter change left the focus on a missing row.
			if (IsPopupOpen && view.DataRowCount > 0 && !view.IsValidRowHandle(view.FocusedRowHandle))
			{
				view.FocusedRowHandle = 0;
			}
		}
		
		#endregion

		private bool foundByTextOnly;//informacja, czy pozycja została znaleziona na podstawie tylko wartości aktualnego tekstu (necessary only client side mode)
		/// <summary>
		/// True from the moment ProcessAutoSearchChar switches ImmediatePopup off until
		/// RestoreImmediatePopup runs.
		/// </summary>
		private bool immediatePopupSuppressed;
		private bool displayFilterLocked;//informacja, czy zablokowano aktualizację filtra wyświetlania w popup (server mode)
		/// <summary>
		/// Zwraca informacje, czy w trakcie wstawiania wartości wywołane zostało jedno ze zdarzeń Enter lub Tab
		/// </summary>
		private bool enterOrTabProcessing;
		/// <summary>
		/// Informuje, czy w trakcie wykonywania poleceń w ClosePopup.
		/// </summary>
		private bool isClosingPopup;
		private bool isTabKeyProcessing;
		private bool updateMaskBoxOnVisibleChanged;
		private bool isValidatingOnEnterKey;
		private bool modifiedOnValidated;
		private bool suppressDisplayTextUpdate;
		/// <summary>
		/// Set only during OnMouseDownClosePopup; AcceptItem does nothing while it is true.
		/// </summary>
		private bool isClosingOnMouseDown;

		#region Używane przy delay find server for non existing value

		/// <summary>
		/// Created here and disposed in Dispose; its Tick handler is attached or detached by the
		/// constructor and the UseDelayedAutoSearchInServerMode setter.
		/// </summary>
		private readonly Timer autoSearchTimer = new Timer();
		private KeyPressHelper lastKeyPressHelper = null;
		private char? lastKeyChar;
		/// <summary>
		/// Null means there is no ImmediatePopup value waiting to be restored.
		/// </summary>
		private bool? savedImmediatePopup = null;
		/// <summary>
		/// Set when a typed char in delayed server mode is waiting for the timer; read by
		/// RunDelayedSearch.
		/// </summary>
		private bool pendingServerSearch;

		#endregion


		#region Używane przy AutoSearch

		private bool isAccepting;//informacja, czy w trakcie wykonywania zdarzenia ItemAccepted (wywoływane jest kilka razy, zabezpiecza przed tym)
		private bool enterProcess = false;
		private bool isProcessingAutoSearch;

		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
		public bool EnterProcess
		{
			// True when set explicitly, when edit value events are suppressed and the text is
			// empty, or while ProcessDialogKey handles an Enter that ran a search or validated.
			get => enterProcess || (SuppressEditValueEvents && string.IsNullOrEmpty(base.Text)) || enterOrTabProcessing;
			set => enterProcess = value;
		}
		bool IEnterValidateControl.ValidateOnEnterKey
		{
			get => Properties.ValidateOnEnterKey;
			set => Properties.ValidateOnEnterKey = value;

		}

		#endregion

		#region IReadOnlySupport

		private static readonly object ReadOnlyChangedEvent = new object();

		[Category("Behavior")]
		[Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add => Events.AddHandler(ReadOnlyChangedEvent, value);
			remove => Events.RemoveHandler(ReadOnlyChangedEvent, value);
		}

		protected void OnReadOnlyChanged(EventArgs e)
		{
			var handler = Events[ReadOnlyChangedEvent] as EventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Behavior")]
		[Description("Tryb tylko do odczytu.")]
		public bool ReadOnly
		{
			get => Properties.ReadOnly;
			set
			{
				// ReadOnlyChanged is raised only on a real change, not when the same value is set
				// again.
				if (ReadOnly != value)
				{
					Properties.ReadOnly = value;
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		private bool tabStopWhenEditable = true;

		[Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool TabStopWhenEditable
		{
			get => tabStopWhenEditable;
			set => tabStopWhenEditable = value;
		}

		#endregion

		#region IFilterElementControl

		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
		{ 
			add => Events.AddHandler(RefreshFilteringEvent, value);
			remove => Events.RemoveHandler(RefreshFilteringEvent, value);
		}

		private static readonly object RefreshFilteringEvent = new object();

		private void RaiseRefreshFiltering(bool a)
		{
			var handler = (EventHandler<RefreshFilteringEventArgs>)Events[RefreshFilteringEvent];
			if (handler != null)
			{
				handler(this, new RefreshFilteringEventArgs(a));
			}
		}
		#endregion

		#region IReadOnlySupportExtended

		bool ILockable.Locked { get => locked; set => SetStateInternal(value); }

		private void SetStateInternal(bool a)
		{
			// A locked control can no longer be selected, and the UserMouse style it uses for
			// mouse handling is switched off.
			locked = a;
			SetStyle(ControlStyles.Selectable, !a);
			SetStyle(ControlStyles.UserMouse, !a);
		}

		private bool locked;

		#endregion

		#region IForceValidateAware
		bool isForceValidating;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsForceValidating
		{
			get => isForceValidating;
			set => isForceValidating = value;
		}

		#endregion

		#region IPersistDefaultSettings

		ControlSettingPersistenceMode persistenceMode;

		[DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
		[Category("Settings")]
		[Description("Czy zapamiętywać ustawienia dla kontrolki")]
		public virtual ControlSettingPersistenceMode PersistenceMode
		{
			get => persistenceMode;
			set => persistenceMode = value;
		}

		public virtual void SaveDefaultSettings(IControlSettings settings)
		{
			// The open popup's current size is preferred, then the size loaded earlier; it is
			// stored as "width,height", e.g. 400 by 250 gives "400,250". With neither, nothing is
			// written.
			var key = GetPopupSizeSettingsKey();
			var popup = (this as DevExpress.Utils.Win.IPopupControl).PopupWindow;
			if (popup != null)
			{
				settings[key] = $"{popup.Size.Width},{popup.Size.Height}";
			}
			else if (savedPopupSize != null)
			{
				settings[key] = $"{savedPopupSize.Value.Width},{savedPopupSize.Value.Height}";
			}
		}

		public virtual void LoadDefaultSettings(IControlSettings settings)
		{
			var key = GetPopupSizeSettingsKey();
			if (settings.Contains(key))
			{
				// A value without a comma or with non-numeric parts makes the index or int.Parse
				// throw.
				var values = settings[key].Split(',');
				savedPopupSize = new Size(int.Parse(values[0]), int.Parse(values[1]));
				PopupSize = savedPopupSize.Value;
				// After each close the popup's size becomes PopupSize, so the next opening reuses
				// a size the user resized to.
				Closed += OnPopupClosedKeepSize;
			}
		}

		private void OnPopupClosedKeepSize(object sender, ClosedEventArgs e)
		{
			var popup = (this as DevExpress.Utils.Win.IPopupControl).PopupWindow;
			if (popup != null)
			{
				PopupSize = popup.Size;
			}
		}

		Size? savedPopupSize;

		string GetPopupSizeSettingsKey()
		{
			// The settings key is the literal "PopupSize".
			return nameof(PopupSize);
		}
		#endregion

		#region ConcurrentEvents

		[Description("Po zmianie EditValue")]
		[Category("Data")]
		public event EventHandler AfterEditValueChanged
		{
			add => Properties.AfterEditValueChanged += value;
			remove => Properties.AfterEditValueChanged -= value;
		}

		public override bool IsModified
		{
			get => base.IsModified;
			set
			{
				// While Validating is running the counter is above zero and writes to IsModified
				// are ignored.
				if (CanChangeModified())
				{
					base.IsModified = value;
				}
			}
		}

		bool CanChangeModified()
		{
			return validatingCounter == 0;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// The counter is raised around the base validation, and the finally block lowers it
			// even if a handler throws; nested validations are counted.
			BeginValidating();

			try
			{
				base.OnValidating(e);
			}
			finally
			{
				EndValidating();
			}
		}

		int validatingCounter;

		void EndValidating()
		{
			validatingCounter--;
		}

		void BeginValidating()
		{
			validatingCounter++;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// ControlCreated is raised after the base has finished creating the control.
			var eventHandler = (EventHandler)Events[ControlCreatedEvent];

			if(eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}
		#endregion
		#region PopupSize

		Size? popupSize;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Size? PopupSize { set => popupSize = value; }

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			// The minimum popup size follows the same scale factor as the control, unless it is
			// empty.
			var size = Properties.PopupFormMinSize;
			if (!size.IsEmpty)
			{
				Properties.PopupFormMinSize = size.Scale(factor);
			}
		}

		protected override Rectangle CalcPopupFormBounds(Size size)
		{
			// Handlers run before the size is read, so they can still change PopupSize.
			var eventHandler = (EventHandler)Events[BeforeCalculatePopupFormSizeEvent];

			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
			// A stored size replaces the requested one, widened to the minimum in each direction;
			// e.g. minimum 300x200 and stored 250x400 give 300x400.
			if (popupSize != null && !popupSize.Value.IsEmpty)
			{
				if (!Properties.PopupFormMinSize.IsEmpty)
				{
					var p = Properties.PopupFormMinSize;
					size = new Size(
						System.Math.Max(p.Width, popupSize.Value.Width),
						System.Math.Max(p.Height, popupSize.Value.Height)
					);
				}
				else
				{
					size = popupSize.Value;
				}
			}

			return base.CalcPopupFormBounds(size);
		}
		#endregion


		#region IEditValueView

		event EventHandler IEditValueView.EditValueChanged
		{
			// The interface event maps to the base EditValueChanged, so subscribers get the same
			// notifications.
			add => base.EditValueChanged += value;
			remove => base.EditValueChanged -= value;
		}
		bool IEditValueView.Visible => this.Visible;

		#endregion

		#region INamedValue

		string INamedValue.Name => this.Name;

		#endregion

		#region IErrorControl

		string IErrorControl.ErrorText
		{
			get => base.ErrorText;
			set => base.ErrorText = value;
		}
		Image IErrorControl.ErrorIcon
		{
			get => base.ErrorIcon;
			set => base.ErrorIcon = value;
		}

		event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
		{
			add => base.InvalidValue += value;
			remove => base.InvalidValue -= value;
		}

		#endregion
	}
}
