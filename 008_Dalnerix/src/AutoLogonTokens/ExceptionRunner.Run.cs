using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Exceptions;
using System;

namespace AutoLogonTokens
{
    /// <summary>
    /// The value-returning Run: every client call goes through it, and its outcome is what
    /// GetLastErrorCode/GetLastErrorMessage report to COM callers.
    /// </summary>
    internal partial class ExceptionRunner<T0, T1>
    {
        /// <summary>
        /// Runs a function. A client exception keeps its own code; any other failure is reported
        /// and thrown as the unexpected-error type <typeparamref name="T1"/>.
        /// </summary>
        public TResult Run<TResult>(Func<TResult> function)
        {
            SetCount(COMErrorCodes.SuccessError);
            SetLabel(null);
            try
            {
                return function();
            }
            catch (ClientException ex)
            {
                log.Error(ex);
                SetCount(ex.ErrorCode);
                SetLabel(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                var unexpected = new T1();
                SetCount(unexpected.ErrorCode);
                SetLabel(ex.Message);
                throw unexpected;
            }
        }
    }
}
