/*
 * Carries one printout, the device it will run on and its run context to the handlers of
 * BeforeInvokePrintout, which can stop that run before it starts.
 */
using System.ComponentModel;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters.Wydruki;

namespace Optima.Common.View.Wydruki
{
    /// <summary>
    /// Zgłaszane przed wykonaniem wydruku na urządzeniu; obsługa może wstrzymać wydruk (Cancel).
    /// </summary>
    public class BeforeInvokePrintoutEventArgs : CancelEventArgs
    {
        /// <summary>
        /// PrintoutContext defaults to Printout, so a caller that passes only printout and device,
        /// as OpPrinting.RunPrintout does, gets the plain printout context.
        /// </summary>
        public BeforeInvokePrintoutEventArgs(Wydruk printout, UrzadzenieWydruku device, PrintoutContext printoutContext = PrintoutContext.Printout)
        {
            Printout = printout;
            Device = device;
            PrintoutContext = printoutContext;
        }

        public Wydruk Printout { get; private set; }

        public UrzadzenieWydruku Device { get; private set; }

        public PrintoutContext PrintoutContext { get; private set; }
    }
}
