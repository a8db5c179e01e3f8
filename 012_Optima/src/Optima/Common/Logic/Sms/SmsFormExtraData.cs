/*
 * Carries the choices made on the SMS form: the action, template procedure and id, dynamic
 * variables, the related object and the target number. Empty is true only when the action is
 * Cancel, no procedure is set and the template id is 0.
 */
using CDNBase;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using System.Collections.Generic;

namespace Optima.Common.Logic.Sms
{
    public class SmsFormExtraData : ISmsFormExtraData
    {
        /// <summary>
        /// Content is not set here and stays null until assigned; AddressTo is an empty string when
        /// no number is passed.
        /// </summary>
        public SmsFormExtraData(Wydruki.EMailAction emailAction, ProcedureId szablonProcId, int szablonId, IDictionary<string, DynamicVariable> dynamicVariables, IOptimaObjectTypeInfo optimaObjectTypeInfo, string telefonNo = "")
        {
            Action = emailAction;
            SzablonProcId = szablonProcId;
            SzablonId = szablonId;
            DynamicVariables = dynamicVariables;
            OptimaObjectTypeInfo = optimaObjectTypeInfo;
            AddressTo = telefonNo;
        }

        public bool Empty
        {
            get { return Action == EMailAction.Cancel && (SzablonProcId == ProcedureId.None) && SzablonId == 0; }
        }

        public EMailAction Action { get; set; }

        public ProcedureId SzablonProcId { get; set; }

        public int SzablonId { get; set; }

        public IDictionary<string, DynamicVariable> DynamicVariables { get; set; }

        public IOptimaObjectTypeInfo OptimaObjectTypeInfo { get; set; }

        public string AddressTo { get; set; }

        public string Content { get; set; }
    }
}
