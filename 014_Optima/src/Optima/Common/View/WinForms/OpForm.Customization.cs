// OpForm, second part: the members the derived forms (OpRibbonForm, OpEditForm, OpListForm...) override
// or take from the base, missing from the first commit with the rest of OpForm. Written from those
// overrides, from the interfaces the forms declare (ICustomizableView, ICustomizableCommonView,
// IComplexView, IIdentifiedView, IContextualView) and from the settings that call them
// (Settings/Additional/*: each Apply* gets the customization names of the controls it concerns).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Priteno.Common.View.WinForms.Controls;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using ViewLoading;
using CancellableLookups;

namespace Optima.Common.View.WinForms {
	public partial class OpForm : ICustomizableView, IComplexView, IContextualView, ICanSupportInitializeView, ILoadSensitiveInitialableView, IExtendedInitialableView, ICancellableLookup {
		// The child views (printing, analyses, lookups...) that register to be initialised with the form, as in OpConfigUserControl.
		private readonly InitialableViewList viewInitializer = new InitialableViewList();
		private readonly Dictionary<Control, InheritanceMode> controlModeTypes = new Dictionary<Control, InheritanceMode>();
		private readonly List<Control> hiddenByCustomization = new List<Control>();
		private CommandLineParameter commandLineParameter;
		private FormSex sex;
		private bool wasCustomized;

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ViewId ViewId {
			get { return ViewAttributeHelper.GetViewId(this, true); }
		}

		/// <summary>0 for a form that shows one context only.</summary>
		[Browsable(false)]
		public virtual int ContextId {
			get { return 0; }
		}

		/// <summary>The procedure and argument the form was opened with from the command line.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CommandLineParameter CommandLineParameter {
			get { return this.commandLineParameter; }
			set {
				this.commandLineParameter = value;
				OnCommandLineParameterChanged();
			}
		}

		/// <summary>Grammatical gender of the edited object, used in the window title.</summary>
		[DefaultValue(FormSex.None)]
		public FormSex Sex {
			get { return this.sex; }
			set {
				if (this.sex != value) {
					this.sex = value;
					OnSexChanged();
				}
			}
		}

		[DefaultValue(false)]
		public virtual bool PanelShiftingEnabled { get; set; }

		[DefaultValue(true)]
		public bool Customizable { get; set; } = true;

		[Browsable(false)]
		public virtual bool IsCustomized {
			get { return this.wasCustomized || this.hiddenByCustomization.Count > 0; }
		}

		/// <summary>Marks the form customized once a customization list applied to it (ribbon items) names anything.</summary>
		protected void SetWasCustomized(List<string> items) {
			if (items != null && items.Count > 0)
				this.wasCustomized = true;
		}

		/// <summary>Whether the form lets the operator switch its display mode.</summary>
		protected virtual bool SupportDisplayModeChange {
			get { return false; }
		}

		[Browsable(false)]
		public Dictionary<Control, InheritanceMode> ControlModeTypes {
			get { return this.controlModeTypes; }
		}

		[Browsable(false)]
		public virtual Size RealSize {
			get { return this.Size; }
		}

		[Browsable(false)]
		public Control AsControl {
			get { return this; }
		}

		[Browsable(false)]
		public virtual bool CanCustomizeNow {
			get { return !this.IsClosed; }
		}

		[Browsable(false)]
		public List<Control> HiddenByCustomization {
			get { return this.hiddenByCustomization; }
		}

		[Browsable(false)]
		public string FocusedControlForCustomization {
			get {
				Control focused = this.ActiveControl;
				return focused != null ? focused.NameForCustomization() : string.Empty;
			}
		}

		[Browsable(false)]
		public virtual Control MainNavigationControl {
			get { return null; }
		}

		[Browsable(false)]
		public List<string> HiddenByCustomizationRibbonItems {
			get { return GetHiddenByCustomizationRibbonItems(); }
		}

		[Browsable(false)]
		public string ImageCollectionString {
			get { return GetImageCollectionString(); }
		}

		#endregion

		#region Hooks of the derived forms

		protected virtual void OnCommandLineParameterChanged() {
		}

		protected virtual void OnSexChanged() {
		}

