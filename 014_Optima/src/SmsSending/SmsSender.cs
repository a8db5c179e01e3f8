/*
 * Sends SMS messages for a set of selected items inside a LogManager wait operation titled with
 * the sending message. SendSms passes SendSmsItems to StartOpenWait with synchronous invocation.
 * SendSmsItems creates one SmsHelper, routes each item through an OptimaObjectTypeInfoHelper with
 * the same template and extra data, and then releases the helper.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Sms;
using Optima.Common.View;
using Optima.Common.View.Sms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Properties;

namespace SmsSending
{
    internal class SmsSender
    {
        #region Class members
        private readonly OptimaContext context;
        #endregion

        #region Constructors

        public SmsSender(OptimaContext context)
        {
            this.context = context;
        }

        public void SendSms(IView view, object[] items, string template, ISmsFormExtraData extraData)
        {
            this.context.LogManager.StartOpenWait(Resources.Wysyłanie_wiadomości_SMS,
                () => this.SendSmsItems(view, items, template, extraData), Optima.Common.Logic.Log.LogAdviseThreading.SynchronousInvoke);
        }

        private void SendSmsItems(IView view, object[] items, string template, ISmsFormExtraData extraData)
        {
            var smsHelper = new SmsHelper(this.context);
            var infoHelper = new OptimaObjectTypeInfoHelper(view, smsHelper);

            // An empty items array sends nothing, but the helper is still created and released.
            foreach (object item in items)
            {
                infoHelper.SendSmsForSelectedItem(item, template, extraData);
            }

            smsHelper.Release();
        }
        #endregion
    }
}
