/*
 * Creates a payment reminder as a cash-bank document for the customer and currency chosen by the
 * shared base, which then fills its elements and saves it.
 */
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;
using CommandAttributes;
using CustomerDocuments;
using PaymentReminderItems;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace PaymentReminders
{
    /// <summary>
    /// komenda do tworzenia ponaglenia zapłaty dla kontrahenta
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddPaymentReminderForCustomer)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddPaymentReminderCommand : CustomerDocumentCommand<PaymentReminderItem>
    {
        protected override object CreateDocument(CDNBase.AdoSessionClass session, CDNHeal.Kontrahent kontrahent, CDNHeal.Waluta waluta)
        {

            var dokumentKasowoBankowy = ((CDNBase.ICollection)session.CreateObject("CDN.DokumentyKK", null)).AddNew(null) as OP_KASBOLib.DokumentKK;
            // Type code 222 is what separates this document from the balance confirmation, which
            // builds the same DokumentKK with 223.
            dokumentKasowoBankowy.Typ = 222;
            dokumentKasowoBankowy.Podmiot = (CDNHeal.IPodmiot)kontrahent;
            dokumentKasowoBankowy.Waluta = waluta;
            return dokumentKasowoBankowy;
        }

    }


}
