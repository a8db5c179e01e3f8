/*
 * Struct pairing a ProcedureId with kontID; assignment copies both fields.
 */
namespace Optima.Common.Logic.Services
{
    public struct UIDMiejscaPodlaczenia
    {
        public ProcedureId procID;
        public int kontID;
    }
}
