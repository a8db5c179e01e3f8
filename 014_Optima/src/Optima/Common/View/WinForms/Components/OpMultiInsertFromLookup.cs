/*
 * A base class that turns a drop-down insert button into a menu of item kinds. Picking a kind
 * opens a lookup, and the ids selected there are raised through OnAddDocument as TypAndId pairs.
 * Subclasses supply the menu and the lookups through the abstract factory methods.
 * InitializePopupMenu must run before Dispose, InvokeDefaultItem or LoadDefaultSettings, because
 * all three use _popupMenu. The last kind picked becomes the menu's default and can be saved and
 * reloaded through settings.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Lookups;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Settings.View;

using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Components
{
    public abstract class OpMultiInsertFromLookup<TMultiInsertPopupMenu, TMenuItemType> : IOpMultiInsert, IDisposable
        where TMultiInsertPopupMenu : IOpMultiInsertPopupMenu<TMenuItemType>
        where TMenuItemType : struct
    {
        private TMultiInsertPopupMenu _popupMenu;
        /// <summary>
        /// Holds the default struct value until the user picks a kind or settings are loaded. It
        /// decides the type recorded for every selected id.
        /// </summary>
        private TMenuItemType _typePodmiotu;
        private OpForm _parentFormView;
        private GetTypAndIdDelegate _getPodmiotForFiltering;

        protected abstract OpSimpleLookup CreateSimpleLookup(OpForm parentForm, TMenuItemType menuItemType);
        protected abstract OpSimpleLookup CreateSimpleLookup(OpForm parentForm, TMenuItemType menuItemType, GetTypAndIdDelegate podmiotTypAndIdForFiltering);
        protected abstract TMultiInsertPopupMenu CreatePopupMenu(OpForm parentForm, GetIsValidDelegate isValidMenuItem);

        /// <summary>
        /// Each menu click makes the chosen kind the default and builds a new lookup for it. That
        /// lookup then reports back through OnSimpleLookup_ItemSelected.
        /// </summary>
        private void HandleSelects(object sender, ValueEventArgs<TMenuItemType> e)
        {
            _typePodmiotu = e.Value;
            _popupMenu.SetDefaultItem(_typePodmiotu, true);
            OpSimpleLookup selectDocumentLookup = CreateSimpleLookup(_parentFormView, _typePodmiotu, _getPodmiotForFiltering);

            selectDocumentLookup.BeforePerformLookup += OnBeforePerformLookup;
            selectDocumentLookup.ItemSelected += OnSimpleLookup_ItemSelected;
            selectDocumentLookup.PerformLookup();
        }

        /// <summary>
        /// An empty hook that subclasses override to adjust the lookup before it opens.
        /// </summary>
        protected virtual void OnBeforePerformLookup(object sender, LookupEventArgs e)
        {}

        private void OnSimpleLookup_ItemSelected(object sender, SimpleLookupEventArgs e)
        {
            // Ignores a lookup that returned neither a key nor ids.
            if (e.SelectedKey == null && e.SelectedIds == null)
                return;

            TypAndId[] keys = GetSelectedItems(_typePodmiotu, e);

            if (keys != null && keys.Length > 0)
                AddDocuments(keys);
        }

        /// <summary>
        /// Only SelectedIds is used, and ids at or below zero are skipped but keep their slot. For
        /// example, ids {5, 0, 7} give a three-element array whose slot 1 stays default. Ids {0,
        /// -1} give null.
        /// </summary>
        protected virtual TypAndId[] GetSelectedItems(TMenuItemType menuItemType, SimpleLookupEventArgs args)
        {
            if (args.SelectedIds == null)
                return null;

            var count = 0;
            var result = new TypAndId[args.SelectedIds.Length];

            for (int i = 0; i < args.SelectedIds.Length; i++)
            {
                int id = args.SelectedIds[i];
                if (id > 0)
                {
                    // Convert.ToInt32 on the boxed enum value gives its underlying number, which
                    // becomes the type part of the pair.
                    result[i] = new TypAndId(Convert.ToInt32(menuItemType), id);
                    count++;
                }
            }

            return count > 0 ? result : null;
        }

        public void Dispose()
        {
            _popupMenu.Dispose();
        }

        public void InitializePopupMenu(OpForm parentFormView, OpDropDownButton insertButton, OpGridViewBase gridView)
        {
            // This shorthand passes no validity filter and no filtering delegate.
            InitializePopupMenu(parentFormView, insertButton, gridView, null, null, null);
        }

        public void InitializePopupMenu(OpForm parentFormView, OpDropDownButton insertButton, OpGridViewBase gridView, GetIsValidDelegate isValidMenuItem, Optima.Common.Helpers.GetTypAndIdDelegate getPodmiotForFiltering, Optima.Common.Helpers.GetIsValidDelegate makeMenuItemDisabled)
        {
            _parentFormView = parentFormView;
            _getPodmiotForFiltering = getPodmiotForFiltering;

            _popupMenu = CreatePopupMenu(_parentFormView, isValidMenuItem);

            _popupMenu.InitializePopupMenu(insertButton, null, true, false, true);

            _popupMenu.OnClick += HandleSelects;
        }

        public void InvokeDefaultItem()
        {
            _popupMenu.InvokeDefaultItem();
        }

        #region OnAddDocument event

        /// <summary>
        /// The list is protected so that subclasses can store their own events next to
        /// OnAddDocument.
        /// </summary>
        protected EventHandlerList Events
        {
            get { return _events; }
        }

        private readonly EventHandlerList _events = new EventHandlerList();
        private static readonly object EventOnAddDocumentKey = new object();

        /// <summary>
        /// Występuje, gdy są zaznzaczone wiersze w wyniku prowadzące do podmiotu
        /// </summary>
        public event EventHandler<ValueEventArgs<TypAndId[]>> OnAddDocument
        {
            add { Events.AddHandler(EventOnAddDocumentKey, value); }
            remove { Events.RemoveHandler(EventOnAddDocumentKey, value); }
        }

        /// <summary>
        /// Virtual so that subclasses can change what happens to the selection. By default it only
        /// raises OnAddDocument when there is a subscriber.
        /// </summary>
        protected virtual void AddDocuments(TypAndId[] listOfSelectedItems)
        {
            EventHandler<ValueEventArgs<TypAndId[]>> addDocument = (EventHandler<ValueEventArgs<TypAndId[]>>)Events[EventOnAddDocumentKey];
            if (addDocument != null)
            {
                addDocument(this, new ValueEventArgs<Optima.Common.Helpers.TypAndId[]>(listOfSelectedItems));
            }
        }

        #endregion OnAddDocument event

        #region PersistenceMode

        private ControlSettingPersistenceMode _persistenceMode = ControlSettingPersistenceMode.SameAsParentView;

        /// <summary>
        /// Ustawienia trybu wczytywania/zapisu ustawień.
        /// </summary>
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        [Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return _persistenceMode; }
            set { _persistenceMode = value; }
        }

        #endregion

        public void SaveDefaultSettings(IControlSettings settings, string settingsKeyName)
        {
            // The choice is stored as the text of its ToString under settingsKeyName followed by a
            // fixed suffix.
            if (settings != null)
                settings[settingsKeyName + "LastChoosenMenuItem"] = _typePodmiotu.ToString();
        }

        public void LoadDefaultSettings(IControlSettings settings, string settingsKeyName)
        {
            if (settings == null)
                return;

            string tmpString = settings[settingsKeyName + "LastChoosenMenuItem"];
            // A missing or empty stored value keeps the current choice.
            if (!string.IsNullOrEmpty(tmpString))
                _typePodmiotu = StringExtensions.ToEnum(tmpString, _typePodmiotu);

            // The default item is reapplied even when nothing was stored.
            _popupMenu.SetDefaultItem(_typePodmiotu, true);
        }
    }
}
