/*
 * Combines a tree-based sublist, a sublist manager and a panel of multi-insert, insert, edit and
 * delete buttons into one designer-friendly user control. Most sublist properties and all item
 * events pass straight through to the OpSublistManager, which InitializeComponent wires to the
 * tree and the three plain buttons. Read-only state, settings and the container control are pushed
 * down to the inner tree. Whether an action is allowed is kept only as whether its button is
 * attached to the flow panel, so each Allow setter moves a button in or out of that panel and then
 * updates the tree's behavior options. Size, scaling, button position and the insert flags trigger
 * LayoutButtons or FlowLayoutPanelResize, and SynchronizeButtonsOrder then restores the fixed
 * button order.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using System.ComponentModel;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Settings.View;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Sublists
{
    /// <summary>
    /// Toolbox component edited through OpTreelistBasedSublistDesigner; read-only switching,
    /// default-settings persistence and the settings version are all delegated to the inner tree.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(OpTreelistBasedSublistDesigner))]
    public class OpTreeListBasedSublistControl : OpUserControl, IPersistDefaultSettings, IReadOnlySupport, ISettingVersionDependent
    {

        #region Properties

        [Category("Sublist")]
        [Description("Pozycja przycisków")]
        [DefaultValue(SublistButtonPosition.Right)]
        public SublistButtonPosition ButtonPosition
        {
            get { return buttonPosition; }
            // Relayouts only on an actual change, so assigning the current position does nothing;
            // any value other than Right or Bottom makes LayoutButtons collapse the button panel.
            set
            {
                if (buttonPosition != value)
                {
                    buttonPosition = value;
                    LayoutButtons();
                }
            }
        }

        [Category("Sublist")]
        [Description("Tryb edycji in-place")]
        [DefaultValue(InPlaceEditType.Default)]
        public InPlaceEditType InPlaceEditType
        {
            // No local copy exists; the value lives only on the sublist manager.
            get { return SublistManager.InPlaceEditType; }
            set { SublistManager.InPlaceEditType = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RepositoryItemCollection InnerRepositoryItems
        {
            // Internal, so only code in the same assembly reaches the inner tree's repository
            // items; it is hidden from the property grid and never serialized.
            get { return this.uxTreeSublist.RepositoryItems; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Size MinimumSize
        {
            // Overridden only to hide MinimumSize from the property grid and from designer
            // serialization; both accessors defer to the base.
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        public override ContainerControl ContainerControl
        {
            get { return base.ContainerControl; }
            set
            {
                // Base, manager and inner tree all get the same container; InitializeComponent
                // first points the manager and the tree at this control itself.
                base.ContainerControl = value;
                SublistManager.ContainerControl = value;
                this.uxTreeSublist.ContainerControl = value;
            }
        }

        /// <summary>
        /// Declared with new, so LayoutButtons runs only when Size is set through a reference typed
        /// as this control; setting Size through a Control reference, or through Bounds, skips the
        /// relayout.
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;
                LayoutButtons();
             }
        }

        #endregion

        #region Events

        /// <summary>
        /// Key into the component's Events list; being static, one key object serves every instance
        /// while the handlers stay per instance.
        /// </summary>
        private static readonly object ReadOnlyChangedEventKey = new object();
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add
            {
                Events.AddHandler(ReadOnlyChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(ReadOnlyChangedEventKey, value);
            }
        }

        /// <summary>
        /// This and the following item events keep no handlers here: add and remove forward to the
        /// sublist manager, which stores and raises them.
        /// </summary>
        [Category("Sublist")]
        [Description("Usunieto element listy")]
        public event EventHandler<ComSublistItemsDeletedEventArgs> ItemsDeleted
        {
            add { this.SublistManager.ItemsDeleted += value; }
            remove { this.SublistManager.ItemsDeleted -= value; }
        }

        [Category("Sublist")]
        [Description("Zedytowano element listy")]
        public event EventHandler<ComSublistItemEditedEventArgs> ItemEdited
        {
            add { this.SublistManager.ItemEdited += value; }
            remove { this.SublistManager.ItemEdited -= value; }
        }

        [Category("Sublist")]
        [Description("Dodano element do listy")]
        public event EventHandler<ComSublistItemAddedEventArgs> ItemAdded
        {
            add { this.SublistManager.ItemAdded += value; }
            remove { this.SublistManager.ItemAdded -= value; }
        }

        [Category("Sublist")]
        [Description("Nazwa pola w obiekcie COM, odpowiadająca opisowi usuwania")]
        [DefaultValue("")]
        public string DeleteDecriptionFieldName
        {
            get { return this.SublistManager.DeleteDecriptionFieldName; }
            set { this.SublistManager.DeleteDecriptionFieldName = value; }
        }

        [Category("Sublist")]
        [Description("Pobranie specjalnego opisu usuwania")]
        public event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription
        {
            add { this.SublistManager.CustomDeleteDescription += value; }
            remove { this.SublistManager.CustomDeleteDescription -= value; }
        }

        [Category("Sublist")]
        [Description("Usuwanie elementu listy")]
        public event EventHandler<ComSublistItemsDeletingEventArgs> ItemsDeleting
        {
            add { this.SublistManager.ItemsDeleting += value; }
            remove { this.SublistManager.ItemsDeleting -= value; }
        }

        [Category("Sublist")]
        [Description("Dodanie elementu do listy")]
        public event EventHandler<ComSublistItemAddingEventArgs> ItemAdding
        {
            add { this.SublistManager.ItemAdding += value; }
            remove { this.SublistManager.ItemAdding -= value; }
        }

        [Category("Sublist")]
        [Description("Przed dodaniem elementu listy")]
        public event EventHandler<ComSublistBeforeItemAddingEventArgs> BeforeItemAdding
        {
            add { this.SublistManager.BeforeItemAdding += value; }
            remove { this.SublistManager.BeforeItemAdding -= value; }
        }

        [Category("Sublist")]
        [Description("Edycja elementu listy")]
        public event EventHandler<ComSublistItemEditingEventArgs> ItemEditing
        {
            add { this.SublistManager.ItemEditing += value; }
            remove { this.SublistManager.ItemEditing -= value; }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // The handler is read into a local before the null test; the only caller in this class
            // is the ReadOnly setter.
            var handler = (EventHandler)Events[ReadOnlyChangedEventKey];

            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region ReadOnly support

        [Category("Properties")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                // The inner tree is the single source of the read-only state; no field here holds
                // it.
                return uxTreeSublist.ReadOnly;
            }
            set
            {
                // All four buttons get the flag, the multi-insert button included even while
                // detached, so re-attaching a button later keeps it in step. The manager's
                // OnDataRefreshed runs next, and ReadOnlyChanged fires last, once tree, buttons
                // and manager hold the new value.
                if (ReadOnly != value)
                {
                    uxTreeSublist.ReadOnly = value;
                    uxInsertButton.ReadOnly = value;
                    uxEditButton.ReadOnly = value;
                    uxDeleteButton.ReadOnly = value;
                    uxMultiInsertButton.ReadOnly = value;

                    SublistManager.OnDataRefreshed();

                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        public System.Version Version
        {
            // Write-only; the value goes to the inner tree and can't be read back here.
            set { this.uxTreeSublist.Version = value; }
        }

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return persistenceMode; }
            // Stored only on this control; the inner tree has its own mode, which the constructor
            // sets to Never regardless of this value.
            set
            {
                persistenceMode = value;
            }
        }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Saving and loading default settings are delegated entirely to the inner tree.
            uxTreeSublist.SaveDefaultSettings(settings);
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            uxTreeSublist.LoadDefaultSettings(settings);
        }
        #endregion

        #region Public methods

        public OpTreeListBasedSublistControl()
        {
            buttonPosition = SublistButtonPosition.Right;

            persistenceMode = ControlSettingPersistenceMode.SameAsParentView;

            components = null;
            // InitializeComponent attaches all four buttons, multi-insert included, so right after
            // it both AllowInsert and AllowMultiInsert read true. Setting AllowMultiInsert to
            // false below detaches the drop-down, leaves the insert button as the manager's add
            // button, and keeps AllowAddItems true because AllowInsert is still true.
            InitializeComponent();

            // default settings. Will be overruled in the designer
            this.AllowMultiInsert = false;
            // Turns off the inner tree's own settings persistence, whatever this control's
            // PersistenceMode is.
            uxTreeSublist.PersistenceMode = ControlSettingPersistenceMode.Never;
        }
        #endregion

        #region Hide designer properties

        /// <summary>
        /// Content serialization makes the designer write out each button's own properties, while
        /// Browsable and EditorBrowsable hide these accessors from the property grid and code
        /// completion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerButton AddButton
        {

            get { return uxInsertButton; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerButton EditButton
        {
            get { return uxEditButton; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerButton DeleteButton
        {
            get { return uxDeleteButton; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDropDownButton MultiInsertButton
        {
            get { return uxMultiInsertButton; }
        }
        /// <summary>
        /// TreeList and FlowLayoutPanel are serialized by content too, but unlike the buttons they
        /// stay visible in code completion.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerTreeSublist TreeList
        {
            get { return uxTreeSublist; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerFlowLayoutPanel FlowLayoutPanel
        {
            get { return this.uxInnerFlowLayoutPanel; }
        }

        #endregion

        #region Hide ISublist properties
        /// <summary>
        /// Czy pytać przed usunięciem elementu
        /// </summary>
        [Description("Czy pytać przed usunięciem elementu")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AskForDelete
        {
            // Browsable yet Hidden: the property grid shows it, but the designer writes no code
            // for it, so a value set there is not kept in the generated code.
            get
            {
                return this.SublistManager.AskForDelete;
            }
            set
            {
                this.SublistManager.AskForDelete = value;
            }
        }
        /// <summary>
        /// Czy aktywna jest renumeracja elementów
        /// </summary>
        [Description("Czy aktywna jest renumeracja elementów")]
        [DefaultValue(false)]
        public bool EnableAutoNumeration
        {
            get
            {
                return this.SublistManager.EnableAutoNumeration;
            }
            set
            {
                this.SublistManager.EnableAutoNumeration = value;
            }
        }

        /// <summary>
        /// Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie
        /// </summary>
        [Description("Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie")]
        [DefaultValue(null)]
        public string OrderingFieldName
        {
            get
            {
                return this.SublistManager.OrderingFieldName;
            }
            set
            {
                this.SublistManager.OrderingFieldName = value;
            }
        }

        /// <summary>
        /// Nazwa właściwości wegług której ustalana jest kolejność elementów
        /// </summary>
        [Description("Nazwa właściwości wegług której ustalana jest kolejność elementów")]
        [DefaultValue(null)]
        public string OrderingProperty
        {
            get
            {
                return SublistManager.OrderingProperty;
            }
            set
            {
                SublistManager.OrderingProperty = value;
            }
        }

        [DefaultValue(true)]
        public bool EnablePreviewWhenReadOnly
        {
            get
            {
                return SublistManager.EnablePreviewWhenReadOnly;
            }
            set
            {
                SublistManager.EnablePreviewWhenReadOnly = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpSublistManager SublistManager
        {
            // Created once in InitializeComponent and never reassigned. Every pass-through
            // property and event depends on it, and it exists from the end of the constructor
            // onward.
            get { return sublistManager; }
        }

        /// <summary>
        /// Id widoku edycji elementu
        /// </summary>
        [Description("Id widoku edycji elementu")]
        [DefaultValue(default(ViewId))]
        [Category("Sublist")]
        public ViewId EditViewId
        {
            get { return this.SublistManager.EditViewId; }
            set { this.SublistManager.EditViewId = value; }
        }

        /// <summary>
        /// Sposób dodawania
        /// </summary>
        [Category("Sublist")]
        [Description("Sposób dodawania")]
        [DefaultValue(ListAddMode.Form)]
        public ListAddMode DefaultAddMode
        {
            get { return this.SublistManager.DefaultAddMode; }
            set { this.SublistManager.DefaultAddMode = value; }
        }

        /// <summary>
        /// Sposób edycji
        /// </summary>
        [Category("Sublist")]
        [Description("Sposób edycji")]
        [DefaultValue(ListEditMode.Form)]
        public ListEditMode DefaultEditMode
        {
            get { return this.SublistManager.DefaultEditMode; }
            set { this.SublistManager.DefaultEditMode = value; }
        }

        /// <summary>
        /// Czy włączone jest wstawianie wielu elementów
        /// </summary>
        [Category("Sublist")]
        [Description("Czy włączone jest wstawianie wielu elementów")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(false)]
        public bool AllowMultiInsert
        {
            // Enabled means attached: the drop-down counts as allowed only while the flow panel is
            // its parent.
            get { return this.uxMultiInsertButton.Parent != null; }
            set
            {
                if (value != AllowMultiInsert)
                {
                    // The parent changes first, so the getter already reports the new value when
                    // AllowInsert runs below; its AllowAddItems line then reads AllowMultiInsert
                    // as true and keeps adding enabled.
                    this.uxMultiInsertButton.Parent = (value ? this.uxInnerFlowLayoutPanel : null);
                    if (value)
                    {
                        // Insert and multi-insert exclude each other; enabling this one detaches
                        // the plain insert button and makes the manager use the drop-down as its
                        // add button.
                        this.AllowInsert = false;
                        SublistManager.AddButton = uxMultiInsertButton;
                    }

                    // Adding stays enabled while either add button is attached; for example,
                    // disabling multi-insert while insert is attached leaves this true.
                    this.uxTreeSublist.OptionsBehavior.AllowAddItems = (value || AllowInsert);

                    // In the Right layout the panel width depends on which button is attached, so
                    // the panel is resized before the order is resynchronized.
                    FlowLayoutPanelResize();
                    SynchronizeButtonsOrder();
                }
            }
        }

        /// <summary>
        /// Czy wstawianie jest włączone
        /// </summary>
        [Category("Sublist")]
        [Description("Czy wstawianie jest włączone")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(true)]
        public bool AllowInsert
        {
            get { return this.uxInsertButton.Parent != null; }
            set
            {
                if (!value.Equals(AllowInsert))
                {
                    // Mirrors AllowMultiInsert: enabling plain insert detaches the drop-down and
                    // hands the manager the plain button; disabling it leaves the manager's add
                    // button as it was.
                    this.uxInsertButton.Parent = (value ? this.uxInnerFlowLayoutPanel : null);

                    if (value)
                    {
                        this.AllowMultiInsert = false;
                        SublistManager.AddButton = uxInsertButton;
                    }
                    this.uxTreeSublist.OptionsBehavior.AllowAddItems = (value || AllowMultiInsert);
                    

                    SynchronizeButtonsOrder();
                }
            }
        }

        /// <summary>
        /// Czy edycja jest włączona
        /// </summary>
        [Category("Sublist")]
        [Description("Czy edycja jest włączona")]
        [DefaultValue(true)]
        public bool AllowEdit
        {
            get { return this.uxEditButton.Parent != null; }
            set
            {
                if (!value.Equals(AllowEdit))
                {
                    // Edit and delete follow no exclusivity rule; each setter toggles its button's
                    // attachment and the matching tree option directly.
                    this.uxEditButton.Parent = (value ? this.uxInnerFlowLayoutPanel : null);
                    this.uxTreeSublist.OptionsBehavior.AllowEditItems = value;
                    SynchronizeButtonsOrder();
                }
            }
        }

        /// <summary>
        /// Czy usuwanie jest włączone
        /// </summary>
        [Category("Sublist")]
        [Description("Czy usuwanie jest włączone")]
        [DefaultValue(true)]
        public bool AllowDelete
        {
            get { return this.uxDeleteButton.Parent != null; }
            set
            {
                if (!value.Equals(AllowDelete))
                {
                    this.uxDeleteButton.Parent = (value ? this.uxInnerFlowLayoutPanel : null);
                    this.uxTreeSublist.OptionsBehavior.AllowDeleteItems = value;
                    SynchronizeButtonsOrder();
                }
            }
        }

        #endregion

        #region OnPaint

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Base scaling runs first; buttons and panel are relaid out only when the control has
            // a form or config user control parent.
            if (this.HasFormOrConfigUserControlParent()) // not in the designer mode
            {
                this.LayoutButtons();
                this.FlowLayoutPanelResize();
            }
        }

        protected override bool LazyScale
        {
            get { return true; }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Ustawienie pozycji i kolejności wyświetlania przycisków
        /// </summary>
        private void LayoutButtons()
        {
            // Layout is suspended while panel and tree are sized together and resumed with false,
            // so no layout pass is forced in between.
            this.uxInnerFlowLayoutPanel.SuspendLayout();
            if (buttonPosition == SublistButtonPosition.Right)
            {
                this.uxInnerFlowLayoutPanel.AutoSize = false;
                this.uxInnerFlowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;

                // One column wide: the drop-down's width when multi-insert is attached, otherwise
                // the first attached plain button's. Example: a 400 wide control, a 90 wide button
                // including margin, and margin helpers returning 6 for tree and panel give a tree
                // 400 - 90 - 6 - 6 = 298 wide.
                int buttonsWidth = (this.AllowMultiInsert ? GetMultiInsertWidth() : GetOtherButtonsWidth());

                this.uxInnerFlowLayoutPanel.Size = new Size(buttonsWidth, this.Height - uxInnerFlowLayoutPanel.MarginHeight());
                this.uxInnerFlowLayoutPanel.Dock = DockStyle.Right;
                this.uxInnerFlowLayoutPanel.Location = new Point(base.Width - buttonsWidth - uxInnerFlowLayoutPanel.Margin.Left, this.uxInnerFlowLayoutPanel.Margin.Top);
                this.uxTreeSublist.Size = new Size(base.Width - buttonsWidth - uxTreeSublist.MarginWidth() - uxInnerFlowLayoutPanel.MarginWidth(), this.Height - uxTreeSublist.MarginHeight());
            }
            else if (buttonPosition == SublistButtonPosition.Bottom)
            {
                // Panel flows top-down, autosizes and docks at the bottom. It is as wide as the
                // control minus its margins and as tall as the tallest attached button.
                this.uxInnerFlowLayoutPanel.AutoSize = true;
                this.uxInnerFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
                this.uxInnerFlowLayoutPanel.Size = GetHorizontalButtonsSize();
                this.uxInnerFlowLayoutPanel.Dock = DockStyle.Bottom;

                // Uses the panel height just assigned, so these lines must stay after the panel's
                // sizing. Example: height 200, panel height with margin 30 and tree margin 6 give
                // a tree 164 high.
                this.uxTreeSublist.Size = new Size(base.Width - uxTreeSublist.MarginWidth(), base.Height - uxInnerFlowLayoutPanel.HeightIncludingMargin() - uxTreeSublist.MarginHeight());
                this.uxInnerFlowLayoutPanel.Location = new Point(uxInnerFlowLayoutPanel.Margin.Left, this.Height - uxInnerFlowLayoutPanel.Height - uxInnerFlowLayoutPanel.Margin.Bottom);
            }
            else // chowanie przycisków
            {
                this.uxInnerFlowLayoutPanel.AutoSize = false;
                this.uxInnerFlowLayoutPanel.Dock = DockStyle.None;
                // The panel collapses to empty and undocks, and the tree takes the whole control
                // size.
                this.uxInnerFlowLayoutPanel.Size = Size.Empty;
                this.uxTreeSublist.Size = new Size(base.Width, base.Height);
            }
            this.uxInnerFlowLayoutPanel.ResumeLayout(false);

            // Order is reapplied after every layout, whichever branch ran.
            SynchronizeButtonsOrder();
        }

        private void FlowLayoutPanelResize()
        {
            // Only the Right layout depends on which buttons are attached, so Bottom and hidden
            // layouts are left alone. Only widths and the panel's x position change; heights stay
            // as LayoutButtons set them.
            if (buttonPosition == SublistButtonPosition.Right)
            {
                int buttonsWidth = (this.AllowMultiInsert ? GetMultiInsertWidth() : GetOtherButtonsWidth());
                this.uxInnerFlowLayoutPanel.SuspendLayout();
                this.uxInnerFlowLayoutPanel.Width = buttonsWidth;
                this.uxInnerFlowLayoutPanel.Location = new Point(base.Width - buttonsWidth - uxInnerFlowLayoutPanel.Margin.Left, this.uxInnerFlowLayoutPanel.Margin.Top);
                this.uxTreeSublist.Width = base.Width - buttonsWidth - uxTreeSublist.MarginWidth() - uxInnerFlowLayoutPanel.MarginWidth();
                this.uxInnerFlowLayoutPanel.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Zsynchronizowanie kolejności wyświetlania przycisków z kolejnością "Controls" w kontenerze
        /// </summary>
        private void SynchronizeButtonsOrder()
        {
            // Attached buttons get consecutive child indexes in the fixed order multi-insert,
            // insert, edit, delete; detached buttons are not in the panel's Controls and are
            // skipped. Example: insert off, edit and delete on gives edit 0 and delete 1.
            int controlIndex = 0;
            if (AllowMultiInsert)
            {
                this.uxInnerFlowLayoutPanel.Controls.SetChildIndex(this.uxMultiInsertButton, controlIndex);
                controlIndex++;
            }
            if (AllowInsert)
            {
                this.uxInnerFlowLayoutPanel.Controls.SetChildIndex(this.uxInsertButton, controlIndex);
                controlIndex++;
            }
            if (AllowEdit)
            {
                this.uxInnerFlowLayoutPanel.Controls.SetChildIndex(this.uxEditButton, controlIndex);
                controlIndex++;
            }
            if (AllowDelete)
            {
                // No increment is needed here because delete is always last.
                this.uxInnerFlowLayoutPanel.Controls.SetChildIndex(this.uxDeleteButton, controlIndex);
            }
        }

        private int GetMultiInsertWidth()
        {
            // Width including margin sets the Right-layout panel width when multi-insert is on.
            return this.uxMultiInsertButton.WidthIncludingMargin();
        }

        private int GetOtherButtonsWidth()
        {
            // Takes the first attached button among insert, edit and delete; when none is attached
            // it still returns the delete button's width, so the Right-layout panel keeps that
            // width.
            if (this.uxInsertButton.Parent != null)
                return this.uxInsertButton.WidthIncludingMargin();
            else if (this.uxEditButton.Parent != null)
                return this.uxEditButton.WidthIncludingMargin();
            else
                return this.uxDeleteButton.WidthIncludingMargin();
        }

        private Size GetHorizontalButtonsSize()
        {
            // Starts at 0, so with no button attached the Bottom panel height is 0; otherwise it
            // is the largest height including margin among attached buttons.
            int height = 0;

            if (this.AllowMultiInsert)
            {
                height = Math.Max(uxMultiInsertButton.HeightIncludingMargin(), height);
            }
            if (this.AllowInsert)
            {
                height = Math.Max(uxInsertButton.HeightIncludingMargin(), height);
            }
            if (this.AllowEdit)
            {
                height = Math.Max(uxEditButton.HeightIncludingMargin(), height);
            }
            if (this.AllowDelete)
            {
                height = Math.Max(uxDeleteButton.HeightIncludingMargin(), height);
            }

            // Width spans the control minus the panel's own margins.
            return new Size(base.Width - uxInnerFlowLayoutPanel.MarginWidth(), height);
        }
        #endregion

        #region IDisposable support


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Member variables

        /// <summary>
        /// Field initializers and the constructor both start with Right and SameAsParentView.
        /// </summary>
        private SublistButtonPosition buttonPosition = SublistButtonPosition.Right;
        private ControlSettingPersistenceMode persistenceMode = ControlSettingPersistenceMode.SameAsParentView;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Protected so derived controls can reach the inner tree directly; the other parts are
        /// private and reached through the accessors above.
        /// </summary>
        protected OpInnerTreeSublist uxTreeSublist;
        private OpSublistManager sublistManager;
        private OpInnerFlowLayoutPanel uxInnerFlowLayoutPanel;
        private OpInnerDropDownButton uxMultiInsertButton;
        private OpInnerButton uxInsertButton;
        private OpInnerButton uxEditButton;
        private OpInnerButton uxDeleteButton;

        #endregion

        #region Designer support

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpTreeListBasedSublistControl));
            this.uxTreeSublist = new Optima.Common.View.WinForms.Controls.Inner.OpInnerTreeSublist();
            this.sublistManager = new Optima.Common.View.WinForms.Sublists.OpSublistManager();
            this.uxInsertButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            this.uxDeleteButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            this.uxEditButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            this.uxInnerFlowLayoutPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
            this.uxMultiInsertButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeSublist)).BeginInit();
            this.uxInnerFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsertButton, resources.GetString("uxInsertButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDeleteButton, resources.GetString("uxDeleteButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEditButton, resources.GetString("uxEditButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxMultiInsertButton, resources.GetString("uxMultiInsertButton.StatusMessage"));
            // 
            // uxTreeSublist
            // 
            resources.ApplyResources(this.uxTreeSublist, "uxTreeSublist");
            // 
            // uxTreeSublist.ContainerControl
            // 
            this.uxTreeSublist.ContainerControl = this;
            this.uxTreeSublist.FocusedNodeIsDirty = false;
            this.uxTreeSublist.Name = "uxTreeSublist";
            // 
            // sublistManager
            // 
            this.sublistManager.AddButton = this.uxInsertButton;
            this.sublistManager.ContainerControl = this;
            this.sublistManager.DeleteButton = this.uxDeleteButton;
            this.sublistManager.EditButton = this.uxEditButton;
            this.sublistManager.Sublist = this.uxTreeSublist;
            // 
            // uxInsertButton
            // 
            resources.ApplyResources(this.uxInsertButton, "uxInsertButton");
            this.uxInsertButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsertButton.ImageOptions.Image")));
            this.uxInsertButton.Name = "uxInsertButton";
            // 
            // uxDeleteButton
            // 
            resources.ApplyResources(this.uxDeleteButton, "uxDeleteButton");
            this.uxInnerFlowLayoutPanel.SetFlowBreak(this.uxDeleteButton, true);
            this.uxDeleteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDeleteButton.ImageOptions.Image")));
            this.uxDeleteButton.Name = "uxDeleteButton";
            // 
            // uxEditButton
            // 
            resources.ApplyResources(this.uxEditButton, "uxEditButton");
            this.uxInnerFlowLayoutPanel.SetFlowBreak(this.uxEditButton, true);
            this.uxEditButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEditButton.ImageOptions.Image")));
            this.uxEditButton.Name = "uxEditButton";
            // 
            // uxInnerFlowLayoutPanel
            // 
            this.uxInnerFlowLayoutPanel.Controls.Add(this.uxMultiInsertButton);
            this.uxInnerFlowLayoutPanel.Controls.Add(this.uxInsertButton);
            this.uxInnerFlowLayoutPanel.Controls.Add(this.uxEditButton);
            this.uxInnerFlowLayoutPanel.Controls.Add(this.uxDeleteButton);
            resources.ApplyResources(this.uxInnerFlowLayoutPanel, "uxInnerFlowLayoutPanel");
            this.uxInnerFlowLayoutPanel.Name = "uxInnerFlowLayoutPanel";
            // 
            // uxMultiInsertButton
            // 
            resources.ApplyResources(this.uxMultiInsertButton, "uxMultiInsertButton");
            this.uxMultiInsertButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxMultiInsertButton.ImageOptions.Image")));
            this.uxMultiInsertButton.Name = "uxMultiInsertButton";
            // 
            // OpTreeListBasedSublistControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxInnerFlowLayoutPanel);
            this.Controls.Add(this.uxTreeSublist);
            this.Name = "OpTreeListBasedSublistControl";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeSublist)).EndInit();
            this.uxInnerFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        public override void BeginInit()
        {
            base.BeginInit();

            // The base starts initializing before the inner tree. The null check covers a call
            // made before InitializeComponent has created the tree.
            if (uxTreeSublist != null)
                uxTreeSublist.BeginInit();
        }

        public override void EndInit()
        {
            // Runs in reverse of BeginInit: the inner tree ends initialization before the base
            // does.
            if (uxTreeSublist != null)
                uxTreeSublist.EndInit();

            base.EndInit();
        }
        #endregion
    }
}
