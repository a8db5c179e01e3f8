/*
 * Builds the cash-bank document for the balance-confirmation command. The shared base finds the
 * customer and currency, calls CreateDocument here, and then fills the document's elements and
 * saves it.
 */
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;
using CommandAttributes;
using CustomerDocuments;
using BalanceConfirmationItems;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BalanceConfirmation
{
    /// <summary>
    /// komenda do tworzenia potwierdzenia salda dla kontrahenta
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddBalanceConfirmationForCustomer)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddBalanceConfirmationCommand : CustomerDocumentCommand<BalanceConfirmationItem>
    {
        protected override object CreateDocument(CDNBase.AdoSessionClass session, CDNHeal.Kontrahent kontrahent, CDNHeal.Waluta waluta)
        {

            var dokumentKasowoBankowy = ((CDNBase.ICollection)session.CreateObject("CDN.DokumentyKK", null)).AddNew(null) as OP_KASBOLib.DokumentKK;
            // Type code 223 is the only thing that separates this document from the payment
            // reminder, which creates the same DokumentKK with 222. The base recognizes DokumentKK
            // when it prepares elements.
            dokumentKasowoBankowy.Typ = 223;
            dokumentKasowoBankowy.Podmiot = (CDNHeal.IPodmiot)kontrahent;
            dokumentKasowoBankowy.Waluta = waluta;
            return dokumentKasowoBankowy;
        }

    }


}
