/*
 * Creates SMS records in an ADO session, fills them from an event, a document or a generic item,
 * renders their text from a template, and saves and resyncs the session before writing an
 * operation log entry. Each save or send path first calls SetupOptimaSms, which replaces the
 * shared OptimaSms property with a new record, so later calls such as SendAndSaveMessage act on
 * the record created last. Sending goes to SmsSendingService. Initialize and Release bracket the
 * work around the static SmsSendingValidator, whose error count HasErrors reports.
 */
using System;
using System.Collections.Generic;

using CDNBase;
using FenleTro;

using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Sms;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Attributes;


using OP_CCRMLib;
using OP_KASBOLib;
using Optima.Common.Helpers;
using Optima.Common.Enums;
using Optima.Common.Logic.ExternalApp;


namespace Optima.Common.View.Sms
{
    public class SmsHelper
    {
        /// <summary>
        /// Null until SetupOptimaSms runs; each later setup overwrites it with a new record.
        /// </summary>
        public IOptimaSms OptimaSms { get; private set; }

        private readonly OptimaContext context;

        public SmsHelper(OptimaContext context)
        {
            OptimaSms = null;
            this.context = context;
        }

        /// <summary>
        /// Starts the static validator that Release and HasErrors later read, then initializes the
        /// server helper for this context.
        /// </summary>
        public void Initialize()
        {
            SmsSendingValidator.Initialize();
            new SmsServerHelper(context).Initialize();
        }

        public void Release()
        {
            SmsSendingValidator.ErrorsInfo();
        }

        public bool HasErrors()
        {
            return SmsSendingValidator.ErrorsCount() > 0;
        }

        /// <summary>
        /// Adds a new record to the session's collection; callers set fields only after this,
        /// because before it OptimaSms is null or still points to an earlier record.
        /// </summary>
        private void SetupOptimaSms(IAdoSession session)
        {
            IAdoCollection sList = (IAdoCollection)session.CreateObject("CDN.OptimaSmsy", null);
            OptimaSms = (IOptimaSms)sList.AddNew(null);
        }
        
        public void SaveSmsForZdarzenieKB(IAdoSession session, ZdarzenieKB zdarzenieKB, int templateId, bool windykacja)
        {
            SetupOptimaSms(session);
            // The collection flag is stored as 1 or 0.
            OptimaSms.Windykacja = (windykacja) ? 1 : 0;
            OptimaSms.ProcId = (int)ProcedureId.ZdarzeniePodmiotuZPlanerem;
            // Without a Podmiot the addressee stays unset. A Kontrahent is resolved through
            // GetCurrentCustomerId into addressee type and ID fields; any other subject type is
            // assigned as is.
            if (zdarzenieKB.Podmiot != null)
            {
                if (zdarzenieKB.Podmiot.PodmiotTyp != (int)PodmiotType.Kontrahent)
                {
                    OptimaSms.Podmiot = zdarzenieKB.Podmiot;
                }
                else
                {
                    TypAndId currentIdResult =
                        new Logic.Services.KontrahentHelper().GetCurrentCustomerId(
                            zdarzenieKB.Podmiot.PodmiotTyp, zdarzenieKB.Podmiot.ID);
                    OptimaSms.PodmiotAdresatTyp = currentIdResult.Typ;
                    OptimaSms.PodmiotAdresatID = currentIdResult.Id;
                }
            }
            OptimaSms.ObjType = (int)OptimaType.OptimaObjectType_ZdarzenieKB;
            OptimaSms.ObjId = zdarzenieKB.ID;
            OptimaSms.SzablonId = templateId;
            OptimaSms.Tresc = GetSmsContent(templateId, zdarzenieKB);
            // Save, then GC.KeepAlive to keep the session reachable up to this point, then Resync;
            // the log entry is written only after the save.
            session.Save();
            GC.KeepAlive(session);
            session.Resync();
            OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(false, OptimaOperationType.TrescSMS, string.Empty, OptimaSms.ObjType, zdarzenieKB.SubType, zdarzenieKB.ID, zdarzenieKB.NumerPelny, false);
        }

        public void SaveSmsForOptimaDok(IAdoSession session, string telefonNo, IOptimaObjectTypeInfo optimaObject, int templateId, ProcedureId procedureId, AutomatSoa automat)
        {
            SetupOptimaSms(session);
            // Stored as the enum value plus one, so an automat value of 0 is saved as 1.
            OptimaSms.Windykacja = (int)automat + 1;
            OptimaSms.ProcId = (int)procedureId;
            OptimaSms.PodmiotAdresatTyp = optimaObject.SubjectType;
            OptimaSms.PodmiotAdresatID = optimaObject.SubjectId;
            // w momencie wywyołania SaveSmsForOptimaDok były robione mapowania na przedstawiceli, ale to co przyleciało to kontrahent
            // zatem aby wstawka mogła wpisać kontaktową osobę numer telefonu była wstrzykiwany i zapisywany w bazie
            OptimaSms.PrzedstawicielId = 0; 
            OptimaSms.ObjType = optimaObject.Type;
            OptimaSms.ObjId = optimaObject.ID;
            // An empty or null number leaves Telefon as the new record has it.
            if (!telefonNo.IsNullOrEmpty())
            {
                OptimaSms.Telefon = telefonNo; 
            }
            OptimaSms.SzablonId = templateId;
            OptimaSms.Tresc = GetSmsContent(templateId, optimaObject);
            session.Save();
            GC.KeepAlive(session);
            session.Resync();
            OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(false, OptimaOperationType.TrescSMS, string.Empty, optimaObject.Type, optimaObject.SubType, optimaObject.ID, optimaObject.Name, false);
        }

