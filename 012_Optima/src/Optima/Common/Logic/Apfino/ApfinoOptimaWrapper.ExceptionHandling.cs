/*
 * Turns an exception from Apfino service calls into a log entry and, unless suppressed, a message
 * shown through the context's MessageShower. HandleApfinoException runs a first-match chain of
 * type and message checks, so each exception follows one branch, and reordering the branches
 * changes which message users see. One branch rethrows, and wrappers with a fixed message text are
 * unwrapped recursively.
 */
using System;
using ApfinoService.Errors;

namespace Optima.Common.Logic.Apfino
{
	public partial class ApfinoOptimaWrapper
	{
		public static void HandleApfinoException(Exception _ex, OptimaContext _optimaContext, bool _doNotShowMessage = false)
		{
            // Callers pass true to log without a dialog; the branches below check showMsg before
            // showing anything.
            bool showMsg = _doNotShowMessage == false;

            // A null exception logs nothing but still shows the generic message.
            if (_ex == null)
            {
                if (showMsg)
                    _optimaContext.MessageShower.ShowMessage(OptimaMessageId.NieOkreslonyBladSflCntPnoPS113);
                return;
            }

            if (_ex is BadExchangeKeyInvalidIssuerException || _ex is BadExchangeKeyNoSecretOrClientIDException)
            {
                logger.Error(_ex.Message, _ex);

                if (showMsg)
                    _optimaContext.MessageShower.ShowMessage(OptimaMessageId.SpecialityAvailableInBankos);
            }
            else if (_ex is BadExchangeKeyException)
            {
                // When an inner exception is present, it is logged in place of the wrapper, while
                // the wrapper's message text is kept.
                logger.Error(_ex.Message, _ex.InnerException != null ? _ex.InnerException : _ex);

                if (showMsg)
                    _optimaContext.MessageShower.ShowMessage(OptimaMessageId.SpecialityAvailableInBankos);
            }
            else if (_ex is CfcFactoringFundingConditionsNoCounterpartyException)
            {
                logger.Error(_ex.Message, _ex.InnerException != null ? _ex.InnerException : _ex);

                if (showMsg)
                    _optimaContext.MessageShower.ShowMessage(OptimaMessageId.WybranyKntNieMaWalidnegoAdresuEmailPs44);
            }
            else if (_ex is CfcPaymentsLinksNoContractException)
            {
                logger.Error(_ex.Message, _ex.InnerException != null ? _ex.InnerException : _ex);

                // This branch alone propagates the exception, so callers must catch it; nothing is
                // shown, whatever _doNotShowMessage is.
                throw _ex;
            }
            else if (_ex is CfcException)
            {
                var cfcex = _ex as CfcException;
                // A message "Request failed" with code "X1" logs "Request failed (X1)"; with no
                // code and no inner exception, nothing is logged, yet the message is still shown.
                if (!string.IsNullOrEmpty(cfcex.CfcErrorCode))
                    logger.Error(_ex.Message + " (" + (_ex as CfcException).CfcErrorCode + ")", _ex);
                else if (cfcex.InnerException != null)
                    logger.Error(cfcex.InnerException.Message ?? "");

                if (showMsg)
                   _optimaContext.MessageShower.ShowMessage(OptimaMessageId.NieOkreslonyBladSflCntPnoPS113);
            }
            else if (_ex.InnerException != null && _ex.InnerException is CfcException)
            {
                // Because it comes after the direct CfcException branch, this catches a
                // CfcException wrapped one level deep and logs the inner one.
                logger.Error(_ex.InnerException.Message, _ex.InnerException);

                if (showMsg)
                   _optimaContext.MessageShower.ShowMessage(OptimaMessageId.NieOkreslonyBladSflCntPnoPS113);
            }
            else if (_ex.Message == "Wystąpił przynajmniej jeden błąd." && _ex.InnerException != null)
            {
                // Nested wrappers with the same text recurse with the same flag until an inner
                // message differs; a wrapper without an inner exception falls through to the final
                // branch.
                if (_ex.InnerException.Message == "Wystąpił przynajmniej jeden błąd.")
                    HandleApfinoException(_ex.InnerException, _optimaContext, _doNotShowMessage);
                else
                {
                    logger.Error(_ex.InnerException.Message, _ex.InnerException);

                    if (showMsg)
                        _optimaContext.MessageShower.ShowMessage(OptimaMessageId.NieOkreslonyBladSflCntPnoPS113);
                }
            }
            else
            {
                logger.Error(_ex.Message, _ex);

                if (showMsg)
                    _optimaContext.MessageShower.ShowMessage(_ex);
            }
		}
    }
}
