/*
 * Runs a lookup over the Operatorzy table, keyed by Ope_Kod and Ope_OpeId, that opens
 * ViewId.LookupOpeZdarzenia with UseConfigDatabase set to true.
 */
namespace Optima.Common.View.Lookups
{
    using System;

    [Serializable]
    public class CallLookupOpeLista : Optima.Common.View.DynamicParametersLanguage.CallLookups.BaseCallLookup
    {
        public CallLookupOpeLista(string param1, string param2, string param3) :
            base(param1, param2, param3)
        {
            this.m_TableName = "Operatorzy";
            this.m_CodeField = "Ope_Kod";
            this.m_IDField = "Ope_OpeId";
            this.UseConfigDatabase = true; 
        }

        public override ViewId ViewId
        {
            get { return ViewId.LookupOpeZdarzenia; }
        }

    }
}
