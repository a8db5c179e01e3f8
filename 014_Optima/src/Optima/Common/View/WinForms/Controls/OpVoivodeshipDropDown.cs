/*
 * Drop-down of voivodeships taken from the application's ConfigService, with a default width of
 * 125 and a default tooltip. The list is bound when the control's handle is created, not in the
 * constructor.
 */
using System.Drawing;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using ViewResources = Optima.Common.View.ViewResources.CommonViewResources;

namespace Optima.Common.View.WinForms.Controls
{
  public class OpVoivodeshipDropDown : OpDropDown
  {
    private readonly string toolTip = ViewResources.CommonViewResources.Województwo;

    public OpVoivodeshipDropDown()
    {
      this.ToolTip = this.toolTip;
      this.configService = OptimaContext.Instance.ConfigService;
    }

    #region ToolTip
    protected override Size DefaultSize { get { return new Size(125, base.DefaultSize.Height); } }

    /// <summary>
    /// Lets the designer write ToolTip only when it differs from the default set in the
    /// constructor.
    /// </summary>
    private bool ShouldSerializeToolTip()
    {
      return this.ToolTip != this.toolTip;
    }
        #endregion
        #region OnCreateControl

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      // Each handle creation rebinds DataSource to the current Wojewodztwa list.
      this.LoadData();
    }

    private void LoadData()
    {
      this.DataSource = this.configService.Wojewodztwa;
    }
        #endregion
        #region Variables
    private ConfigService configService;
        #endregion
    }
}
