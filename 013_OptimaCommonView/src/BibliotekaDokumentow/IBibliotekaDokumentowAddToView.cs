/*
 * View contract for two IComSublistView sublists, BibliotekaDokumentow and DokumentyCRM, each with
 * Init and ApplayData methods; it inherits IBard24Initialize, and ShowQuestionInfo takes an
 * OptimaMessageId and description and returns bool.
 */
using CDNBase;
using Optima.Common.Exceptions;
using Optima.Common.View.IBard24.Interfaces;


namespace Optima.Common.View.BibliotekaDokumentow
{
    public interface IBibliotekaDokumentowAddToView : IIBard24Initializable
    {
        IComSublistView BibliotekaDokumentowSublist { get;}
        void BibliotekaDokumentowSublistInit();
        void BibliotekaDokumentowSublistApplayData();
        IComSublistView DokumentyCRMSublist { get; }
        void DokumentyCRMSublistInit();
        void DokumentyCRMSublistApplayData();

        bool ShowQuestionInfo(OptimaMessageId messageId, string description);
    }
}
