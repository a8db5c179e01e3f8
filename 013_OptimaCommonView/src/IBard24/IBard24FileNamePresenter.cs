/*
 * Binds an IIBard24FileNameView to the shared Presenter base by passing it through the
 * constructor, adding no behaviour of its own.
 */
using Optima.Common.View.IBard24.Interfaces;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.IBard24
{
    public class IBard24FileNamePresenter : Presenter<IIBard24FileNameView>
    {
        #region Constructors

        public IBard24FileNamePresenter(IIBard24FileNameView view) : base(view)
        {
        }

        #endregion Constructors
    }
}
