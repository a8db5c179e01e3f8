/*
 * A grid column with no bound field whose value comes from an unbound expression over a field
 * named by preDekFieldName. It shows the localized "Yes" text when that field is not null, and an
 * empty string otherwise. Whether it can be shown and customised depends on the presenter's
 * IsKsiegowoscKontowa flag; inside Visual Studio the flag is ignored and the column is always
 * allowed. UnboundExpression, Visible, FieldName and Caption hide the base members, so calls
 * through an OpGridColumn reference reach the base versions instead.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls
{
  public class OpPreDekretGridColumn : OpGridColumn
  {
    #region fields
    /// <summary>
    /// Created lazily on the first IsVisible query outside design mode, then reused.
    /// </summary>
    protected Optima.Common.View.Common.KHToysPresenter presener;

    protected bool isVisible;

    [Localizable(false)]
    protected string preDekFieldName;
    #endregion fields

    #region Constructors
    public OpPreDekretGridColumn() 
      : base()
    {
      this.presener = null;
      this.isVisible = false;
      this.preDekFieldName = "XXX_PreDekId";
      base.FieldName = this.preDekFieldName;

      base.UnboundType = DevExpress.Data.UnboundColumnType.Object;
      // Goes through the hiding FieldName setter, which also sets the unbound type and expression.
      this.FieldName = this.preDekFieldName;

      // At run time only the count summary stays enabled for this column.
      if (!DesignModeCheck.DesignMode)
      {
        this.OptionsColumn.DisableAverageSummary = true;
        this.OptionsColumn.DisableCountSummary = false;
        this.OptionsColumn.DisableMaxSummary = true;
        this.OptionsColumn.DisableMinSummary = true;
        this.OptionsColumn.DisableSumSummary = true;
      }
    }
    #endregion Constructors

    #region properties

    /// <summary>
    /// Właściwość jednokierunkowa klasy OpPreDekretGridColumn
    /// ustalana w konstruktorze na wyrażenie zależne od nazwy kolumny => nazwa pola
    /// </summary>
    public string UnboundExpression
    {
      get 
      {
        // Built from the current field name, whatever was set before. For "XXX_PreDekId" the
        // expression is Iif(IsNull([XXX_PreDekId]), '', '<Yes text>').
        string str = "Iif(IsNull([" + this.preDekFieldName + "]), '', '" + Optima.Common.View.ViewResources.CommonViewResources.Yes + "')";
        return str;
      }
      set
      {
        base.UnboundExpression = value;
      }
    }

    [DefaultValue(false)]
    public bool Visible
    {
      get
      {
        // Each read re-queries IsVisible and updates the customisation options to match. When the
        // flag is off, Visible is forced to false and the column cannot be shown from the menu.
        if (IsVisible)
        {
          AllowCustomizeInRuntime(true);
          return base.Visible;
        }
        else
        {
          AllowCustomizeInRuntime(false);
          return false;
        }
      }
      set
      {
        if (IsVisible)
        {
          AllowCustomizeInRuntime(true);
          base.Visible = value;
        }
        else
        {
          AllowCustomizeInRuntime(false);
          base.Visible = false;
        }
      }
    }

    public string FieldName
    {
      get
      {
        return this.preDekFieldName;
      }


      set
      {
        this.preDekFieldName = value;
        base.UnboundType = DevExpress.Data.UnboundColumnType.Object;
        base.UnboundExpression = this.UnboundExpression;
      }
    }

    public string Caption
    {
      get
      {
        // The getter always returns "PRED". A value set here goes only to the base Caption.
        return "PRED";
      }


      set
      {
        base.Caption = value;
      }
    }
    #endregion properties

    #region methods
    public void AllowCustomizeInRuntime(bool AValue)
    {
      base.OptionsColumn.AllowShowHide = AValue;
      base.OptionsColumn.ShowInCustomizationForm = AValue;
    }

    #region protecteds
    protected bool IsVisible
    {
      get
      {
        if (!TrueDesignMode)
        {
          if (presener == null)
            presener = new Optima.Common.View.Common.KHToysPresenter();
          // Asks the presenter on every call. The isVisible field only stores the last answer.
          isVisible = presener.IsKsiegowoscKontowa;
          return isVisible;
        }
        else
          return true;
      }
    }

    protected bool TrueDesignMode
    {
      get
      {
        // Design mode is detected by the host process name "devenv".
        return (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv");        
      }
    }
    #endregion
    #endregion methods
  }
}
