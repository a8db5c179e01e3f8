/*
 * Event data sent before printout parameters are set, cancellable through CancelEventArgs. It
 * keeps the printout manager, printout type and context, and from the context it fixes once, at
 * construction, whether the edited data should be saved before printing.
 */
using System.ComponentModel;
using Printouts = Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters.Wydruki
{
    public class SetPrintoutsParametersEventArgs : CancelEventArgs
    {
        private readonly Printouts.ManagerWydrukow manager;
        private readonly Printouts.RodzajWydruku rodzajWydruku;
        private readonly bool parametersAvailable;
        private readonly PrintoutContext context;

        public SetPrintoutsParametersEventArgs(Printouts.ManagerWydrukow manager, Printouts.RodzajWydruku rodzajWydruku,
            PrintoutContext context)
        {
            this.manager = manager;
            this.rodzajWydruku = rodzajWydruku;
            // The edited data is saved first in every context except list printouts and automatic
            // functions, which run without that step.
            parametersAvailable = context != PrintoutContext.ListPrintouts && context != PrintoutContext.AutomaticFunction;
            this.context = context;
        }

        public Printouts.RodzajWydruku RodzajWydruku
        {
            get { return rodzajWydruku; }
        }

        public Printouts.ManagerWydrukow Manager
        {
            get { return manager; }
        }

        /// <summary>
        /// The value is fixed in the constructor: ListPrintouts or AutomaticFunction give false,
        /// and any other context gives true.
        /// </summary>
        internal bool ShouldSaveBeforePrintout
        {
            get { return parametersAvailable; }
        }

        public PrintoutContext Context
        {
            get { return context; }
        }
    }
}
