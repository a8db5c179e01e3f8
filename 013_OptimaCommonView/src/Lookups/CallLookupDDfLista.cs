/*
 * Points the shared BaseCallLookup machinery at the DokDefinicjeView table, using DDfV_Symbol as
 * the code field and DDfV_DDfId as the id field, and opens ViewId.LookupDDfDlaSpec.
 */
namespace Optima.Common.View.Lookups
{
    using System;

    [Serializable]
    public class CallLookupDDfLista : Optima.Common.View.DynamicParametersLanguage.CallLookups.BaseCallLookup
    {
        public CallLookupDDfLista(string param1, string param2, string param3) :
            base(param1, param2, param3)
        {
            this.m_TableName = "DokDefinicjeView";
            this.m_CodeField = "DDfV_Symbol";
            this.m_IDField = "DDfV_DDfId";
        }

        public override ViewId ViewId
        {
            get { return ViewId.LookupDDfDlaSpec; }
        }

        /// <summary>
        /// The result comes entirely from the base implementation.
        /// </summary>
        public override bool ActionSelectItem(string code, int id)
        {
            if (base.View != null) { }
            return base.ActionSelectItem(code, id);
        }
    }
}
