/*
 * Shared base for strategies that turn a cash/bank document ID into a record for account-number
 * checking. Subclasses supply the restricted object kind and its display name and implement
 * TryBuildDocumentToCheck, using the protected helpers to open and dispose a session and to check
 * register restrictions.
 */
using System;
using CDNBase;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Abstractions;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Strategies
{
    public abstract class KbDocumentVerificationStrategyBase : IKbDocumentsAccountNumbersCheckStrategy
    {
        protected readonly OptimaContext _context;
        protected readonly KasaBankService BankService;

        protected abstract ObiektZakazuDoKas ObiektZakazu { get; }

        protected abstract string NazwaObiektuDlaZakazu { get; }

        public abstract bool TryBuildDocumentToCheck(int docId, ILog log, out Model.KbDocumentWithAccountNumberToCheck doc, out string skipMessage);

        protected KbDocumentVerificationStrategyBase(OptimaContext context)
        {
            _context = context;
            BankService = _context.KasaBank;
        }

        /// <summary>
        /// Throws OptimaMessageException when a change restriction on register braID covers this
        /// strategy's object; callers such as BZdVerificationStrategy catch it to turn it into a
        /// skip message.
        /// </summary>
        protected void CheckRestrictions(int braID, string braSymbol)
        {
            if (BankService.CzyJestZakazDoKasy(braID, this.ObiektZakazu, AkcjaZakazuDoKas.Zmiana))
            {
                throw new OptimaMessageException(OptimaMessageId.Common_ZakazDoKasDlaWszystkichIDla, new MessageParameter("Akcja", CustomerResources.zmiana), new MessageParameter("Obiekt", NazwaObiektuDlaZakazu), new MessageParameter("SymbolRejestru", braSymbol));
            }
        }

        protected IAdoSession CreateSession()
        {
            return _context.OptimaAccess.CreateSession();
        }

        /// <summary>
        /// Tolerates null and disposes only when the session implements IDisposable.
        /// </summary>
        protected void DisposeSession(IAdoSession session)
        {
            (session as IDisposable)?.Dispose();
        }
    }
}
