/*
 * Keeps a printing flag around the base class's file-creation steps: OnBeforePrint sets it before
 * OnBeforeCreatingFile runs, and OnAfterPrint clears it only after OnAfterCreatingFile, so
 * IsPrinting reads true during both steps.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class GridViewPrintHandler : GridViewFileCreatorHandlerBase
  {
    private bool isPrinting;
    public GridViewPrintHandler(GridView gridView)
      : base(gridView)
    { 
      this.isPrinting = false;
    }
    public bool IsPrinting
    {
      get { return this.isPrinting; }
    }
    public void OnBeforePrint()
    {
      this.isPrinting = true;
      OnBeforeCreatingFile();
    }    
    public void OnAfterPrint()
    {
      OnAfterCreatingFile();
      this.isPrinting = false;
    }
    internal void CopyStateFrom(GridViewPrintHandler src)
    {
      // A null source leaves this handler's flag unchanged.
      if (src != null)
      {
        this.isPrinting = src.IsPrinting;
      }
    }
  }
}
