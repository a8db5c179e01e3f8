/*
 * Wraps a sublist grid and a flow panel of insert, multi-insert, edit and delete buttons in one
 * user control, with the buttons and grid wired to an OpUpDownSublistManager. The manager owns
 * editing behaviour, so most sublist properties and all sublist events here simply forward to it,
 * while ReadOnly, Version and the settings calls forward to the grid. The Allow* properties show
 * or hide a button by giving it the panel as parent or taking it away, and they keep the grid
 * view's add, edit and delete options in step. OnButtonPositionChanged and OnButtonLayoutChanged
 * size and place the panel and grid from the visible buttons and the ButtonPosition; they run
 * again on resize, on scaling and on panel size changes after scaling. The insert and multi-insert
 * buttons are mutually exclusive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common.Logic;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Settings.View;

using OpGridBasedSublistDesigner = Priteno.Common.View.WinForms.Design.Designers.OpGridBasedSublistDesigner;
namespace Optima.Common.View.WinForms.Sublists
{
    [ToolboxItem(true), Designer(typeof(OpGridBasedSublistDesigner))]
    public partial class OpGridBasedSublistControl
        : OpUserControl, IPersistDefaultSettings, IReadOnlySupport, ISettingVersionDependent
    {
        /// <summary>
        /// Matches the DefaultValue on ButtonPosition, so the designer omits the setting when it is
        /// left at Right.
        /// </summary>
        private SublistButtonPosition _buttonPosition = SublistButtonPosition.Right;
        /// <summary>
        /// Only stored and returned here; this control does nothing else with the value.
        /// </summary>
        private ControlSettingPersistenceMode _persistenceMode = ControlSettingPersistenceMode.SameAsParentView;

        #region Constructor and settings
        public OpGridBasedSublistControl()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so the designer's own panel sizing does not
            // trigger a relayout during construction.
            uxFlowLayoutPanel.SizeChanged += uxFlowLayoutPanel_SizeChanged;
            // The designer puts the multi-insert button in the panel, so the getter reports true
            // at this point and this call really removes the button, matching the
            // DefaultValue(false) on AllowMultiInsert.
            AllowMultiInsert = false;
            // The inner grid is set to Never, so persistence follows this control's
            // PersistenceMode; the settings themselves are still read and written by the grid
            // through Save/LoadDefaultSettings.
            uxSublistGrid.PersistenceMode = ControlSettingPersistenceMode.Never;
        }

        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView), Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return _persistenceMode; }
            set { _persistenceMode = value; }
        }

        /// <summary>
        /// Delegates entirely to the grid, so the grid's columns and layout are what get stored
        /// under this control's settings.
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            uxSublistGrid.SaveDefaultSettings(settings);
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            uxSublistGrid.LoadDefaultSettings(settings);
        }
        #endregion

        #region ReadOnly
        [Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            // Handlers are kept in the inherited Events list under a static key, so no delegate
            // field exists until someone subscribes.
            add { Events.AddHandler(KeyReadOnlyChanged, value); }
            remove { Events.RemoveHandler(KeyReadOnlyChanged, value); }
        }
        /// <summary>
        /// Raised only by the ReadOnly setter, after every child has been switched.
        /// </summary>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = Events[KeyReadOnlyChanged] as EventHandler;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// One shared key object for all instances; only its identity is used for lookup in Events.
        /// </summary>
        private static readonly object KeyReadOnlyChanged = new object();


        [Category("Properties"), DefaultValue(false)]
        public bool ReadOnly
        {
            // The grid holds the single source of truth; there is no separate field for this flag.
            get { return uxSublistGrid.ReadOnly; }
            set
            {
                // Skipping unchanged values avoids a pointless manager refresh and a
                // ReadOnlyChanged event that would report no change.
                if (ReadOnly == value) return;

                // Hidden buttons are updated too, so a button made visible later already has the
                // right mode.
                uxSublistGrid.ReadOnly = value;
                uxInsertButton.ReadOnly = value;
                uxEditButton.ReadOnly = value;
                uxDeleteButton.ReadOnly = value;
                uxMultiInsertButton.ReadOnly = value;

                // Called after all flags are set, so whatever the manager recomputes on refresh
                // sees the new read-only state.
                uxSublistManager.OnDataRefreshed();

                OnReadOnlyChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region ISettingVersionDependent Members

        public Version Version
        {
            // Write-only; the version is passed straight to the grid, which owns the persisted
            // settings.
            set { uxSublistGrid.Version = value; }
        }

        #endregion

        #region sublist Events

        #region ItemAdding
        [Category("Sublist"), Description("Dodanie elementu do listy")]
        public event EventHandler<ComSublistItemAddingEventArgs> ItemAdding
        {
            // Each sublist event adds and removes handlers directly on the manager, so this
            // control keeps no delegates of its own and the manager decides when and with what
            // sender they fire.
            add { uxSublistManager.ItemAdding += value; }
            remove { uxSublistManager.ItemAdding -= value;}
        }
        #endregion

        #region ItemEditing
        [Category("Sublist"), Description("Edycja elementu listy")]
        public event EventHandler<ComSublistItemEditingEventArgs> ItemEditing
        {
            add { uxSublistManager.ItemEditing += value; }
            remove { uxSublistManager.ItemEditing -= value; }   
        }
        #endregion

        #region ItemDeleting
        [Category("Sublist"), Description("Usuwanie elementów listy")]
        public event EventHandler<ComSublistItemsDeletingEventArgs> ItemsDeleting
        {
            add { uxSublistManager.ItemsDeleting += value; }
            remove { uxSublistManager.ItemsDeleting -= value; }
        }
        #endregion

        #region ItemAdded
        [Category("Sublist"), Description("Dodano element do listy")]
        public event EventHandler<ComSublistItemAddedEventArgs> ItemAdded
        {
            add { uxSublistManager.ItemAdded += value; }
            remove { uxSublistManager.ItemAdded -= value; }
        }
        #endregion

        #region ItemEdited
        [Category("Sublist"), Description("Zedytowano element listy")]
        public event EventHandler<ComSublistItemEditedEventArgs> ItemEdited
        {
            add { uxSublistManager.ItemEdited += value; }
            remove { uxSublistManager.ItemEdited -= value; }
        }
        #endregion

        #region ItemEditingCancelled
        [Category("Sublist"), Description("Wycofano się z edycji elementu listy")]
        public event EventHandler<ComSublistItemEditingEventArgs> ItemEditingCancelled
        {
            add { uxSublistManager.ItemEditingCancelled += value; }
            remove { uxSublistManager.ItemEditingCancelled -= value; }
        }
        #endregion

        #region ItemsDeleted
        [Category("Sublist"), Description("Usunieto elementy listy")]
        public event EventHandler<ComSublistItemsDeletedEventArgs> ItemsDeleted
        {
            add { uxSublistManager.ItemsDeleted += value; }
            remove { uxSublistManager.ItemsDeleted -= value; }
        }
        #endregion

        #region CustomDeleteDescription
        [Category("Sublist"), Description("Pobranie specjalnego opisu usuwania")]
        public event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription
        {
            add { uxSublistManager.CustomDeleteDescription += value; }
            remove { uxSublistManager.CustomDeleteDescription -= value; }
        }
        #endregion

        #endregion

        #region Sublist props
        [Category("Sublist"), Description("Nazwa pola w obiekcie COM, odpowiadająca opisowi usuwania"), DefaultValue("")]
        public string DeleteDecriptionFieldName
        {
            get { return uxSublistManager.DeleteDecriptionFieldName; }
            set { uxSublistManager.DeleteDecriptionFieldName = value; }
        }

        /// <summary>
        /// Przycisk dodawania
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerButton AddButton
        {
            // Content serialization lets the designer write the button's own properties (text,
            // image) into the hosting form's code, while Browsable(false) hides the button object
            // itself from the property grid.
            get { return uxInsertButton; }
        }

        /// <summary>
        /// Przycisk edycji
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerButton EditButton
        {
            get { return uxEditButton; }
        }

        /// <summary>
        /// Przycisk usuwania
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerButton DeleteButton
        {
            get { return uxDeleteButton; }
        }

        /// <summary>
        /// Przycisk masowego wstawiania
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerDropDownButton MultiInsertButton
        {
            get { return uxMultiInsertButton; }
        }

        /// <summary>
        /// Kontrolka podrzędnej listy
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public OpInnerSublistGrid Grid
        {
            // Exposed so hosts can add columns and repository items; the grid is also the Sublist
            // the manager drives.
            get { return uxSublistGrid; }
        }

        /// <summary>
        /// Widok listy
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public OpGridSublistView GridView
        {
            get { return uxGridSublistView; }
        }

        /// <summary>
        /// Panel przycisków
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public OpInnerFlowLayoutPanel FlowLayoutPanel
        {
            get { return uxFlowLayoutPanel; }
        }

        /// <summary>
        /// Pytanie o zgodę na usunięcie
        /// </summary>
        [Category("Sublist"), Description("Czy pytać przed usunięciem elementu"), DefaultValue(true)]
        public bool AskForDelete
        {
            // The value lives in the manager; DefaultValue(true) here only tells the designer what
            // to omit.
            get { return uxSublistManager.AskForDelete; }
            set { uxSublistManager.AskForDelete = value; }
        }

        /// <summary>
        /// Renumeracja elementów listy
        /// </summary>
        [DefaultValue(false), Description("Czy aktywna jest renumeracja elementów")]
        public bool EnableAutoNumeration
        {
            get { return uxSublistManager.EnableAutoNumeration; }
            set { uxSublistManager.EnableAutoNumeration = value; }
        }

        /// <summary>
        /// Pole wg. którego ustalany jest kolejność - w przypadku rekordsetów
        /// </summary>
        [DefaultValue(null), Description("Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie")]
        public string OrderingFieldName
        {
            get { return uxSublistManager.OrderingFieldName; }
            set { uxSublistManager.OrderingFieldName = value; }
        }

        [DefaultValue(null), Description("Nazwa właściwości wegług której ustalana jest kolejność elementów")]
        public string OrderingProperty
        {
            get { return uxSublistManager.OrderingProperty; }
            set { uxSublistManager.OrderingProperty = value; }
        }

        [DefaultValue(true)]
        public bool EnablePreviewWhenReadOnly
        {
            get { return uxSublistManager.EnablePreviewWhenReadOnly; }
            set { uxSublistManager.EnablePreviewWhenReadOnly = value; }
        }

        /// <summary>
        /// Menadżer elementów kontrolki jeśli trzeba dostosować sublistę
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public OpUpDownSublistManager SublistManager
        {
            // Hidden from serialization because it is a child built by InitializeComponent, not a
            // value the hosting form should recreate.
            get { return uxSublistManager; }
        }

        /// <summary>
        /// Id widoku edycji wg którego obsługiwana jest sublista
        /// </summary>
        [Category("Sublist"), Description("Id widoku edycji elementu"), DefaultValue(ViewId.None)]
        public ViewId EditViewId
        {
            get { return uxSublistManager.EditViewId; }
            set { uxSublistManager.EditViewId = value; }
        }

        /// <summary>
        /// Określa sposób w jaki uruchamiany jest widok w przypadku edycji elementu - w oknie czy na zakładce
        /// </summary>
        [Category("Sublist"), Description("Sposób edycji"), DefaultValue(ListEditMode.Form)]
        public ListEditMode DefaultEditMode
        {
            get { return uxSublistManager.DefaultEditMode; }
            set { uxSublistManager.DefaultEditMode = value; }
        }

        /// <summary>
        /// Określa sposób w jaki uruchamiany jest widok w przypadku dodawania elementu - w oknie czy na zakładce
        /// </summary>
        [Category("Sublist"), Description("Sposób dodawania"), DefaultValue(ListAddMode.Form)]
        public ListAddMode DefaultAddMode
        {
            get { return uxSublistManager.DefaultAddMode; }
            set { uxSublistManager.DefaultAddMode = value; }
        }

        /// <summary>
        /// Włączenie wstawiania wielu elementów
        /// </summary>
        [Category("Sublist"), Description("Czy włączone jest wstawianie wielu elementów"), DefaultValue(false), RefreshProperties(RefreshProperties.Repaint)]
        public bool AllowMultiInsert
        {
            // Visibility is the state: the button counts as enabled exactly when it sits in the
            // flow panel.
            get { return uxMultiInsertButton.Parent != null; }
            set
            {
                // This guard also stops the mutual recursion with AllowInsert, which calls back
                // into this setter.
                if (AllowMultiInsert == value) return;

                // The parent is changed before calling AllowInsert so the nested setter already
                // reads the new state.
                uxMultiInsertButton.Parent = value ? uxFlowLayoutPanel : null;
                if (value)
                {
                    // Turning multi-insert on hides the plain insert button and hands the manager
                    // the drop-down as its add button; turning it off does not bring the plain
                    // insert button back.
                    AllowInsert = false;
                    uxSublistManager.AddButton = uxMultiInsertButton;
                }
                // Rows may be added when either insert mode is on. Example: enabling multi-insert
                // first sets AllowInsert to false, whose setter sees AllowMultiInsert already true
                // and sets True; this line then also gives True.
                uxGridSublistView.OptionsBehavior.AllowAddRows = !(!value && !AllowInsert) ? DefaultBoolean.True : DefaultBoolean.False;
                // Only this setter updates the panel width, because in the Right position the
                // width depends on whether the drop-down button is shown.
                OnButtonLayoutChanged();
                UstawIndexy();
            }
        }

        /// <summary>
        /// Włączenie wstawiania elementów
        /// </summary>
        [Category("Sublist"), Description("Czy wstawianie jest włączone"), DefaultValue(true), RefreshProperties(RefreshProperties.Repaint)]
        public bool AllowInsert
        {
            // Same parent-based rule as AllowMultiInsert.
            get { return uxInsertButton.Parent != null; }
            set
            {
                // Guards against the call coming back from AllowMultiInsert.
                if (AllowInsert == value) return;

                // Set before the mutual call so AllowMultiInsert's setter computes AllowAddRows
                // from the new insert state.
                uxInsertButton.Parent = value ? uxFlowLayoutPanel : null;
                if (value)
                {
                    // If multi-insert was on, its setter removes the drop-down, relayouts the
                    // panel and leaves AllowAddRows True because AllowInsert already reads true.
                    AllowMultiInsert = false;
                    uxSublistManager.AddButton = uxInsertButton;
                }
                // Example: turning insert off while multi-insert is off gives !(true && true), so
                // adding rows is disabled.
                uxGridSublistView.OptionsBehavior.AllowAddRows = !(!value && !AllowMultiInsert) ? DefaultBoolean.True : DefaultBoolean.False;
                UstawIndexy();
            }
        }

        /// <summary>
        /// Włączenie edycji elementów sublisty
        /// </summary>
        [Category("Sublist"), Description("Czy edycja jest włączona"), DefaultValue(true)]
        public bool AllowEdit
        {
            get { return uxEditButton.Parent != null; }
            set
            {
                if (AllowEdit == value) return;

                // Hiding the edit button also disables row editing in the grid view, so in-place
                // editing cannot bypass the setting.
                uxEditButton.Parent = value ? uxFlowLayoutPanel : null;
                uxGridSublistView.OptionsBehavior.AllowEditRows = value;
                UstawIndexy();
            }
        }

        /// <summary>
        /// Włączenie usuwania
        /// </summary>
        [Category("Sublist"), Description("Czy usuwanie jest włączone"), DefaultValue(true)]
        public bool AllowDelete
        {
            get { return uxDeleteButton.Parent != null; }
            set
            {
                if (AllowDelete == value) return;

                uxDeleteButton.Parent = value ? uxFlowLayoutPanel : null;
                // Unlike AllowEditRows this option takes a DefaultBoolean, so the bool is mapped
                // to True or False explicitly.
                uxGridSublistView.OptionsBehavior.AllowDeleteRows = value ? DefaultBoolean.True: DefaultBoolean.False;
                UstawIndexy();
            }
        }

        /// <summary>
        /// Umiejscowienie przycisków
        /// </summary>
        [Category("Sublist"), Description("Pozycja przycisków"), DefaultValue(SublistButtonPosition.Right)]
        public SublistButtonPosition ButtonPosition
        {
            get { return _buttonPosition; }
            set
            {
                // Unchanged values skip the relayout.
                if (_buttonPosition == value) return;

                _buttonPosition = value;
                OnButtonPositionChanged();
            }
        }

        /// <summary>
        /// Tryb edycji in-place.
        /// </summary>
        [Category("Sublist"), Description("Tryb edycji in-place"), DefaultValue(InPlaceEditType.Default)]
        public InPlaceEditType InPlaceEditType
        {
            get { return SublistManager.InPlaceEditType; }
            // Forwarded through the public SublistManager property rather than the field; both
            // refer to the same manager.
            set { SublistManager.InPlaceEditType = value; }
        }
        #endregion

        #region Implementacja
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems
        {
            // Internal pass-through, hidden from serialization so the designer does not duplicate
            // the grid's own repository items.
            get { return uxSublistGrid.RepositoryItems; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            // Overridden only to attach the attributes that hide MinimumSize from the property
            // grid and the designer.
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        public override ContainerControl ContainerControl
        {
            get { return base.ContainerControl; }
            set
            {
                // The manager and grid were given this control as their container in
                // InitializeComponent; a new container is passed on to both so all three agree.
                base.ContainerControl = value;
                uxSublistManager.ContainerControl = value;
                uxSublistGrid.ContainerControl = value;
            }
        }

        /// <summary>
        /// Declared with new, so the relayout below runs only when Size is set through this type;
        /// setting it through a base-class reference skips it.
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;
                // Runs after the base resize so the layout reads the new Width and Height.
                OnButtonPositionChanged();
            }
        }

        public void OnButtonPositionChanged()
        {
            // Layout is suspended while size, dock and location change together, and resumed with
            // false so no immediate layout pass runs.
            uxFlowLayoutPanel.SuspendLayout();
            if (_buttonPosition == SublistButtonPosition.Right)
            {
                uxFlowLayoutPanel.AutoSize = false;
                uxFlowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;

                // The panel is one column wide: the drop-down's width when multi-insert is on,
                // otherwise the width of the first visible plain button.
                int newWidth = AllowMultiInsert ? UstawSzerokosc() : StandardowyWidth();
                // Panel height is the control height less the panel's own vertical margins, so it
                // spans the full side.
                uxFlowLayoutPanel.Size = new Size(newWidth, Height - uxFlowLayoutPanel.MarginHeight());
                uxFlowLayoutPanel.Dock = DockStyle.Right;
                uxFlowLayoutPanel.Location = new Point(Width - newWidth - uxFlowLayoutPanel.Margin.Left, uxFlowLayoutPanel.Margin.Top);
                // Example: Width 400, panel width 90, grid and panel margins of 6 each give a grid
                // 298 wide; the grid height likewise loses its vertical margins.
                uxSublistGrid.Size = new Size(Width - newWidth - uxSublistGrid.MarginWidth() - uxFlowLayoutPanel.MarginWidth(), Height - uxSublistGrid.MarginHeight());
            }
            else if (_buttonPosition == SublistButtonPosition.Bottom)
            {
                // At the bottom the panel sizes itself to its buttons, and the initial size comes
                // from the tallest visible button.
                uxFlowLayoutPanel.AutoSize = true;
                uxFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
                uxFlowLayoutPanel.Size = StandardowySize();
                uxFlowLayoutPanel.Dock = DockStyle.Bottom;
                // The grid gets whatever height remains after the panel and both margins.
                uxSublistGrid.Size = new Size(Width - uxSublistGrid.MarginWidth(), Height - uxFlowLayoutPanel.HeightIncludingMargin() - uxSublistGrid.MarginHeight());
                // The panel sits flush with the bottom edge, inset by its left and bottom margins.
                uxFlowLayoutPanel.Location = new Point(uxFlowLayoutPanel.Margin.Left, Height - uxFlowLayoutPanel.Height - uxFlowLayoutPanel.Margin.Bottom);
            }
            else
            {
                // Any other position collapses the panel to zero size and lets the grid take the
                // whole control.
                uxFlowLayoutPanel.AutoSize = false;
                uxFlowLayoutPanel.Dock = DockStyle.None;
                uxFlowLayoutPanel.Size = Size.Empty;
                uxSublistGrid.Size = new Size(Width, Height);
            }
            uxFlowLayoutPanel.ResumeLayout(false);

            // Reordering after layout keeps the visible buttons in a fixed order whatever the
            // position.
            UstawIndexy();
        }

        /// <summary>
        /// A lighter pass used when only the set of buttons changed: it updates widths and location
        /// in the Right position and does nothing for Bottom or other positions.
        /// </summary>
        public void OnButtonLayoutChanged()
        {
            if (_buttonPosition == SublistButtonPosition.Right)
            {
                uxFlowLayoutPanel.SuspendLayout();

                int newWidth = AllowMultiInsert ? UstawSzerokosc() : StandardowyWidth();
                uxFlowLayoutPanel.Width = newWidth;
                uxFlowLayoutPanel.Location = new Point(Width - newWidth - uxFlowLayoutPanel.Margin.Left, uxFlowLayoutPanel.Margin.Top);
                uxSublistGrid.Width = Width - newWidth - uxSublistGrid.MarginWidth() - uxFlowLayoutPanel.MarginWidth();

                uxFlowLayoutPanel.ResumeLayout(false);
            }

        }

        /// <summary>
        /// Gives the visible buttons consecutive child indices in the order multi-insert, insert,
        /// edit, delete. Hidden buttons are not in the panel, so they are skipped. Example: with
        /// edit off, insert gets 0 and delete 1.
        /// </summary>
        private void UstawIndexy()
        {
            int index = 0;
            if (AllowMultiInsert)
            {
                uxFlowLayoutPanel.Controls.SetChildIndex(uxMultiInsertButton, index);
                index++;
            }
            if (AllowInsert)
            {
                uxFlowLayoutPanel.Controls.SetChildIndex(uxInsertButton, index);
                index++;
            }
            if (AllowEdit)
            {
                uxFlowLayoutPanel.Controls.SetChildIndex(uxEditButton, index);
                index++;
            }
            if (AllowDelete)
            {
                uxFlowLayoutPanel.Controls.SetChildIndex(uxDeleteButton, index);
            }
        }

        /// <summary>
        /// Used only when multi-insert is on, since the drop-down then decides the column width.
        /// </summary>
        private int UstawSzerokosc()
        {
            return uxMultiInsertButton.WidthIncludingMargin();
        }

        /// <summary>
        /// Picks the first button still in the panel, in the order insert, edit, delete.
        /// </summary>
        private int StandardowyWidth()
        {
            if (uxInsertButton.Parent != null)
                return uxInsertButton.WidthIncludingMargin();

            if (uxEditButton.Parent != null)
                return uxEditButton.WidthIncludingMargin();

            // Reached when insert and edit are hidden; the delete button's width is used whether
            // or not it is visible.
            return uxDeleteButton.WidthIncludingMargin();
        }

        Size StandardowySize()
        {
            // Starts at zero, so with no visible button the panel height is zero.
            int heightIncludingMargin = 0;

            if (AllowMultiInsert)
            {
                heightIncludingMargin = Math.Max(uxMultiInsertButton.HeightIncludingMargin(), heightIncludingMargin);
            }
            if (AllowInsert)
            {
                heightIncludingMargin = Math.Max(uxInsertButton.HeightIncludingMargin(), heightIncludingMargin);
            }
            if (AllowEdit)
            {
                heightIncludingMargin = Math.Max(uxEditButton.HeightIncludingMargin(), heightIncludingMargin);
            }
            if (AllowDelete)
            {
                heightIncludingMargin = Math.Max(uxDeleteButton.HeightIncludingMargin(), heightIncludingMargin);
            }

            // The panel spans the control's width less its horizontal margins.
            return new Size(Width - uxFlowLayoutPanel.MarginWidth(), heightIncludingMargin);
        }

        #endregion

        #region Skalowanie
        /// <summary>
        /// Starts at the identity factor; a panel size change is treated as a relayout trigger only
        /// once ScaleControl has stored a different factor.
        /// </summary>
        SizeF _currentSizeF = new SizeF(1, 1);
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Stored before base scaling so any SizeChanged raised while the base scales already
            // sees the new factor.
            _currentSizeF = factor;
            base.ScaleControl(factor, specified);
            // Relayout runs only inside a form or configuration user-control parent; elsewhere the
            // scaled sizes from the base call are left as they are.
            if (this.HasFormOrConfigUserControlParent())
            {
                OnButtonPositionChanged();
                OnButtonLayoutChanged();
            }
        }

        protected override bool LazyScale
        {
            get { return true; }
        }
        #endregion

        #region Init
        public override void BeginInit()
        {
            // Base init starts first and ends last, so the grid and view initialise inside this
            // control's init block.
            base.BeginInit();
            // Null checks let these run even when the fields have not been created yet.
            if (uxSublistGrid != null)
            {
                uxSublistGrid.BeginInit();
            }

            if (uxGridSublistView != null)
            {
                uxGridSublistView.BeginInit();
            }
        }

        public override void EndInit()
        {
            // The view ends before the grid, the reverse of BeginInit, keeping the calls properly
            // nested.
            if (uxGridSublistView != null)
            {
                uxGridSublistView.EndInit();
            }
            if (uxSublistGrid != null)
            {
                uxSublistGrid.EndInit();
            }
            base.EndInit();
        }

        void uxFlowLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            // Ignored until scaling has produced a non-identity factor, so panel resizes during
            // construction and design-time layout do not relayout the control.
            if (_currentSizeF == new SizeF(1, 1))
                return;

            // Both passes set the panel size again; SizeChanged fires only on a real change, so
            // nested calls stop once the computed size matches the current one.
            OnButtonPositionChanged();
            OnButtonLayoutChanged();
        }
        #endregion
    }
}
