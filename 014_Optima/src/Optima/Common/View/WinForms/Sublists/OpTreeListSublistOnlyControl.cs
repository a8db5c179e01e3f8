/*
 * Hosts one tree sublist control and one OpSublistManager, which InitializeComponent creates and
 * links so that the manager works on that tree. Most public properties and events here forward
 * straight to the manager or to the tree, so setting them on this control is the same as setting
 * them on those objects. Settings and the version go to the tree. A read-only change goes to the
 * tree, then the manager is told the data was refreshed, then ReadOnlyChanged is raised. Container
 * changes are copied to the manager and the tree, and design-time initialization brackets the tree
 * inside this control's own BeginInit/EndInit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Versioning;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Design;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.Presenters.ListEventArgs;
using DevExpress.XtraTreeList.Columns;

namespace Optima.Common.View.WinForms.Sublists
{
    [ToolboxItem(true)]
    [Designer(typeof(OpTreelistBasedSublistOnlyDesigner))]
    public partial class OpTreeListSublistOnlyControl : OpUserControl, IPersistDefaultSettings, IReadOnlySupport, ISettingVersionDependent
    {
      #region vars

      /// <summary>
      /// Drives check box hiding on the tree; it is built in the constructor and set through
      /// HideCheckBoxForLevel.
      /// </summary>
      private readonly OpTreeListHideCheckBoxHelper _hideCheckBoxHelper;
      private bool _AllowMultiInsert;
      /// <summary>
      /// Persistence mode of this control itself; the inner tree has its own mode, which the
      /// constructor sets to Never.
      /// </summary>
      private ControlSettingPersistenceMode _PersistenceMode;
      /// <summary>
      /// Key into the per-instance Events list; a single static key is enough because each control
      /// has its own list.
      /// </summary>
      private static readonly object _readOnlyChangedKey = new object();

      #endregion

      #region constructor

      public OpTreeListSublistOnlyControl()
      {
        // Matches the DefaultValue attribute on PersistenceMode, so the designer writes no code
        // for the default.
        _PersistenceMode = ControlSettingPersistenceMode.SameAsParentView;

        InitializeComponent();
        AllowMultiInsert = false;

        // Must run after InitializeComponent, which creates uxTreeSublist and may apply designer
        // values; this turns off the tree's own persistence, and its settings are passed through
        // SaveDefaultSettings and LoadDefaultSettings of this control instead.
        uxTreeSublist.PersistenceMode = ControlSettingPersistenceMode.Never;
        // Placed after InitializeComponent because the helper needs the tree instance, which is
        // null before that call.
        _hideCheckBoxHelper = new OpTreeListHideCheckBoxHelper(uxTreeSublist);
      }
      #endregion

      #region properties
      /// <summary>
      /// Plain stored flag; the constructor sets it to false after InitializeComponent.
      /// </summary>
      public bool AllowMultiInsert
      {
        get { return _AllowMultiInsert; }
        set { _AllowMultiInsert = value; }
      }

      #endregion

      #region design

      
      [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
      [Description("Czy zapamiętywać ustawienia dla kontrolki")]
      [Category("Settings")]
      public ControlSettingPersistenceMode PersistenceMode
      {
        get { return _PersistenceMode; }
        set { _PersistenceMode = value; }
      }

      #endregion

      #region persist settings

      /// <summary>
      /// Delegates the whole save to the tree; this control adds no settings of its own.
      /// </summary>
      public void SaveDefaultSettings(IControlSettings settings)
      {
        this.uxTreeSublist.SaveDefaultSettings(settings);
      }

      /// <summary>
      /// Delegates the whole load to the tree, the counterpart of SaveDefaultSettings.
      /// </summary>
      public void LoadDefaultSettings(IControlSettings settings)
      {
        this.uxTreeSublist.LoadDefaultSettings(settings);
      }
      #endregion

      #region ReadOnly support
      /// <summary>
      /// Wystąpi po zmianie trybu tylko do odczytu 
      /// </summary>
      [Description("Tryb tylko do odczytu został zmieniony.")]
      [Category("Behavior")]
      public event EventHandler ReadOnlyChanged
      {
        add { Events.AddHandler(_readOnlyChangedKey, value); }
        remove { Events.RemoveHandler(_readOnlyChangedKey, value); }
      }

      /// <summary>
      /// The handler is null when nobody has subscribed, so raising with no subscribers does
      /// nothing.
      /// </summary>
      protected void OnReadOnlyChanged(EventArgs e)
      {
        EventHandler handler = Events[_readOnlyChangedKey] as EventHandler;

        if (handler != null)
          handler(this, e);
      }

      /// <summary>
      /// Tryb tylko do odczytu
      /// </summary>
      [Category("Properties")]
      [DefaultValue(false)]
      public bool ReadOnly
      {
        // The read-only state lives only in the tree; this control keeps no copy.
        get
        {
          return this.uxTreeSublist.ReadOnly;
        }
        set
        {
          // Setting the current value again does nothing: no refresh and no event.
          if (this.ReadOnly != value)
          {
            // The tree is updated first so that the manager's refresh and the event handlers both
            // see the new state.
            this.uxTreeSublist.ReadOnly = value;
            this.SublistManager.OnDataRefreshed();
            OnReadOnlyChanged(EventArgs.Empty);
          }
        }
      }
      #endregion

      /// <summary>
      /// Write-only and hides the base member; the value goes only to the tree.
      /// </summary>
      public new Version Version
      {
        set
        {
          this.uxTreeSublist.Version = value;
        }
      }

      #region Sublista

      #region events

      /// <summary>
      /// Wywolywane przed dodaniem elementu listy
      /// </summary>
      [Description("Przed dodaniem elementu listy")]
      [Category("Sublist")]
      public event EventHandler<ComSublistBeforeItemAddingEventArgs> BeforeItemAdding
      {
        // Handlers are stored on the manager, so subscribing here is the same as subscribing to
        // SublistManager.BeforeItemAdding directly.
        add { this.SublistManager.BeforeItemAdding += value; }
        remove { this.SublistManager.BeforeItemAdding -= value; }
      }

      /// <summary>
      /// Wywolywane przy dodawaniu elementu do listy
      /// </summary>
      [Description("Dodanie elementu do listy")]
      [Category("Sublist")]
      public event EventHandler<ComSublistItemAddingEventArgs> ItemAdding
      {
        add { this.SublistManager.ItemAdding += value; }
        remove { this.SublistManager.ItemAdding -= value; }
      }

      /// <summary>
      /// Wywolywane przy edycji elementu listy
      /// </summary>
      [Category("Sublist")]
      [Description("Edycja elementu listy")]
      public event EventHandler<ComSublistItemEditingEventArgs> ItemEditing
      {
        add { this.SublistManager.ItemEditing += value; }
        remove { this.SublistManager.ItemEditing -= value; }
      }

      /// <summary>
      /// Wywolywane podczas usuwania elementu listy
      /// </summary>
      [Category("Sublist")]
      [Description("Usuwanie elementu listy")]
      public event EventHandler<ComSublistItemsDeletingEventArgs> ItemsDeleting
      {
        add { this.SublistManager.ItemsDeleting += value; }
        remove { this.SublistManager.ItemsDeleting -= value; }
      }

      /// <summary>
      /// Wywolywane po dodaniu elementu do listy
      /// </summary>
      [Description("Dodano element do listy")]
      [Category("Sublist")]
      public event EventHandler<ComSublistItemAddedEventArgs> ItemAdded
      {
        add { this.SublistManager.ItemAdded += value; }
        remove { this.SublistManager.ItemAdded -= value; }
      }
     
      /// <summary>
      /// Wywolywane po edycji elementu listy
      /// </summary>
      [Category("Sublist")]
      [Description("Zedytowano element listy")]
      public event EventHandler<ComSublistItemEditedEventArgs> ItemEdited
      {
        add { this.SublistManager.ItemEdited += value; }
        remove { this.SublistManager.ItemEdited -= value; }
      }

      /// <summary>
      /// Wywolywane po usunieciu elementu
      /// </summary>
      [Category("Sublist")]
      [Description("Usunieto element listy")]
      public event EventHandler<ComSublistItemsDeletedEventArgs> ItemsDeleted
      {
        add { this.SublistManager.ItemsDeleted += value; }
        remove { this.SublistManager.ItemsDeleted -= value; }
      }

      /// <summary>
      /// Workflow do pobrania specjalnego opisu usuwania
      /// </summary>
      [Description("Pobranie specjalnego opisu usuwania")]
      [Category("Sublist")]
      public event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription
      {
        add { this.SublistManager.CustomDeleteDescription += value; }
        remove { this.SublistManager.CustomDeleteDescription -= value; }
      }
      #endregion

      #region procedures&functions

      /// <summary>
      /// Int32.MinValue turns hiding off and leaves Level as it was; any other value turns hiding
      /// on for that level. Example: 2 sets NeedHide true and Level 2; a later Int32.MinValue sets
      /// only NeedHide false.
      /// </summary>
      [Browsable(false)]
      public int HideCheckBoxForLevel
      {
        set
        {
          bool needHide = value != Int32.MinValue;
          _hideCheckBoxHelper.NeedHide = needHide;
          if (needHide)
          {
            _hideCheckBoxHelper.Level = value;
          }
        }
      }


      /// <summary>
      /// Forwards to the manager; the designer default is the empty string.
      /// </summary>
      [Category("Sublist")]
      [Description("Nazwa pola w obiekcie COM, odpowiadająca opisowi usuwania")]
      [DefaultValue("")]
      public string DeleteDecriptionFieldName
      {
        get { return this.SublistManager.DeleteDecriptionFieldName; }
        set { this.SublistManager.DeleteDecriptionFieldName = value; }
      }

      #endregion

      #endregion

      #region DesignerProperties
      /// <summary>
      /// Content serialization makes the designer write the tree's own properties into the host's
      /// code, even though the property is hidden from the grid.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [Browsable(false)]
      public OpInnerTreeSublist_WithCellMerging TreeList
      {
        get { return this.uxTreeSublist; }
      }

      /// <summary>
      /// Czy pytać przed usunięciem elementu
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(true)]
      [Description("Czy pytać przed usunięciem elementu")]
      public bool AskForDelete
      {
        // Hidden from serialization, so a value set in the property grid is not written to the
        // designer code here.
        get { return this.SublistManager.AskForDelete; }
        set { this.SublistManager.AskForDelete = value; }
      }

      /// <summary>
      /// Czy renumeracja elementów jest aktywna
      /// </summary>
      [Description("Czy aktywna jest renumeracja elementów")]
      [DefaultValue(false)]
      public bool EnableAutoNumeration
      {
        // Stored by the manager; this control keeps no copy.
        get { return this.SublistManager.EnableAutoNumeration; }
        set { this.SublistManager.EnableAutoNumeration = value; }
      }

      /// <summary>
      /// Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie
      /// </summary>
      [DefaultValue(null)]
      [Description("Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie")]
      public string OrderingFieldName
      {
        // Per its description, this applies only when editing works on a recordset;
        // OrderingProperty is the property-based counterpart.
        get { return this.SublistManager.OrderingFieldName; }
        set { this.SublistManager.OrderingFieldName = value; }
      }

      /// <summary>
      /// Nazwa właściwości wegług której ustalana jest kolejność elementów
      /// </summary>
      [Description("Nazwa właściwości wegług której ustalana jest kolejność elementów")]
      [DefaultValue(null)]
      public string OrderingProperty
      {
        get { return SublistManager.OrderingProperty; }
        set { SublistManager.OrderingProperty = value; }
      }

      /// <summary>
      /// Do wyboru jest tryb w którym jest dostępna opcja "PODGLĄD ELEMENTU", tak aby przede wszystkim działała, ale nie da się nic edytować. 
      /// </summary>
      [DefaultValue(true)]
      public bool EnablePreviewWhenReadOnly
      {
        // Forwards to the manager; the attribute default is true.
        get { return this.SublistManager.EnablePreviewWhenReadOnly; }
        set { this.SublistManager.EnablePreviewWhenReadOnly = value; }
      }

      /// <summary>
      /// Returns the instance created in InitializeComponent; every forwarding member above needs
      /// it, so they cannot be used before InitializeComponent has run.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public OpSublistManager SublistManager
      {
        get { return this.sublistManager; }
      }
      
      /// <summary>
      /// The manager uses this view id for editing an item; the default is ViewId.Unknown.
      /// </summary>
      [Description("Id widoku edycji elementu")]
      [DefaultValue(ViewId.Unknown)]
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
      [DefaultValue(ListAddMode.Form)]
      [Description("Sposób dodawania")]
      public ListAddMode DefaultAddMode
      {
        // Forwards to the manager; the default add mode is Form.
        get { return this.SublistManager.DefaultAddMode; }
        set { this.SublistManager.DefaultAddMode = value; }
      }


      /// <summary>
      /// Sposób edycji
      /// </summary>
      [Category("Sublist")]
      [DefaultValue(ListEditMode.Form)]
      [Description("Sposób edycji")]
      public ListEditMode DefaultEditMode
      {
        // Forwards to the manager; the default edit mode is Form.
        get { return this.SublistManager.DefaultEditMode; }
        set { this.SublistManager.DefaultEditMode = value; }
      }

      /// <summary>
      /// Powoduje, że wszystkie celle na sublist mogą być edytowane jako in-place
      /// </summary>
      [Category("Sublist")]
      [DefaultValue(InPlaceEditType.Default)]
      [Description("Tryb edycji in-place")]
      public InPlaceEditType InPlaceEditType
      {
        // Forwards to the manager, which uses it for the in-place editing of the sublist cells.
        get { return this.SublistManager.InPlaceEditType; }
        set { this.SublistManager.InPlaceEditType = value; }
      }

      /// <summary>
      /// Gives code in this assembly the tree's repository items; it is hidden from the designer
      /// and is not serialized.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      internal DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems
      {
        get { return this.uxTreeSublist.RepositoryItems; }
      }

      #endregion

      #region override
      /// <summary>
      /// The override only hides MinimumSize from the property grid and from designer
      /// serialization; the value still goes to the base.
      /// </summary>
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override System.Drawing.Size MinimumSize
      {
        get { return base.MinimumSize; }
        set { base.MinimumSize = value; }
      }

      /// <summary>
      /// The getter returns only the base value, so the three stay aligned only if the container is
      /// changed through this setter.
      /// </summary>
      public override ContainerControl ContainerControl
      {
        get { return base.ContainerControl; }
        set
        {
          // The new container is copied to the manager and to the tree, which InitializeComponent
          // had pointed at this control.
          base.ContainerControl = value;
          this.SublistManager.ContainerControl = value;
          this.uxTreeSublist.ContainerControl = value;
        }
      }

      public new System.Drawing.Size Size
      {
        get { return base.Size; }
        set { base.Size = value; }
      }

      #region scaling

      protected override bool LazyScale
      {
        get { return true; }
      }

      /// <summary>
      /// The base is opened first and the tree second, so the tree's initialization is nested
      /// inside this control's.
      /// </summary>
      public override void BeginInit()
      {
        base.BeginInit();
        (this.uxTreeSublist as System.ComponentModel.ISupportInitialize)?.BeginInit();
      }

      /// <summary>
      /// The reverse of BeginInit: the tree finishes first, then the base. The null-conditional
      /// call skips the tree when it is null.
      /// </summary>
      public override void EndInit()
      {
        (this.uxTreeSublist as System.ComponentModel.ISupportInitialize)?.EndInit();
        base.EndInit();
      }

      /// <summary>
      /// Scaling is applied only under a form or config user control parent; in any other host the
      /// scale request is ignored and the control keeps its size.
      /// </summary>
      protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
      {
        if (this.HasFormOrConfigUserControlParent())
        {
          base.ScaleControl(factor, specified);
        }
      }
      #endregion
      #endregion
    }
}
