/*
 * Turns a grid lookup into one that can switch between several named configurations
 * (LookupOption), picked from a drop-down menu on its lookup button. A menu click or an assignment
 * to SelectedLookupOption goes through ChangeLookupOption. That method raises a cancellable
 * SelectedOptionChanging and stores the choice as a pending option. The pending option is either
 * applied at once by ApplyPendingOption, or kept while PerformLookup runs, when CurrentKey,
 * FilterExpression and ListViewId report the pending values. ApplyPendingOption copies the
 * option's settings onto the lookup and raises SelectedOptionChanged. Options given before
 * IsInitialized is true are remembered and applied in Initialize, after the popup menu is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.View.Lookups;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.ComponentModel;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Controls;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Opcje lookupu powinny posiadać unikalne nazwy.
    /// </summary>
    [ToolboxItem(false)]
    public class OpDropDownButtonLookup : OpGridLookup, IMultiOptionLookupView
    {
        /// <summary>
        /// Each event has its own key into the component's Events list, so handlers of the two
        /// events never mix.
        /// </summary>
        private static readonly object uxLookupOptionChangedEvent = new object();
        private static readonly object uxLookupOptionChangingEvent = new object();

        public event EventHandler SelectedOptionChanged
        {
            add { this.Events.AddHandler(uxLookupOptionChangedEvent, value); }
            remove { this.Events.RemoveHandler(uxLookupOptionChangedEvent, value); }
        }

        public event EventHandler<LookupOptionChangingEventArgs> SelectedOptionChanging
        {
            add { this.Events.AddHandler(uxLookupOptionChangingEvent, value); }
            remove { this.Events.RemoveHandler(uxLookupOptionChangingEvent, value); }
        }

        /// <summary>
        /// Null until CreateUIDropDown runs, which is why menu items are also kept in
        /// uxDropDownItems.
        /// </summary>
        private OpPopupMenu uxDropDown;
        private List<BarItem> uxDropDownItems = new List<BarItem>();
        private LookupOption uxSelectedOption;
        /// <summary>
        /// Option requested before initialization; Initialize applies it.
        /// </summary>
        private LookupOption uxInitializedSelectedOption;
        /// <summary>
        /// Option accepted by SelectedOptionChanging but not yet applied; null when nothing waits.
        /// </summary>
        private LookupOption uxPendingOption;
        private bool pPerformLookupOnSelectedOptionChange = true;

        public LookupOption[] LookupOptions
        {
            set
            {
                // Replaces rather than appends: old items leave both the list and the menu before
                // the new set is added.
                uxDropDownItems.Clear();
                if (uxDropDown != null) uxDropDown.ClearLinksAndItems();

                if (value != null && value.Length > 0)
                {
                    // A selection survives only if it is still in the new set; otherwise the first
                    // option is chosen without a lookup. Example: selected B, new set {A, C} gives
                    // A; before initialization A is only recorded for Initialize.
                    if (!value.Contains(uxSelectedOption))
                        uxSelectedOption = null;

                    foreach (LookupOption option in value)
                        AddItemToDropDown(option);
                    if (uxSelectedOption == null)
                        ChangeLookupOption(value[0], false);
                }
                else
                {
                    // A null or empty set clears the selection without raising any event.
                    uxSelectedOption = null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LookupOption SelectedLookupOption
        {
            get { return uxSelectedOption; }
            // Assigning from code allows a lookup, unlike the first choice made by LookupOptions
            // or Initialize.
            set { ChangeLookupOption(value, true); }
        }

        public virtual void ApplyPendingOption()
        {
            if (uxPendingOption != null)
            {
                // Compared against the option still in effect, so this must run before
                // uxSelectedOption is replaced below; when both options share one data provider,
                // nothing is unloaded and the loaded data is kept.
                if (CanChangeDataProvider(uxSelectedOption, uxPendingOption, DataProviderChangeType.Unload))
                    this.GridLookupPresenter.UnloadDataProvider();

                //Zresetuj właściwości lookupu.
                CollectionClass = uxPendingOption.CollectionClass;
                // Every listed setting is overwritten from the pending option, so none of these
                // values carry over from the previous option.
                KeyField = uxPendingOption.KeyField;
                DisplayField = uxPendingOption.DisplayField;
                DisplayField2 = uxPendingOption.DisplayField2;
                DisplayField3 = uxPendingOption.DisplayField3;
                KeyProperty = uxPendingOption.KeyProperty;
                DisplayProperty = uxPendingOption.DisplayProperty;
                DescriptionProperty = uxPendingOption.DescriptionProperty;
                DescriptionProperty2 = uxPendingOption.DescriptionProperty2;
                InactiveField = uxPendingOption.InactiveField;
                InactiveProperty = uxPendingOption.InactiveProperty;
                InactiveValue = uxPendingOption.InactiveValue;
                ListViewId = uxPendingOption.ListViewId;
                ProcedureId = uxPendingOption.ProcedureId;
                PreviewViewId = uxPendingOption.PreviewViewId;
                ListId = uxPendingOption.ListId;
                FilterExpression = uxPendingOption.FilterExpression;
                DropDownFilteringExpression = uxPendingOption.DropDownFilteringExpression;
                UseDifferentFilteringExpressionForDropDown = uxPendingOption.UseDifferentFilteringExpressionForDropDown;
                DropDownEditor.Properties.UseServerMode = uxPendingOption.ServerMode;
                NullKey = uxPendingOption.NullKey;
                IsPreviewEnabled = uxPendingOption.CheckAllowValueChangeByObjectDisplayText;
                AllowAmbiguousInactiveDisplayValues = uxPendingOption.AllowAmbiguousInactiveDisplayValues;

                //Często ustawienie nowego dataprovidera wymaga ponownego załadowania danych.
                if (CanChangeDataProvider(uxSelectedOption, uxPendingOption, DataProviderChangeType.Load))
                    this.DataProvider = uxPendingOption.DataProvider;

                //Ustaw wybraną opcję. 
                uxSelectedOption = uxPendingOption;
                // Pending is cleared before the event, so handlers see the new option as selected,
                // and CurrentKey, FilterExpression and ListViewId read their own values again.
                uxPendingOption = null;
                RaiseLookupOptionChanged();

            }
        }

        public void CancelPendingOption()
        {
            // Drops the pending option without applying it or raising events; the selected option
            // stays as it was.
            uxPendingOption = null;
        }

        public override BaseButton LookupButton
        {
            get
            {
                return base.LookupButton;
            }
            set
            {
                OpDropDownButton uxPreviousDropDownButton = base.LookupButton as OpDropDownButton;
                OpDropDownButton uxNewDropDownButton = value as OpDropDownButton;
                if (uxNewDropDownButton != uxPreviousDropDownButton)
                {
                    if (uxPreviousDropDownButton != null)
                    {
                        // The existing menu moves to the new button and is detached from the old
                        // one, so it appears on one button only and is not rebuilt.
                        if (uxNewDropDownButton != null)
                            uxNewDropDownButton.DropDownControl = uxPreviousDropDownButton.DropDownControl;
                        uxPreviousDropDownButton.DropDownControl = null;
                    }
                    base.LookupButton = value;
                }
            }
        }

        public OpDropDownButton DropDownButton
        {
            // Null when the lookup button is not an OpDropDownButton; Initialize then builds no
            // menu.
            get { return base.LookupButton as OpDropDownButton; }
        }

        public override int CurrentKey
        {
            get
            {
                // While an option is pending, the current key belongs to the old configuration, so
                // 0 is reported instead.
                if (uxPendingOption != null)
                    return 0;
                return base.CurrentKey;
            }

            set
            {
                base.CurrentKey = value;
            }
        }

        public override string FilterExpression
        {
            get
            {
                // While an option is pending, readers get its filter rather than the one still
                // applied; ListViewId below works the same way.
                if (uxPendingOption != null)
                    return uxPendingOption.FilterExpression;
                return base.FilterExpression;
            }
            set
            {
                base.FilterExpression = value;
            }
        }

        public override ViewId ListViewId
        {
            get
            {
                if (uxPendingOption != null)
                    return uxPendingOption.ListViewId;
                return base.ListViewId;
            }
            set
            {
                base.ListViewId = value;
            }
        }

        [DefaultValue(true)]
        [Description("Określa, czy po wyborze przez użytkownika innej opcji z rozwijanego menu będzie automatycznie podnoszona lista lookupu.")]
        public bool PerformLookupOnSelectedOptionChange
        {
            get { return this.pPerformLookupOnSelectedOptionChange; }
            set { this.pPerformLookupOnSelectedOptionChange = value; }
        }

        public void ChangeLookupOption(LookupOption newOption, bool allowPerformLookup)
        {
            // Any earlier pending option is discarded first, so only the latest choice can be
            // applied.
            uxPendingOption = null;
            if (IsInitialized)
            {
                bool cancel = false;

                // Choosing the current option again raises no event and leaves nothing pending,
                // but can still perform a lookup below. Passing null raises the event yet leaves
                // pending null, so the selection is not cleared.
                if (newOption != this.uxSelectedOption)
                {
                    LookupOptionChangingEventArgs eventArgs = new LookupOptionChangingEventArgs(uxSelectedOption, newOption);
                    this.RaiseLookupOptionChanging(eventArgs);
                    // A handler setting Cancel stops both the change and any lookup.
                    cancel = eventArgs.Cancel;
                    if (!cancel)
                        uxPendingOption = newOption;
                }
                if (!cancel)
                {
                    // A lookup needs the option to require one and the caller to allow one.
                    // Example: a menu click passes true, so an option with RequirePerformLookup
                    // true gives true; LookupOptions and Initialize pass false.
                    bool doLookup = newOption != null && (newOption.RequirePerformLookup & allowPerformLookup);
                    if (PerformLookupOnSelectedOptionChange && doLookup)
                    {
                        // The option stays pending during the lookup; it takes effect only when
                        // ApplyPendingOption runs, or is dropped by CancelPendingOption.
                        PerformLookup();
                    }
                    else
                    {
                        if (uxPendingOption != null)
                            ApplyPendingOption();
                        // With automatic lookups off, an option that would have needed one clears
                        // the current value instead.
                        if (!PerformLookupOnSelectedOptionChange && doLookup)
                            CurrentValue = null;
                    }
                }
            }
            else
            {
                // Before initialization no events are raised and nothing is applied; the last
                // option passed here wins.
                uxInitializedSelectedOption = newOption;
            }
        }

        /// <summary>
        /// Zwraca wstępnie wybraną opcję lookupu.
        /// </summary>
        protected internal LookupOption PendingLookupOption { get { return uxPendingOption; } }

        protected DropDownButtonLookupPresenter DropDownButtonLookupPresenter
        {
            get { return (DropDownButtonLookupPresenter)this.Presenter; }
        }

        protected override LookupPresenter CreatePresenter()
        {
            return new DropDownButtonLookupPresenter(this);
        }

        protected enum DataProviderChangeType { Load, Unload }

        protected virtual bool CanChangeDataProvider(LookupOption currentOption, LookupOption pendingOption, DataProviderChangeType changeType)
        {
            // Compares the provider references, so two options sharing one provider keep the
            // loaded data; the change type is ignored here but lets derived classes treat load and
            // unload differently.
            return currentOption == null || currentOption.DataProvider != pendingOption.DataProvider;
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The menu is built only when the button has no drop-down control yet; otherwise the
            // remembered option is not applied here either.
            if (DropDownButton != null && DropDownButton.DropDownControl == null)
            {
                CreateUIDropDown();
                // The remembered option is applied without a lookup.
                if (uxInitializedSelectedOption != null)
                    ChangeLookupOption(uxInitializedSelectedOption, false);
            }
        }

        protected virtual void RaiseLookupOptionChanging(LookupOptionChangingEventArgs e)
        {
            // Null means no handler is subscribed.
            EventHandler<LookupOptionChangingEventArgs> handler = (EventHandler<LookupOptionChangingEventArgs>)Events[uxLookupOptionChangingEvent];
            if (handler != null)
                handler(this, e);
        }

        protected virtual void RaiseLookupOptionChanged()
        {
            EventHandler handler = (EventHandler)Events[uxLookupOptionChangedEvent];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void AddItemToDropDown(LookupOption option)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = option.Name;
            // The delegate captures this option, so each menu item switches to its own option and
            // allows a lookup.
            item.ItemClick += delegate(object o, ItemClickEventArgs e)
            {
                ChangeLookupOption(option, true);
            };

            // Kept even when the menu already exists, so a menu created later by CreateUIDropDown
            // gets every item.
            this.uxDropDownItems.Add(item);
            if (uxDropDown != null)
                uxDropDown.AddItem(item);
        }

        private void CreateUIDropDown()
        {
            if (DropDownButton != null)
            {
                uxDropDown = new OpPopupMenu();
                // The popup is tied to a ribbon only when the parent implements IRibbonView.
                IRibbonView ribbonParent = this.Parent as IRibbonView;
                if (ribbonParent != null)
                    uxDropDown.Ribbon = ribbonParent.Ribbon;   
                uxDropDown.AddItems(uxDropDownItems.ToArray());
                DropDownButton.DropDownControl = uxDropDown;
            }
        }
    }
}
