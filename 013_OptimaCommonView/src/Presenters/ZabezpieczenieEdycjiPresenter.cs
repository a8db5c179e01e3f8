/*
 * Presenter for an edit protection view, with preview mode off. Init and ZaladujWarunek are empty,
 * so calling them stores and loads nothing, whatever arguments are passed.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Presenters
{
  public class ZabezpieczenieEdycjiPresenter : BasicEditPresenter<IZabezpieczenieEdycjiView>
  {
    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }

    public ZabezpieczenieEdycjiPresenter(IZabezpieczenieEdycjiView view)
      : base(view)
    { 
    }

    /// <summary>
    /// Every argument is ignored; the presenter keeps no state.
    /// </summary>
    public void Init(PodlaczenieAnalizy pa, IDictionary<string, DynamicVariable> zmienneDynamiczne, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra )
    {
    }

    public void ZaladujWarunek()
    {
    }
  }
}
