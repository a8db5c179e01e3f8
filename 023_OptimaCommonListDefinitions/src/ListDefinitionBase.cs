/*
 * Base for the list definitions: subclasses supply the key, FROM text, filter and ProcedureId, and
 * the base exposes the id as an int.
 */
using Optima.Base.Abstractions.ListDefinitions;

namespace Optima.Common.ListDefinitions
{
    public abstract class ListDefinitionBase : IListDefinition
    {
        public abstract string GetKeyField();
        public abstract string GetFrom();
        public abstract string GetMandatoryFilter();
        protected abstract ProcedureId GetProcedureIdCore();

        public int GetProcedureId()
        {
            return (int) GetProcedureIdCore();
        }

        /// <summary>
        /// Returns 1 unless a subclass overrides it.
        /// </summary>
        public virtual int GetListId()
        {
            return 1;
        }
    }
}