		#region ICancellableLookup (the form as the container of its lookups, as OpConfigUserControl)

		private static readonly object NotCancelledEventKey = new object();
		private readonly Dictionary<object, bool> lookupValid = new Dictionary<object, bool>();

		/// <summary>Set while the form is being cancelled or closed: its lookups then skip validating their values.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Cancelling { get; protected set; }

		/// <summary>A cancel was not carried out: the lookups validate again.</summary>
		protected void RaiseNotCancelled() {
			((EventHandler)this.Events[NotCancelledEventKey])?.Invoke(this, EventArgs.Empty);
			this.Cancelling = false;
		}

		IDictionary<object, bool> ICancellableLookup.LookupValid {
			get { return this.lookupValid; }
		}

		bool ICancellableLookup.Cancelling {
			get { return this.Cancelling; }
		}

		event EventHandler ICancellableLookup.NotCancelled {
			add { this.Events.AddHandler(NotCancelledEventKey, value); }
			remove { this.Events.RemoveHandler(NotCancelledEventKey, value); }
		}

		void ICancellableLookup.RaiseNotCancelled() {
			RaiseNotCancelled();
		}

		bool ICancellableLookup.IsFocusing {
			get { return true; }
			set { }
		}

		bool ICancellableLookup.IsClosed {
			get { return this.IsClosed || this.IsDisposed; }
		}

		#endregion

		/// <summary>Whether closing stops while a lookup holds an invalid value.</summary>
		internal virtual bool CancelClosingOnInvalidLookup() {
			return true;
		}

		internal virtual void BeforeFormClosing() {
		}

		/// <summary>Called after DisableEditing, for the controls that stay usable on a locked form.</summary>
		protected virtual void EnableLockedControls() {
		}

		protected virtual void ApplyListCustomizationSettings(ListCustomizationInfo listCustomizationInfo) {
		}

		#endregion

		#region IComplexView

		public void DisableEditing() {
			DisableEditing(false);
		}

		/// <summary>Makes every control read-only; lockForm marks the form locked rather than read-only.</summary>
		public virtual void DisableEditing(bool lockForm) {
			this.LockRecursive(true);
			this.ViewMode = lockForm ? ViewMode.Locked : ViewMode.ReadOnly;
			EnableLockedControls();
		}

		public void EnableEditing() {
			EnableEditing(Enumerable.Empty<Control>());
		}

		/// <summary>Makes the controls editable again, but for the exceptions.</summary>
		public virtual void EnableEditing(IEnumerable<Control> exceptions) {
			this.LockRecursive(false, exceptions, false);
			this.ViewMode = ViewMode.Normal;
		}

		#endregion

		#region ICustomizableView

		/// <summary>The operator is customizing the form now (between BeforeCustomization and AfterCustomization).</summary>
		[Browsable(false)]
		public bool IsCustomizing { get; private set; }

		/// <summary>Customization settings are being applied to the form now.</summary>
		[Browsable(false)]
		public bool IsCustomizationApplying { get; private set; }

		public virtual void BeforeCustomization() {
			this.IsCustomizing = true;
		}

		public virtual void AfterCustomization(bool settingsApplyCalled) {
			this.IsCustomizing = false;
		}

		public virtual void BeforeCustomizationApply() {
			this.IsCustomizationApplying = true;
		}

		public virtual void AfterCustomizationApply() {
			this.IsCustomizationApplying = false;
		}

		public virtual List<Control> ControlsExcludedFromCustomization() {
			return new List<Control>();
		}

		public virtual void AfterClone(Control clone) {
		}

		/// <summary>The named controls become read-only.</summary>
		public virtual void ApplyAvailabilitySettings(List<string> readOnlyControls) {
			foreach (Control control in FindControls(readOnlyControls)) {
				control.Lock(true);
			}
		}

		/// <summary>The named controls are hidden; the ones a former call hid and this one does not name are shown again.</summary>
		public virtual void ApplyVisibilitySettings(List<string> hiddenControls) {
			foreach (Control control in this.hiddenByCustomization) {
				control.Visible = true;
			}
			this.hiddenByCustomization.Clear();
			foreach (Control control in FindControls(hiddenControls)) {
				control.Visible = false;
				this.hiddenByCustomization.Add(control);
			}
		}

