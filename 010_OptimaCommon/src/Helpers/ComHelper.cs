/*
 * Runs a delegate and reports through its bool result whether it completed, turning COM failures
 * into false instead of exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Helpers
{
    public static class ComHelper
    {
        public static bool Try(Action action)
        {
            try
            {
                if (action != null)
                {
                    action();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (COMException)
            {
                return false;
            }
            catch (Exception ex)
            {
                // Only one level of wrapping counts: a COMException that is the direct
                // InnerException gives false, and any other exception propagates.
                if(ex.InnerException is COMException)
                {
                    return false;
                }
                else
                {
                    throw ex;
                }
            }
        }
    }
}
