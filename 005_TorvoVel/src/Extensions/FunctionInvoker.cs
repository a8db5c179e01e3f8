/*
 * Runs a function or action and, when it throws, retries it after a fixed sleep on the calling
 * thread. An optional handler decides for each exception whether to retry; without a handler every
 * exception is retried. Both methods share the same loop and limits.
 */
using System;
using System.Threading;

namespace TorvoVel.Extensions
{
    public static class FunctionInvoker
    {
        /// <summary>
        /// Wykonuje metodę funkcji, jeśli wywołanie zwróci wyjątek to próbuje wykonać funkcję ponownie
        /// do czasu wyczerpania wartości numberOfRepetitions.
        /// </summary>
        public static T TryRunFunction<T>(Func<T> function, int numberOfRepetitions, int waitMilliseconds = 0, Func<System.Exception, bool> exceptionHandler = null)
        {
            // The wait is capped at 5000 ms per retry, checked before any call runs.
            if(waitMilliseconds > 5000)
                throw new ArgumentException("The maximum value has been exceeded", "waitMilliseconds");

            var iteration = 0;
            while (true)
            {
                try
                {
                    return function();
                }
                catch (System.Exception ex)
                {
                    // Retries only while the handler (true when absent) allows it and fewer than
                    // numberOfRepetitions retries have been made. Example: numberOfRepetitions 2
                    // with constant failures calls the function three times, then rethrows the
                    // last exception; zero or a negative count means one attempt.
                    if ((exceptionHandler?.Invoke(ex) ?? true) && iteration < numberOfRepetitions)
                    {
                        Thread.Sleep(waitMilliseconds);
                        iteration++;
                        continue;
                    }

                    // throw; keeps the original exception and its stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Wykonuje metodę akcji, jeśli wywołanie zwróci wyjątek to próbuje wykonać funkcję ponownie
        /// do czasu wyczerpania wartości numberOfRepetitions.
        /// </summary>
        public static void TryRunMethod(Action function, int numberOfRepetitions, int waitMilliseconds = 0, Func<System.Exception, bool> exceptionHandler = null)
        {
            if (waitMilliseconds > 5000)
                throw new ArgumentException("The maximum value has been exceeded", "waitMilliseconds");

            var iteration = 0;
            while (true)
            {
                try
                {
                    function();
                    return;
                }
                catch (System.Exception ex)
                {
                    // Same rule as TryRunFunction: a handler returning false stops retrying at
                    // once.
                    if ((exceptionHandler?.Invoke(ex) ?? true) && iteration < numberOfRepetitions)
                    {
                        Thread.Sleep(waitMilliseconds);
                        iteration++;
                        continue;
                    }

                    throw;
                }
            }
        }
    }
}
