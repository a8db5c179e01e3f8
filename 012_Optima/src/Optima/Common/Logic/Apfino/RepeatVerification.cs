// The answer of the "verify the counterparties again?" question (014 ApfinoCounterpartiesVerificationRepeatQuestionView):
// closed without an answer (BACK), verify all, or only those not verified yet.
namespace Optima.Common.Logic.Apfino
{
    public enum RepeatVerification
    {
        BACK,
        ALL,
        ONLY_NOT_VERIFIED,
        // As 014 ApfinoCounterpartiesVerificationWizardView names them: verify all; no answer (nothing is verified).
        All = ALL,
        None = BACK,
    }
}
