/*
 * Seeds a payment batch header in status 0 under a known bank identifier, logs in as ADMIN, and
 * loads that batch through the COM session. It passes the batch to SendPayments.SendPaymentsBatch
 * with a mocked log, then checks that the log got a warning and never opened a level.
 */
using CDNBase;
using Moq;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Optima.Common.Logic.Log;
using Xunit;

namespace Optima.Tests012.Bank
{
    /// <summary>
    /// Sending a batch of payments to the bank (SendPayments): a batch still in the buffer is not sent; the log says so
    /// and no bank is asked.
    /// </summary>
    public class PaymentSendTests
    {
        [Fact]
        public void BatchInTheBufferIsNotSent()
        {
            // Tables are created only if missing, and the config key and value are inserted only
            // when absent, so a rerun does not duplicate them. The company name written under
            // Nazwa1_PF is the one passed to Login below.
            LoginServiceTests.Execute(
                "CREATE TABLE IF NOT EXISTS CDN.PaczkiPrzelewowNag (PcPN_PcPNID serial PRIMARY KEY, PcPN_BRaID integer, PcPN_Status integer, PcPN_BnkIdentyfikator varchar(50), PcPN_Nazwa varchar(50), PcPN_Podpisy text);" +
                "CREATE TABLE IF NOT EXISTS CDN.PaczkiPrzelewowElem (PcPE_PcPEID serial PRIMARY KEY, PcPE_PcPNID integer, PcPE_BZdID integer);" +
                "INSERT INTO CDN.PaczkiPrzelewowNag (PcPN_BRaID, PcPN_Status, PcPN_BnkIdentyfikator) VALUES (1, 0, 'PACZKA-BUFOR');" +
                "INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa) SELECT 0, 'Nazwa1_PF' WHERE NOT EXISTS (SELECT 1 FROM CDN.CfgKlucze WHERE CFK_Nazwa = 'Nazwa1_PF');" +
                "INSERT INTO CDN.CfgWartosci (CFW_CfkId, CFW_Nazwa, CFW_Typ, CFW_Wartosc) SELECT CFK_CfkId, '', 1, 'Firma Demo' FROM CDN.CfgKlucze " +
                "WHERE CFK_Nazwa = 'Nazwa1_PF' AND NOT EXISTS (SELECT 1 FROM CDN.CfgWartosci WHERE CFW_CfkId = CFK_CfkId)");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            // The batch is found by its bank identifier through the session's CreateObject and
            // cast to the COM batch type.
            var batch = (OP_KASBOLib.PaczkaPrzelewow)context.OptimaAccess.CreateSession()
                .CreateObject("CDN.PaczkiPrzelewow", "PcPN_BnkIdentyfikator = 'PACZKA-BUFOR'");
            var log = new Mock<ILog>();

            new SendPayments(context).SendPaymentsBatch(batch, false, null, log.Object);

            // The warning has to contain the batch identifier. OpenLevel is never called, so the
            // send ended without opening a log level.
            log.Verify(l => l.Append(EventType.Warning, It.Is<string>(text => text.Contains("PACZKA-BUFOR"))));
            log.Verify(l => l.OpenLevel(It.IsAny<string>()), Times.Never);
        }
    }
}
