/*
 * Sends an SMS for each selected item inside a wait operation started by the context's log
 * manager. One SmsHelper is shared across all items and released after the loop ends.
 */
using System.Windows.Forms;
using Priteno.Common.Logic;
using Priteno.Common.Logic.ObjectInfo;
using Priteno.Common.Logic.BusinessObjects;
using Priteno.Common.Logic.Query;
using Priteno.Common.Logic.Log;
using Priteno.Common.View;
using Priteno.Common.View.Sms;
using Priteno.Common.Logic.Provider;
using Priteno.Common.Logic.Helpers;
using System.Data.SqlClient;
using Priteno.Common.Logic.Sms;
using Priteno.Common.View.WinForms.Common;


namespace SmsSending
{
    class SmsSender
    {
        readonly PritenoContext _pritenoContext;
        public SmsSender(PritenoContext pritenoContext)
        {
            _pritenoContext = pritenoContext;
        }

        public void Send(IView view, object[] selectedItems, string messageFormat, ISmsFormExtraData extraData)
        {
            _pritenoContext.LogManager.StartOpenWait(Priteno.Common.View.WinForms.Properties.Resources.Wysyłanie_wiadomości_SMS, () =>
            {
                // One helper is created per Send call, and the object-type helper below uses it
                // for every item, so it must stay alive until the loop finishes.
                SmsHelper smsHelper = new SmsHelper(_pritenoContext);
                PritenoObjectTypeInfoHelper objectTypeInfoHelper = new PritenoObjectTypeInfoHelper(view, smsHelper);
                foreach (object obj in selectedItems)
                {
                    objectTypeInfoHelper.SendSmsForSelectedItem(obj, messageFormat, extraData);
                }
                // With an empty selection the loop sends nothing, and the helper is only created
                // and released.
                smsHelper.Release();
            }, Priteno.Common.Logic.Log.LogAdviseThreading.Default);
        }

    }
}
