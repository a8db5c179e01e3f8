/*
 * Grid column whose visibility depends on a currency-account setting read from KHToysPresenter.
 * When the setting is off, Visible reads false and any assignment forces the base column hidden.
 */
using Optima.Common.View.Common;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
namespace Priteno.Common.View.WinForms.Controls
{
  public class OpWalutaColumn : OpGridColumn
  {
    protected KHToysPresenter presener;
    protected bool isVisibled;
    protected bool? okw;

    public OpWalutaColumn()
    {
      presener = null;
      isVisibled = false;
      okw = null;
    }

    [System.ComponentModel.DefaultValue(true)]
    public new bool Visible
    {
      get
      {
        if (IsVisibled)
        {
          return base.Visible;
        }
        return false;
      }
      set
      {
        if (IsVisibled)
        {
          base.Visible = value;
        }
        else
        {
          base.Visible = false;
        }
      }
    }

    protected bool IsVisibled
    {
      get
      {
        // Inside a process named devenv the column always counts as visible; otherwise the
        // presenter is created and the setting read once, then cached in okw for later calls.
        if (!TrueDesignMode)
        {
          if (presener == null) presener = new KHToysPresenter();
          if (!okw.HasValue) okw = presener.ObslugaKontWalutowych;
          isVisibled = okw.Value;
          return isVisibled;
        }
        else
          return true;
      }
    }

    protected bool TrueDesignMode
    {
      get
      {
        return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
      }
    }
  }
}
