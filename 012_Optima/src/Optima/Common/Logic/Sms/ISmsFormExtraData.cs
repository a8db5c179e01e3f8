/*
 * SMS form data: an EMailAction, object type info, template procedure and id, recipient address,
 * content, and dynamic variables keyed by string.
 */
using System.Collections.Generic;
using CDNBase;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.Logic.Sms
{
    public interface ISmsFormExtraData
    {
        EMailAction Action { get; set; }
        IOptimaObjectTypeInfo OptimaObjectTypeInfo { get; set; }
        ProcedureId SzablonProcId { get; set; }
        int SzablonId { get; set; }
        string AddressTo { get; set; }
        IDictionary<string, DynamicVariable> DynamicVariables { get; set; }
        /// <summary>
        /// Empty is the only read-only member here.
        /// </summary>
        bool Empty { get; }
        string Content { get; set; }
    }
}
