/*
 * Adapts a DevExpress LookUpEdit drop-down for the application's interfaces. Background images can
 * come from local resources, from a named global resource through ResourceManager, or from
 * serialization, with the shared image manager doing the lookups. Read-only state lives on the
 * repository item, and changes raise ReadOnlyChanged. Locking turns off selection and mouse input.
 * IsModified writes are ignored while validation runs. After each validation, filter listeners get
 * RefreshFiltering, and Up and Down with the popup closed step through the values instead of going
 * to base key handling.
 */
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
  using System;
  using System.Windows;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Repository;

  using Optima.Common.View.WinForms.Controls.Infrastructure;
  using Optima.Common.View.WinForms.Design;
  using Optima.Common.View.WinForms.Design.Editors;

  using Contracts2;


  [ToolboxItem(true)]
  public class OpMultiColumnDropDown : LookUpEdit, IGlobalResourceBackgroundImage,
    IReadOnlySupportExtended, IEnterValidateControl, IEditValueControl, IFilterElementControl, ILockable, IErrorControl
  {
    private readonly OpImageFromGlobalResourceManager imageManager;
    #region Wymagane przez projektanta

    protected override System.Windows.Forms.Padding DefaultMargin { get { return OptimaLayout.DefaultEditorMargin; } }

    public OpMultiColumnDropDown()
      : base()
    {
      // The manager is a shared instance, so every drop-down reads and clears its images through
      // the same object.
      imageManager = OpImageFromGlobalResourceManager.Instance;
      new PasteNativeWindow((TextEdit)this);
    }

    #endregion

    /// <summary>
    /// A static constructor runs once, before the first instance is created or a static member is
    /// used, so the repository item is registered before any editor needs it.
    /// </summary>
    static OpMultiColumnDropDown()
    {
      //Nie wyrzucac! Przypomina ze trzeba zarejestrowac powyzsze controlki!
      OpMultiColumnDropDownRepositoryItem.Register();
    }

    public override String EditorTypeName { get { return "OpMultiColumnDropDown"; } }

    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new OpMultiColumnDropDownRepositoryItem Properties
    {
      // Because of the "as" cast, this returns null if the base repository item is not an
      // OpMultiColumnDropDownRepositoryItem, and members that go through Properties, such as
      // ReadOnly, would then throw.
      get { return base.Properties as OpMultiColumnDropDownRepositoryItem; }

    }

    #region Background image de/serialization

    [Description("Gets or sets the background image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(null)]
    [Category("Appearance")]
    [Localizable(true)]
    public Image BackgroundImageFromLocalResource
    {
      get { return imageManager.GetBackgroundImageFromLocalResource(this); }
      set
      {
        // Setting a local image clears the stored global-resource name, so BackgroundImage no
        // longer reports a name that does not match the image shown.
        base.BackgroundImage = value;
        bkgIMgName = null;
      }
    }


    /// <summary>
    /// Holds the name last set through BackgroundImage. The local-resource setter clears it, and it
    /// is passed by ref to the image manager when the global image is cleared.
    /// </summary>
    private string bkgIMgName = null;



    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Category("Appearance")]
    [Description("Gets or sets the background image from remote resources")]
    [Localizable(true)]
    public string BackgroundImage
    {
      get
      {
        return bkgIMgName;
      }
      set
      {
        bkgIMgName = value;

        // The name is stored first, and the image is then loaded from ResourceManager, so the
        // getter returns the name even though only the image is passed to the base control.
        base.BackgroundImage = ResourceManager.GetImage(value);
      }
    }

    [Category("Appearance")]
    [ReadOnly(true)]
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



    [Browsable(false)]
    [DefaultValue(null)]
    [Localizable(true)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Image BackgroundImageSerialized
    {
      get
      {
        return imageManager.GetBackgroundImageSerialized(this);
      }
      set
      {
        base.BackgroundImage = value;
      }
    }

    public void ClearBackgroundImageFromGlobalResource(bool clearImage)
    {

      // The name is passed by ref so the manager can reset the stored name along with the image.
      imageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref bkgIMgName);
    }

    #endregion

    #region Implementacja IReadOnlySupportExtended

    [Category("Behavior")]
    [Description("Tryb tylko do odczytu został zmieniony.")]
    public event EventHandler ReadOnlyChanged
    {
      // Handlers are kept in the component's Events list under the readOnlyChanged key, not in a
      // delegate field.
      add { Events.AddHandler(readOnlyChanged, value); }
      remove { Events.RemoveHandler(readOnlyChanged, value); }
    }

    protected void OnReadOnlyChanged(EventArgs e)
    {
      var ea = Events[readOnlyChanged] as EventHandler;
      if (ea != null)
        ea(this, e);
    }

    [DefaultValue(false)]
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Tryb tylko do odczytu.")]
    public bool ReadOnly
    {
      get
      {
        return Properties.ReadOnly;
      }
      set
      {
        // The event fires only on a real change. Setting ReadOnly to its current value raises
        // nothing.
        if (ReadOnly != value)
        {
          Properties.ReadOnly = value;
          OnReadOnlyChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// A static key object, so all instances share one key for their own per-instance Events
    /// entries.
    /// </summary>
    private static readonly object readOnlyChanged = new object();

    private bool locked = false;
    bool ILockable.Locked
    {
      get
      {
        return locked;
      }
      set
      {
        // While locked, both Selectable and UserMouse are turned off, so the control cannot take
        // focus by selection or handle mouse input itself. Unlocking turns both back on.
        locked = value;
        SetStyle(ControlStyles.Selectable, !locked);
        SetStyle(ControlStyles.UserMouse, !locked);
      }
    }

    private bool tabStopWhenEditable = true;

    [Category("Behavior")]
    [DefaultValue(true)]
    [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
    public bool TabStopWhenEditable
    {
      get
      {
        return tabStopWhenEditable;
      }
      set
      {
        if (tabStopWhenEditable != value)
        {
          tabStopWhenEditable = value;
        }
      }
    }

    #endregion

    #region IEnterValidateControl

    private bool enterProcess = false;

    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
    public bool EnterProcess
    {
      get { return enterProcess; }
      set { enterProcess = value; }
    }

    #region
    [Category("Data")]
    [Description("Po zmianie EditValue")]
    public event EventHandler AfterEditValueChanged
    {
      add
      {
        // Handlers are attached to the repository item, not to this control, so they follow the
        // Properties object.
        Properties.AfterEditValueChanged += value;
      }

      remove
      {
        Properties.AfterEditValueChanged -= value;
      }
    }
    #endregion

    bool IEnterValidateControl.ValidateOnEnterKey
    {
      get
      {
        return Properties.ValidateOnEnterKey;
      }
      set
      {
        Properties.ValidateOnEnterKey = value;
      }
    }
    #endregion

    #region IEditControl

    /// <summary>
    /// Counts nested OnValidating calls. IsModified writes are accepted only when the count is 0.
    /// </summary>
    private int validatingCount = 0;

    public override bool IsModified
    {
      get
      {
        return base.IsModified;
      }
      set
      {
        // Any write made during validation is dropped. For example, with the count at 1, setting
        // IsModified to false leaves base.IsModified unchanged.
        if (ValidatingCountIsZero())
        {
          base.IsModified = value;
        }
      }
    }

    protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
    {
      IncreaseValidatingCount();
      try
      {
        base.OnValidating(e);
      }
      finally
      {
        // The count is decremented in finally, so an exception thrown during base validation
        // cannot leave it above zero and block IsModified writes for good.
        DecreaseValidatingCount();
      }
    }

    private bool ValidatingCountIsZero()
    {
      return validatingCount == 0;
    }

    private void DecreaseValidatingCount()
    {
      validatingCount--;
    }

    private void IncreaseValidatingCount()
    {
      validatingCount++;
    }
    #endregion

    #region IFilterElementControl

    event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
    {
      add { Events.AddHandler(refreshFiltering, value); }
      remove { Events.RemoveHandler(refreshFiltering, value); }
    }

    private bool invalidEditValueWasEntered;
    protected override void OnValidated(EventArgs e)
    {
      base.OnValidated(e);
      // Runs after base validation has finished, so listeners refresh their filtering with the
      // value that was just validated, and the current flag is passed along.
      OnRefreshFiltering(invalidEditValueWasEntered);
    }

    protected override void OnEditorKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
      if ((e.KeyData == Keys.Return) && Properties.ValidateOnEnterKey)        //Enter - zakończył edytowanie
      {
        this.invalidEditValueWasEntered = false;
      }
      base.OnEditorKeyDown(e);
      // The flag is cleared after base key handling for every key, not only for Enter.
      this.invalidEditValueWasEntered = false;
    }

    private void OnRefreshFiltering(bool invalidEditValueWasEntered)
    {
      // The delegate is read from the Events list under the refreshFiltering key. If no handler is
      // attached, the lookup gives null and nothing is raised.
      System.EventHandler<RefreshFilteringEventArgs> handler =
        (System.EventHandler<RefreshFilteringEventArgs>)Events[refreshFiltering];
      if (handler != null)
      {
        handler(this, new RefreshFilteringEventArgs(invalidEditValueWasEntered));
      }
    }
    private static readonly object refreshFiltering = new object();

    #endregion IFilterElementControl

    protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
      // KeyData includes modifiers, so only plain Up or Down with the popup closed steps the value
      // by one. Shift+Down, and any key while the popup is open, goes to base handling.
      if (e.KeyData == System.Windows.Forms.Keys.Down && !IsPopupOpen)
      {
        ScrollEditValue(1);
      }
      else
        if (e.KeyData == System.Windows.Forms.Keys.Up && !IsPopupOpen)
        {
          ScrollEditValue(-1);
        }
        else
        {
          base.OnKeyDown(e);
        }
    }

    internal void SetSearchText(String s)
    {
      // Text goes into the mask box when it exists, otherwise into AutoSearchText. In both cases
      // the caret is then set to position 0 with nothing selected.
      if (IsMaskBoxAvailable)
      {
        MaskBox.SetEditValue(null, s, true);
      }
      else
      {
        AutoSearchText = s;
      }
      SelectionStart = 0;
      SelectionLength = 0;
    }

    internal bool IsEditValueChangeSuppressed()
    {
      // True when EditValueChanged firing is currently switched off.
      return !AllowFireEditValueChanged;
    }

    /// <summary>
    /// These explicit interface members forward to the inherited LookUpEdit members, so callers
    /// using the interfaces see the same state and events as callers of the control.
    /// </summary>
    event EventHandler IEditValueView.EditValueChanged { add { base.EditValueChanged += value; } remove { base.EditValueChanged -= value; } }
    bool IEditValueView.Visible { get { return Visible; } }
    string INamedValue.Name { get { return Name; } }
    string IErrorControl.ErrorText { get { return base.ErrorText; } set { base.ErrorText = value; } }
    System.Drawing.Image IErrorControl.ErrorIcon { get { return base.ErrorIcon; } set { base.ErrorIcon = value; } }
    event InvalidValueExceptionEventHandler IErrorControl.InvalidValue { add { base.InvalidValue += value; } remove { base.InvalidValue -= value; } }
  }
}
