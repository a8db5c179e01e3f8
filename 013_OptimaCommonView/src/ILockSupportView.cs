namespace Optima.Common.View
{
    /// <summary>
    /// Nadaje obiektowi właściwości wspierającego blokadę stanu
    /// </summary>
    public interface ILockSupportView
    {
        /// <summary>
        /// Calls must be paired: every LockUpdate needs a matching UnlockUpdate, or updates stay
        /// locked.
        /// </summary>
        void LockUpdate();

        void UnlockUpdate();
    }
}