		public virtual void ApplyRequirementSettings(List<string> requiredControls) {
		}

		/// <summary>The named controls are skipped by the Tab key.</summary>
		public virtual void ApplyTabulatorSettings(List<string> lockedTab) {
			foreach (Control control in FindControls(lockedTab)) {
				control.TabStop = false;
			}
		}

		public virtual void ApplyToolTipSettings(Dictionary<string, string> toolTipControls) {
			foreach (KeyValuePair<string, string> pair in toolTipControls) {
				var control = this.FindChildControlByCustomizationName(pair.Key) as DevExpress.XtraEditors.BaseControl;
				if (control != null && !string.IsNullOrEmpty(pair.Value)) {
					control.ToolTip = pair.Value;
				}
			}
		}

		/// <summary>The column choice stays open on the lists not named.</summary>
		public virtual void ApplyColumnChoiceSettings(List<string> lockedColumnChoiceControls) {
			foreach (IColumnChoice list in ColumnChoiceControls()) {
				list.ApplyColumnChoiceSetting(!lockedColumnChoiceControls.Contains(((Control)list).NameForCustomization()));
			}
		}

		public virtual void ApplyAllowShowColumnSettings(SettingColumnCollection collection) {
			foreach (IColumnChoice list in ColumnChoiceControls()) {
				Settings.SettingItems.SettingListControlName setting = collection.GetItemByName(list.CustomizationName);
				if (setting != null) {
					list.ApplyAllowShowColumnSetting(setting);
				}
			}
		}

		public virtual void ApplyColumnVisibilitySettings(SettingColumnCollection collection, bool changed) {
			foreach (IColumnChoice list in ColumnChoiceControls()) {
				Settings.SettingItems.SettingListControlName setting = collection.GetItemByName(list.CustomizationName);
				if (setting != null) {
					list.ApplyColumnVisibilitySetting(setting, changed);
				}
			}
		}

		public virtual void ApplyColumnRequirementSetting(SettingColumnCollection collection) {
		}

		/// <summary>The named lists lose their user columns.</summary>
		public virtual void ApplyListCustomizationAvailabilitySettings(List<string> lockedListCustomizationControls) {
			foreach (Control control in FindControls(lockedListCustomizationControls)) {
				var list = control as ICustomizableListControl;
				if (list != null) {
					list.UserColumnsAvailable = false;
				}
			}
		}

		void ICustomizableView.ApplyListCustomizationSettings(ListCustomizationInfo listCustomizationInfo) {
			ApplyListCustomizationSettings(listCustomizationInfo);
		}

		void ICustomizableCommonView.ApplyRibbonItemVisibilitySettings(List<string> hiddenItems) {
			OnApplyRibbonItemVisibilitySettings(hiddenItems);
		}

		void ICustomizableCommonView.ApplyRibbonItemAvailabilitySettings(List<string> readOnlyItems) {
			OnApplyRibbonItemAvailabilitySettings(readOnlyItems);
		}

		#endregion

		private IEnumerable<Control> FindControls(IEnumerable<string> customizationNames) {
			foreach (string name in customizationNames) {
				Control control = this.FindChildControlByCustomizationName(name);
				if (control != null && control != this) {
					yield return control;
				}
			}
		}

		private IEnumerable<IColumnChoice> ColumnChoiceControls() {
			return new ControlRecursiveTraverser(this).GetControls().OfType<IColumnChoice>();
		}

		#region Initialization of registered views

		public void Register(IInitialableView view) {
			viewInitializer.Add(view);
		}

		bool ILoadSensitiveInitialableView.InitializeBeforeLoad {
			get { return true; }
		}

		bool ILoadSensitiveInitialableView.InitializeAfterLoad {
			get { return true; }
		}

		void IInitialableView.Init(IInitializer initializer) {
			if (initializer.BeforeLoad)
				viewInitializer.GetPreLoadViews().ForEach(o => o.Init(initializer));
			else
				viewInitializer.GetPostLoadViews().ForEach(o => o.Init(initializer));
		}

		IList<IInitialableView> IExtendedInitialableView.InitializationList {
			get { return viewInitializer; }
		}

		#endregion
	}
}
