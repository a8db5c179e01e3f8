/*
 * Verification states numbered from Unverified at 0 to VerificationOK at 4, with Unverified as the
 * default.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageVerificationsStates
    {
        Unverified,
        ForVerification,
        VerificationInProgress,
        VerificationIncorret,
        VerificationOK
    }
}
