using Optima.Common.Enums;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Screens and procedures of the program's object types. The part the printouts call (Wydruk.6): the procedure a
    /// printout copy is filed under. Declared nowhere else; written from its callers. Partial, for the members other
    /// parts call (WydrFormat, 013's screens).
    /// </summary>
    public partial class ViewIdForOptimaType
    {
        /// <summary>
        /// The procedure of the object's default form, as the object's type information carries it
        /// (OptimaObjectTypeInfoClass.DefaultFormProcedureID, filled from the form's screen when the printout is started);
        /// ProcedureId 0 when the object gives none.
        /// </summary>
        public ProcedureId ProcedureIdForOOTIClass(OptimaType optimaType, OptimaObjectTypeInfoClass ooti)
        {
            return ooti == null ? default(ProcedureId) : ooti.DefaultFormProcedureID;
        }
    }
}
