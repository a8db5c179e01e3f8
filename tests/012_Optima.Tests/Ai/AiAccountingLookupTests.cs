/*
 * Creates an additional-records table holding two records and signs ADMIN into Firma Demo through
 * the LoginServiceTests helpers. It then calls the static CountAdditionalRecordsByNumber of
 * VatDocumentRepository, found by name in OptimaContext's assembly, through reflection.
 */
using Optima.Common;
using Optima.Common.Logic;
using Xunit;

namespace Optima.Tests012.Ai
{
    /// <summary>
    /// The AI assistant's accounting commands find their records by number in the signed-in company
    /// (LoginServiceTests' PostgreSQL database).
    /// </summary>
    public class AiAccountingLookupTests
    {
        [Fact]
        public void AnAdditionalRecordIsFoundByItsFullNumber()
        {
            // EwidDodNag is dropped and recreated so that only these two rows exist. Zaklady is
            // created only if absent, and both rows leave EDN_ZakID null.
            LoginServiceTests.Execute("CREATE TABLE IF NOT EXISTS CDN.Zaklady (Zak_ZakID integer, Zak_Symbol varchar(20));" +
                "DROP TABLE IF EXISTS CDN.EwidDodNag; CREATE TABLE CDN.EwidDodNag (EDN_EDNId integer, EDN_ZakID integer, EDN_NumerPelny varchar(50));" +
                "INSERT INTO CDN.EwidDodNag VALUES (6, NULL, 'EDP/1/2024'), (7, NULL, 'EDZ/1/2024')");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            LoginServiceTests.UseTestServerCredential(context);

            var repository = typeof(OptimaContext).Assembly.GetType("VatDocumentData.VatDocumentRepository", true);
            // The expected 7 is the EDN_EDNId of the row numbered EDZ/1/2024, not a count of rows.
            Assert.Equal(7, repository.GetMethod("CountAdditionalRecordsByNumber").Invoke(null, new object[] { "EDZ/1/2024" }));
        }
    }
}
