/*
 * Lookup control whose value editor talks to a ChoicePresenter created in the constructor, and
 * whose choice list is an OpGenericListForm titled with Caption and Header. When CodeLength is
 * positive, values are zero-padded on their way into the editor and stripped of leading zeros on
 * their way back, so the view only sees the short form. The editor's event handlers move with each
 * new ValueEditor. Picking a list item, or an edit value change that leaves text but no resolved
 * value while the editor is inactive, triggers validation.
 */
using System;
using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

using Optima.Common.Exceptions;
using Optima.Common.View.Lookups;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Lookups
{
  /// <summary>
  /// Lookup do obsługi encji maszynowych (implementujących IChoice).
  /// </summary>
  [ToolboxItem(false)]
  public class OpChoice : OpBaseLookup, IChoiceView
  {
    /// <summary>
    /// Caption and Header are copied onto the list form each time InitLookupList runs, so a change
    /// applies to the next list opened.
    /// </summary>
    private string caption;
    private string header;
    [Localizable(false)]
    private string messageProperty;
    private string messageValue;
    private int codeLength;
    private ChoicePresenter presenter;

    /// <summary>
    /// Konstruktor bezparametryczny.
    /// </summary>
    public OpChoice()
    {
      // Ustawiam wartości domyślne.
      this.caption = null;
      this.header = null;
      this.messageProperty = "Opis";
      this.messageValue = null;
      this.codeLength = 0;

      // The presenter is created with this view and attached before any designer code sets
      // properties on the control.
      this.presenter = new ChoicePresenter(this);

      AttachPresenter(this.presenter);
    }

    #region Implementacja IChoiceView

    /// <summary>
    /// Pobiera lub ustawia Caption okna.
    /// </summary>
    [Localizable(true)]
    [DefaultValue(null)]
    [Description("Tytuł okna")]
    public string Caption
    {
      get { return (this.caption); }
      set { this.caption = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia nagłówek kolumny wyświetlanej na liście.
    /// </summary>
    [Description("Nazwa nagłówka listy")]
    [Localizable(true)]
    [DefaultValue(null)]
    public string Header
    {
      get { return this.header; }
      set { this.header = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia Property, którego wartość spinana jest z właściwością MessageValue.
    /// </summary>
    [DefaultValue("Opis")]
    [Description("Property COM wyświetlane jako ToolTip oraz jako opis na liście")]
    public string MessageProperty
    {
      get { return (this.messageProperty); }
      set { this.messageProperty = value; }
    }

    /// <summary>
    /// Pobiera lub ustawia wartość message.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string MessageValue
    {
      get { return (this.messageValue); }
      set
      {
        this.messageValue = value;

        // If no editor is assigned yet, the text is only stored and no tooltip is shown.
        if (this.ValueEditor != null)
        {
          this.ValueEditor.ToolTip = value;
        }
      }
    }

    #endregion

    #region Nieimplementowane właściwości ILookup

    /// <summary>
    /// Właściwość nieużywana.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ViewId ListViewId
    {
      // Always Unknown; CreateListView below builds the list form directly.
      get { return ViewId.Unknown; }
    }
    #endregion

    /// <summary>
    /// Pobiera lub ustawia właściwość nieużywaną.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override global::Optima.Common.ProcedureId ProcedureId
    {
      get { return base.ProcedureId; }
      set { base.ProcedureId = value; }
    }
    /// <summary>
    /// Pobiera lub ustawia długość kodu.
    /// </summary>
    [DefaultValue(0)]
    public int CodeLength
    {
      get { return (this.codeLength); }
      set
      {
        this.codeLength = value;

        if (this.ValueEditor != null)
        {
          // A length of zero or less leaves any existing mask unchanged. For example, CodeLength 4
          // gives a numeric mask of "0000".
          if (this.codeLength > 0)
          {
            this.ValueEditor.Properties.Mask.MaskType = MaskType.Numeric;
            this.ValueEditor.Properties.Mask.EditMask = String.Empty.PadLeft(codeLength, '0');
          }
        }
      }
    }

    public override TextEdit ValueEditor
    {
      get { return base.ValueEditor; }
      set
      {
        // Wyrejestrowuję się z eventów, jeżeli istnieje stary okntrolka z zarejestrowanymi eventami.
        if (ValueEditor != null)
        {
          // Unsubscribing from the old editor first stops it from calling into this lookup after
          // it has been replaced.
          this.ValueEditor.ParseEditValue -= this.ValueEditor_ParseEditValue;
          this.ValueEditor.FormatEditValue -= this.ValueEditor_FormatEditValue;
          this.ValueEditor.EditValueChanged -= this.ValueEditor_EditValueChanged;
        }

        // Ustawieniam nowy kontrolnik.
        base.ValueEditor = value;

        // Rejestruję się na eventach nowego kontrolnika.
        if (this.ValueEditor != null)
        {
          this.ValueEditor.ParseEditValue += this.ValueEditor_ParseEditValue;
          this.ValueEditor.FormatEditValue += this.ValueEditor_FormatEditValue;
          this.ValueEditor.EditValueChanged += this.ValueEditor_EditValueChanged;
        }
      }
    }

    protected override void InitLookupList(ILookupListView listView)
    {
      // Wywolanie metody bazowej.
      base.InitLookupList(listView);

      OpGenericListForm GenericList = listView as OpGenericListForm;
      if (GenericList != null)
      {
        // Układam interface widoku.
        GenericList.WindowCaption = this.Caption;
        GenericList.ColumnCaption = this.Header;

        // Only an OpGenericListForm gets the captions and the acceptance hook; other list views
        // keep the base setup.
        listView.ItemAccepted += this.OnListView_ItemAccepted;
      }
    }

    protected void OnListView_ItemAccepted(Object sender, EventArgs e)
    {
      if (ValueEditor != null)
      {
        // ForceValidate makes the editor validate the picked value straight away.
        this.ValueEditor.ForceValidate();
      }
    }

    protected override IView CreateListView(string displayValue)
    {
      // displayValue is ignored; a new form bound to the lookup's Context is created on every
      // call.
      return new OpGenericListForm(this.Context);
    }
    
    #region Formatowanie wartości edytora

    private void ValueEditor_FormatEditValue(Object sender, ConvertEditValueEventArgs e)
    {
      // Poprawiam dane przed wysłaniem do kontrolki.
      if (this.codeLength > 0)
      {
        string currentText = (string)e.Value;

        if (currentText != null)
        {
          // Pads the value for display. For example, with CodeLength 4, "12" becomes "0012".
          // e.Value is cast to string, so it must hold text or null.
          e.Value = currentText.PadLeft(codeLength, '0');
        }

        // Handled is set even for a null value, so the editor uses this result instead of its own
        // conversion.
        e.Handled = true;
      }
    }

    private void ValueEditor_ParseEditValue(Object sender, ConvertEditValueEventArgs e)
    {
      if (this.codeLength > 0)
      {
        // Poprawiam dane przed wysłaniem do View.
        if (e.Value != null)
        {
          // This reverses the padding: "0012" becomes "12", and "0000" becomes an empty string.
          string currentText = ((string)e.Value).TrimStart('0');
          e.Value = currentText;
        }

        e.Handled = true;
      }
    }

    private void ValueEditor_EditValueChanged(Object sender, EventArgs e)
    {
      // Validates only when text is shown but no value has been resolved yet and the user is not
      // editing in the editor.
      if (this.CurrentValue == null && !String.IsNullOrEmpty(this.DisplayValue) && !this.ValueEditor.IsEditorActive)
      {
        this.ValidateValueEditor(false);
      }
    }
    #endregion Formatowanie wartości edytora
  }
}