        private string GetSmsContent(int templateId, IOptimaObjectTypeInfo curent)
        {
            // Template ID 0 yields empty content, and no variables or template conversion are
            // used.
            if (templateId == 0)
                return string.Empty;

            Dictionary<string, DynamicVariable> globalDynamicVariables = new DynamicVariablesHelper(context.LoginData.Login).GlobalDynamicVariables;
            // A CRM contact adds a local Int variable named CRMCYKLID, holding its CyklId, to the
            // global set before conversion; Dictionary.Add throws if that key is already present.
            IKontakt crmKontakt = curent as IKontakt;
            if (crmKontakt != null)
            {
                string cyklIdName = "CrmCyklId".ToUpper();
                globalDynamicVariables.Add(cyklIdName, new DynamicVariable(cyklIdName, crmKontakt.CyklId, DynamicVariableValueType.Int, DynamicVariableValueRange.Local));
            }

            return new TemplateHelper(context).ConvertTemplate(templateId, globalDynamicVariables, curent);
        }

        /// <summary>
        /// Same save, keep-alive and resync sequence as above, skipped entirely when session is
        /// null.
        /// </summary>
        private void SessionSave(IAdoSession session)
        {
            if(session != null)
            {
                session.Save();
                GC.KeepAlive(session);
                session.Resync();
            }
        }

        /// <summary>
        /// Sends the current record with sensitiveData false, saves the session whatever the send
        /// result was, and returns that result.
        /// </summary>
        public bool SendAndSaveMessage(IAdoSession session)
        {
            var res = SendMessage(OptimaSms, false);
            SessionSave(session);
            return res;
        }

        public bool SendMessage(IOptimaSms optimaSms, bool sensitiveData)
        {
            var smsSender = new SmsSendingService(context);
            return smsSender.SendMessage(optimaSms, sensitiveData);
        }

        public bool SendMessagesOneByOne(object[] messagesToSend)
        {
            var smsSender = new SmsSendingService(context);
            return smsSender.SendMessagesFromDB(messagesToSend);
        }

        /// <summary>
        /// Template, content and addressee come from OptimaSmsData. The method opens its own
        /// session, sets ProcId only when it is positive, and sets ObjType and ObjId only when both
        /// are positive.
        /// </summary>
        private void SendMessageForOptimaItem(IOptimaObjectTypeInfo item, string smsContent, ISmsFormExtraData smsFormExtraData, bool zatrzymanie = false)
        {
            OptimaSmsData optimaSmsData = new OptimaSmsData(context);
            optimaSmsData.Initialize(item, smsFormExtraData, smsContent);

            IAdoSession session = context.OptimaAccess.CreateSession();
            SetupOptimaSms(session);
            OptimaSms.SzablonId = optimaSmsData.SzablonId;
            OptimaSms.Tresc = optimaSmsData.Tresc;
            OptimaSms.Windykacja = (zatrzymanie) ? 1 : 0;

            var result = optimaSmsData.ProcId;
            if (result > 0)
                OptimaSms.ProcId = result;

            if (item != null)
            {
                OptimaSms.PodmiotAdresatTyp = optimaSmsData.PodmiotAdresatTyp;
                OptimaSms.PodmiotAdresatID = optimaSmsData.PodmiotAdresatID;
                if (optimaSmsData.ObjType > 0 && optimaSmsData.ObjId > 0)
                {
                    OptimaSms.ObjType = optimaSmsData.ObjType;
                    OptimaSms.ObjId = optimaSmsData.ObjId;
                }
            }

            // The record is sent only for the Send action and saved in every case; the send result
            // is discarded.
            if(smsFormExtraData.Action == EMailAction.Send)
                SendMessage(OptimaSms, false);
            
            SessionSave(session);
            // No item means no log entry, although the record is still saved.
            if (item != null)
                OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(false, OptimaOperationType.TrescSMS, string.Empty, item.Type, item.SubType, item.ID, item.Name, false);
        }

        /// <summary>
        /// Wraps the private overload between Initialize and Release, always with zatrzymanie
        /// false; Release runs only if the inner call returns normally.
        /// </summary>
        public void SendMessageForOptimaItem(IOptimaObjectTypeInfo item, string smsContent, ISmsFormExtraData smsFormExtraData)
        {
            Initialize();
            SendMessageForOptimaItem(item, smsContent, smsFormExtraData, false);
            Release();
        }
    }
}
