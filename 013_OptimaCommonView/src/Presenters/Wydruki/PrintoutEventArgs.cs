/*
 * Carries a single printout request to event handlers, which can cancel it through
 * CancelEventArgs. It holds the printout, its manager, device, type and calling context, plus a
 * public auto-action field. It also holds a communication-template procedure id that starts from
 * the manager's ProcID and can be replaced by handlers.
 */
using System.ComponentModel;
using Printouts = Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters.Wydruki
{
    public class PrintoutEventArgs : CancelEventArgs
    {
        private readonly Printouts.Wydruk printout;
        private readonly Printouts.ManagerWydrukow manager;
        private readonly Printouts.UrzadzenieWydruku device;
        private readonly Printouts.RodzajWydruku printoutType;
        private readonly PrintoutContext context;
        /// <summary>
        /// A public field with no property, so handlers can read or overwrite it directly.
        /// </summary>
        public Printouts.WydrukAutoAkcja autoAkcja;
        private ProcedureId communicationTemplateProcId;

        public PrintoutEventArgs(Printouts.Wydruk printout, Printouts.ManagerWydrukow manager, Printouts.UrzadzenieWydruku device,
            Printouts.RodzajWydruku printoutType, PrintoutContext context, Printouts.WydrukAutoAkcja _autoAkcja)
        {
            this.printout = printout;
            this.manager = manager;
            this.device = device;
            this.printoutType = printoutType;
            this.context = context;
            // The manager is dereferenced here, so a null manager fails in the constructor.
            CommunicationTemplateProcId = manager.ProcID;
            autoAkcja = _autoAkcja;
        }

        public Printouts.RodzajWydruku PrintoutType
        {
            get { return printoutType; }
        }

        public Printouts.UrzadzenieWydruku Device
        {
            get { return device; }
        }

        public Printouts.ManagerWydrukow Manager
        {
            get { return manager; }
        }

        public Printouts.Wydruk Printout
        {
            get { return printout; }
        }

        public PrintoutContext Context
        {
            get { return context; }
        }

        public bool EditedObjectCouldChange
        {
            // True only in document-edit context when the printout asks for a data refresh after
            // it runs. In other contexts Printout is not read.
            get { return Context == PrintoutContext.DocumentEdit && Printout.OdswiezDanePoWykonaniu; }
        }

        public ProcedureId CommunicationTemplateProcId
        {
            get { return communicationTemplateProcId; }
            // Handlers may replace the id taken from the manager in the constructor.
            set { communicationTemplateProcId = value; }
        }
    }
}
