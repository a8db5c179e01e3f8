/*
 * Presenter for a problem-description view that adds only a public result field.
 */
using Optima.Common.View.WinForms.Messages;

namespace Optima.Common.View.Presenters
{
  public class OpisProblemuPresenter : Presenter<IOpisProblemuView>
  {
    public object result;
    public OpisProblemuPresenter(IOpisProblemuView view)
      : base(view)
    { }

  }
}
