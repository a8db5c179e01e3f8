/*
 * Presenter for the edit protection view of an analysis, with preview mode off. Init takes the
 * same arguments as the attachment condition presenter, but both Init and ZaladujWarunek are
 * empty, so nothing is stored or loaded.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Presenters
{
  public class ZabezpieczenieEdycjiAnalizyPresenter : BasicEditPresenter<IZabezpieczenieEdycjiAnalizyView>
  {
    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }

    public ZabezpieczenieEdycjiAnalizyPresenter(IZabezpieczenieEdycjiAnalizyView view)
      : base(view)
    { 
    }

    /// <summary>
    /// Accepts the context but discards it. No field is set.
    /// </summary>
    public void Init(PodlaczenieAnalizy pa, IDictionary<string, DynamicVariable> zmienneDynamiczne, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra)
    {
    }

    public void ZaladujWarunek()
    {
    }
  }
}
