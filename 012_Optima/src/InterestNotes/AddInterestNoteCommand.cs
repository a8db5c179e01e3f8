/*
 * Creates an interest note for the customer and currency chosen by the shared base, which then
 * prepares and generates the note's elements and saves it.
 */
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;
using CommandAttributes;
using CustomerDocuments;
using InterestNoteItems;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace InterestNotes
{
    /// <summary>
    /// komenda do tworzenia noty odsetkowej dla kontrahenta
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddInterestNoteForCustomer)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddInterestNoteCommand : CustomerDocumentCommand<InterestNoteItem>
    {
        protected override object CreateDocument(CDNBase.AdoSessionClass session, CDNHeal.Kontrahent kontrahent, CDNHeal.Waluta waluta)
        {
            // Unlike the two cash-bank document commands, no type code is set here. The note comes
            // from its own collection and is recognized as NotaOdsetkowa when elements are
            // prepared.
            var notaOdsetkowa = ((CDNBase.ICollection)session.CreateObject("CDN.NotyOdsetkowe", null)).AddNew(null) as OP_KASBOLib.NotaOdsetkowa;
            notaOdsetkowa.Podmiot = (CDNHeal.IPodmiot)kontrahent;
            notaOdsetkowa.Waluta = waluta;
            return notaOdsetkowa;
        }

    }


}
