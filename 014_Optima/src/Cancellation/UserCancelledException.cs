/*
 * Subclass of CancelException whose only member is a parameterless constructor calling base.
 */
namespace Cancellation
{
    class UserCancelledException : Optima.Common.Exceptions.CancelException
    {
        public UserCancelledException() : base() { }
    }
}
