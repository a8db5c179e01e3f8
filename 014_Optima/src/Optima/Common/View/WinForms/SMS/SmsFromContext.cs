/*
 * Opens the SMS edit form in add mode from another Optima form and handles the result when it
 * closes. ShowSmsEditForm fills the form's SMS extra data: recipient, action, object info,
 * template or content, and dynamic variables. It then subscribes SetSmsResult to the form's
 * ViewClosed event and shows the form modally over the parent. On close, _SetSmsResult reads the
 * action left in the extra data and either sends SMS for the parent list's selection or logs an
 * archive operation. It then refreshes an event-history list parent and raises AfterSmsEdited with
 * the PrintoutEventArgs that the last ShowSmsEditForm call stored in _setSmsResult.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View.Presenters.Wydruki;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Messages;
using Optima.Common.View.WinForms.ViewResources;
using FenleTro;
using CDNBase;
using Optima.Common.Helpers;
using Optima.Common.Logic.Sms;
using SmsSending;
using SmsSender = SmsSending.SmsSender;

namespace Optima.Common.View.WinForms.SMS
{
    public class SmsFromContext
    {
        private readonly IView _parent;
        /// <summary>
        /// Set only when the parent is an OpForm. ShowSmsEditForm reads it and also casts the
        /// parent to OpForm, so it needs such a parent.
        /// </summary>
        private readonly ViewContext _context;

        protected System.ComponentModel.EventHandlerList Events { get { return _events; } }
        /// <summary>
        /// Arguments of the most recent ShowSmsEditForm call, kept until the form closes and then
        /// handed to AfterSmsEdited handlers. It may be null.
        /// </summary>
        Optima.Common.View.Presenters.Wydruki.PrintoutEventArgs _setSmsResult;
        private readonly System.ComponentModel.EventHandlerList _events = new System.ComponentModel.EventHandlerList();
        /// <summary>
        /// Key under which AfterSmsEdited handlers are stored in _events.
        /// </summary>
        static readonly object beforeDocumentEditedKey = new object();

        /// <summary>
        /// Implementuje formularze przy wysyłaniu SMS-ów
        /// </summary>
        /// <param name="parent">Formularz</param>
        public SmsFromContext(IView parent)
        {
            _parent = parent;
            if (parent is OpForm) _context = ((OpForm)parent).Context;
        }

        public void ShowSmsEditForm(string telefonNumber)
        {
            // Binds to the full overload with no template, no print arguments, empty content and
            // no new subject.
            ShowSmsEditForm(0, null, telefonNumber, "");
        }

        public void ShowSmsEditForm(int smsTemplateId = 0,
            PrintoutEventArgs smsArgs = null,
            string telefonNo = "",
            string content = "",
            int? newPodId = null,
            int? newPodTyp = null)
        {
            OpEditForm form = (OpEditForm)_context.ViewManager.CreateView(ViewId.WysylanieSMS);
            form.EditMode = EditMode.Add;

            ISmsFormExtraData extraData = ((IContainingSmsFormExtraData)form).SmsFormExtraData;
            extraData.AddressTo = telefonNo;

            // When the selected edit item already carries a subject, with both id and type
            // nonzero, the SMS goes to that subject and no object info is attached.
            if (IsFormFromOrder())
            {
                extraData.Action = Optima.Common.Logic.Wydruki.EMailAction.WyslijDoPodmiotu;
            }
            else
            {
                extraData.Action = Optima.Common.Logic.Wydruki.EMailAction.WyslijIArchiwizuj;

                // With no arguments this binds to the parameterless overload, so it reads the
                // current object info rather than the selected edit item.
                IOptimaObjectTypeInfo objectInfo = GetFormObjectTypeInfo();
                if (objectInfo != null)
                {
                    // Both values are needed. A copy of the object info then carries the new
                    // subject, for example a newly inserted contractor, in place of the old one.
                    if (newPodId.HasValue && newPodTyp.HasValue)
                    {
                        // info o podmiocie - mozna nadac nowy Sub na podstawie nowo wstawione kontrahentu
                        objectInfo = new OptimaObjectTypeInfoClass(objectInfo)
                        {
                            SubjectId = newPodId.Value,
                            SubjectType = newPodTyp.Value
                        };
                    }

                    extraData.OptimaObjectTypeInfo = objectInfo;
                }
            }

            // Example: arguments whose CommunicationTemplateProcId is None, or no arguments at
            // all, fall back to the parent form's ProcedureId.
            extraData.SzablonProcId = (smsArgs != null && smsArgs.CommunicationTemplateProcId != ProcedureId.None)
                ? smsArgs.CommunicationTemplateProcId
                : ((OpForm)_parent).ProcedureId;

            // A nonzero template id wins, and the content argument is then ignored.
            if (smsTemplateId != 0)
            {
                extraData.SzablonId = smsTemplateId;
            }
            else extraData.Content = content;

            if (smsArgs != null) extraData.DynamicVariables = smsArgs.Manager.ZmienneDynamiczne;

            // The handler is attached to each new form. The stored arguments are overwritten
            // before the modal call, so the close handler sees this call's arguments.
            form.ViewClosed += SetSmsResult;
            _setSmsResult = smsArgs;
            ((OpForm)_parent).ViewManager.ShowModal((OpForm)_parent, form);
        }

        private void SetSmsResult(object s, EventArgs e)
        {
            // Adapts the ViewClosed EventArgs signature by passing the stored print arguments
            // instead.
            _SetSmsResult(s, _setSmsResult);
        }

        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Zdarzenie wywoływane po zamknięciu formularza SMS")]
        public event EventHandler<PrintoutEventArgs> AfterSmsEdited
        {
            add { Events.AddHandler(beforeDocumentEditedKey, value); }
            remove { Events.RemoveHandler(beforeDocumentEditedKey, value); }
        }

        private void _SetSmsResult(object sender, PrintoutEventArgs e)
        {
            IContainingSmsFormExtraData smsForm = (IContainingSmsFormExtraData)sender;
            // The action is read after the form closes, so it reflects what the form left in its
            // extra data, which may differ from the value set before showing it.
            Optima.Common.Logic.Wydruki.EMailAction action = smsForm.SmsFormExtraData.Action;

            if (action == Optima.Common.Logic.Wydruki.EMailAction.WyslijDoKlienta ||
                action == Optima.Common.Logic.Wydruki.EMailAction.WyslijDoSiebie)
            {
                CreateHistoryEvent(smsForm);
            }
            else if (action == Optima.Common.Logic.Wydruki.EMailAction.Archiwum)
            {
                IOptimaObjectTypeInfo objectTypInfo = smsForm.SmsFormExtraData.OptimaObjectTypeInfo;
                if (objectTypInfo != null)
                {
                    // Logged only when the form has object info; the entry carries the object's
                    // type, subtype and full number.
                    OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(
                        false, Optima.Common.Enums.OptimaOperationType.Printout_Archived, string.Empty,
                        objectTypInfo.Type, objectTypInfo.SubType, 0,
                        objectTypInfo.FullNumber, false
                    );
                }
            }

            // An event-history list parent is reloaded so the new entry appears.
            if (_parent is OpListForm && ((OpListForm)_parent).ViewId == ViewId.HistoriaZdarzen) ((OpListForm)_parent).RefreshData();

            EventHandler<PrintoutEventArgs> handler = Events[beforeDocumentEditedKey] as EventHandler<PrintoutEventArgs>;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void CreateHistoryEvent(IContainingSmsFormExtraData smsForm)
        {
            OpEditForm modal = smsForm as OpEditForm;
            if (modal == null) return;

            IOptimaSms smsItem = modal.Item as IOptimaSms;
            if (smsItem == null) return;

            string tekst = smsItem.Tresc;

            // Only list and multi-list parents lead to a send here; for any other parent nothing
            // is sent.
            if (_parent is OpListForm || _parent is OpMultiListForm)
            {
                object[] objects = _parent is OpListForm ?
                    ((OpListForm)_parent).SelectedItemsKeys :
                    ((OpMultiListForm)_parent).SelectedItemsKeys;

                SmsSender sender = new SmsSender(OptimaContext.Instance);
                sender.SendSms(_parent, objects, tekst, smsForm.SmsFormExtraData);
            }
        }

        private bool IsFormFromOrder()
        {
            IOptimaObjectTypeInfo optimaObjectType = GetFormObjectTypeInfo(false);
            if (optimaObjectType == null) return false;

            return optimaObjectType.SubjectType != 0 && optimaObjectType.SubjectId != 0;
        }

        private IOptimaObjectTypeInfo GetFormObjectTypeInfo()
        {
            return new OptimaObjectTypeInfoHelper(_parent).CurrentOptimaObjectTypeInfo();
        }

        private IOptimaObjectTypeInfo GetFormObjectTypeInfo(bool doNotComplement = false)
        {
            return new OptimaObjectTypeInfoHelper(_parent).SelectedEditItem(doNotComplement);
        }
    }
}
