/*
 * Carries the data for running one printout on a device from a printing view, along with the
 * context and the procedure it was called from. The constructor attaches the view's call manager
 * to the printout. InitManager first runs the base initialisation and then copies the manager's
 * key, filter, sort and GenRap settings onto the printout, so the printout runs with the same
 * settings the base class records. Three public fields carry auto-test recording data that callers
 * set.
 */
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters.Wydruki;
using System.Xml;

namespace Optima.Common.View.Wydruki
{
    public class InvokePrintoutEventArgs : PrintoutsContextEventArgs
    {
        private readonly Optima.Common.Logic.Wydruki.Wydruk printout;
        private readonly UrzadzenieWydruku device;
        private readonly PrintoutContext printoutContext;
        private readonly ProcedureId calledFromProcID;

        public InvokePrintoutEventArgs(
      IPrintingView view,
      Optima.Common.Logic.Wydruki.Wydruk printOut,
      UrzadzenieWydruku device,
      ProcedureId calledFromProcID,
      PrintoutContext printoutContext = PrintoutContext.Printout)
          : base(view)
        {
            this.printout = printOut;
            this.device = device;
            this.printoutContext = printoutContext;
            this.calledFromProcID = calledFromProcID;
            // The printout is tied to the view's call manager at construction, before InitManager
            // is called.
            Printout.AttatchManager(view.CallManager);
        }

        public UrzadzenieWydruku Device => this.device;

        public Optima.Common.Logic.Wydruki.Wydruk Printout => this.printout;

        public PrintoutContext PrintoutContext => this.printoutContext;

        /// <summary>
        /// The base call must come first, because MainKeyColumnName is only filled there.
        /// </summary>
        public override void InitManager(
      ManagerWydrukow manager,
      IScriptRunnerInitializer scriptRunnerInitializer)
        {
            base.InitManager(manager, scriptRunnerInitializer);
            this.Printout.KluczeWBazieKonfig = manager.KluczeWBazieKonfig;
            this.Printout.KolumnyKlucza = manager.KolumnyKlucza;
            // The base class updates this name only when the manager has key columns. The key
            // columns and KluczeWBazieKonfig, however, are copied from the manager every time.
            // With an empty key array, the printout therefore gets an empty key list but the
            // earlier main column name, which starts empty.
            this.Printout.NazwaKolumnyKluczaGlownego = this.MainKeyColumnName;
            this.Printout.ZapytanieOKlucze = manager.ZapytanieOKlucze;
            this.Printout.GenRapReportType = manager.GenRapReportType;
            this.Printout.GenRapNewReportInitObjects = manager.GenRapNewReportInitObjects;
            this.Printout.GenRapContextAttribute = manager.GenRapContextAttribute;
            this.Printout.GenRapSecurityAccessibleAttributes = manager.GenRapSecurityAccessibleAttributes;
            this.Printout.GenRapSecurityForbiddenObjects = manager.GenRapSecurityForbiddenObjects;
            this.Printout.GenRapSecurityObligatoryFilters = manager.GenRapSecurityObligatoryFilters;
            this.Printout.FiltrAplikacji = manager.FiltrAplikacji;
            this.Printout.FiltrWymuszany = manager.FiltrWymuszany;
            this.Printout.SortowanieAplikacji = manager.SortowanieAplikacji;
            // Taken from the constructor argument, not from the manager.
            this.Printout.CalledFromProcID = calledFromProcID;
        }

        /// <summary>
        /// Public mutable fields for auto-test recording. Callers set them, and this class does not
        /// read them.
        /// </summary>
        public bool recordAutoTest;
        public XmlDocument autoTestXmlDocument;
        public WydrukAutoAkcja autoAkcja;

    }
}
