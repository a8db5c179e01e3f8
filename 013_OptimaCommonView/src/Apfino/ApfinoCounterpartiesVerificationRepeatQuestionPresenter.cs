// The Apfino "verify the counterparties again?" question (014 ApfinoCounterpartiesVerificationRepeatQuestionView): the
// view keeps the answer; the verification wizard reads it from the view after the window closes.
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View
{
    public interface IApfinoCounterpartiesVerificationRepeatQuestionView : IView
    {
        RepeatVerification RepeatVerification { get; }
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoCounterpartiesVerificationRepeatQuestionPresenter : Presenter<IApfinoCounterpartiesVerificationRepeatQuestionView>
    {
        public ApfinoCounterpartiesVerificationRepeatQuestionPresenter(IApfinoCounterpartiesVerificationRepeatQuestionView view)
            : base(view)
        {
        }
    }
}
