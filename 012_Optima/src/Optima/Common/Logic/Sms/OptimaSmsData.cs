/*
 * Collects the fields of one SMS record from the item it concerns and the SMS form data, then
 * fills Tresc by running the content through TemplateHelper with dynamic variables. Initialize
 * must be called before the properties hold anything but defaults; when the form supplies no
 * variables, the login's global ones from DynamicVariablesHelper are used.
 */
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Collections.Generic;

namespace Optima.Common.Logic.Sms
{
    public class OptimaSmsData
    {
        private readonly IOptimaDataContext _context;

        public OptimaSmsData(IOptimaDataContext context)
        {
            _context = context;
        }

        public void Initialize(IOptimaObjectTypeInfo parentItem, ISmsFormExtraData smsFormExtraData, string smsContent)
        {
            // The procedure id is cast to int and kept only when positive, so a non-positive value
            // leaves ProcId as it was, 0 on a fresh instance.
            int procId = (int)smsFormExtraData.SzablonProcId;
            if (procId > 0)
                ProcId = procId;

            if (parentItem != null)
            {
                PodmiotAdresatTyp = parentItem.SubjectType;
                PodmiotAdresatID = parentItem.SubjectId;

                // Object type and id are set only as a pair and only when both are positive; the
                // subject fields above are copied whenever an item is given.
                if (parentItem.Type > 0 && parentItem.ID > 0)
                {
                    ObjType = parentItem.Type;
                    ObjId = parentItem.ID;
                }
            }

            SzablonId = smsFormExtraData.SzablonId;
            // Conversion runs last and may receive a null parentItem, which is passed on to
            // TemplateHelper as is.
            Tresc = ConvertContent(smsContent, parentItem, smsFormExtraData.DynamicVariables);
        }

        public string Tresc { get; set; }

        public int SzablonId { get; set; }

        public int ObjType { get; set; }

        public int ObjId { get; set; }

        public int PodmiotAdresatTyp { get; set; }

        public int PodmiotAdresatID { get; set; }

        public int ProcId { get; set; }

        private string ConvertContent(string template, IOptimaObjectTypeInfo genericItem, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            // A null or empty dictionary is replaced by the global
            // variables of the current login.
            if (dynamicVariables == null || dynamicVariables.Count == 0)
            {
                DynamicVariablesHelper dynVarHelper = new DynamicVariablesHelper(_context.LoginData.Login);
                dynamicVariables = dynVarHelper.GlobalDynamicVariables;
            }

            var templateHelper = new TemplateHelper(_context);
            return templateHelper.ConvertContent(template, genericItem, dynamicVariables);
        }
    }
}
