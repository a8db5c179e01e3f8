using System;
using System.ComponentModel;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.View.Lookups;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Filters.AdoConversion;

using GetDescriptionDelegate = Optima.Common.View.Lookups.GetDescriptionDelegate;
namespace Optima.Common.View.WinForms.Lookups
{
  /// <summary>
  /// Lookup do obsługi encji zdefiniowanych w bazie danych.
  /// </summary>
  [ToolboxItem(false)]
  public class OpLookup : OpBaseLookup, ILookupView
  {
    #region Pola

    /// <summary>
    /// Turns list filter expressions into ADO filter syntax for TryConvertFilterExpressionForAdo.
    /// </summary>
    private readonly AdoFilterConverter filterConverter = new AdoFilterConverter(); 

    // Wartości domyślne.
    private ViewId listViewId = ViewId.Unknown;
    private string displayField = String.Empty;
    private string displayField2 = String.Empty;
    private string displayField3 = String.Empty;
    private string descriptionProperty = String.Empty;
    private string descriptionProperty2 = String.Empty;
    private bool lockDescriptionValue = false;
    private ProcedureId procedureId;
    private int listId = 1;
    private ViewId previewViewId = ViewId.Unknown;
    private bool skipObjectLoadByDisplayValue = false;
    private bool checkDisplayValueUniqueness = false;
    private string descriptionValueToolTip = String.Empty;
    private string descriptionValueToolTip2 = String.Empty;
    private bool acceptZeroKey = false;
    private bool getDescriptionFromObjectWhenBound = false;
    /// <summary>
    /// True from OnBeforeListItemAccepted until OnListItemAccepted ends.
    /// CanFireInternalSelectedValueChanged depends on it.
    /// </summary>
    private bool onAcceptingFired = false;
    private bool needsReloadCollectionOnListItemAccepted = false;
    private bool isPreviewEnabled = false;

    // Kontrolki tekstowe.
    private OpTextBox descriptionEditor;
    private OpTextBox descriptionEditor2;

    // Presenter.
    private LookupPresenter presenter;

    // Zdarzenia bindingu.
    private EventHandler bindingSuspended;
    private EventHandler<BindingResumedEventArgs> bindingResumed;
    private EventHandler bindingForceNeeded;

    #endregion Pola

    #region Konstruktory

    /// <summary>
    /// Konstruktor bezparametryczny.
    /// </summary>
    public OpLookup()
    {
      // This virtual call runs before any derived constructor body, so an override must not depend
      // on fields a subclass sets in its constructor.
      this.presenter = this.CreatePresenter();


      this.AttachPresenter(this.presenter);
    }

    #endregion Konstruktory


    /// <summary>
    /// Event zachodzący przed akceptacją z obiektu zgodnością z wybranym z listy.
    /// </summary>
    public event EventHandler ListItemAccepting;

    /// <summary>
    /// Event zachodzący po akceptacji obiektu wybranego z listy.
    /// </summary>
    public event EventHandler ListItemAccepted;

