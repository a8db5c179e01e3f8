/*
 * Presenter for a dynamic parameter wizard view. It turns off analysis preview mode, and its Init
 * method is empty, so it sets up no state of its own.
 */
using System;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Properties;
using System.Windows.Forms;

namespace Optima.Common.View.Presenters
{
  public class WizardParametrDynamicznyPresenter : Presenter<IWizardParametrDynamicznyView>
  {
    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }
    public WizardParametrDynamicznyPresenter(IWizardParametrDynamicznyView view) : base(view) 
    {
    }
    /// <summary>
    /// Intentionally empty; calling it has no effect.
    /// </summary>
    public void Init()
    {
    }
  }
}
