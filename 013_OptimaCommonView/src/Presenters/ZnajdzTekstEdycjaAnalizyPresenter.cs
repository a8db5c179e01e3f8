/*
 * Presenter for a find-text view used while editing an analysis. Preview mode is off, and
 * OnAccepted returns true unconditionally.
 */
using System;

namespace Optima.Common.View.Presenters
{
  public class ZnajdzTekstEdycjaAnalizyPresenter : BasicEditPresenter<IZnajdzTekstEdycjaAnalizyView>
  {
    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }

    /// <summary>
    /// Performs no checks, so acceptance always reports success.
    /// </summary>
    public Boolean OnAccepted()
    {
      return true;
    }

    public ZnajdzTekstEdycjaAnalizyPresenter(IZnajdzTekstEdycjaAnalizyView view)
      : base(view)
    { 
    }
  }
}
