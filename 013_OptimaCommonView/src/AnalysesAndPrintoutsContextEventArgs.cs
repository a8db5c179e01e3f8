using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    /// <summary>
    /// Kontekst wywołania analiz i wydruków: procedura i kontekst widoku, zmienne dynamiczne i zaznaczone elementy.
    /// </summary>
    public class AnalysesAndPrintoutsContextEventArgs : CancelEventArgs
    {
        private IDictionary<string, DynamicVariable> dynamicVariables;
        private IList<object> checkedIDs;

        public AnalysesAndPrintoutsContextEventArgs(IAnalysesAndPrintingViewBase view)
        {
            ProcedureID = view.ProcedureId;
            ContextID = view.ContextId;
        }

        // Settable: a dialog pinned to one procedure (014 KonfiguracjaSzablonuMailView) writes it into the shared args.
        public ProcedureId ProcedureID { get; set; }

        public int ContextID { get; private set; }

        public IDictionary<string, DynamicVariable> DynamicVariables
        {
            get { return dynamicVariables; }
        }

        public IList<object> CheckedIDs
        {
            get { return checkedIDs; }
        }

        /// <summary>
        /// Ustawia zmienne dynamiczne kontekstu (bez managera).
        /// </summary>
        public void Init(IDictionary<string, DynamicVariable> variables)
        {
            dynamicVariables = variables;
        }

        /// <summary>
        /// Przejmuje zmienne dynamiczne i zaznaczenia z managera analiz lub wydruków.
        /// </summary>
        public virtual void InitManager(IManager manager)
        {
            dynamicVariables = manager.ZmienneDynamiczne;
            checkedIDs = manager.Selections;
        }
    }
}