    /// <summary>
    /// Pobiera lub ustawia właściwość z obiektu, którą ma być wyświetlana.
    /// </summary>
    [DefaultValue("")]
    public virtual string DisplayField
    {
      get { return this.displayField; }
      set { this.displayField = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia właściwość z obiektu, którą ma być wyświetlana jako drugi kod.
    /// </summary>
    [DefaultValue("")]
    public virtual string DisplayField2
    {
      get { return this.displayField2; }
      set { this.displayField2 = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia właściwość z obiektu, którą ma być wyświetlana jako trzeci kod.
    /// </summary>
    [DefaultValue("")]
    public virtual string DisplayField3
    {
      get { return this.displayField3; }
      set { this.displayField3 = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia Property wyświetlane jako podpowiedź oraz jako opis obiektu.
    /// </summary>
    [DefaultValue("")]
    public virtual string DescriptionProperty
    {
      get { return this.descriptionProperty; }
      set { this.descriptionProperty = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia Property wyświetlane jako podpowiedź oraz jako opis obiektu 2.
    /// </summary>
    [DefaultValue("")]
    public virtual string DescriptionProperty2
    {
      get { return this.descriptionProperty2; }
      set { this.descriptionProperty2 = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia Description, określający odmienny opis zaznaczonego obiektu.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DescriptionValue
    {
      get
      {
        if (this.DescriptionEditor != null)
        {
          return this.DescriptionEditor.Text;
        }

        // With no description editor this returns an empty string, while DescriptionValue2 returns
        // null.
        return string.Empty;
      }

      set
      {
        // While the description is locked, assignments are ignored. DescriptionValue2 has no such
        // lock.
        if (this.DescriptionEditor != null && !this.lockDescriptionValue)
        {
          if (!string.IsNullOrEmpty(value))
          {
            // Only the first non-empty line is shown, and the full text goes to the tooltip.
            // Example: "A\r\n\r\nB" shows "A".
            this.DescriptionEditor.Text = this.GetFirstNotEmptyLineString(value);
            this.DescriptionEditor.ToolTip = value;
          }
          else
          {
            this.DescriptionEditor.Text = value;
            // An empty value restores the tooltip the editor had when it was assigned to this
            // lookup.
            this.DescriptionEditor.ToolTip = this.descriptionValueToolTip;
          }
        }
      }
    }
    /// <summary>
    /// Pobiera lub ustawia Description, określający odmienny opis zaznaczonego obiektu.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DescriptionValue2
    {
      get
      {
        if (this.DescriptionEditor2 != null)
        {
          return this.DescriptionEditor2.Text;
        }

        return null;
      }

      set
      {
        if (this.DescriptionEditor2 != null)
        {
          if (!string.IsNullOrEmpty(value))
          {
            this.DescriptionEditor2.Text = this.GetFirstNotEmptyLineString(value);
            this.DescriptionEditor2.ToolTip = value;
          }
          else
          {
            this.DescriptionEditor2.Text = value;
            this.DescriptionEditor2.ToolTip = this.descriptionValueToolTip2;
          }
        }
      }
    }

    /// <summary>
    /// Pobiera lub ustawia Id procedury powiązanej z edytowanym obiektem.
    /// </summary>
    [Description("Id procedury powiązane z wybieranym obiektem")]
    [Category("Filtering")]
    public override ProcedureId ProcedureId
    {
      get { return this.procedureId; }
      set
      {
        // The presenter is notified only on a real change, so setting the same id again does
        // nothing.
        if (value != this.procedureId)
        {
          this.procedureId = value;
          this.presenter.OnProcedureIdChanged();
        }
      }
    }

    /// <summary>
    /// Pobiera lub ustawia Id listy powiązanej z edytowanym obiektem.
    /// </summary>
    [DefaultValue(1)]
    [Description("Id listy powiązane z wybieranym obiektem")]
    [Category("Filtering")]
    public virtual int ListId
    {
      get { return this.listId; }
      set { this.listId = value; }
    }

    /// <summary>
    /// Określa czy pomijać stawianie obiektu na podstawie DisplayValue i od razu odpalać binding.
    /// </summary>
    [DefaultValue(false)]
    [Description("Określa, czy pomijać stawianie obiektu na podstawie DisplayValue i od razu odpalać binding")]
    public bool SkipObjectLoadByDisplayValue
    {
      get { return this.skipObjectLoadByDisplayValue; }
      set { this.skipObjectLoadByDisplayValue = value; }
    }

    /// <summary>
    /// Określa czy lookup ma sprawdzać czy wpisany przez użytkownika kod jest jednoznaczny, a jeśli
    /// nie to podnosić listę
    /// </summary>
    [DefaultValue(false)]
    [Description("Określa, czy lookup ma sprawdzać czy wpisany przez użytkownika kod jest jednoznaczny, a jeśli nie to podnosić listę")]
    public bool CheckDisplayValueUniqueness
    {
      get { return this.checkDisplayValueUniqueness; }
      set { this.checkDisplayValueUniqueness = value; }
    }

    public void CustomDescriptionDisplay(GetDescriptionDelegate descriptionDelegate, GetDescriptionDelegate descriptionDelegate2)
    {
      this.presenter.CustomDesctiption(descriptionDelegate, descriptionDelegate2);
    }

    #region Implementacja ILookupView
    public void OnBeforeListItemAccepted()
    {
      // The flag is set before ListItemAccepting is raised, so handlers already see
      // IsListItemAccepting as true.
      this.onAcceptingFired = true;

      if (this.ListItemAccepting != null)
      {
        this.ListItemAccepting(this, EventArgs.Empty);
      }
    }

    public void OnListItemAccepted()
    {
      if (this.ListItemAccepted != null)
      {
        this.ListItemAccepted(this, EventArgs.Empty);
      }

      // The flag is cleared only after the ListItemAccepted handlers have run.
      this.onAcceptingFired = false;
    }

    public void SuspendBinding()
    {
      if (this.bindingSuspended != null)
      {
        this.bindingSuspended(this, EventArgs.Empty);
      }
    }

    public void ResumeBinding(bool fireEvents, bool fromBinding)
    {
      if (this.bindingResumed != null)
      {
        this.bindingResumed(this, new BindingResumedEventArgs(fireEvents, fromBinding));
      }
    }

    public void ForceBinding()
    {
      // Forcing is raised only after the container's first validation, and never during bulk
      // validation.
      if (this.InValidation != null && this.InValidation.AfterFirstValidated && !this.InValidation.BulkValidation)
      {
        if (this.bindingForceNeeded != null)
        {
          this.bindingForceNeeded(this, EventArgs.Empty);
        }
      }
    }

    bool ILookupView.TryConvertFilterExpressionForAdo(string filterExpression, out string result)
    {
      try
      {
        result = this.filterConverter.ConvertToAdoFilter(filterExpression);
        return true;
      }
      catch (CriteriaParserException)
      {
        // On a parse failure the original expression is returned unchanged, and false tells the
        // caller it was not converted.
        result = filterExpression;
        return false;
      }
    }

    /// <summary>
    /// Pobiera lub ustawia informację czy ma być blokowany opis CurrentValue.
    /// </summary>
    bool ILookupView.LockDescriptionValue
    {
      set { this.DescriptionValueLocked = value; }
    }

    /// <summary>
    /// Czy opis ma być czyszczony wraz z oryginalną wartością.
    /// </summary>
    [Browsable(false)]
    public bool ClearDescriptionWhenValueCleared
    {
      // The description is cleared together with the value only when its editor is read-only.
      get { return this.DescriptionEditor != null && this.DescriptionEditor.ReadOnly; }
    }

    /// <summary>
    /// Czy opis 2 ma być czyszczony wraz z oryginalną wartością.
    /// </summary>
    [Browsable(false)]
    public bool ClearDescription2WhenValueCleared
    {
      get { return this.DescriptionEditor2 != null && this.DescriptionEditor2.ReadOnly; }
    }

    public void ClearEditorValue()
    {
      if (this.ValueEditor != null)
      {
        this.ValueEditor.EditValue = null;
      }
    }

    /// <summary>
    /// Komponent może implementować ten interface w celu reagowania na zmianę wyświetlanej wartości (zwykle rzutowana na string) obiektu przez operator.
    /// </summary>
    public virtual void UpdateRealDisplayValue()
    {
    }


    /// <summary>
    /// Odświeżenie listy po zatwierdzeniu elementu z listy
    /// </summary>
    [DefaultValue(false)]
    public bool NeedsReloadCollectionOnListItemAccepted
    {
      get { return needsReloadCollectionOnListItemAccepted; }
      set { needsReloadCollectionOnListItemAccepted = value; }
    }
    #endregion

    #region Implementacja ILookup

    /// <summary>
    /// Pobiera lub ustawia kontrolkę wyświetlającą opis obiektu.
    /// </summary>
    [DefaultValue(null)]
    public virtual OpTextBox DescriptionEditor
    {
      get { return this.descriptionEditor; }
      set
      {
        // The editor's own tooltip is captured here. The DescriptionValue setter restores it when
        // the description is emptied.
        this.descriptionValueToolTip = (value != null) ? value.ToolTip : String.Empty;

        this.descriptionEditor = value;

        if (this.descriptionEditor != null)
        {
          // The new editor takes on the current lock state. DescriptionEditor2 is not locked.
          this.descriptionEditor.LockEditValue = this.lockDescriptionValue;
        }
      }
    }

    /// <summary>
    /// Pobiera lub ustawia kontrolkę wyświetlającą dodatkowy opis obiektu.
    /// </summary>
    [DefaultValue(null)]
    public virtual OpTextBox DescriptionEditor2
    {
      get { return this.descriptionEditor2; }
      set
      {
        this.descriptionValueToolTip2 = (value != null) ? value.ToolTip : String.Empty;

        this.descriptionEditor2 = value;
      }
    }

    /// <summary>
    /// Pobiera lub ustawia Id listy powiąznej z edytorem.
    /// </summary>
    [ReadOnly(false)]
    public override ViewId ListViewId
    {
      get { return this.listViewId; }
      set { this.listViewId = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia Id widoku szczegółów powiązanego z edytorem.
    /// </summary>
    [DefaultValue(ViewId.Unknown)]
    [Category("Lookup Preview")]
    public override ViewId PreviewViewId
    {
      get { return this.previewViewId; }
      set { this.previewViewId = value; }
    }

    /// <summary>
    /// invoke modal preview window for object currently bound to this editor
    /// </summary>
    public void ShowPreview()
    {
      // The preview opens only when a context exists and PreviewViewId is set. Otherwise nothing
      // happens.
      if (this.Context != null && this.PreviewViewId != ViewId.Unknown)
      {
        // A history entry is previewed through its Pracownik, and any other value as it stands.
        var valueToPreview = this.TryGetLinkedPracownik();

        if (valueToPreview != null)
        {
          var view = (IEditCollectionItemView)this.Context.ViewManager.CreateView(this.PreviewViewId);
          view.Item = valueToPreview;
          // The preview is read-only: the item is shown in a modal view with editing disabled.
          view.DisableEditing();

          this.ShowModalView(view);
        }
      }
    }

    [DefaultValue(false)]
    public bool AcceptZeroKey
    {
      get { return acceptZeroKey; }
      set { this.acceptZeroKey = value; }
    }

    [DefaultValue(false)]
    public bool GetDescriptionFromObjectWhenBound
    {
      get { return getDescriptionFromObjectWhenBound; }
      set { this.getDescriptionFromObjectWhenBound = value; }
    }

    /// <summary>
    /// Porównuje dwa obiekty z uwzględnieniem atrybutu accept Zero Key.
    /// </summary>
    public override bool ValueEquals(object value1, object value2)
    {
      // With AcceptZeroKey, two non-null objects whose KeyProperty is 0 count as equal even if
      // they are different instances. KeyProperty must hold an int for the casts below.
      if (this.AcceptZeroKey && !base.ValueEquals(value1, null) && !base.ValueEquals(value2, null))
      {
        int value1Key = (int)ReflectionHelper.GetProperty(value1, KeyProperty);
        int value2Key = (int)ReflectionHelper.GetProperty(value2, KeyProperty);

        if (value1Key == 0 && value2Key == 0)
        {
          return true;
        }
      }

      return base.ValueEquals(value1, value2);
    }
    #endregion Implementacja ILookup

    #region IBindingChangeNotifier
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal bool IsPreviewEnabled
    {
      get { return this.isPreviewEnabled; }
      set { this.isPreviewEnabled = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal bool DescriptionValueLocked
    {
      get { return this.lockDescriptionValue; }
      set
      {
        this.lockDescriptionValue = value;
        if (this.DescriptionEditor != null)
        {
          this.DescriptionEditor.LockEditValue = value;
        }
      }
    }

    [Browsable(false)]
    internal bool IsListItemAccepting
    {
      get { return this.onAcceptingFired; }
    }

    protected override bool CanFireInternalSelectedValueChanged
    {
      get { return this.onAcceptingFired; }
    }
    #endregion IBindingChangeNotifier

    #region Metody

    /// <summary>
    /// Tworzy presenter dla Lookupa.
    /// </summary>
    protected virtual LookupPresenter CreatePresenter()
    {
      return new LookupPresenter(this);
    }

    private string GetFirstNotEmptyLineString(string value)
    {
      var result = value;
      if (!string.IsNullOrEmpty(value))
      {
        // The text is split only on Environment.NewLine ("\r\n" on Windows), so a lone "\n" stays
        // inside the first line. If every line is empty, such as "\r\n", the input is returned
        // unchanged.
        var splittedString = value.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        if (splittedString.Length > 0)
        {
          result = splittedString[0];
        }
      }

      return result;
    }

    #endregion Metody

    #region Implementacja detekcji uniwersalnej: "Ref" nie "Pracownik"

    /// <summary>
    /// Checks whether current value oject is linked into some object managing working time.
    /// </summary>
    private object TryGetLinkedPracownik()
    {
      var hist = this.CurrentValue as CDNPrac.IHistoria;
      // If the value is not a history entry, the current value itself is returned, and it may be
      // null.
      return hist != null ? (object)hist.Pracownik : this.CurrentValue;
    }

    private IValidatingView InValidation
    {
      // Looked up on every access from the enclosing lookup container. It is null when the
      // container does not implement IValidatingView.
      get { return this.FindLookupContainer() as IValidatingView; }
    }
    
    #endregion Implementacja detekcji uniwersalnej: "Ref" nie "Pracownik"

    #region Event-handlers (BindingResumeEventHandler)

    /// <summary>
    /// Carries the two flags that ResumeBinding receives through to the bindingResumed subscribers.
    /// </summary>
    public class BindingResumedEventArgs : EventArgs
    {
      private readonly bool fireEvents;
      private readonly bool fromBinding;

      public BindingResumedEventArgs(bool fireEvents, bool fromBinding)
      {
        this.fireEvents = fireEvents;
        this.fromBinding = fromBinding;
      }

      public bool FireEvents
      {
        get
        {
          return this.fireEvents;
        }
      }

      public bool FromBinding
      {
        get
        {
          return this.fromBinding;
        }
      }
    }

    /// <summary>
    /// Internal add and remove pairs stand in for public events, so only this assembly can
    /// subscribe to binding notifications.
    /// </summary>
    internal void AddBindingSuspended(EventHandler value)
    {
      this.bindingSuspended += value;
    }

    internal void RemoveBindingSuspended(EventHandler value)
    {
      this.bindingSuspended -= value;
    }

    internal void AddBindingResumed(EventHandler<BindingResumedEventArgs> value)
    {
      this.bindingResumed += value;
    }

    internal void RemoveBindingResumed(EventHandler<BindingResumedEventArgs> value)
    {
      this.bindingResumed -= value;
    }

    internal void AddBindingForced(EventHandler value)
    {
      this.bindingForceNeeded += value;
    }

    internal void RemoveBindingForced(EventHandler value)
    {
      this.bindingForceNeeded -= value;
    }
    #endregion Event-handlers (BindingResumeEventHandler)
  }
}
