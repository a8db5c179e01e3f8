/*
 * Horizontal and vertical grid scroll bars that act as tooltip clients. Each keeps a tooltip
 * string, empty at construction, and answers a tooltip request with an info object keyed by a
 * fixed per-bar id and carrying that text, or with null when the text is null or empty so nothing
 * is shown. ShowToolTips is always true, so whether a hint appears depends only on the text.
 */
using DevExpress.XtraEditors;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.XtraGrid.Scrolling;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpHCrkScrollBar : HCrkScrollBar, DevExpress.Utils.IToolTipControlClient
  {
    private string toolTip;
    public OpHCrkScrollBar(ScrollInfo scrollInfo) : base(scrollInfo) 
    {
      this.toolTip = string.Empty;
    }
    /// <summary>
    /// The point is ignored, so the same hint applies anywhere over the bar.
    /// </summary>
    DevExpress.Utils.ToolTipControlInfo DevExpress.Utils.IToolTipControlClient.GetObjectInfo(Point point) 
    {
      DevExpress.Utils.ToolTipControlInfo toolTipInfo = null;
      if (!string.IsNullOrEmpty(this.ToolTip))
      {
        toolTipInfo = new DevExpress.Utils.ToolTipControlInfo("HScrollHint", this.ToolTip);        
      }
      return toolTipInfo;      
    }
    bool DevExpress.Utils.IToolTipControlClient.ShowToolTips
    {
      get { return true; }
    }
    /// <summary>
    /// Any string, including null, is stored as given; null and empty both suppress the hint.
    /// </summary>
    public string ToolTip
    {
      get { return this.toolTip; }
      set { this.toolTip = value; }
    }
  }
  public class OpVCrkScrollBar : VCrkScrollBar, DevExpress.Utils.IToolTipControlClient
  {
    private string toolTip;
    public OpVCrkScrollBar(ScrollInfo scrollInfo) : base(scrollInfo) 
    {
      this.toolTip = string.Empty;
    }
    /// <summary>
    /// Same rule as the horizontal bar, with its own id so the two hints stay distinct.
    /// </summary>
    DevExpress.Utils.ToolTipControlInfo DevExpress.Utils.IToolTipControlClient.GetObjectInfo(Point point) 
    {
      DevExpress.Utils.ToolTipControlInfo toolTipInfo = null;
      if (!string.IsNullOrEmpty(this.ToolTip))
      {
        toolTipInfo = new DevExpress.Utils.ToolTipControlInfo("VScrollHint", this.ToolTip);        
      }
      return toolTipInfo;      
    }
    bool DevExpress.Utils.IToolTipControlClient.ShowToolTips
    {
      get { return true; }
    }
    public string ToolTip
    {
      get { return this.toolTip; }
      set { this.toolTip = value; }
    }
  }  
}
